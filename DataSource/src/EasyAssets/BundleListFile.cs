/*
 * Holds a list of bundle names as text lines; Read replaces the list with a file's lines, and
 * Write stores it back one name per line.
 */
using System.Collections.Generic;
using System.Linq;


namespace EasyAssets
{
    public class BundleListFile
    {
        public BundleListFile()
        {
            list = new List<string>();
        }
        public List<string> list { get; private set; }
        public void Write(LocalFile file)
        {
            file.WriteAllLines(list.ToArray());
        }
        public void Read(LocalFile file)
        {
            list.Clear();
            list.AddRange(file.ReadAllLines());
        }
    }
}
