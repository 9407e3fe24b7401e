/*
 * Gives each component type one lazily created instance, and keeps the current bundle list.
 * Single<T>.main returns the cached instance, otherwise one found in the scene, otherwise T added
 * to a new GameObject.
 */
using System.Linq;
using System.Collections.Generic;
using UnityEngine;
namespace EasyBundle
{
    public class Single<T> : MonoBehaviour where T : MonoBehaviour
    {
        private static T m_main = null;
        public static T main
        {
            get
            {
                if (null == m_main)
                {
                    m_main = FindObjectOfType<T>();
                    if (null == m_main)
                    {
                        m_main = new GameObject().AddComponent<T>();
                    }
                }
                return m_main;
            }
        }
    }
    public class BundleMngr : Single<BundleMngr>
    {
        List<BundleInfo> bundles = new List<BundleInfo>();
        public void Refresh(BundleInfo[] infos)
        {
            bundles.Clear();
            bundles.AddRange(infos);
        }

        /// <summary>
        /// Returns a copy, so callers cannot change the stored list; Refresh replaces the list's
        /// whole contents.
        /// </summary>
        public BundleInfo[] bundleArray { get { return bundles.ToArray(); } }
    }
}
