/*
 * Keeps a scene-wide catalogue of asset bundles. Each BundleManifest lists a bundle's assets
 * (path, GUID, type and alias) and the bundles it depends on. BundleManifestSerializer reads and
 * writes that data as plain key = value lines. BundleLibrary's static members reach the single
 * scene component through the lazy main property, which can load every manifest named in
 * bundles.txt on first use. Manifests move between an enabled table, which the lookups search, and
 * a disabled table. FileUtility reads text and bundles through WWW and blocks until each request
 * is done.
 */
using System;
using System.IO;
using System.Collections.Generic;
using UnityEngine;

#region AssetInfo

/// <summary>
/// One asset record of a manifest. The serializer fills its fields by index from path_N, guid_N,
/// type_N and alias_N lines.
/// </summary>
[Serializable]
public class AssetInfo
{
    public string path;
    public string guid;
    public AssetType type;
    public string alias;

    /// <summary>
    /// Compares only path and guid, so entries that differ only in type or alias count as equal.
    /// </summary>
    public bool Equal(AssetInfo other)
    {
        return path == other.path &&
            guid == other.guid;
    }
}

#endregion

#region BundleLibrary

public class BundleLibrary : MonoBehaviour
{
    /// <summary>
    /// Name of the list file in the bundles folder; each of its lines names one manifest to load.
    /// </summary>
    public const string bundleListFile = "bundles.txt";

    /// <summary>
    /// False while LoadAllManifest runs and true once every path has been tried. A manifest that
    /// failed to read does not keep it false.
    /// </summary>
    private bool m_ready = false;

    public bool ready
    {
        get { return m_ready; }
        private set { m_ready = value; }
    }

    #region 资源目录

    public static bool ContainsAsset(AssetType type, string assetAlias)
    {
        return null != GetAssetInfo(type, assetAlias);
    }

    public static bool ContainsAsset(string guid)
    {
        return null != GetAssetInfo(guid);
    }

    /// <summary>
    /// Creates and registers an empty enabled manifest when none is found. The disabled table is
    /// not checked, so the same name can then exist in both tables.
    /// </summary>
    public static BundleManifest GetOrCreateManifest(string bundleName)
    {
        BundleManifest manifest = GetBundle(bundleName);
        if (manifest == null)
        {
            //不存在则创建
            manifest = new BundleManifest();
            manifest.bundleName = bundleName;
            main.m_bundleManifestTable.Add(manifest);
        }
        return manifest;
    }

    /// <summary>
    /// Returns false when no enabled manifest has this name, even if a disabled one does.
    /// </summary>
    public static bool ContainsAsset(string bundleName, string assetGuid)
    {
        BundleManifest manifest = GetBundle(bundleName);
        if (manifest != null)
        {
            return manifest.ContainsAsset(assetGuid);
        }
        return false;
    }

    public static bool ContainsBundle(string bundleName)
    {
        BundleManifest manifest = GetBundle(bundleName);
        return null != manifest;
    }

    public static BundleManifest GetBundleManifest(string bundleName)
    {
        return null;
    }

    /// <summary>
    /// Returns the empty string, not null, when no enabled manifest lists the GUID.
    /// </summary>
    public static string GetBundleNameByAssetGUID(string assetGuid)
    {
        BundleManifest manifest = GetBundleByAssetGUID(assetGuid);
        if (manifest != null)
        {
            return manifest.bundleName;
        }
        return string.Empty;
    }

    /// <summary>
    /// Linear search of the enabled manifests in table order, so if several list the GUID the first
    /// one wins. Returns null when no library component exists in the scene.
    /// </summary>
    public static BundleManifest GetBundleByAssetGUID(string assetGuid)
    {
        if (null != main)
        {
            List<BundleManifest> manifests = main.m_bundleManifestTable;
            for (var i = 0; i < manifests.Count; i++)
            {
                if (manifests[i].ContainsAsset(assetGuid))
                {
                    return manifests[i];
                }
            }
        }
        return null;
    }

    public static bool Contains(string assetGuid)
    {
        if (null == main)
        {
            return false;
        }
        else
        {
            List<BundleManifest> manifests = main.m_bundleManifestTable;
            for (var i = 0; i < manifests.Count; i++)
            {
                if (manifests[i].ContainsAsset(assetGuid))
                {
                    return true;
                }
            }
        }

        return false;
    }

    /// <summary>
    /// Makes two scans: one to find the manifest and one for the entry within it.
    /// </summary>
    public static AssetInfo GetAssetInfo(string assetGuid)
    {
        BundleManifest manifest = GetBundleByAssetGUID(assetGuid);
        if (manifest != null)
        {
            return manifest.GetAsset(assetGuid);
        }
        return null;
    }

    /// <summary>
    /// Requires a BundleLibrary in the scene, since main is used without a null check. Type and
    /// alias must match exactly, and the first match across all enabled manifests is returned.
    /// </summary>
    public static AssetInfo GetAssetInfo(AssetType type, string alias)
    {
        List<BundleManifest> manifests = main.m_bundleManifestTable;
        for (var i = 0; i < manifests.Count; i++)
        {
            BundleManifest manifest = manifests[i];
            for (int assetIdx = 0; assetIdx < manifest.assetCount; assetIdx++)
            {
                AssetInfo info = manifest.GetAsset(assetIdx);
                if (info.type == type && info.alias == alias)
                {
                    return info;
                }
            }
        }
        return null;
    }

    /// <summary>
    /// Removes every entry with the GUID, but only from the first enabled manifest that lists it;
    /// copies in later manifests stay.
    /// </summary>
    public static void RemoveAssetInfo(string assetGuid)
    {
        BundleManifest manifest = GetBundleByAssetGUID(assetGuid);
        if (manifest != null)
        {
            manifest.RemoveAsset(assetGuid);
        }
    }

    /// <summary>
    /// Drops only the first enabled manifest with this name and leaves the disabled table
    /// untouched.
    /// </summary>
    public static void RemoveBundle(string bundleName)
    {
        List<BundleManifest> manifests = main.m_bundleManifestTable;
        for (var i = 0; i < manifests.Count; i++)
        {
            if (manifests[i].bundleName == bundleName)
            {
                manifests.RemoveAt(i);
                break;
            }
        }
    }

    /// <summary>
    /// Collects the manifests first and removes them afterwards, because removing from a List
    /// inside its own foreach throws.
    /// </summary>
    public static void RemoveUnrefBundle()
    {
        List<BundleManifest> manifests = main.m_bundleManifestTable;
        List<BundleManifest> unrefBundle = new List<BundleManifest>();
        foreach (var manifest in manifests)
        {
            if (manifest.assetCount == 0)
            {
                unrefBundle.Add(manifest);
            }
        }

        foreach (var unref in unrefBundle)
        {
            manifests.Remove(unref);
        }
    }

    /// <summary>
    /// Searches enabled manifests only; disabled ones are found through GetDisableBundle.
    /// </summary>
    public static BundleManifest GetBundle(string bundleName)
    {
        List<BundleManifest> manifests = main.m_bundleManifestTable;
        for (var i = 0; i < manifests.Count; i++)
        {
            if (manifests[i].bundleName == bundleName)
            {
                return manifests[i];
            }
        }
        return null;
    }

    /// <summary>
    /// Returns a snapshot of enabled bundle names in table order, or an empty array when no library
    /// exists.
    /// </summary>
    public static string[] bundleNames
    {
        get
        {
            if ( null == main)
            {
                return new string[0];
            }

            List<BundleManifest> manifests = main.m_bundleManifestTable;
            string[] returns = new string[manifests.Count];
            for (var i = 0; i < manifests.Count; i++)
            {
                returns[i] = manifests[i].bundleName;
            }

            return returns;
        }
    }

    #endregion

    #region BundleLibrary

    /// <summary>
    /// Cached component found lazily by main.
    /// </summary>
    private static BundleLibrary m_main = null;

    /// <summary>
    /// Enabled manifests, the table searched by the lookups above. Because the field is public,
    /// Unity serializes it with the scene.
    /// </summary>
    [SerializeField]
    public List<BundleManifest> m_bundleManifestTable = new List<BundleManifest>();

    /// <summary>
    /// Manifests moved out by SetBundleEnable(false). Contains, GetBundle and the asset lookups do
    /// not see them.
    /// </summary>
    public List<BundleManifest> m_disableManifestTable = new List<BundleManifest>();

    /// <summary>
    /// On first access, finds the first BundleLibrary in the scene and caches it. When
    /// loadBundleInfoOnAwake is set, that first access also runs LoadAllManifest, which appends to
    /// whatever the table already holds. If no library exists it returns null and searches again on
    /// the next access.
    /// </summary>
    private static BundleLibrary main
    {
        get
        {
            if (null == m_main)
            {
                //单例模式    保证场景中有且只有一个实体
                m_main = FindObjectOfType(typeof(BundleLibrary)) as BundleLibrary;

                if (null != m_main && m_main.loadBundleInfoOnAwake)
                {
                    m_main.LoadAllManifest();
                }
            }

            return m_main;
        }
    }

    /// <summary>
    /// Read only by main on first access, to decide whether to call LoadAllManifest.
    /// </summary>
    public bool loadBundleInfoOnAwake = false;

    public static void ForEach(Action<BundleManifest> callback)
    {
        if (null != main && null != main.m_bundleManifestTable)
        {
            main.m_bundleManifestTable.ForEach(callback);
        }
    }

    /// <summary>
    /// Built from Application.streamingAssetsPath, whereas GetRuntimeBundlePath goes through
    /// AssetFile.GetRealPath. For example, GetBundlePath("monster") gives streamingAssetsPath +
    /// "/bundles/monster.bundle".
    /// </summary>
    public static string GetBundlesPath()
    {
        return Application.streamingAssetsPath + "/bundles";
    }

    public static string GetBundlePath(string bundleName)
    {
        return GetBundlesPath() + "/" + bundleName + ".bundle";
    }

    public static string GetRuntimeBundlePath(string bundleName)
    {
        return AssetFile.GetRealPath("bundles/" + bundleName + ".bundle");
    }

    /// <summary>
    /// Reads bundles/bundles.txt and prefixes each line with bundles/, so a line m1 becomes
    /// bundles/m1.
    /// </summary>
    public static string[] GetManifestPaths()
    {
        string[] bundles = AssetFile.ReadLines("bundles/" + bundleListFile);
        for (var i = 0; i < bundles.Length; i++)
        {
            bundles[i] = "bundles/" + bundles[i];
        }

        return bundles;
    }

    private static BundleLibrary CreateLibraryRuntime()
    {
        BundleLibrary library = new GameObject().AddComponent<BundleLibrary>();
        library.name = "Bundle Library";
        library.LoadAllManifest();
        return library;
    }

    /// <summary>
    /// 加载全部的Manifest，为runtime运行做准备，
    /// </summary>
    private void LoadAllManifest()
    {
        ready = false;
        string[] paths = GetManifestPaths();
        for (var i = 0; i < paths.Length; i++)
        {
            try
            {
                BundleManifest manifest = new BundleManifest();
                BundleManifestSerializer serializer = new BundleManifestSerializer(manifest);
                serializer.Read(paths[i]);
                m_bundleManifestTable.Add(manifest);
            }
            catch (System.Exception ex)
            {
                Debug.LogError(ex.Message);
            }
        }
        ready = true;
    }

    /// <summary>
    /// Counts enabled manifests only. It pairs with GetBundle(int) for index loops, as
    /// GetBeUseCount uses them.
    /// </summary>
    public static int bundleCount
    {
        get
        {
            return main.m_bundleManifestTable.Count;
        }
    }

    /// <summary>
    /// Indexes the enabled table and returns null when out of range. Indices shift when bundles are
    /// enabled or disabled, because re-enabled manifests are appended at the end.
    /// </summary>
    public static BundleManifest GetBundle(int index)
    {
        if (0 <= index && index < main.m_bundleManifestTable.Count)
        {
            return main.m_bundleManifestTable[index];
        }
        return null;
    }

    /// <summary>
    /// Moves a manifest between the two tables only when its state differs. A re-enabled manifest
    /// goes to the end of the enabled table.
    /// </summary>
    public static void SetBundleEnable(string bundleName, bool enable)
    {
        if (GetBundleEnable(bundleName) != enable)
        {
            if (enable)
            {
                //从不可用表中移至可用表
                BundleManifest manifest = GetDisableBundle(bundleName);
                main.m_disableManifestTable.Remove(manifest);
                main.m_bundleManifestTable.Add(manifest);
            }
            else
            {
                //从可用表汇总移至不可用表
                BundleManifest manifest = GetBundle(bundleName);
                main.m_bundleManifestTable.Remove(manifest);
                main.m_disableManifestTable.Add(manifest);
            }
        }
    }

    /// <summary>
    /// Enabled means present in the enabled table, so an unknown name reports false, the same as a
    /// disabled one.
    /// </summary>
    public static bool GetBundleEnable(string bundleName)
    {
        BundleManifest manifest = GetBundle(bundleName);
        if (manifest != null)
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// Returns null for an out-of-range index, like GetBundle(int).
    /// </summary>
    public static BundleManifest GetDisableBundle(int index)
    {
        if (0 <= index && index < main.m_disableManifestTable.Count)
        {
            return main.m_disableManifestTable[index];
        }
        return null;
    }

    public static BundleManifest GetDisableBundle(string bundleName)
    {
        foreach (var manifest in main.m_disableManifestTable)
        {
            if (manifest.bundleName == bundleName)
            {
                return manifest;
            }
        }
        return null;
    }

    public static int disableBundleCount
    {
        get
        {
            return main.m_disableManifestTable.Count;
        }
    }
    /// <summary>
    /// Concatenates the assets of the enabled manifests in table order, leaving out disabled
    /// bundles.
    /// </summary>
    public static AssetInfo[] GetAllAsset()
    {
        List<AssetInfo> assets = new List<AssetInfo>();

        foreach (var bundle in main.m_bundleManifestTable)
        {
            assets.AddRange(bundle.GetAllAsset());
        }

        return assets.ToArray();
    }

    public void RemoveMissingAssets()
    {
    }

    #endregion
}
#endregion

#region BundleManifest

/// <summary>
/// Describes one bundle: its name, CRC, version, asset entries and the names of the bundles it
/// depends on.
/// </summary>
[Serializable]
public class BundleManifest
{
    public int version = 0;

    public uint bundleCRC = 0;

    public string bundleName = string.Empty;

    [SerializeField]
    private List<AssetInfo> assets = new List<AssetInfo>();

    public List<string> dependBundles = new List<string>();

    public List<string> beusedBundles = new List<string>();

    /// <summary>
    /// Compares name, version, CRC, and the asset and dependency lists position by position, so the
    /// same entries in another order count as different. beusedBundles is not compared.
    /// </summary>
    public bool Equal(BundleManifest other)
    {
        if (bundleName != other.bundleName ||
           version != other.version ||
           bundleCRC != other.bundleCRC ||
           assetCount != other.assetCount ||
           dependBundles.Count != other.dependBundles.Count)
        {
            return false;
        }

        //save assets
        for (var i = 0; i < assetCount; i++)
        {
            if (!GetAsset(i).Equal(other.GetAsset(i)))
            {
                return false;
            }
        }

        //save assets
        for (var i = 0; i < dependBundles.Count; i++)
        {
            if (dependBundles[i] != other.dependBundles[i])
            {
                return false;
            }
        }
        return true;
    }

    /// <summary>
    /// Counts other enabled manifests whose dependency list names this bundle. Each manifest counts
    /// once however often it lists the name, and disabled manifests are ignored.
    /// </summary>
    public int GetBeUseCount()
    {
        int count = 0;
        for (var i = 0; i < BundleLibrary.bundleCount; i++)
        {
            BundleManifest manifest = BundleLibrary.GetBundle(i);
            if (manifest != this)
            {
                if (manifest.dependBundles.Contains(bundleName))
                {
                    count++;
                }
            }
        }
        return count;
    }

    /// <summary>
    /// Gives the same path as BundleLibrary.GetBundlePath for the same name.
    /// </summary>
    public string GetRuntimeAssetBundlePath()
    {
        return Application.streamingAssetsPath + "/bundles/" + bundleName + ".bundle";
    }

    public AssetInfo GetAsset(string assetGuid)
    {
        for (var i = 0; i < assets.Count; i++)
        {
            if (assets[i].guid == assetGuid)
            {
                return assets[i];
            }
        }
        return null;
    }

    /// <summary>
    /// An out-of-range index returns null instead of throwing.
    /// </summary>
    public AssetInfo GetAsset(int index)
    {
        if (0 <= index && index < assets.Count)
        {
            return assets[index];
        }
        return null;
    }

    public void AddAsset(AssetInfo assetInfo)
    {
        assets.Add(assetInfo);
    }

    /// <summary>
    /// Removes every entry with this GUID, not just the first.
    /// </summary>
    public void RemoveAsset(string assetGuid)
    {
        assets.RemoveAll(new Predicate<AssetInfo>(delegate(AssetInfo info)
        {
            return info.guid == assetGuid;
        }));
    }

    public bool ContainsAsset(string assetGuid)
    {
        for (var i = 0; i < assets.Count; i++)
        {
            if (assets[i].guid == assetGuid)
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// The setter truncates or pads the list with blank AssetInfo entries, which the serializer
    /// relies on: the assets line creates empty slots that later path_N and guid_N lines fill. For
    /// example, setting 3 on a list of 5 drops entries 3 and 4, and setting 5 on a list of 3
    /// appends two blank entries.
    /// </summary>
    public int assetCount
    {
        get
        {
            return assets.Count;
        }
        set
        {
            if (value < assets.Count)
            {
                assets.RemoveRange(value, assets.Count - value);
            }
            else if (value > assets.Count)
            {
                // Sizes the backing array to exactly value before filling it.
                assets.Capacity = value;
                while (assets.Count < value)
                {
                    assets.Add(new AssetInfo());
                }
            }
        }
    }

    /// <summary>
    /// Returns paths in list order; blank padded entries give null.
    /// </summary>
    public string[] assetPaths
    {
        get
        {
            string[] paths = new string[assets.Count];
            for (var i = 0; i < assets.Count; i++)
            {
                paths[i] = assets[i].path;
            }
            return paths;
        }
    }

    /// <summary>
    /// Returns a copy of the list, so changing the array does not change the manifest, though the
    /// AssetInfo objects are shared.
    /// </summary>
    public AssetInfo[] GetAllAsset()
    {
        return assets.ToArray();
    }
}
#endregion

#region BundleManifestSerializer

/// <summary>
/// Reads and writes a manifest as key = value lines.
/// </summary>
public class BundleManifestSerializer
{
    private BundleManifest m_manifest;

    public BundleManifestSerializer(BundleManifest manifest)
    {
        m_manifest = manifest;
    }

    /// <summary>
    /// Writes name, crc, version and the asset count, then four indexed lines per asset, then the
    /// depends count followed by depend_N lines. The extra tab and newline writes only add leading
    /// whitespace or blank lines, which the reader trims or drops. Errors are logged, not thrown.
    /// </summary>
    public void Write(string manifestFullPath)
    {
        try
        {
            using (FileStream file = File.Open(manifestFullPath, FileMode.Create, FileAccess.Write))
            {
                StreamWriter writer = new StreamWriter(file);

                //save basic info
                WriteField(writer, "name", m_manifest.bundleName);
                WriteField(writer, "crc", m_manifest.bundleCRC);
                WriteField(writer, "version", m_manifest.version);
                // The count must come before the asset lines, since reading it is what creates the
                // slots they fill.
                WriteField(writer, "assets", m_manifest.assetCount);
                //save path
                for (var i = 0; i < m_manifest.assetCount; i++)
                {
                    if (i > 0)
                    {
                        writer.Write("\n");
                    }

                    AssetInfo info = m_manifest.GetAsset(i);
                    writer.Write("\t");
                    WriteFieldArray(writer, "path", i, info.path);
                    writer.Write("\t");
                    WriteFieldArray(writer, "guid", i, info.guid);
                    writer.Write("\t");
                    WriteFieldArray(writer, "type", i, info.type.ToString());
                    writer.Write("\t");
                    WriteFieldArray(writer, "alias", i, info.alias);
                }

                // As with assets, the count line creates the dependency slots that the depend_N
                // lines fill on read.
                WriteField(writer, "depends", m_manifest.dependBundles.Count);
                for (int i = 0; i < m_manifest.dependBundles.Count; i++)
                {
                    if (i > 0)
                    {
                        writer.Write("\n");
                    }

                    writer.Write("\t");
                    WriteFieldArray(writer, "depend", i, m_manifest.dependBundles[i]);
                }

                // Needed because only the FileStream is disposed; without the flush, text still
                // buffered in the StreamWriter would be lost.
                writer.Flush();
            }
        }
        catch (Exception ex)
        {
            Debug.LogError(ex.Message);
        }
    }

    public void Read(string manifestFullPath)
    {
        ReadFromText(AssetFile.ReadText(manifestFullPath));
    }

    /// <summary>
    /// Splits on CR and LF, dropping empty lines, and handles only lines with exactly one =. A
    /// value that itself contains = splits into more parts, so that line is skipped. A field that
    /// throws is logged together with its line, and reading continues. For example, "\tguid_2 =
    /// abc" sets the guid of asset 2.
    /// </summary>
    public void ReadFromText(string text)
    {
        string[] lines = text.Split(new char[] { '\r', '\n', }, StringSplitOptions.RemoveEmptyEntries);

        for (int lineCounter = 0; lineCounter < lines.Length; lineCounter++)
        {
            /*
             * title = value
             */
            string[] strs = lines[lineCounter].Split(new char[] { '=' });
            if (strs.Length == 2)
            {
                // Keys are lowercased, so "Name" matches "name"; values keep their case and are
                // only trimmed.
                string field_title = strs[0].Trim().ToLower();
                string field_value = strs[1].Trim();

                try
                {
                    ReadField(field_title, field_value);
                }
                catch (Exception ex)
                {
                    Debug.LogError(ex.Message);
                    Debug.LogError("\"" + lines[lineCounter] + "\"");
                }
            }
        }
    }

    private void WriteField(StreamWriter writer, string key, object obj)
    {
        writer.WriteLine(key + " = " + obj.ToString());
    }

    private void WriteFieldArray(StreamWriter writer, string key, int index, object obj)
    {
        // A null value becomes empty text, so a missing alias is written as "alias_0 = " and read
        // back as an empty string.
        writer.WriteLine(key + "_" + index.ToString() + " = " + (obj == null ? string.Empty : obj.ToString()));
    }

    /// <summary>
    /// Fixed keys set scalars or counts. Any other key of the form word_index goes to
    /// ReadFieldArray: "path_12" splits into "path" and 12. A key with more than one underscore is
    /// dropped, and a non-numeric index throws and is logged by the caller.
    /// </summary>
    private void ReadField(string key, string value)
    {
        switch (key)
        {
            case "name":
                m_manifest.bundleName = value;
                break;
            case "crc":
                m_manifest.bundleCRC = uint.Parse(value);
                break;
            case "version":
                m_manifest.version = int.Parse(value);
                break;
            case "assets":
                m_manifest.assetCount = int.Parse(value);
                break;
            case "depends":
                // Replaces the dependency list with one holding that many empty names. A fresh
                // list's Capacity equals the requested size, so the loop fills exactly that many
                // slots.
                m_manifest.dependBundles = new List<string>(int.Parse(value));
                while (m_manifest.dependBundles.Count < m_manifest.dependBundles.Capacity)
                {
                    m_manifest.dependBundles.Add(string.Empty);
                }
                break;
            default:
                string[] keys = key.Split('_');
                if (keys.Length == 2)
                {
                    ReadFieldArray(keys[0], int.Parse(keys[1]), value);
                }
                break;
        }
    }

    /// <summary>
    /// Indices outside the slots made by the assets or depends count are ignored, so array lines
    /// that come before their count line are lost.
    /// </summary>
    private void ReadFieldArray(string key, int index, string value)
    {
        switch (key)
        {
            case "path":
                if (0 <= index && index < m_manifest.assetCount)
                {
                    m_manifest.GetAsset(index).path = value;
                }
                break;
            case "guid":
                if (0 <= index && index < m_manifest.assetCount)
                {
                    m_manifest.GetAsset(index).guid = value;
                }
                break;
            case "type":
                if (0 <= index && index < m_manifest.assetCount)
                {
                    try
                    {
                        // An unrecognised type name becomes AssetType.Unknown instead of failing
                        // the line.
                        m_manifest.GetAsset(index).type = (AssetType)Enum.Parse(typeof(AssetType), value);
                    }
                    catch (Exception)
                    {
                        m_manifest.GetAsset(index).type = AssetType.Unknown;

                    }
                }
                break;
            case "alias":
                if (0 <= index && index < m_manifest.assetCount)
                {
                    m_manifest.GetAsset(index).alias = value;
                }
                break;
            case "depend":
                if (0 <= index && index < m_manifest.dependBundles.Count)
                {
                    m_manifest.dependBundles[index] = value;
                }
                break;
        }
    }
}

public static class FileUtility
{
    public static string[] ReadTextLines(string path)
    {
        path = AssetFile.GetRealPath(path);
        Debug.Log("ReadStreamingAssetTextLines>" + path);
        if (!path.Contains("://"))
        {
            path = "file://" + path;
        }
        Debug.Log("WWW>" + path);
        string[] array;
        WWW www = new WWW(path);
        while (!www.isDone)
        {
            System.Threading.Thread.Sleep(1);
        }
        if (!string.IsNullOrEmpty(www.error))
        {
            Debug.LogError(www.error);
            return new string[0];
        }
        array = www.text.Split('\n');

        return array;
    }

    /// <summary>
    /// Uses the same blocking wait, but stops waiting after 5 seconds of real time. Errors are
    /// logged, and the bundle, possibly null, is still returned.
    /// </summary>
    public static AssetBundle LoadAssetBundle(string path)
    {
        if (!path.Contains("://"))
        {
            path="file://" + path;
        }

        Debug.Log("[[[LoadBundle]]]" + path);

        WWW bundlePack = new WWW(path);
        // Time.realtimeSinceStartup ignores timeScale, so the 5-second limit holds even when game
        // time is slowed or paused.
        float overtime = Time.realtimeSinceStartup + 5;

        while (!bundlePack.isDone)
        {
            if (Time.realtimeSinceStartup >= overtime)
            {
                Debug.LogError("强制退出:" + path);
                break;
            }
            System.Threading.Thread.Sleep(1);
        }

        AssetBundle bundleObj = bundlePack.assetBundle;

        if (!string.IsNullOrEmpty(bundlePack.error))
        {
            Debug.LogError(bundlePack.error);
        }

        return bundleObj;
    }
}

#endregion
