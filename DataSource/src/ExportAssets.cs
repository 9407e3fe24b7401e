/*
 * When persistent storage has no asset info list, copies that list and each file it names from
 * StreamingAssets into persistent storage, then sends "Do".
 */
using UnityEngine;
using System.Collections;
using EasyAssets;

public class ExportAssets : MonoBehaviour
{
    IEnumerator Start() {
        var infoFile = AssetInfoList.assetFile;
        // An existing info file skips the whole export.
        if (!infoFile.Exists) {
            yield return StartCoroutine(ExportFile(AssetInfoList.filePath));
            var data = AssetInfoList.Load();
            foreach (var fileInfo in data.fileInfos) {
                yield return StartCoroutine(ExportFile(fileInfo.filePath));
            }
        }
        gameObject.SendMessage("Do");
    }
    IEnumerator ExportFile(string path) {
        string url = LocalFile.ToURL(Application.streamingAssetsPath + "/" + path);
        var destFile = LocalIO.persistentAssets.GetFile(path);
        Debug.Log("Export>" + url + "=>" + destFile.path);

        using (var www = new WWW(url)) {
            yield return www;
            // Read errors are dropped silently, leaving that file unexported.
            if (string.IsNullOrEmpty(www.error))
                destFile.WriteBytes(www.bytes);
        }
    }
}
