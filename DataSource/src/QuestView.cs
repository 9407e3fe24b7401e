/*
 * Submits completed quests, then fills one slot per id in QuestManager's quest list, pairing the
 * i-th id with the i-th questItem. The list must not be longer than questItem.
 */
using UnityEngine;

public class QuestView : MonoBehaviour {
    public GameObject[] questItem;
	// Use this for initialization
	void Start () 
    {
        UpdateQuest();
	}
	
    void OnDestroy()
    {

    }

	void OnComplete(int nResult, string strQuestID)
	{
		if (nResult == 0) {
			UpdateQuest();
		}
	}

    void UpdateQuest()
    {

        QuestManager.main.SubmitCompletedQuest();
		int i = 0;
		foreach (string str in QuestManager.main.questList.ToArray()) {
			QuestItemView view = questItem[i].GetComponentInChildren<QuestItemView>();
            view.SetItem(i, str);
            i++;
        }
    }

}
