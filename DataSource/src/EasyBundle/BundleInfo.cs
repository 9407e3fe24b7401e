/*
 * A bundle is described by a component on a GameObject, and bundles nest through the Transform
 * hierarchy. A bundle's name is its GameObject's name, and its parent and children are the nearest
 * BundleInfo components one level up or down. The serializable Data holds the included assets and
 * the dependencies. SyncData copies the hierarchy-derived names into Data, and ToJson calls it
 * before LitJson serializes Data. CheckParentInclude walks up through the ancestor bundles to tell
 * whether an asset is already covered there, either by an include or by a depend marked
 * DependInclude.
 */
using System;
using UnityEngine;
using System.Collections.Generic;
// Json序列化解析库
using LitJson;


namespace EasyBundle
{
    public class BundleInfo : MonoBehaviour
    {
        [Serializable]
        public class Data
        {
            public string bundleName;             // 包名
            public string parentBundleName;       // 父包名   

            public List<BundleAssetInfo> includes = new List<BundleAssetInfo>(); // 本次打包文件
            public List<BundleAssetInfo> depends  = new List<BundleAssetInfo>(); // 依赖包文件
        }
        // 同步数据
        [HideInInspector]
        public Data data = new Data();

        public string ToJson()
        {
            // The names in Data are not kept current with the hierarchy, so they must be synced
            // here or the JSON could carry stale or empty names.
            SyncData();
            var result = JsonMapper.ToJson(data);
            return JsonFormatter.PrettyPrint(result);
        }
        /// <summary>
        /// 将打包信息导出为表格类型
        /// </summary>
        /// <param name="dest">表格的节点父对象</param>
        public void ExportBundleConfig(EasyConfig dest)
        {
            EasyConfig.Node line = new EasyConfig.Node();
            dest.Add(this.bundleName, line);
        }
        // 该信息结构是否是根包
        public bool isRoot
        {
            get
            {
                // This also counts as root when the parent Transform exists but has no BundleInfo
                // component.
                return null == parent;
            }
        }
        // 是否包含对应路径的打包文件
        public bool ContainsInclude(string assetPath)
        {
            foreach (BundleAssetInfo p in data.includes)
            {
                if (p.path == assetPath)
                {
                    return true;
                }
            }
            return false;
        }
        // 是否包含对应路径的依赖项
        public bool ContainsDependsInclude(string assetPath)
        {
            foreach (BundleAssetInfo p in data.depends)
            {
                // Only depends in the DependInclude state count; depends in any other state are
                // ignored.
                if (p.state == BundleAssetState.DependInclude &&
                    p.path == assetPath)
                {
                    return true;
                }
            }
            return false;
        }
        // 同步数据
        public void SyncData()
        {
            data.bundleName = this.bundleName;
            // A root bundle gets an empty string rather than null.
            data.parentBundleName = (null != parent) ? parent.bundleName : string.Empty;
        }

        #region 对外访问协议
        // 包名称
        public string bundleName
        {
            get { return this.name; }
        }
        // 父包
        public BundleInfo parent
        {
            get
            {
                Transform p = this.transform.parent;
                if (null != p)
                {
                    // Only the immediate parent is checked, so a plain GameObject sitting between
                    // two bundles ends the chain there.
                    return p.GetComponent<BundleInfo>();
                }
                return null;
            }
        }
        // 子包集合
        public BundleInfo[] childs
        {
            get
            {
                List<BundleInfo> result = new List<BundleInfo>();
                // Iterating a Transform yields only its direct children; children without a
                // BundleInfo are skipped and not searched further down.
                foreach (Transform p in this.transform)
                {
                    BundleInfo info = p.GetComponent<BundleInfo>();
                    if (null != info)
                    {
                        result.Add(info);
                    }
                }
                return result.ToArray();
            }
        }
        // 当前包包含的资源路径
        public string[] includePaths
        {
            get
            {
                List<string> result = new List<string>();
                foreach (BundleAssetInfo p in data.includes)
                {
                    result.Add(p.path);
                }
                return result.ToArray();
            }
        }
        // 各级父包是否已包含对应路径
        public bool CheckParentInclude(string assetPath)
        {
            // The search starts at the parent, so this bundle's own lists are never checked. For C
            // under B under root A, it checks B and then A, and it stops when it reaches a bundle
            // with no parent bundle.
            BundleInfo p = this.parent;
            while (null != p)
            {
                if (p.ContainsInclude(assetPath))
                {
                    return true;
                }
                if (p.ContainsDependsInclude(assetPath))
                {
                    return true;
                }
                p = p.parent;
            }
            return false;
        }
        #endregion
    }
}
