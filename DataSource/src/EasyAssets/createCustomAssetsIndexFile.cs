/*
 * Decides which bundles this install needs and trims the download index to them. It loads the
 * manifests listed in index_bundleindex.txt and splits the merged real_bundleconfig.txt into
 * wanted and ignored bundle names by each key's bool value. It expands the wanted set through
 * BundleManifestTable.CreateByDepends and writes the result to bundlelist.txt. Filter then writes
 * index_valid.txt from the downloaded index.txt. Both temp input files must already exist.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace EasyAssets
{
    public class CreateCustomAssetsIndexFile : UpdateTaskClassic
    {

        public CreateCustomAssetsIndexFile()
        {
        }
        public string outputCustomIndex = "index_custom.txt";
        protected override IEnumerator OnTask()
        {
            LocalFile indexFile = LocalIO.temp.GetFile("index_bundleindex.txt");
            UpdateAssetsFile index = new UpdateAssetsFile();
            index.FromLines(indexFile.ReadAllLines());
            List<LocalFile> manifestFiles = new List<LocalFile>();
            for (int i = 0; i < index.Count; i++)
            {
                manifestFiles.Add(LocalIO.downloads.GetFile(index.GetByIndex(i).filePath));
            }

            BundleManifestTable table = new BundleManifestTable();
            table.Load(manifestFiles.ToArray());
            List<string> ignoreBundleNames = new List<string>();
            List<string> needBundleNames = new List<string>();
            LocalFile bundleConfigFile = LocalIO.temp.GetFile("real_bundleconfig.txt");
            EasyConfig bundleCfg = EasyConfig.Parser.ParseDoc(bundleConfigFile);
            // Sections are flattened, so every key in every section counts: false values go to the
            // ignore list and true values to the need list.
            bundleCfg.Foreach(title =>
            {
                title.Value.Foreach(node =>
                {
                    if (!title.Value.GetBool(node.Key))
                    {
                        ignoreBundleNames.Add(node.Key);
                    }
                    else
                    {
                        needBundleNames.Add(node.Key);
                    }
                });
            });

            // An ignored name cuts off its whole branch, so a dependency reached only through an
            // ignored bundle is never visited.
            List<string> validBundleList = table.CreateByDepends(needBundleNames, ignoreBundleNames);
            LocalFile bundleListFile = LocalIO.temp.GetFile("bundlelist.txt");
            bundleListFile.WriteAllLines(validBundleList.ToArray());

            Filter(validBundleList);
            yield break;
        }

        /// <summary>
        /// Entries outside the bundles folder always pass. Inside it, only manifest index files
        /// survive, and only when the bundle they describe is in the valid list.
        /// </summary>
        private void Filter(List<string> validBundleList)
        {
            LocalFile indexFile = LocalIO.downloads.GetFile("index.txt");
            UpdateAssetsFile index = new UpdateAssetsFile();
            index.FromLines(indexFile.ReadAllLines());
            UpdateAssetsFile result = new UpdateAssetsFile();
            for (int i = 0; i < index.Count; i++)
            {
                UpdateAssetsFileItem node = index.GetByIndex(i);
                if (!node.inBundlesFolder)
                {
                    result.AddNode(node);
                    continue;
                }
                if (!node.isIndexFile)
                {
                    continue;
                }
                // Each candidate manifest is parsed again from the downloads folder just to read
                // its bundleName.
                BundleManifest manifest = new BundleManifest();
                new BundleManifestSerializer(manifest).ReadFromText(LocalIO.downloads.GetFile(node.filePath).ReadAllText());
                if (validBundleList.Contains(manifest.bundleName))
                {
                    result.AddNode(node);
                }

            }
            LocalIO.temp.GetFile("index_valid.txt").WriteAllLines(result.ToLines());
        }

    }

}
