/*
 * Renders one role model off-screen into a RenderTexture shown by a UITexture. Init runs once,
 * from Start or the first Refresh. It places the room along x by a static serial number, names it,
 * and creates the texture and an orthographic camera that culls everything but the ChangeRoom
 * layer. It also makes an empty Target transform and starts loading the model under it
 * asynchronously. When loading finishes, the model's mesh objects are moved onto ChangeRoom and
 * the texture is handed to output.
 */
using UnityEngine;
using System.Collections;

public class Room : MonoBehaviour
{
    /// <summary>
    /// Shared by all rooms; each Init uses it for both the x offset and the name, then increments
    /// it.
    /// </summary>
    static int m_serialNum = 0;
    const float roomPlacePosX = -2000;
    const float roomSpace = 100;

    #region editor field

    public string roleName = "7zai";
    public RenderTextureSize textureSize = RenderTextureSize.Tex256;
    public UITexture output;
    #endregion

    #region private field

    AnimatorController m_animCtrl;
    RenderTexture m_renderTexture;

    // 用于放置角色的空transform
    Transform m_target;

    #endregion

    #region ~

    public AnimatorController animCtrl
    {
        get
        {
            return m_animCtrl;
        }
    }

    private Transform target
    {
        get
        {
            return m_target;
        }
    }
    // 保证只初始化一次
    bool m_inited = false;
    void Start()
    {
        Init();
    }
    void OnDestroy()
    {
        if (null != m_renderTexture)
        {
            Destroy(m_renderTexture);
            m_renderTexture = null;
        }
    }
    void OnEnable()
    {
        // Deactivating the room stops the model's loading; a room not yet presented loads it
        // again, on a fresh target.
        if (m_inited && output.mainTexture != m_renderTexture)
        {
            Destroy(m_target.gameObject);
            InitModelParentTransform();
            StartCoroutine(StartCreateModel());
        }
    }
    void Init()
    {
        if (m_inited)
        {
            return;
        }
        m_inited = !m_inited;

        // 初始化room的位置
        InitLayout();

        // 初始化RoomName
        InitRoomName();
        // 初始化RenderTarget
        InitRenderTarget();
        // 初始化摄像机
        InitCamera();
        // 初始化model的挂点transform
        InitModelParentTransform();

        // 开始异步创建模型
        StartCoroutine(StartCreateModel());
    }

    void OnModelCraeted()
    {
        PresentTexture();
    }
    void InitLayout()
    {
        // InitLayout runs before InitRoomName increments the serial, so the first room sits at x =
        // -2000, the second at -2100 and the third at -2200.
        transform.localPosition = new Vector3(roomPlacePosX - m_serialNum * roomSpace, 0, 0);
    }

    /// <summary>
    /// 供外部调用刷新位置、缩放等
    /// </summary>
    /// <param name="dir"></param>
    /// <param name="baseY"></param>
    /// <param name="scale"></param>
    public void Refresh(RoomDir dir, float baseY, float scale,bool tween)
    {
        Init();
        target.localScale = new Vector3(scale, scale, scale);
        target.localPosition = new Vector3(0, baseY, 0);
        if (tween)
        {
		    // Each call turns Target 15% of the remaining angle toward the goal. Called every
		    // frame, a 90 degree gap becomes 76.5 degrees after one frame and keeps shrinking.
		    target.rotation = Quaternion.Slerp(target.rotation, GetDirRotation(dir), 0.15f);
		}
		else
		{
			target.rotation = GetDirRotation(dir);
		}
    }

    private static Quaternion GetDirRotation(RoomDir dir)
    {
        switch (dir)
        {
            case RoomDir.Left:
                return Quaternion.LookRotation(new Vector3(1, 0, 0));
            case RoomDir.Right:
                return Quaternion.LookRotation(new Vector3(-1, 0, 0));
            case RoomDir.Back:
                return Quaternion.LookRotation(new Vector3(0, 0, -1));
            default:
            case RoomDir.Front:
                return Quaternion.LookRotation(new Vector3(0, 0, 1));
        }
    }

    #region collider create

    /// <summary>
    /// The loader parents the model under m_target; the animator controller, layers and output
    /// texture are set only after that completes.
    /// </summary>
    IEnumerator StartCreateModel()
    {
        // load角色资源
        IAssetLoader loader = AssetBundleMngr.CreateByAlias(roleName);
        yield return StartCoroutine(loader.CreateTo(m_target));
        OnEntityAsyncCreated(loader.instance);
        OnModelCraeted();
    }
    #endregion

    #region -- target and render texture

    void InitModelParentTransform()
    {
        GameObject goTarget = new GameObject();
        m_target = goTarget.transform;
        m_target.parent = transform;
        MountUtility.Reset(m_target);
        m_target.name = "Target";
    }

    void InitRenderTarget()
    {
        // 创建放置渲染结果的texture
        m_renderTexture = new RenderTexture((int)textureSize, (int)textureSize, 24);
        m_renderTexture.name = "RoomTexture_" + roleName;
    }
    #endregion

    #region -- camera

    // 初始化离屏摄像机
    void InitCamera()
    {
        Camera camera = gameObject.AddComponent<Camera>();
        // 后裁剪屏0
        camera.farClipPlane = 10f;
        // The clip range runs from -10 to 10 along the view axis, so the model is drawn even where
        // it sits at the camera's own position.
        camera.nearClipPlane = -10f;
        //只渲染需要的layer
        camera.cullingMask = 1 << LayerMask.NameToLayer("ChangeRoom");
        //清除时使用纯色，alpha默认为0，
        camera.clearFlags = CameraClearFlags.SolidColor;
        camera.backgroundColor = new Color(0, 0, 0, 0.0f);

        //投影方式选择正交投影
        camera.orthographic = true;
        camera.orthographicSize = 2;
        camera.transform.localEulerAngles = new Vector3(0, 180, 0);

        //需要使用的target texture
        camera.targetTexture = m_renderTexture;
        //反应到UItexture上面使用的rect
        camera.rect = new Rect(0f, 0f, (float)Screen.height / (float)Screen.width, 1f);

    }
    #endregion

    #region -- private method

    void InitRoomName()
    {
        name = "Room" + m_serialNum + "(" + roleName + ")";
        m_serialNum++;
    }

    void OnEntityAsyncCreated(GameObject obj)
    {
        // 调整模型参数
        MountUtility.Reset(obj.transform);

        // 加载动作驱动器
        Animator animator = obj.GetComponentInChildren<Animator>();
        if (null != animator)
        {
            // The controller is added only when some child has an Animator; otherwise animCtrl
            // stays null.
            m_animCtrl = obj.GetOrAddComponent<AnimatorController>();
        }

        // 改变模型Layer
        SkinnedMeshRenderer[] skinnedMeshes = obj.GetComponentsInChildren<SkinnedMeshRenderer>();
        foreach (SkinnedMeshRenderer skinnedMesh in skinnedMeshes)
        {
            // Every SkinnedMeshRenderer is moved to the culled layer, as are all MeshRenderers.
            skinnedMesh.gameObject.layer = LayerMask.NameToLayer("ChangeRoom");
        }
        MeshRenderer[] staticMeshes = obj.GetComponentsInChildren<MeshRenderer>();
        
        foreach (MeshRenderer mesh in staticMeshes)
        {
            mesh.gameObject.layer = LayerMask.NameToLayer("ChangeRoom");
        }
    }

    public void PresentTexture()
    {
        // 设置最终输出
        if (output.mainTexture != m_renderTexture)
        {
            output.mainTexture = m_renderTexture;
        }
    }

    #endregion
    #endregion
}
