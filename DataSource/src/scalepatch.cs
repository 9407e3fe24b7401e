/*
 * Sets this object's local scale to the reciprocal of zoomobj's on each axis, so a zoomobj scale
 * of 2 gives 0.5 and the two cancel out. In the editor it recalculates every frame; while playing,
 * only at Start and on UICamera screen resizes.
 */
using UnityEngine;

[ExecuteInEditMode]
public class scalepatch : MonoBehaviour {
    public Transform zoomobj;
// Use this for initialization
void Start () {
        //订阅屏幕事件
        UICamera.onScreenResize += this.ScreenSizeChanged;

        if (Application.isPlaying)
        {
            RealUpdate();
        }
}

    void OnDestroy()
    {
        // Unsubscribes so a destroyed instance is not called on later resizes.
        UICamera.onScreenResize -= this.ScreenSizeChanged;
    }

    void ScreenSizeChanged()
    {
        RealUpdate();
    }
// Update is called once per frame
    void Update () {
        if(!Application.isPlaying)
        {
            RealUpdate();
        }
    }

    void RealUpdate()
    {
        if(zoomobj != null)
        {
            float scalex = 1 / zoomobj.localScale.x;
            float scaley = 1 / zoomobj.localScale.y;
            float scalez = 1 / zoomobj.localScale.z;
            Vector3 scaleVec = new Vector3(scalex,scaley,scalez);
            gameObject.transform.localScale = scaleVec;

        }
    }
}
