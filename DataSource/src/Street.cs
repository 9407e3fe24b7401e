/*
 * Root of one street piece. It holds a main spline and optional left, centre and right branch
 * splines, and chooses which one continues from a stage value. Connect uses the end pose of the
 * chosen spline to rotate and move the next street so its start joins this one. The component also
 * owns an art instance: it comes from an object pool in play mode and is cloned in the editor. The
 * present property loads or unloads that art and the child layouts and prefab links together.
 */
using UnityEngine;

/// <summary>
/// Position, tangent and up vector at the end of a spline. Connect uses it to place the next
/// street.
/// </summary>
public class StreetPort
{
	public Vector3 pos;
	public Vector3 dir;
	public Vector3 upward;
}

/// <summary>
/// 街道资源的根物体,负责外部对街道的管理
/// </summary>
public class Street : MonoBehaviour 
{
	/// <summary>
	/// 指向直行的引导
	/// </summary>
	/// <remarks>
	/// 必须存在,街道各元素依赖此种引导生成
	/// </remarks>
	public CurvySpline main;

	/// <summary>
	/// 向左分支
	/// </summary>
	/// <remarks>
	/// 当stage<0时,猫咪回勾向分支。
	/// </remarks>
	public CurvySpline branchLeft;
	/// <summary>
	/// 中转街道
	/// </summary>
	/// <remarks>
	/// 如果有此街道，就通过中转街道分支，否则可直接分支到branchLeft和branchRight
	/// </remarks>
	public CurvySpline branchCenter;

	/// <summary>
	/// 向右分支
	/// </summary>
	/// <remarks>
	/// 当stage>0时,猫咪会回勾向分支。
	/// </remarks>
	public CurvySpline branchRight;

	//对象存储
	/// <summary>
	/// 表现对象 art resource tree
	/// </summary>
	public GameObject artRT;

	/// <summary>
	/// 表现对象的实例，只能在运行时访问，将模块放在此引用下的只在播放时保留，关卡退出后会消失，为Start自动填充
	/// </summary>
	[HideInInspector()]
	[SerializeField()]
	GameObject m_artInstance;



	/// <summary>
	/// Compared in the present setter, so the art and children are only updated when the value
	/// actually changes.
	/// </summary>
	[SerializeField()]
	[HideInInspector()]
	bool m_present = true;

	public CustomPath[] subPath;
	/// <summary>
	/// 根据沿线比例查找子路径
	/// </summary>
	/// <param name="tf"></param>
	/// <returns></returns>
	public CustomPath FindSubPath(float tf)
	{
		if (null != subPath)
		{
			for (int i = 0; i < subPath.Length; i++)
			{
				if (subPath[i].CheckInclude(tf))
				{
					return subPath[i];
				}
			}
		}
		return null;
	}



	/// <summary>
	/// Final is an alias of Ver1, so the two compare equal.
	/// </summary>
	public enum Version
	{
		Origion,
		Ver1,
		Final = Ver1

	}

	[HideInInspector()]
	public Version version = Version.Origion;



    /// <summary>
    /// true时末端位置沿切线回退一点,避免接缝
    /// </summary>
    public bool connectPatch = true;


    protected virtual void Start()
    {
		LoadArtRT();
    }

    public bool hasLeftBranch { get { return null != branchLeft; } }
    public bool hasRightBranch { get { return null != branchRight; } }
    public bool hasCenterBranch { get { return null != branchCenter; } }
    public bool hasBranch { get { return hasLeftBranch || hasRightBranch || hasCenterBranch; } }

	/// <summary>
	/// 取得第一段街道的spline
	/// </summary>
	public CurvySpline firstSpline { get { return main; } }

	/// <summary>
	/// 获取下一段spline
	/// </summary>
	/// <param name="lastSpline"></param>
	/// <param name="stage">-1 = 左, 0 = 中, 1 = 右</param>
	/// <returns></returns>
	public CurvySpline GetNextSpline(CurvySpline lastSpline, int stage)
	{
		//如果没有上一个，说明处在开头地段，那么必从main开始
		if (null == lastSpline)
		{
			return main;
		}

		if (main == lastSpline)
		{
			switch (stage)
			{
				case 1:
					return branchRight;
				case -1:
					return branchLeft;
				case 0:
					//如果中间没有街道，则中间是左边的岔口
					if (null == branchCenter)
					{
						return branchLeft;
					}
					return branchCenter;

				default:
					break;
			}

		}
		//唉,找不到下一个啊.
		return null;
	}

	//根据工作模式返回不同的末端
	public StreetPort GetEndPort(float stage)
	{
		var nextSpline = GetEndSpline(stage);
		//检查工作条件
		if(null != nextSpline)
		{
			var port = new StreetPort();
			//符合条件的下一段街道
			port.pos = nextSpline.Interpolate(1);
			port.dir = nextSpline.GetTangent(1);
			if(connectPatch)
			{
				port.pos += -port.dir.normalized * 0.1f;
			}
			port.upward = nextSpline.GetOrientationUpFast(1);
			return port;
		}
		Debug.LogError(name+"中找不到stage:"+stage);
		return null;
	}

	//取得一个末端姿势的四元数
	Quaternion endQuaternion
	{
		get{
			// Reads the stage from Cat.main, so it needs a cat to exist.
			var nextSpline = GetEndSpline(Cat.main.stageCtrl.stage);
			return Quaternion.LookRotation(
				-nextSpline.GetTangent(1),
				nextSpline.GetOrientationUpFast(1));
		}
	}

	/// <summary>
	/// 根据stage猜测物体是否连接的末端
	/// </summary>
	/// <remarks>
	/// 当stage小于0时，从左偏端开始猜测. 不连接就检查左右
	/// </remarks>
	/// <param name="stage"></param>
	/// <returns></returns>
	CurvySpline GetEndSpline(float stage)
	{
		CurvySpline nextSpline;
		//小于0，优先向左检查
		if (0f > stage && null != branchLeft)
		{
			nextSpline = branchLeft;
		}
		else if (0f < stage && null != branchRight)
		{
			nextSpline = branchRight;
		}
		else if (null != branchCenter)
		{
			nextSpline = branchCenter;
		}
		else
		{
			nextSpline = main;
		}
		return nextSpline;
	}


	//取得起点位置
	public Vector3 startPosition
	{
		get
		{
			// Without a main spline the start is reported as Vector3.forward.
			if (null != main)
			{
				return main.Interpolate(0);
			}
			return Vector3.forward;
		}
		set
		{
			// Moves the whole street by the offset between the current and the wanted start.
			// Example: a start at (1,0,0) set to (0,0,0) shifts the transform by (-1,0,0).
			Vector3 delta = value - startPosition;
			transform.position += delta;
		}
	}
	

	/// <summary>
	/// 拼接样条线
	/// </summary>
	/// <param name="next">后继的街道</param>
	public void Connect(Street next)
	{
		// Rotation is set before position. Rotating about the pivot moves the spline start, so the
		// position step has to come after it to land the start on the port.
		var port = GetEndPort(Cat.main.stageCtrl.stage);
		next.SetStartTangent(port.dir , port.upward);
		next.startPosition = port.pos;
	}



	/// <summary>
	/// 刷新
	/// </summary>
	public void RefreshSplineNow()
	{
        // Only splines on active children are found, because inactive objects are left out.
        var splines = this.GetComponentsInChildren<CurvySpline>();
		for (int i = 0; i < splines.Length; i++)
		{
            splines[i].Refresh();
		}
	}

	void UpdateAllCurvySpline()
	{
        var splines = this.GetComponentsInChildren<CurvySpline>();
		for (int i = 0; i < splines.Length; i++)
		{
            splines[i].NotifyRefresh();
		}
	}

	public Vector3 startTangent
	{
		get
		{
			// The world direction of this transform's local -Z axis.
			return this.transform.rotation * new Vector3(0,0,-1);
		}
		set
		{
			// Aims local +Z along value and then asks every child spline to refresh.
			this.transform.rotation = Quaternion.LookRotation(value);
			UpdateAllCurvySpline();
		}

	}

	public void SetStartTangent(Vector3 forward,Vector3 upward)
	{
		this.transform.rotation = Quaternion.LookRotation(forward,upward);
		UpdateAllCurvySpline();
	}
	/// <summary>
	/// Rotates only the direct children's local positions, about the target's origin.
	/// </summary>
	static void RotateSegment(Quaternion quat, Transform target)
	{
		foreach (Transform point in target)
		{
			point.localPosition = quat * point.localPosition;
		}
	}

	public bool childObjLoaded
	{
		get
		{
			// True as soon as any PrefabLink, inactive ones included, reports that it is loaded.
			var loaders = this.GetComponentsInChildren<PrefabLink>(true);
			foreach (var loader in loaders)
			{
				if (loader.loaded)
				{
					return true;
				}
			}
			return false;
		}
		set
		{
			var loaders = this.GetComponentsInChildren<PrefabLink>(true);
			foreach (var loader in loaders)
			{
				loader.loaded = value;
			}
		}

	}

	public void Clear()
	{
		// The art instance is handed back to the pool or destroyed first, and then the street
		// object is destroyed. StreetQueue.PopFront calls this.
		UnloadArtRT();

		// 释放构件
		CreateUtility.Destroy(gameObject);
	}



	void OnDrawGizmos()
	{
		Gizmos.color = Color.green;
		Gizmos.DrawWireSphere(this.startPosition, 2.0f);
		Gizmos.DrawLine(this.startPosition,this.startPosition + this.startTangent * 5);


		Gizmos.color = Color.cyan ;
        // The end port is drawn for stage 0.
        StreetPort port = GetEndPort(0);
        Gizmos.DrawLine(port.pos,port.pos + port.dir * 5);
		Gizmos.DrawWireSphere(port.pos , 1.0f);
	}

	public bool present
	{
		get
		{
			return m_present;
		}
		set
		{
			// Art, active ObjectLayouts and active PrefabLinks are switched together, and only
			// when the value changes.
			if(m_present != value)
			{
				m_present = value;
				PresentArtRT(value);
				PresentObjectLayout(value);
				PresentPrefabLink(value);
			}
		}
	}
	void PresentArtRT(bool enable)
	{
		if(enable)
		{
			if(null == m_artInstance)
			{
				LoadArtRT();
		   }
		}else{
			if(null != m_artInstance)
			{
				UnloadArtRT();
			}
		}
	}

	void PresentObjectLayout(bool enable)
	{
		var objLayouts = this.GetComponentsInChildren<ObjectLayout>();
		foreach(var objLayout in objLayouts)
		{
			objLayout.present = enable;
		}
	}
	void PresentPrefabLink(bool enable)
	{
		var objLayouts = this.GetComponentsInChildren<PrefabLink>();
		foreach(var objLayout in objLayouts)
		{
			objLayout.loaded = enable;
		}
	}

	void UnloadArtRT()
	{
		//cache
		if (Application.isPlaying)
		{
			//释放资产占用的资源
			if (null != m_artInstance)
			{
				// The pool is handed the artRT prefab together with the instance.
				GameObjectExtendObjectPool.Free(artRT, m_artInstance);
				m_artInstance = null;
			}
		}
		//editor
		else
		{
			//释放资产占用的资源
			if (null != m_artInstance)
			{
				CreateUtility.Destroy(m_artInstance);
				m_artInstance = null;
			}
		}

	}

	/// <summary>
	/// Load rt art 
	/// </summary>
	void LoadArtRT()
	{
		//cache
		if (Application.isPlaying)
		{
			//动态加载依赖表现资源
			if (null == m_artInstance)
			{
				if (null != artRT)
				{
					// A pooled copy of artRT. Without artRT an empty object stands in, so
					// m_artInstance is never null in play mode after this.
					m_artInstance = GameObjectExtendObjectPool.Allow(artRT);
				}
				//为什么要有这个选项,不是强制artRT吗
				else
				{
					m_artInstance = new GameObject();
				}
				m_artInstance.transform.parent = this.transform;
				MountUtility.Reset(m_artInstance.transform);
			}
		}
		//editor
		else
		{
			if (null == m_artInstance && null != artRT)
			{
				// In the editor nothing is created when artRT is unset.
				m_artInstance = CreateUtility.CloneTo(artRT, this.transform);
			}
		}
	}
}
