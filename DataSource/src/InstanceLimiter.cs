/*
 * Caps how many clones made through a Controller exist at once. The Controller counts the clones
 * it creates and attaches an InstanceLimiter to each. When a clone is destroyed, its OnDestroy
 * calls back into the Controller with -1, which frees a slot.
 */
using System;
using UnityEngine;

public class InstanceLimiter : MonoBehaviour
{
    [Serializable]
    public class Controller
    {
        [SerializeField]
        private int m_maxInsCount = 2;
        private int m_currentEffectCount = 0;

        public Controller(int count)
        {
            m_maxInsCount = count;
        }

        public bool valid
        {
            // With a maximum of 2, a third CreateTo returns null until one of the first two clones
            // is destroyed.
            get { return m_currentEffectCount < m_maxInsCount; }
        }

        /// <summary>
        /// 创建Ｐｒｅｆａｂ并将其设置到ｐａｒｅｎｔ
        /// </summary>
        /// <param name="prefab"></param>
        /// <param name="parent"></param>
        /// <returns></returns>
        public GameObject CreateTo(GameObject prefab, Transform parent)
        {
            if (valid)
            {
                GameObject go = prefab.CloneTo(parent);
                // onCountStat is private to InstanceLimiter but reachable here because Controller
                // is nested inside it.
                go.AddComponent<InstanceLimiter>().onCountStat = OnStat;
                m_currentEffectCount++;
                go.transform.parent = parent;
                return go;
            }

            return null;
        }

        private void OnStat(int addCount)
        {
            m_currentEffectCount += addCount;
        }
    }

    void OnDestroy()
    {
        if (null != onCountStat)
        {
            onCountStat.Invoke(-1);
        }
    }

    private Action<int> onCountStat;
}
