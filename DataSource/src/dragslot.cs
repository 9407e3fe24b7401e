/*
 * Lets the player drag dragobj along one axis through NGUI events and snaps it on release. OnDrag
 * records the starting positions on the first event, then moves the object by the pointer's
 * world-space change. OnPress hides this object's collider while it is held; on release after a
 * drag, it calls Drop and then notifies the shop. Drop uses the collider last hit under the
 * pointer to pick the nearest entry in position, or restores the start position when nothing was
 * hit.
 */
using UnityEngine;

public class dragslot : MonoBehaviour
{
    void Start()
    {

    }
    public enum Movement
    {
        Horizontal,
        Vertical
    }

    bool mIsDragging = false;
    Vector3 lastmousevec;
    Vector3 lastobjposition;
    Transform mTrans;

    public GameObject dragobj;
    public GameObject dragwithobj;   
    public float mainViewWidth;
	public float withViewWidth;
    public Movement move;
    public GameObject[] position;
    public shop_ui shop;
    
    void Awake()
    {
        // dragobj has to be assigned before Awake runs.
        mTrans = dragobj.transform;        
    }

    void OnDrag(Vector2 delta)
    {
		// NGUI gives touches IDs from 0 and the left mouse button -1, so drags with the right or
		// middle mouse button are ignored.
		if(UICamera.currentTouchID > -2)
		{
			// The first drag event moves nothing. It only stores the object's position for a
			// possible revert and the pointer's start point.
			if(!mIsDragging)
			{
				mIsDragging = true;
				lastobjposition  = mTrans.transform.position; //记录原始位置，用于释放时不符合条件回到原始位置	
                Vector3 vecmousepos = new Vector3(UICamera.currentTouch.pos.x, UICamera.currentTouch.pos.y, 0);  //记录按下时鼠标位置
                lastmousevec = UICamera.currentCamera.ScreenToWorldPoint(vecmousepos);
			}	 
			else		
			{             
                Vector3 vecmousepos = new Vector3(UICamera.currentTouch.pos.x, UICamera.currentTouch.pos.y, 0);
                vecmousepos = UICamera.currentCamera.ScreenToWorldPoint(vecmousepos);
                if (move == Movement.Vertical)
                {
                    float lenposy = vecmousepos.y - lastmousevec.y;
                    Vector3 newvec = new Vector3(mTrans.position.x, mTrans.position.y + lenposy, mTrans.position.z);
                    mTrans.position = newvec;
                }
                else
                {
                    float lenposx = vecmousepos.x - lastmousevec.x;                
                    Vector3 newvec = new Vector3(mTrans.position.x + lenposx, mTrans.position.y, mTrans.position.z);
                   mTrans.position = newvec;
                }
                lastmousevec = vecmousepos;
                if (shop != null)
                {
                    shop.DragNotify();
                }
			}	
		}     
    }
    void OnPress(bool isPressed)
    {
        Collider coll = collider;

        // Disabling the collider while pressed lets UICamera's hit test see whatever lies beneath.
        // Drop reads that result from UICamera.lastHit.
        if (coll != null)
            coll.enabled = !isPressed;
        if (!isPressed)
        {
            if (mIsDragging)
            {
                mIsDragging = false;
                Drop();
                if (shop != null)
                {
                    shop.DropNotify(dragobj);
                }
            }
        }
    }
    void Drop()
    {

        Collider hoveredCollider = UICamera.lastHit.collider;
        if (hoveredCollider != null)
        {
            Debug.Log("ondrop1");

            Vector3 vecparentpos = new Vector3(hoveredCollider.gameObject.transform.position.x, hoveredCollider.gameObject.transform.position.y, hoveredCollider.gameObject.transform.position.z);


            int findposition = 0;
            float mingap = 1000000;
            float offset = 0;
            float len = 0;
            Vector3 vecmousepos = new Vector3(UICamera.currentTouch.pos.x, UICamera.currentTouch.pos.y, 0);
            vecmousepos = UICamera.currentCamera.ScreenToWorldPoint(vecmousepos);

            // Picks the position entry whose x is nearest the hovered collider and shifts the
            // object by that gap. With hovered x 2.0 and entries at 1.0, 2.5 and 4.0, the offsets
            // are -1.0, 0.5 and 2.0, so the object moves +0.5.
            for (int i = 0; i < position.Length; i++)
            {
                float curoffset = position[i].transform.position.x - vecparentpos.x;
                len = Mathf.Abs(curoffset);
                if (len < mingap)
                {
                    offset = curoffset;
                    mingap = len;
                    findposition = i;
                }

            }

            Vector3 newvecpos = new Vector3(mTrans.position.x + offset, mTrans.position.y, mTrans.position.z);
            mTrans.position = newvecpos;
            // Keeps only the local x, resetting local y and z to 0.
            Vector3 vec = new Vector3(mTrans.localPosition.x, 0, 0);
            mTrans.localPosition = vec;
        }
        else
        {
            Debug.Log("ondrop2");

            mTrans.position = lastobjposition;
        }




    }   
}
