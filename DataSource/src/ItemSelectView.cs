/*
 * Shows up to MAX_ITEM_COUNT skill items from the user's skill controller, then opens the
 * "/BeginRunning" view once ANI_LENGTH seconds have passed. LoadData refreshes the controller,
 * reuses or clones the item objects, and gives each one its index before the grid is laid out.
 * PlayAni is reached through the WaitSeconds coroutine. It finds the scene's start animation,
 * moves the current role forward with iTween, sets the role's animator to Run and restarts the end
 * timer.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

using DataSource;

public class ItemSelectView : MonoBehaviour 
{
    private const int       MAX_ITEM_COUNT  =   2;
    private const float     WAIT_SECONDS    = 0.0f;

    public GameObject   itemPrefab;
    public GameObject   itemParent;

    public float    moveDistance        = 15.0f;
    public float    moveTimeLength      = 4.0f;
    public float    ANI_LENGTH          = 3.5f;

    /// <summary>
    /// A negative value means no navigation is pending; Start sets it to Time.time + ANI_LENGTH.
    /// </summary>
    private float   m_fEndTime          = -1;
    private bool    m_bPlayAni          = false;

    private List<GameObject> m_listItem = new List<GameObject>();
    private List<SkillName> listCastSK = new List<SkillName>();

    void Start () 
    {       
        m_fEndTime  = Time.time + ANI_LENGTH;

        LoadData();
    }

    void Update () 
    {
        if (m_fEndTime < 0) { return; }
        
        // With ANI_LENGTH 3.5 and a start at 10.0 s, this opens the view in the first frame at or
        // after 13.5 s.
        if (Time.time >= m_fEndTime) { UINavigation.main.Open("/BeginRunning"); }
    }

    private void LoadData()
    {
        SkillController sc = User.main.itemMngr.skillCtrl;
        // Refresh runs first so that Count and the per-index skills match the item manager's
        // current state.
        sc.Refresh(User.main.itemMngr);

        // Both limits apply: with 5 skills only indices 0 and 1 are shown, and with 1 skill only
        // index 0.
        for(int i=0; i<sc.Count && i<MAX_ITEM_COUNT; i++)
        {
            GameObject go   = null;

            // Item objects are cached in m_listItem and reused on later loads; new clones are only
            // made for indices beyond the cache.
            if (i >= m_listItem.Count)
            {
                go  = CreateUtility.CloneTo(itemPrefab, itemParent.transform);
                m_listItem.Add( go );   
            }
            else if(i < m_listItem.Count && i >= 0)
            {
                go  = m_listItem[i];
            }
            else
            {
                continue;
            }
            
            // Each item is hidden and its local transform reset to identity before SetItemSkill
            // receives its index.
            go.SetActive(false);
            go.transform.localPosition  = Vector3.zero;
            go.transform.localRotation  = Quaternion.identity;
            go.transform.localScale     = Vector3.one;

            go.GetComponent<StartSelectItemUnit>().SetItemSkill(i, sc);
        }
        
        // Reposition runs after all items are set up, so the grid lays out the final set.
        itemParent.GetComponent<UIGrid>().Reposition();
    }

    private void PlayAni()
    {
        GameObject goPlayAni    = GameObject.Find("MenuSceneStartAni");
        
        if(goPlayAni != null)
        {
            Animation anim      = goPlayAni.GetComponent<Animation>();

            // Restarting the end timer means "/BeginRunning" opens ANI_LENGTH seconds after the
            // animation starts rather than after Start.
            m_fEndTime = Time.time + ANI_LENGTH;
            
            GameObject role = MainRoleChange.main.GetRole(User.main.currentRoleId);
            
            // Moves the role by moveDistance on z over moveTimeLength seconds at constant speed,
            // once; with 15 and 4 that is 3.75 units per second.
            iTween.MoveAdd( role, iTween.Hash(
                "looptype", iTween.LoopType.none,
                "amount", new Vector3(0.0f, 0.0f, moveDistance),
                "easetype", iTween.EaseType.linear,
                "time", moveTimeLength
            ) );

            AnimatorController ctrl = role.GetComponent<AnimatorController>();
            if(null != ctrl) {
                ctrl.state = AnimStateID.Run;
            } else {
                Debug.LogError("角色" + role.name + "没有Animator Controller!");
            }
            
            // The result of Animation.Play is stored, and WaitSeconds only calls PlayAni while it
            // is false.
            m_bPlayAni = anim.Play();
        }

    }

    IEnumerator WaitSeconds()
    {
        yield return new WaitForSeconds(WAIT_SECONDS); 
        if(!m_bPlayAni) { PlayAni(); }
    }
}
