/*
 * Reads the asset info list from persistent storage into data on Start, then sends "Do" so the
 * next step on this GameObject can run.
 */
using UnityEngine;
using EasyAssets;

public class AssetInfoList : SingleBehaviour<AssetInfoList> {

    public const string filePath = "assetinfo.txt";
    public AssetFileData data = new AssetFileData();

    void Start() {
        data = Load();
        gameObject.SendMessage("Do");
    }
    public static AssetFileData Load() {
        return AssetFileData.LoadJson(assetFile.ReadAllText());
    }
    public static LocalFile assetFile {
        get { return LocalIO.persistentAssets.GetFile(filePath); }
    }
}
