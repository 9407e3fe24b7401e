/*
 * Builds the help list on Start. It clones unitPrefab once for each help string from CDataMngr,
 * names the clones "0.help", "1.help" and so on, and hands each its text through HelpUnit. It then
 * asks the UITable to lay them out.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 帮助
/// </summary>
public class SettingHelpView : MonoBehaviour
{
    public GameObject unitPrefab;
    private List<GameObject> m_listHelp = new List<GameObject>();
	// Use this for initialization
	void Start ()
    {
        LoadData();
	}

    void OnDestroy()
    {
        foreach (GameObject go in m_listHelp)
        {
            // Destroy is deferred and only valid while playing; DestroyImmediate covers edit mode.
            if (Application.isPlaying)
            {
                Destroy(go);
            }
            else
            {
                DestroyImmediate(go);
            }
        }
    }

    void LoadData()
    {
        List<string> helpList = DataSource.CDataMngr.GetHelpList();
        int index = 0;
        foreach (string helpStr in helpList)
        {
            GameObject unitObj = CreateUtility.CloneTo(unitPrefab, this.gameObject.transform);
            unitObj.transform.localPosition = Vector3.zero;
            unitObj.transform.localScale = Vector3.one;
            unitObj.name = index + ".help";
            unitObj.SetActive(true);
            unitObj.GetComponent<PrefabLink>().loaded = true;
            HelpUnit hu = unitObj.GetComponentInChildren<HelpUnit>();
            hu.SetHelpInfo(helpStr);
            index ++;
        }
        //重排
        UITable table = this.gameObject.GetComponent<UITable>();
        // Sets the table's flag so it repositions its children on its next update, after the new
        // units exist.
        table.repositionNow = true;
    }
}
