/*
 * Models assets with their dependencies and stores them as text records. Each record starts with
 * '@' and the asset name, followed by one dependency per line. AssetDB.Read pulls records through
 * Asset.Read until the stream ends and indexes them by name. RefreshBeDepends fills each asset's
 * reverse list of dependents from the forward lists. Write emits only names and dependencies, so
 * the reverse lists have to be rebuilt after reading.
 */
using System.Collections.Generic;
using System.Linq;
using System.IO;
using System;
using UnityEngine;


namespace EasyAssets
{
    public class Asset
    {
        public Asset()
        {
            assetName = string.Empty;
            depends = new List<string>();
            beDepends = new List<string>();
        }

        public Asset(string assetName, string[] depends)
        {
            this.assetName = assetName;
            this.depends = new List<string>(depends);
            this.beDepends = new List<string>();
        }


        public string assetName { get; private set; }
        public List<string> depends { get; private set; }
        public List<string> beDepends { get; private set; }

        /// <summary>
        /// The comparison depends on order: lists must match element by element, so the same
        /// dependencies in another order compare unequal.
        /// </summary>
        public bool Equals(Asset other)
        {
            if (assetName != other.assetName) return false;
            if (depends.Count != other.depends.Count) return false;
            for (int i = 0; i < depends.Count; i++)
            {
                if (depends[i] != other.depends[i]) return false;
            }
            if (beDepends.Count != other.beDepends.Count) return false;
            for (int i = 0; i < beDepends.Count; i++)
            {
                if (beDepends[i] != other.beDepends[i]) return false;
            }
            if (beDepends.Count != other.beDepends.Count) return false;
            return true;
        }

        private const char titleStartSymbol = '@';

        /// <summary>
        /// Returns false at end of stream or when the next character is not '@'. Otherwise it
        /// consumes one record and stops at the next '@' without consuming it, which leaves that
        /// character for the next call.
        /// </summary>
        public bool Read(TextReader reader)
        {
            int peek = reader.Peek();
            if (peek < 0) return false;
            if (peek == titleStartSymbol)
            {
                depends.Clear();
                reader.Read();
                // The name is trimmed, but dependency lines are stored as read.
                assetName = reader.ReadLine().Trim();
                while (reader.Peek() >= 0)
                {
                    if (reader.Peek() == titleStartSymbol)
                    {
                        break;
                    }
                    // For the text "@hero\nsword\nshield\n@sword\n", this gives hero with depends
                    // sword and shield, and the loop stops at the second '@'.
                    depends.Add(reader.ReadLine());
                }
                return true;
            }
            Debug.LogError("读不到资源段头!:" + peek);
            return false;
        }


        public void Write(TextWriter writer)
        {
            writer.Write(titleStartSymbol);
            writer.WriteLine(assetName);
            foreach (var each in depends)
            {
                writer.WriteLine(each);
            }

        }

        /// <summary>
        /// Ignores duplicates, so calling RefreshBeDepends again does not add a dependent twice.
        /// </summary>
        public void AddBeDepend(string otherAssetsName)
        {
            if (!beDepends.Contains(otherAssetsName))
            {
                beDepends.Add(otherAssetsName);
            }
        }

    }

    public class AssetDB
    {
        private Dictionary<string, Asset> m_dict = new Dictionary<string, Asset>();
        public AssetDB()
        { }

        public void Add(Asset asset)
        {
            // A duplicate name is logged and the later asset is discarded; the first one stays.
            if (m_dict.ContainsKey(asset.assetName))
            {
                Debug.LogError("重复添加依赖:" + asset.assetName);
            }
            else
            {
                m_dict.Add(asset.assetName, asset);
            }
        }

        /// <summary>
        /// For each asset A that depends on B, adds A to B's beDepends. Dependency names absent
        /// from the database are only logged.
        /// </summary>
        public void RefreshBeDepends()
        {
            foreach (var each in m_dict)
            {
                foreach (var depend in each.Value.depends)
                {
                    Asset dependAsset = Find(depend);
                    if (dependAsset != null)
                    {
                        dependAsset.AddBeDepend(each.Key);
                    }
                    else
                    {
                        Debug.Log("依赖项缺失:" + each.Key + "->" + depend);
                    }
                }
            }
        }

        public void Read(LocalFile file)
        {
            using (var reader = file.CreateTextReader())
            {
                // A fresh Asset is needed for each record because Add stores the reference;
                // reusing one would overwrite entries already stored.
                Asset a = new Asset();
                while (a.Read(reader))
                {
                    Add(a);
                    a = new Asset();
                }
            }
        }

        public void Write(LocalFile file)
        {
            using (var writer = file.CreateTextWriter())
            {
                foreach (var each in m_dict)
                {
                    each.Value.Write(writer);
                }
            }
        }

        private Asset Find(string assetName)
        {
            if (m_dict.ContainsKey(assetName))
            {
                return m_dict[assetName];
            }
            return null;
        }

        /// <summary>
        /// Requires the same set of names and per-asset Equals, regardless of dictionary order.
        /// </summary>
        public bool Equals(AssetDB other)
        {
            if (m_dict.Count != other.m_dict.Count) return false;
            foreach (var each in m_dict)
            {
                if (!other.m_dict.ContainsKey(each.Key))
                {
                    return false;
                }
                if (!other.m_dict[each.Key].Equals(each.Value))
                {
                    return false;
                }
            }
            return true;
        }
    }
}
