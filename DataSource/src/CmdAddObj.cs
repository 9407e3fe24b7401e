/*
 * Clones a prefab under a parent, applies the configured local transform values, then may move it
 * under the main street according to placeType.
 */
using UnityEngine;

public class CmdAddObj : CmdBase
{
    public GameObject prefab;
    [SerializeField]
    private Transform m_parent;
    public AddObjPlaceType placeType;
    public Vector3 localScale = Vector3.one;
    public Vector3 localPosition = Vector3.zero;
    public Vector3 localEulerRotate = Vector3.zero;

    public Transform parent
    {
        get
        {
            // With no assigned parent, the clone goes under this object.
            if (m_parent == null) return transform;
            return m_parent;
        }
    }

    protected override void OnDo()
    {
        if (null == prefab) return;
        var go = CreateUtility.CloneTo(prefab, parent).transform;
        go.localScale = localScale;
        go.localPosition = localPosition;
        go.localEulerAngles = localEulerRotate;
        // Runs after the local values are set; assigning Transform.parent keeps world pose, so
        // those values stay relative to the first parent.
        MoveToPlaceTarget(go, placeType);
    }

    public static void MoveToPlaceTarget(Transform tf, AddObjPlaceType placeType)
    {
        if (placeType == AddObjPlaceType.Street)
        {
            var street = Cat.mainStreet;
            if (null != street)
            {
                tf.parent = street.transform;
            }
        }
    }
}
