/*
 * Keeps a list of string keys used as a set. Add skips keys already present, and Remove deletes
 * the first match or logs when there is none.
 */
using System.Collections.Generic;
using UnityEngine;


    public class BeginnerTipsLibrary : MonoBehaviour
    {
        public List<string> keys = new List<string>();

        /// <summary>
        /// Compares each key with ordinal string equality in a linear scan. An empty list returns
        /// false.
        /// </summary>
        public bool Check(string key)
        {
            foreach (var a in keys)
            {
                if (a == key)
                {
                    return true;
                }
            }
            return false;
        }

        public void Add(string key)
        {
            if (!Check(key))
                keys.Add(key);
        }

        public void Remove(string key)
        {
            for (int i = 0; i < keys.Count;i++ )
            {
                if (keys[i] == key)
                {
                    // Stopping after the first match is enough when keys come only through Add.
                    // Entries edited into the public list directly can still repeat.
                    keys.RemoveAt(i);
                    return;
                }
            }
            Debug.Log("没找到" + key);
        }

    }
