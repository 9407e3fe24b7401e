// Stand-in for the BundleManager asset-bundle plug-in's data types, written from how the game uses
// them: BundleData is one entry of the bundle list that BundleDataMngr reads with LitJson
// (JsonMapper.ToObject<List<BundleData>>), so it is plain public fields; BuildPlatform names the
// platform folder in the download URL (AssetConfigData.GetDownloadURL).
using System.Collections.Generic;

public class BundleData
{
    public string name;

    /// <summary>Name of the bundle this one depends on, or empty.</summary>
    public string parent = "";

    /// <summary>Asset paths in the bundle.</summary>
    public List<string> includs = new List<string>();

    /// <summary>GUIDs of the assets in includs, in the same order.</summary>
    public List<string> includeGUIDs = new List<string>();

    /// <summary>Asset GUID to the alias the game loads it by.</summary>
    public Dictionary<string, string> guidToAlias = new Dictionary<string, string>();
}

public enum BuildPlatform
{
    Android,
}
