/*
 * Start reads a config from the cache folder, puts its enabled items into dependBundles and
 * creates an UpdateBundleProbe with the host, those names and extendPath. Update polls the probe;
 * once its state is OK, it copies totalBundles and downloadByte into the public fields and
 * deactivates the GameObject, which stops further Update calls.
 */
using System.Collections.Generic;
using UnityEngine;

public class IndexsDownloadCtrl : MonoBehaviourEx
{
    public string host;

    public List<string> dependBundles;
    public List<string> downloadBundles;
    public int downloadBytes;

    public string bundleConfigFilePath;
    public string extendPath;

    static string[] LoadNodeBundleByFile(string bundleConfigFilePath)
    {
        var doc = EasyConfig.Parser.ParseDoc(EasyAssets.LocalIO.cache.GetFile(bundleConfigFilePath).ReadAllText());
        return EasyConfig.Filter.GetAllEnableItem(doc);
    }

    UpdateBundleProbe m_probe;
    void Start()
    {
        dependBundles.Clear();
        dependBundles.AddRange(LoadNodeBundleByFile(bundleConfigFilePath));
        m_probe = new UpdateBundleProbe(host, dependBundles.ToArray(), extendPath);
    }
    
    void Update()
    {
        if (m_probe.state == TaskState.OK)
        {
            downloadBundles.Clear();
            downloadBundles.AddRange(m_probe.totalBundles);
            downloadBytes = m_probe.downloadByte;
            gameObject.SetActive(false);
        }
    }
}
