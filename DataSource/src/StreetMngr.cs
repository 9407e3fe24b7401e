/*
 * Keeps a queue of live Street instances and moves the cat along them. The streets come from the
 * current level's CityMapCtrl, and each new one is joined to the end of the last. Every frame
 * Update first makes sure Reset has run once the level is loaded. During GameState.Run it gives a
 * street-less cat the front street, loads another street when the cat asks, and moves the cat to
 * the queue's next street when it enters it.
 */
using UnityEngine;

//路由总管
public class StreetMngr : SingleBehaviour<StreetMngr>
{
	public enum Option
	{
		/// <summary>
		/// ResumeStart applies once: the next LoadNextStreet calls ReturnStart on the map and
		/// switches back to Normal.
		/// </summary>
		Normal,
		ResumeStart,
	}
    //二级当前关卡地图
	[SerializeField()]
	Level.MapSource m_curMapSource;
    //街道队列，行程预测，确保cat能跑完沿线上的全部街道
    public StreetQueue queue;

	Option m_option = Option.Normal;

    CityMapCtrl mapCtrl
    {
        // Looked up again on every access from the current level, using m_curMapSource.
        get { return SingleBehaviour<LevelMngr>.main.currentLevel.GetMapCtrl(m_curMapSource); }
    }

	public CityMapCtrl.RunDistance sharedData
	{
		get
		{
            return mapCtrl.sharedData;
		}
		set
		{
            mapCtrl.sharedData = value;
		}
	}

	public void ResumeStart()
	{
		m_option = Option.ResumeStart;
	}


	void Start()
    {
    }

	public bool m_inited = false;
	/// <summary>
	/// Called every frame. It does nothing until LevelMngr is loaded and a current level exists,
	/// then runs Reset once. Setting m_inited back to false forces another Reset.
	/// </summary>
	void Init()
	{
		if (m_inited)
		{
			return;
		}
		if (!LevelMngr.loaded)
		{
			return;
		}

		//setting start street
		if (null == SingleBehaviour<LevelMngr>.main.currentLevel)
		{
			return;
		}

        Reset();

		m_inited = true;
	}

    void Update()
    {
		Init();
        if (null == cat) return;

        switch (Game.gameState)
        {
            case GameState.Run:
                if (null == cat.street)
                {
                    cat.SetStreet(queue.front);
                }
                break;
            default:
                // Outside Run nothing is loaded or advanced.
                return;
        }

        //如果cat使能就检查路口和载入
        if (cat.enabled)
        {
            // Loading is checked before entering, so a street loaded this frame can already be
            // entered.
            if (cat.CheckLoadNext())
            {
                LoadNextStreet();
            }

            if (cat.CheckEnterNext())
            {
                cat.SetStreet(queue.GetNext(cat.street));
            }
        }
    }

	public static void Enter(Level.MapSource map)
	{
		// Does nothing when no StreetMngr instance exists.
		if (null == SingleBehaviour<StreetMngr>.main) return;
		SingleBehaviour<StreetMngr>.main.EnterMap(map);
	}

    public static void Reset()
    {
        Debug.Log("StreetMngr:Reset()");
        if (null != SingleBehaviour<StreetMngr>.main)
        {
            // Empties the queue, resets the map and loads a single street, then places Cat.main on
            // it.
            SingleBehaviour<StreetMngr>.main.queue.Clear();
            SingleBehaviour<StreetMngr>.main.mapCtrl.ResetMap();
            SingleBehaviour<StreetMngr>.main.LoadNextStreet();
            SingleBehaviour<Cat>.main.SetStreet(SingleBehaviour<StreetMngr>.main.queue.front);
        }
    }

    //进入关卡
    void EnterField()
    {
        if (IsRobotRoads)
        {
            EnterFieldRobot();
        }
        else
        {
            EnterFieldNormal();
        }
    }

    void EnterFieldNormal()
    {
        queue.Clear();
        LoadNextStreet();
        //重启队列
        //设定猫起点,以及队列的识别点
        cat.SetStreet(queue.front);
    }

    void EnterFieldRobot()
    {
        queue.Clear();
        LoadNextStreet();
        // Two streets are loaded, each with its main spline refreshed, and the cat starts on the
        // second one.
        queue.back.main.Refresh();

        LoadNextStreet();
        queue.back.main.Refresh();

        cat.SetStreet(queue.back);
    }

    /// <summary>
    /// 手动切换到下一段街道
    /// </summary>
    public void GotoNextStreet()
    {
        // When the cat is on the last street, one more is loaded. If there is still no next
        // street, the cat wraps to the front.
        var next = queue.GetNext(cat.street);
        if (null == next)
        {
            LoadNextStreet();
            next = queue.GetNext(cat.street);
            if (null == next)
            {
                next = queue.front;
            }
        }

        cat.SetStreet(next);

        Player.main.transform.position = cat.transform.position; //强制传送主角过去
    }

	void EnterMap(Level.MapSource map)
	{
		// The map is stored even outside play mode, but the field is only entered while playing.
		m_curMapSource = map;

		if (!Application.isPlaying)
		{
			return;
		}

		EnterField();
	}



    bool IsRobotRoads
    {
        get { return m_curMapSource == Level.MapSource.Robot; }
    }

    //载入下一个场地
    Street LoadNextStreet()
    {

		if(m_option == Option.ResumeStart)
		{
			m_option = Option.Normal;
			mapCtrl.ReturnStart();
		}

        // Gets the next prefab from the map control and instantiates and joins it.
        return LoadStreet(mapCtrl.GetStreet());
    }

    //载入指定的街道
    Street LoadStreet(Street streetPrefab)
    {
        Debug.Log("LoadStreet:"+streetPrefab.name);
        Debug.Log("LoadStreet:"+ExtendTransformGetPath.GetHierarchyPath(gameObject.transform));

        // Read before Append, because Append makes the new street the back.
        var back = queue.back;

        var front = queue.Append(streetPrefab);

        //将两街道拼接
        ConnectStreet(back, front, cat.stageCtrl.stage);
        // Trimming comes after joining, so the previous street is still there when it is used.
        // Example: with MaxStreetInsCount 3, appending a fourth street frees the oldest.
        queue.PopFrontStreet();
        return front;
    }



   Cat cat
    {
        get { return SingleBehaviour<Cat>.main; }
    }
    //将新街道拼接到上一段街道的末端
    void ConnectStreet(Street backStreet, Street newStreet, float prevEndStage)
    {
        //如果存在上一段,则使用上一段连接
        if (null != backStreet)
        {
            backStreet.Connect(newStreet);
        }
        //否则直接修齐
        else
        {
            // The first street has nothing to join to, so it is faced along Vector3.back with its
            // start at the origin.
            newStreet.RefreshSplineNow();
            newStreet.startTangent = Vector3.back;
            newStreet.startPosition = Vector3.zero;
        }
    }

}
