/*
 * Instantiates a prefab as a child of a given transform and copies the prefab's local position,
 * rotation and scale. The component does this for its own prefab field on Awake, and AssetLink
 * calls Create directly.
 */
using UnityEngine;

namespace EasyAssets
{
    public class Link : MonoBehaviour
    {
        /// <summary>
        /// 要链接进来的对象
        /// </summary>
        public GameObject prefab;

        private void Awake()
        {
            if (null == prefab)
            {
                Debug.LogWarning("资源丢失!");
                return;
            }
            else
            {
                Create(this.transform, prefab);
            }
        }

        /// <summary>
        /// 直接使用Prefab的方法
        /// </summary>
        public static GameObject Create(Transform transform, GameObject prefab)
        {
            GameObject go = Object.Instantiate(prefab) as GameObject;
            go.name = prefab.name;
            // Local values are copied after parenting because setting parent keeps the world pose
            // and changes the local values.
            go.transform.parent = transform;
            go.transform.localPosition = prefab.transform.localPosition;
            go.transform.localEulerAngles = prefab.transform.localEulerAngles;
            go.transform.localScale = prefab.transform.localScale;
            return go;

        }

    }

}
