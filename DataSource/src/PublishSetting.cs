/*
 * Holds the publish-time asset list, asset config and build options, and writes them to or reads
 * them from JSON files. The first two live under StreamingAssets and the options under the project
 * path. main creates a single in-memory instance on first use.
 */
using System;
using UnityEngine;


public class PublishSetting : ScriptableObject {
    public const string buildOptionFilePath = "Assets/Editor Default Resources/BuildOption.txt";
    public const string assetInfoFilePath = "Assets/StreamingAssets/assetinfo.txt";
    public const string assetConfigFilePath = "Assets/StreamingAssets/assetconfig.txt";

    public AssetFileData assets;
    public AssetConfigData config = new AssetConfigData();
    public BuildOption buildOption = new BuildOption();
    [Serializable]public class BuildOption {
        public bool debugVersion = false;
    }
    static PublishSetting m_main;
    /// <summary>
    /// Created through CreateInstance rather than loaded from disk, so call Load to fill it from
    /// the files.
    /// </summary>
    public static PublishSetting main {
        get {
            if (null == m_main) {
                m_main = ScriptableObject.CreateInstance<PublishSetting>();
                m_main.name = "Publish Setting";
            }
            return m_main;
        }
    }

    EasyAssets.LocalFile configFile {
        get { return EasyAssets.LocalIO.streamingAssets.GetFile("assetconfig.txt"); }
    }
    EasyAssets.LocalFile assetsFile {
        get { return EasyAssets.LocalIO.streamingAssets.GetFile(AssetInfoList.filePath); }
    }
    static EasyAssets.LocalFile optionFile {
        get { return EasyAssets.LocalIO.project.GetFile(buildOptionFilePath); }
    }

    public void Save() {
        // JSON text is pretty-printed before writing. Load parses it back with LitJson.
        assetsFile.WriteText(JsonFormatter.PrettyPrint(LitJson.JsonMapper.ToJson(assets)));
        configFile.WriteText(JsonFormatter.PrettyPrint(LitJson.JsonMapper.ToJson(config)));
        optionFile.WriteText(JsonFormatter.PrettyPrint(LitJson.JsonMapper.ToJson(buildOption)));
    }
    public void Load() {
        // Replaces all three fields, including their constructor defaults, with what the files
        // hold.
        assets = LitJson.JsonMapper.ToObject<AssetFileData>(assetsFile.ReadAllText());
        config = LitJson.JsonMapper.ToObject<AssetConfigData>(configFile.ReadAllText());
        buildOption = LitJson.JsonMapper.ToObject<BuildOption>(optionFile.ReadAllText());
    }
}
