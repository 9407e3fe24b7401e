/*
 * Merges the downloaded and the shipped bundleconfig.txt with EasyConfig.MergeBoolOr and writes
 * the result to real_bundleconfig.txt in LocalIO.temp, which CreateCustomAssetsIndexFile reads.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace EasyAssets
{
    public class MergeBundleconfig : UpdateTaskClassic
    {
        public MergeBundleconfig()
        { }
        public string outputTempBundleConfigFile = "real_bundleconfig.txt";
        protected override IEnumerator OnTask()
        {
            EasyConfig downladCfg = EasyConfig.Parser.ParseDoc(LocalIO.downloads.GetFile("bundleconfig.txt"));
            EasyConfig assetsCfg = EasyConfig.Parser.ParseDoc(LocalIO.assets.GetFile("bundleconfig.txt"));
            LocalFile realFile = LocalIO.temp.GetFile(outputTempBundleConfigFile);
            EasyConfig result = EasyConfig.MergeBoolOr(downladCfg, assetsCfg);
            realFile.WriteText(result.WriteToString());
            yield break;
        }
    }
}
