/*
 * Owns one Room for a UI widget. ShowRole adds a UITexture of the given size if the object has
 * none, then creates a Room object under a shared Rooms root, passing on the role name, texture
 * size and output. HideRole destroys both again. Every frame, Update pushes facing, height and
 * scale to the room with tweening, and retries the sound setting until the room's model has
 * loaded.
 */
using UnityEngine;

public class RoomController : MonoBehaviour
{
    #region -- exported field --
    public string roleName;
    public RoomDir dir;
    public float baseY = -1.5f;
    public float scale = 1;
    public RenderTextureSize textureSize = RenderTextureSize.Tex256;
    public UITexture output;
    #endregion

    #region -- private field --
    bool m_enableSound = false;
    Room m_room;
    GameObject m_roomRoot;
    RoleSoundController m_soundCtrl;
    #endregion

    #region -- exported property --
    public bool enableSound
    {
        get
        {
            return m_enableSound;
        }
        set
        {
            m_enableSound = value;
            // Stored first so that a later retry from Update applies the same value.
            applyEnableSound();
        }
    }


    void applyEnableSound()
    {
        // 调用 RoleSoundController 设置 SoundCtrl
        if (null != soundCtrl)
        {
            soundCtrl.enableSound = m_enableSound;
        }
    }


    RoleSoundController soundCtrl
    {
        get
        {
            // Cached after the first lookup; it stays null until the room's model has loaded with
            // an Animator.
            if (null == m_soundCtrl && null != animCtrl)
            {
                m_soundCtrl = animCtrl.gameObject.GetComponent<RoleSoundController>();
            }
            return m_soundCtrl;
        }
    }

    public AnimatorController animCtrl
    {
        get
        {
            if (null != room)
            {
                return room.animCtrl;
            }
            return null;
        }
    }

    private Room room
    {
        get
        {
            return m_room;
        }
    }

    private Transform root
    {
        get
        {
            string rootName = "Rooms";
            // A new root sits at x = -1000 and rooms are parented to it, so under such a root the
            // first room ends at world x = -3000.
            GameObject root = GameObject.Find(rootName);
            if (null == root)
            {
                root = new GameObject();
                root.name = rootName;
                root.transform.position = new Vector3(-1000, 0, 0);
            }
            return root.transform;
        }
    }
    #endregion

    #region -- public method --
    public void ShowRole(RenderTextureSize eSize)
    {
		//这个组件很奇怪，不添加就会有问题
		if (gameObject.GetComponent<UITexture>() == null)//添加一个UITexture组件
		{
			UITexture tRoom = gameObject.AddComponent<UITexture>();
			// The enum's integer value becomes the widget's width and height; the render texture
			// itself uses the textureSize field.
			tRoom.height = (int)eSize;
			tRoom.width = (int)eSize;
			tRoom.depth = 10;
			output = tRoom;
		}
        CreateRoom();
    }

    public void HideRole()
    {
        DestoryRoom();
		UITexture tRoom = gameObject.GetComponent<UITexture>();
		if(tRoom != null)
		{
			Destroy(tRoom);
			output = null;
		}
    }
    #endregion

    #region -- private method --

    void CreateRoom()
    {
        // Does nothing without an output or while a room already exists, so repeated ShowRole
        // calls keep the first room.
        if (null != output && null ==  m_roomRoot)
        {     
            m_roomRoot = new GameObject();
            m_roomRoot.name = "Room_" + roleName;
            m_roomRoot.transform.parent = root;
            MountUtility.Reset(m_roomRoot.transform);
            // add component on real root
            m_room = m_roomRoot.AddComponent<Room>();
            m_room.roleName = roleName;
            m_room.textureSize = textureSize;
            m_room.output = this.output;
            // Refresh runs the room's Init at once, so the layout and texture exist before this
            // method returns; the model still loads later.
            m_room.Refresh(dir, baseY, scale, false);

            // 处理音效的播放
            this.applyEnableSound();
        }
    }

    void DestoryRoom()
    {
        if (null != m_roomRoot)
        {
            GameObject.Destroy(m_room);
            m_room = null;
            GameObject.Destroy(m_roomRoot);
            m_roomRoot = null;
        }
    }
    #endregion

    #region -- monobehaviour method --

    void Update()
    {
        if (null != m_room)
        {
            m_room.Refresh(dir, baseY, scale,true);
            if (null == m_soundCtrl)
            {
                applyEnableSound();
            }
        }
    }

    void OnEnable()
    {
        if (null != m_room)
        {
            m_room.gameObject.SetActive(true);
        }
    }

    void OnDisable()
    {
        if (null != m_room)
        {
            m_room.gameObject.SetActive(false);
        }
    }

    void OnDestroy()
    {
        if (null != m_room)
        {           
            CreateUtility.Destroy(m_room.gameObject);
            m_room = null;
        }
    }
    #endregion
}
