/*
 * Attaches a prefab to a named bone of the main player, by Add or Set, then applies rotation,
 * offset and scale and may move it to the street.
 */
using UnityEngine;

public class CmdPlayerAddObj : CmdBase
{
    public enum Mode
    {
        Add,
        Set,
        CleanAndAdd,
    }

    public string boneName;

    public GameObject prefab;

    public AddObjPlaceType placeType;

    public bool add = true;

    public Vector3 rotate = Vector3.zero;

    public Vector3 offset = Vector3.zero;

    public Vector3 scale = Vector3.one;

    protected override void OnDo()
    {
        Transform target;
        if (add)
        {
            target = Player.main.transform.Add(boneName, prefab).transform;
        }
        else
        {
            target = Player.main.transform.Set(boneName, prefab).transform;
        }
        target.localEulerAngles = rotate;
        target.localPosition = offset;
        target.localScale = scale;
        // Reparenting keeps world pose, so the local values were applied relative to the bone.
        CmdAddObj.MoveToPlaceTarget(target, placeType);
    }
}
