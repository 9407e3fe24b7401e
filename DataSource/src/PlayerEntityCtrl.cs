/*
 * Owns the player's visible model. Set loads a role by name: while no model exists it first clones
 * a default prefab from Resources, then starts a coroutine on the player that loads the named
 * asset bundle under the player. A model that arrives replaces the previous one, is renamed and
 * reparented, gets animator and sound controllers, is scaled, and is given a new renderer
 * controller. The animation, sound and renderer accessors stay null until a model has been loaded.
 */
using UnityEngine;
using System.Collections;

public class PlayerEntityCtrl
{
    PlayerRendererCtrl m_rendererCtrl;

    Player m_player;
    
    public PlayerEntityCtrl(Player player)
    {
        m_player = player;
    }

    public PlayerRendererCtrl rendererCtrl
    {
        get
        {
            return m_rendererCtrl;
        }
    }

    GameObject m_entity = null;
    
    AnimatorController m_animCtrl;
    public AnimatorController animCtrl
    {
        get
        {
            return m_animCtrl;
        }
    }
    RoleSoundController m_soundCtrl;
    public RoleSoundController roleSoundCtrl
    {
        get
        {
            return m_soundCtrl;
        }
    }

    public void UpdateScale()
    {
        if (Application.isPlaying)
        {
            entity.transform.localScale = Vector3.one * m_player.roleScale;
        }
    }

    public GameObject entity
    {
        get
        {
            return m_entity;
        }
    }

    string m_modelName = string.Empty;
    public void Set(string modelName)
    {
        if (m_modelName != modelName)
        {
            m_modelName = modelName;
            LoadRole(modelName);
        }
    }

    IEnumerator LoadTask(string roleName)
    {
        Debug.Log("load:" + roleName);
        var loader = AssetBundleMngr.CreateByAlias(roleName);
        yield return m_player.StartCoroutine(loader.CreateTo(m_player.transform));
        // If Set chose another name while this bundle was loading, the late result is destroyed so
        // only the latest request is kept; loading A and then B in quick succession discards A
        // when it finishes.
        if (roleName != m_modelName)
        {
            if (null != loader.instance)
            {
                CreateUtility.Destroy(loader.instance);
            }
            yield break;
        }
        Unload();
        m_entity = loader.instance;
        OnLoaded();
    }

    void LoadRole(string modelName)
    {
        if (string.IsNullOrEmpty(modelName)) {
            Debug.LogError("ReloadRole().角色名是空的，无法载入模型.");
            return;
        }
        if (null == entity)
        {
            LoadResources("Role/" + "RoleDefault");
        }
        m_player.StartCoroutine(LoadTask(modelName));
    }

    void LoadResources(string modelName)
    {
        Unload();
        Debug.Log("load:" + modelName);
        var resPrefab = Resources.Load<GameObject>(modelName);
        m_entity = CreateUtility.CloneTo(resPrefab, m_player.transform);
        OnLoaded();
    }

    void OnLoaded()
    {
        Reset();
        // Each loaded model gets a new renderer controller, which replaces the one built for the
        // previous model.
        m_rendererCtrl = new PlayerRendererCtrl(this.entity);
    }

    public void Reset()
    {
        // Also called through Player.EntityReset to pull the model back under the player after it
        // was parented somewhere else, for example to a carrier bone.
        if (null != m_entity)
        {
            var tf = m_entity.transform;
            tf.name = "Role";
            tf.parent = m_player.transform;
            MountUtility.Reset(tf);
            m_animCtrl = m_entity.GetOrAddComponent<AnimatorController>();
            m_soundCtrl = m_entity.GetOrAddComponent<RoleSoundController>();
            UpdateScale();
        }
    }

    void Unload()
    {
        m_animCtrl = null;
        m_soundCtrl = null;
        if (null != m_entity)
        {
            CreateUtility.Destroy(m_entity);
            m_entity = null;
        }
    }
}
