/// <summary>
/// Plain data holders: BundleBuildState records a bundle's build state, defaulting version, size
/// and change time to -1, and BMConfiger holds bundle build and download settings.
/// </summary>
public class BundleBuildState
{
    public string bundleName = string.Empty;
    public uint crc;
    public string[] lastBuildDependencies;
    public int version = -1;
    public long size = -1L;
    public long changeTime = -1L;
    
}
public class BMConfiger
{
    public bool deterministicBundle;
    public bool useCRC;
    public int bmVersion;
    public bool compress = true;
    public string bundleSuffix = "assetBundle";
    public string buildOutputPath = string.Empty;
    public bool useCache = true;
    public int downloadThreadsCount = 1;
    public int downloadRetryTime = 2;
}
