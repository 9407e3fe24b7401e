/*
 * Keeps a clipped UIPanel consistent with the UIStretch on ParentAnchor. Awake rebuilds the
 * hierarchy: a root object takes this object's place under its old parent, and a scaling parent
 * sits under that root. This object then moves under the scaling parent, and all its former
 * children move into a new child that carries a width-based UIStretch copied from ParentAnchor. On
 * the first Update, MakeUniform gives the parent the inverse of ParentAnchor's scale and rescales
 * the panel's anchor offsets. A screen resize repeats this after half a second.
 */
using UnityEngine;
using System.Collections;

public class PanelClipStretch : MonoBehaviour 
{
	public Transform ParentAnchor;		// Need Clip By Parent Anchor
	public bool ClipForStretch = false;

	
	public event System.Action  OnPanelClipStretchFinished;

    private bool m_IsInit = false;
	private GameObject m_objParent = null;
	private GameObject m_objRoot = null;
	private GameObject m_objChild = null;

	/// <summary>
	/// Holds the panel anchor offsets captured in Init as left, top, right and bottom in x, y, z
	/// and w. MakeUniform always scales from these originals, so repeated runs do not compound.
	/// </summary>
	private Vector4 oldClipRange = Vector4.zero;

    void Awake()
    {
        UICamera.onScreenResize += ScreenSizeChanged;

        Init();
    }

	void Init()
	{
		m_objParent = new GameObject("Panel_Clipping_Parent");
		m_objRoot = new GameObject("Panel_Clipping_Parent_ROOT");
		m_objChild = new GameObject ("Panel_Clipping_Child");
		
		Transform ParentPanel = m_objParent.transform;
		Transform RootPanel = m_objRoot.transform;
		Transform ChildPanel = m_objChild.transform;
		if(null == ParentPanel)
			return ;
		
		// Parenting to this transform and zeroing local values puts the root exactly on this
		// object; moving it to the original parent then keeps that world pose.
		RootPanel.parent = transform;
		RootPanel.localPosition = Vector3.zero;
		RootPanel.localRotation = Quaternion.identity;
		RootPanel.localScale = new Vector3(1, 1, 1);
		RootPanel.parent = transform.parent;
		
		ParentPanel.parent = RootPanel;
		ParentPanel.localPosition = Vector3.zero;
		ParentPanel.localRotation = Quaternion.identity;
		ParentPanel.localScale = new Vector3(1, 1, 1);
		
		transform.parent = ParentPanel;

		ChildPanel.parent = ParentPanel;
		ChildPanel.localPosition = Vector3.zero;
		ChildPanel.localRotation = Quaternion.identity;
		ChildPanel.localScale = Vector3.one;
		
		UIStretch stretch = null;
		stretch = m_objChild.AddComponent<UIStretch> ();
		stretch.style = UIStretch.Style.BasedOnWidth;
		// ParentAnchor needs a UIStretch, whose camera and relative size are copied so the child
		// stretches the same way.
		stretch.uiCamera = ParentAnchor.GetComponent<UIStretch>().uiCamera;
		stretch.relativeSize.x = ParentAnchor.GetComponent<UIStretch>().relativeSize.x;
		stretch.relativeSize.y = ParentAnchor.GetComponent<UIStretch>().relativeSize.y;
		
		
		// Child 0 is taken each time because reparenting removes it from this transform, so the
		// loop ends once all original children have moved.
		while (transform.childCount > 0) {
			Transform tran = transform.GetChild(0);
			
			tran.parent = ChildPanel;
		}
		
		ChildPanel.parent = transform;



		UIPanel panelObj = gameObject.GetComponent<UIPanel>();
		if(panelObj != null)
		{
			oldClipRange.x = panelObj.leftAnchor.absolute;
			oldClipRange.y = panelObj.topAnchor.absolute;
			oldClipRange.z = panelObj.rightAnchor.absolute;
			oldClipRange.w = panelObj.bottomAnchor.absolute;
		}
	}

    void OnDestroy()
    {
        UICamera.onScreenResize -= ScreenSizeChanged;
    }

	// Update is called once per frame
	void Update () 
	{
        // Runs once and then disables itself, so Update stays off until the resize coroutine
        // re-enables it.
        if (!m_IsInit)
        {
            m_IsInit = true;
            enabled = false;
			MakeUniform();
        }
	}

	void MakeUniform()
	{
        m_objParent.transform.localScale = new Vector3(1, 1, 1);

        Vector3 localScale = ParentAnchor.localScale;
        Vector3 parentscale = m_objParent.transform.localScale;
		UIPanel panelObj = gameObject.GetComponent<UIPanel>();
		if(panelObj != null)
		{
			// For example, a left offset of 10 with a ParentAnchor x scale of 1.5 becomes (int)15;
			// fractions are truncated.
			panelObj.leftAnchor.absolute = (int) (oldClipRange.x * ParentAnchor.localScale.x);
			panelObj.rightAnchor.absolute = (int) (oldClipRange.z * ParentAnchor.localScale.x);
			panelObj.topAnchor.absolute = (int) (oldClipRange.y * ParentAnchor.localScale.y);
			panelObj.bottomAnchor.absolute = (int) (oldClipRange.w * ParentAnchor.localScale.y);
		}
        // The inverse cancels ParentAnchor's scale, so a scale of 2 gives the parent 0.5.
        parentscale.x = 1 / localScale.x;
        parentscale.y = 1 / localScale.y;
        parentscale.z = 1 / localScale.z;

        m_objParent.transform.localScale = parentscale;

        if (OnPanelClipStretchFinished != null)
        {
            OnPanelClipStretchFinished();
        }
    }

    void ScreenSizeChanged()
    {
        StartCoroutine(wait());
    }

    /// <summary>
    /// Waits half a second after a resize, then re-arms Update so MakeUniform runs on the next
    /// frame.
    /// </summary>
    IEnumerator wait()
    {
        yield return new WaitForSeconds(0.5f);
        enabled = true;
        m_IsInit = false;
    }
}
