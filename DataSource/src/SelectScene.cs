/*
 * A horizontal level carousel. LoadAllLevels clones one SceneInfo card and one page dot per level,
 * picks the starting index, lays out both grids, and moves the strip to that index. Drag records
 * the direction from the first delta of a gesture. DragEnd moves the index by one, tweens the
 * strip to -index × CELL_WIDTH, and refreshes the award items and the highlight dot. OnStart pays
 * the start cost and switches the level, and the onLevelChanged handler starts the game.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class SelectScene : MonoBehaviour 
{
    /// <summary>
    /// Width of one card. The strip at x = -index × 650 shows that card; for example, index 2 puts
    /// it at -1300.
    /// </summary>
    private const int CELL_WIDTH = 650;
    /// <summary>
    /// Seconds to slide one full cell. DragEnd scales this by the distance that is left to travel.
    /// </summary>
    private const float DURATION = 0.7f;
    /// <summary>
    /// LEFT means the drag moved left (negative delta.x), which advances to the next card. RIGHT
    /// goes back to the previous one.
    /// </summary>
    private enum Direction
    {
        NONE,
        LEFT,
        RIGHT
    }

    public GameObject scenePrefab;
    public GameObject sceneParent;
    public GameObject[] arrItem;
	public GameObject[] questItem;
    public UISprite dotIns;
    public GameObject dotParent;
    public GameObject highlightDot;

    private int m_nCurIndex = 0;
    private Direction eDirection = Direction.NONE;
    /// <summary>
    /// Set by the first Drag call of a gesture and cleared in DragEnd, so only the first delta
    /// decides the direction.
    /// </summary>
    private bool m_bPress;

    private List<GameObject> m_listScene = new List<GameObject>();//关卡列表
    private List<GameObject> m_listDot = new List<GameObject>(); //点点列表

    /// <summary>
    /// Saved UI parameter for this screen, holding a level name to preselect. It is cleared once a
    /// level matches it.
    /// </summary>
    private LocalData m_selectChange = new LocalData((object)ENUM_UI_PARAM.E_UI_SELECTSCENE);

	void Start () 
    {
        LoadAllLevels();
        UpdateQuest();
        LevelMngr.main.onLevelChanged += OnLevelChanged;
	}

    void OnDestroy()
    {
        if (LevelMngr.main != null)
        {
            LevelMngr.main.onLevelChanged -= OnLevelChanged;
        }
    }

    void LoadAllLevels()
    {
        if (scenePrefab == null)
        {
            return;
        }

        string name = m_selectChange.GetString();
        bool match = false;

        Debug.Log(">>>>>>>>>>>>>>>>level count=" + DataSource.CDataMngr.levelDataCount);
        for (int i = 0; i < DataSource.CDataMngr.levelDataCount; ++i)
        {
            
            GameObject sceneObj = CreateUtility.CloneTo(scenePrefab, sceneParent.transform);
            sceneObj.transform.localScale = Vector3.one;
            sceneObj.transform.localPosition = Vector3.zero;
            sceneObj.transform.localRotation = Quaternion.identity;

            sceneObj.SetActive(true);
            sceneObj.GetComponent<PrefabLink>().loaded = true;
            //添加关卡
            m_listScene.Add(sceneObj);

            UISprite dotSprite = (UISprite)UnityEngine.Object.Instantiate(dotIns);
            dotSprite.transform.parent = dotParent.transform;
            dotSprite.transform.localScale = Vector3.one;
            dotSprite.transform.localPosition = Vector3.zero;
            dotSprite.gameObject.SetActive(true);
            //添加点点
            m_listDot.Add(dotSprite.gameObject);

            DataSource.LevelData ld = DataSource.CDataMngr.GetLevelDataByIndex(i);

            SceneInfo si = sceneObj.GetComponentInChildren<SceneInfo>();
            if (si != null)
            {
                si.SetSceneInfo(ld);
            }

            // The saved name wins over the user's current level: match stops a later current-level
            // entry from overriding it. For example, with the current level at index 1 and the
            // saved name at index 3, the index goes 1 then 3. With the saved name at 1 and the
            // current level at 3, it stays 1.
            if (ld.name == name )
            {
                m_nCurIndex = i;
                m_selectChange.SetString(string.Empty);
                match = true;
            }
            else if( !match && (ld.name == User.main.levelData.currentLevelName) )
            {
                m_nCurIndex = i;
            }
        }
        //重排图片
        UIGrid grid = sceneParent.GetComponent<UIGrid>();
        grid.Reposition();
        //重排点点
        UIGrid dotGrid = dotParent.GetComponent<UIGrid>();
        dotGrid.Reposition();

        //定位当前场景
        SetCurrentScene();
        RefreshItem();

        // Read after dotGrid.Reposition, so the chosen dot's x position is already laid out.
        highlightDot.transform.localPosition = new Vector3(m_listDot[m_nCurIndex].transform.localPosition.x, dotParent.transform.localPosition.y, 0);
    }

    void SetCurrentScene()
    {
        sceneParent.transform.localPosition = new Vector3(-m_nCurIndex * CELL_WIDTH, 0, 0);
    }

	public void Drag(Vector2 delta)
    {
        //否则等待输入
        if (m_bPress)
        {
            return;
        }

        if (delta.x < 0)
        {
            this.eDirection = Direction.LEFT;
        }
        else if (delta.x > 0)
        {
            this.eDirection = Direction.RIGHT;
        }
        else
        {
            this.eDirection = Direction.NONE;
        }

        m_bPress = true;
	}

    public void DragEnd(Vector2 delta)
    {
        //松开手的一刻才算是拖动完成，之前还是拖动
        m_bPress = false;

        float currentX = sceneParent.transform.localPosition.x;
        //位移的剩余值距离
        float leftDis = currentX - m_nCurIndex * CELL_WIDTH;
       
        //在第0个图片向左拖动 视觉上要限制不能大于0
        if (m_nCurIndex == 0 && eDirection == Direction.RIGHT)
        {
            sceneParent.transform.localPosition = new Vector3(0, 0, 0);
            return;
        }

        //在最后一个图片向右拖动 视觉上要限制
        if (m_nCurIndex == DataSource.CDataMngr.levelDataCount - 1 && eDirection == Direction.LEFT)
        {
            sceneParent.transform.localPosition = new Vector3(-(DataSource.CDataMngr.levelDataCount - 1) * CELL_WIDTH, 0, 0);
            return;
        }

        //位置归位
        if (eDirection == Direction.NONE)
        {
            int currentDis = m_nCurIndex * CELL_WIDTH;
            sceneParent.transform.localPosition = new Vector3(-currentDis, 0, 0);
            return;
        }
        //向左拖动
        else if( eDirection == Direction.LEFT)
        {
            m_nCurIndex ++;
            int nextDis = m_nCurIndex * CELL_WIDTH;
            TweenPosition tw = sceneParent.GetComponent<TweenPosition>();
            //平滑移动
            if( tw == null)
            {
                sceneParent.transform.localPosition = new Vector3(-nextDis, 0, 0);
            }
            else
            {
                tw.ResetToBeginning();
                tw.from = new Vector3(currentX, 0, 0);
                tw.to = new Vector3(-nextDis, 0, 0);
                // Time is proportional to the remaining distance. For example, dragged to x = -800
                // from index 1, the new index 2 gives nextDis 1300, so (-800 + 1300) / 650 × 0.7 ≈
                // 0.54 s.
                tw.duration = (currentX + nextDis) / CELL_WIDTH * DURATION;
                tw.method = UITweener.Method.EaseOut;
                tw.PlayForward();
            }
        }
        //向右拖动
        else if(eDirection == Direction.RIGHT)
        {
            m_nCurIndex --;
            int nextDis = m_nCurIndex * CELL_WIDTH;
            TweenPosition tw = sceneParent.GetComponent<TweenPosition>();
            if( tw == null)
            {
                sceneParent.transform.localPosition = new Vector3(-nextDis, 0, 0);
            }
            else
            {
                tw.ResetToBeginning();
                tw.from = new Vector3(currentX, 0, 0);
                tw.to = new Vector3(-nextDis, 0, 0);
                //根据具体拖动的距离进行具体调整时间。
                tw.duration = (-nextDis - currentX) / CELL_WIDTH * DURATION;
                tw.method = UITweener.Method.EaseOut;
                tw.PlayForward();
            }
        }
        // Reached only after the index has moved, so the award slots and highlight dot follow the
        // new card.
        RefreshItem();
        
        highlightDot.transform.localPosition = new Vector3(m_listDot[m_nCurIndex].transform.localPosition.x, dotParent.transform.localPosition.y, 0);
    }

    public void OnStart()
    {
        DataSource.LevelData ld = DataSource.CDataMngr.GetLevelDataByIndex(m_nCurIndex);
        if (ld == null)
        {
            return;
        }
        //检查是否解锁   
        if (User.main.levelData.CheckUnlock(ld.name) == false)
        {
            Debug.Log("该场景还未解锁");
            return;
        }
        //检查是否消耗关卡费
        if (User.main.levelData.currentLevelName != ld.name)
        {
            bool bResult1 = User.main.itemMngr.Consume(new DataSource.Items.ItemPair[] { ld.beginConsume });
            if (!bResult1)
            {
                ChargeMngr.main.PrepareCharge(ChargeMngr.ChargeFormat.E_PACKAGE, OnStart);
                return;
            }
            //进入选择的关卡
            LevelMngr.main.SetLevelByName(ld.name);
        }
        else
        {
            //重新开始即可
            Game.ctrl.GameStart();
        }
    }
    /// <summary>
    /// 刷新物品信息
    /// </summary>
    public void RefreshItem()
    {
        DataSource.LevelData ld = DataSource.CDataMngr.GetLevelDataByIndex(m_nCurIndex);
        if (ld == null)
        {
            return;
        }
        // Expects at least three award slots, one per award field of the level.
        arrItem[0].GetComponent<ItemInfo>().SetItemInfo(ld.awardObjectIndex1);
        arrItem[1].GetComponent<ItemInfo>().SetItemInfo(ld.awardObjectIndex2);
        arrItem[2].GetComponent<ItemInfo>().SetItemInfo(ld.awardObjectIndex3);
    }

    void UnLockScene(DataSource.LevelData levelData)
    {
        if( levelData == null)
        {
            return;
        }

        bool bResult = User.main.itemMngr.Consume(new DataSource.Items.ItemPair[] { levelData.unlockConsume });
        if (!bResult)
        {
            // After a failed payment, the charge flow calls OnSceneClick, which routes to the
            // card's own SceneInfo.OnClick rather than back here.
            ChargeMngr.main.PrepareCharge(ChargeMngr.ChargeFormat.E_PACKAGE, OnSceneClick);
            return;
        }
        //用解锁条件去解锁关卡
        User.main.levelData.Unlock(levelData.name);
        //解锁后改变图片信息
        SceneInfo si = m_listScene[m_nCurIndex].GetComponentInChildren<SceneInfo>();
        if (si != null)
        {
            si.SetSceneInfo(levelData);
        }
    }
    /// <summary>
    /// 点击关卡
    /// </summary>
    public void OnSceneClick()
    {
        //转为关卡的点击接口
        m_listScene[m_nCurIndex].GetComponent<PrefabLink>().instance.GetComponent<SceneInfo>().OnClick();
    }
    /// <summary>
    /// 向左箭头
    /// </summary>
    public void OnLeftClick()
    {
        // The left arrow goes to the previous card, which matches a RIGHT drag. DragEnd ignores
        // its delta argument.
        eDirection = Direction.RIGHT;
        DragEnd(new Vector3(0, 0, 0));
    }
    /// <summary>
    /// 向右箭头
    /// </summary>
    public void OnRightClick()
    {
        eDirection = Direction.LEFT;
        DragEnd(new Vector3(0, 0, 0));
    }

	private void UpdateQuest()
    {
		// Completed quests are submitted before the list is read. Each entry needs a matching
		// questItem slot, and the list is walked over a copied array.
		QuestManager.main.SubmitCompletedQuest ();
		int index = 0;
		List<string> list = QuestManager.main.questList;
		foreach( string quest in list.ToArray() ){

			QuestItemView qiv = questItem[index].GetComponentInChildren<QuestItemView>();
			qiv.SetItem(index, quest);
			index ++;
		}
	}

   private void OnLevelChanged()
   {
       //加载新关卡，直接进入游戏。
       Game.ctrl.GameStart();
   }
}
