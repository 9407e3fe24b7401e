/*
 * While enabled, puts the player on a carrier: clones the prefab once under this object, locks the
 * player's animation in the given state and reparents the role model onto a named bone of the
 * clone, hiding it if asked. Disabling unlocks the animation back to Run, returns the model to the
 * player through EntityReset and shows it again. Both steps do nothing outside play mode.
 */
using UnityEngine;

public class PlayerCarrier : MonoBehaviour {
    Player m_player;
    Player player
    {
        get
        {
            if (null == m_player)
            {
                m_player = transform.GetComponentUpward<Player>();
            }
            return m_player;
        }
    }
    const AnimStateID DefaultAnim = AnimStateID.Run;
    
    public bool hidePlayer = false;
    public GameObject prefab;
    public string bone;
    public AnimStateID anim = AnimStateID.Carrier;

    Transform m_carrierIns = null;
    
    private void OnDisable()
    {
        if (!Application.isPlaying)
        {
            return;
        }
        player.animCtrl.locked = false;
        player.animCtrl.state = AnimStateID.Run;
        player.EntityReset();
        player.show = true;
    }

    private void OnDestroy()
    {
        Debug.Log("Carrier A");
    }

    private void OnEnable()
    {
        if (!Application.isPlaying)
        {
            return;
        }
        if (null == m_carrierIns && null != prefab)
        {
            m_carrierIns = CreateUtility.CloneTo(prefab, transform).transform;
        }
        
        player.animCtrl.state = anim;
        player.animCtrl.locked = true;

        if (null == m_carrierIns) {
            return;
        }

        // The model is reset first with no parent and then under the player so that the Bip001
        // child's offset is read in a known pose; negating that offset puts the Bip001 child on
        // the mount bone.
        player.role.parent = null;
        MountUtility.Reset(player.role);
        var originBodyPos = player.role.FindChild("Bip001");
        player.role.parent = player.transform;
        MountUtility.Reset(player.role);
        var mountTransform = m_carrierIns.FindChild(bone);
        if (null == mountTransform)
        {
            Debug.LogError("找不到坐骑挂点:" + bone);
        }
        player.role.parent = mountTransform;
        player.role.localPosition = -originBodyPos.localPosition;
        MountUtility.Reset(player.role);
        player.show = !hidePlayer;
    }
}
