/*
 * Reads config.txt from the downloaded asset folder once, then answers per level whether its
 * lowercased name is set true under Packages.
 */
using System;
using EasyAssets;

public class TelrizaAssetConfig
{
    EasyConfig config;

    public TelrizaAssetConfig()
    {
        LocalFile file = EasyDownload.Context.assetFolder.GetFile("config.txt");
        config = EasyConfig.Parser.ParseDoc(file);
    }

    public bool GetLevel(LevelID levelId)
    {
        var packages = config.Get("Packages");

        return packages.GetBool(levelId.ToString().ToLower());
    }
}
