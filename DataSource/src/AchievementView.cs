/*
 * Builds the achievement list when the view starts. It first asks the achievement manager to
 * recheck the level-up and unlocked-role-count achievements, then clones one row per ID in the
 * manager's sorted order and lets each row fill itself.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class AchievementView : MonoBehaviour {
	
	///列表上方的单个列表元素
	public GameObject elementPrefab;
	///显示当前列表数据成就的父节点
	public GameObject parentObj;
	
	///成就显示列表
	private List<GameObject> m_listElement = new List<GameObject>();

    void Start()
    {
        AchieveMngr.main.CheckAndUpdateAchievement(DataSource.AchievementType.ACH_LV_UP);
        AchieveMngr.main.CheckAndUpdateAchievement(DataSource.AchievementType.ACH_UNLOCK_ROLE_COUNT);
        LoadAchievements();
    }
	void OnDestroy()
	{
	}
	///加载成就数据，生成对应列表
	private void LoadAchievements()
	{
        int nIdx = 0;
        foreach (string strID in AchieveMngr.main.SortedList)
        {	
            // Each clone's local transform is reset so its placement comes only from the grid.
            GameObject elementObj = CreateUtility.CloneTo(elementPrefab, parentObj.transform);
            elementObj.transform.localPosition = Vector3.zero;
            elementObj.transform.localRotation = Quaternion.identity;
            elementObj.transform.localScale = Vector3.one;
            // Names carry the zero-padded index, e.g. "0000000012.achievement", which keeps the
            // grid's order by name.
            elementObj.name = nIdx.ToString("D10") + ".achievement";
            elementObj.GetComponent<PrefabLink>().loaded = true;
            elementObj.GetComponentInChildren<AchievementElement>().SetAchievement(strID);
            nIdx++;
        }
		// Reposition runs once, after every row has been cloned and named.
		parentObj.GetComponent<UIGrid>().Reposition();	
	}
}
