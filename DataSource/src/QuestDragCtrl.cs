/*
 * Enables the child UIDragObjects only when this object's widget bounds are larger than the clip
 * panel's region. It rechecks whenever the panel clip moves or the panel's PanelClipStretch
 * finishes rescaling.
 */
using UnityEngine;

public class QuestDragCtrl : MonoBehaviour 
{
    public UIPanel clipPanel;

	private Vector3 iniLocalPos = Vector3.zero;
	// Use this for initialization
	void Start () 
    {
		iniLocalPos = new Vector3 (gameObject.transform.localPosition.x,
		                          gameObject.transform.localPosition.y,
		                          gameObject.transform.localPosition.z);
		PanelClipStretch psc = clipPanel.GetComponent<PanelClipStretch> ();
		if (psc != null) {
			psc.OnPanelClipStretchFinished +=  OnPanelClipStretchFinished;
		}
		clipPanel.onClipMove = OnClipMoved;
	}
	
	void onDestroy() 
    {
		PanelClipStretch psc = clipPanel.GetComponentInChildren<PanelClipStretch> ();
		if (psc != null) {
			psc.OnPanelClipStretchFinished -=  OnPanelClipStretchFinished;
		}
		clipPanel.onClipMove = null;
	}


	void CalBounds()
	{
        // The position is reset to the start before measuring, so earlier drags do not shift the
        // bounds.
        gameObject.transform.localPosition = iniLocalPos;
        Bounds a = NGUIMath.CalculateRelativeWidgetBounds(gameObject.transform);
		bool bEnable = true;
		// Dragging is turned off only when the content fits in both width and height; for example,
		// 300x500 content in a 400x400 region stays draggable.
		if ( a.size.x < clipPanel.finalClipRegion.z  ) {
			if( a.size.y < clipPanel.finalClipRegion.w )
				bEnable = false;
		} 
		UIDragObject[] uidos = gameObject.GetComponentsInChildren<UIDragObject> ();
		if (uidos != null) {
			foreach( UIDragObject uido  in uidos)
				uido.enabled = bEnable;
		}
	}

	void OnPanelClipStretchFinished()
	{
		CalBounds();
	}

	void OnClipMoved(UIPanel panel)
	{
		CalBounds ();
	}


}
