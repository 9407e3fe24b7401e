/*
 * Loads a plain text file of names, one per line, and hands out a random one on request.
 */
using UnityEngine;
using System.Xml;

namespace DataSource
{
    public class TableCharName : TableBaseClassic
    {

        public TableCharName()
        {

        }

        public override bool LoadData(string strFileName)
        {
            if (m_bLoaded)
            {
                return true;
            }

            // ReadLines gets the name without the ".xml" suffix that LoadXml adds. A null or empty
            // result leaves m_bLoaded false, so a later call tries again.
            string[] array = AssetFile.ReadLines(strFileName);
            if (array == null || array.Length == 0)
            {
                return false;
            }

            for (int i = 0; i < array.Length; ++i)
            {
                // Keys are line indices 0 to n-1, which lets a random integer index select a line
                // directly.
                m_Data.Add(i, array[i]);
            }
            m_bLoaded = true;

            return true;
        }
        public override void  Parse(XmlDocument xmldoc)
        {
        }
        public string GetName_Radomly()
        {
            // The int form of Random.Range excludes its upper bound, so the index stays between 0
            // and Count-1. For example, with 3 names it is 0, 1 or 2.
            int nIndex = Random.Range(0, m_Data.Count);
            return (string)m_Data[nIndex];
        }
    }

}
