/*
 * A serializable record of one asset in a bundle: its path, GUID, a short name derived from the
 * path, and a state that callers may change later. The name is computed once, by taking the part
 * after the last directory separator and then dropping the extension.
 */
using System;
using UnityEngine;


namespace EasyBundle
{
    [Serializable]
    public class BundleAssetInfo
    {
        [SerializeField]
        private string m_path;
        [SerializeField]
        private string m_assetNmae;
        [SerializeField]
        private string m_guid;
        [SerializeField]
        private BundleAssetState m_state;

        /// <summary>
        /// Copies all four serialized fields, so the copy's state can then be changed without
        /// touching the source.
        /// </summary>
        public BundleAssetInfo(BundleAssetInfo other)
        {
            this.path = other.path;
            this.guid = other.guid;
            this.m_assetNmae = other.m_assetNmae;
            this.m_state = other.m_state;
        }
        public BundleAssetInfo(string path, string guid)
        {
            this.path = path;
            this.guid = guid;
            // Example: "Assets/UI/icon.png" gives "icon.png" from GetFilename, then "icon" here.
            m_assetNmae = GetMainFilename(GetFilename(path));
        }
        private static string GetMainFilename(string filename)
        {
            // 扩展名和主文件名分隔符
            int extSptr = filename.LastIndexOf('.');
            // Only the last dot is cut, so "a.b.prefab" becomes "a.b"; a name with no dot comes
            // back unchanged.
            if (0 <= extSptr)
            {
                filename = filename.Substring(0, extSptr);
            }
            return filename;
        }
        private static string GetFilename(string path)
        {
            // Both '/' and '\\' are accepted, and the later one wins; LastIndexOf returns -1 when
            // a separator is absent, so the result stays below zero only if neither occurs.
            int nameSptr = Mathf.Max(path.LastIndexOf('/'), path.LastIndexOf('\\'));
            if (0 <= nameSptr)
            {
                return path.Substring(nameSptr + 1);
            }
            return path;
        }

        #region 对外提供协议
        // 引用资源名
        public string assetName
        {
            get { return m_assetNmae; }
        }
        // 资源路径
        public string path
        {
            get { return this.m_path; }
            private set { this.m_path = value; }
        }
        // 资源GUID
        public string guid
        {
            get { return this.m_guid; }
            private set { this.m_guid = value; }
        }
        // 资源状态
        public BundleAssetState state
        {
            get { return this.m_state; }
            set { this.m_state = value; }
        }
        #endregion
    }
}
