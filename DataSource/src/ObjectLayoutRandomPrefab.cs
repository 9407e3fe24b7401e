/*
 * Picks one prefab from table at random when the object wakes. If an ObjectLayout is on the same
 * object, the pick becomes its prefab; otherwise a clone of the pick is parented under this
 * transform.
 */
using UnityEngine;

public class ObjectLayoutRandomPrefab : MonoBehaviour
{   
    public GameObject[] table;

    void Awake()
    {
        GameObject picked = table[Random.Range(0,table.Length)];

        var objectLayout = this.GetComponent<ObjectLayout>();

        //如果有objectlayout,则将选中的物体交给它
        if(null != objectLayout)
        {
            //将被选中的app物体交给ObjectLayout
            if(null != objectLayout && 0 < table.Length)
            {
                objectLayout.prefab = picked;
            }
        }
        //如果没有,则直接克隆到当前物体下
        else
        {
            CreateUtility.CloneTo(picked,transform);   
        }



    }
}
