/*
 * Mounts an instance of the prefab on the named bone of the main player at start, and destroys
 * that instance when this component is destroyed.
 */
using UnityEngine;

public class PlayerChildObjCtrl : MonoBehaviour 
{
    public string boneName;
    public GameObject prefab;

    [SerializeField]
    private GameObject m_instance = null;

    void Start()
    {
        // Cleared first so a value serialized into the field is never destroyed later as if this
        // component had made it.
        m_instance = null;
        if (null != prefab && !string.IsNullOrEmpty(boneName))
        {
            var instanceComponent = MountUtility.Add(Player.main.transform, boneName, prefab);
            if (null != instanceComponent)
            {
                m_instance = instanceComponent.gameObject;
            }
        }
    }

    void OnDestroy()
    {
        if (null != m_instance)
        {
            CreateUtility.Destroy(m_instance);
            m_instance = null;
        }
    }
}
