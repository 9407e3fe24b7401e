namespace EasyBundle
{
    /// <summary>
    /// 资源状态 of a bundle's depend entry. The default, 0, is a plain depend; DependInclude marks
    /// a depend that the bundle also includes.
    /// </summary>
    public enum BundleAssetState
    {
        DependInclude = 1,
    }
}
