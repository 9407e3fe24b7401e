/*
 * A component that only holds a public list of BundleInfo.Data entries.
 */
using EasyAssets;
using System.Collections.Generic;
using UnityEngine;

namespace EasyBundle
{
    public class BundleTable : MonoBehaviour
    {
        public List<BundleInfo.Data> bundles = new List<BundleInfo.Data>();
    }
}
