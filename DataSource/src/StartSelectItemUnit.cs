using UnityEngine;
using DataSource;

/// <summary>
/// One pre-run skill slot of ItemSelectView: shows the skill's icon, name and cast cost. A click
/// queues the cast (SkillController.AddCast); it is paid and cast when the run's CmdSkillFlush
/// runs.
/// </summary>
public class StartSelectItemUnit : MonoBehaviour
{
    public UITexture iconTex;
    public UILabel nameLabel;
    public UILabel costLabel;
    public GameObject selectedObj;

    private SkillController m_skillCtrl;
    private SkillData m_skill;

    public void SetItemSkill(int nIndex, SkillController sc)
    {
        m_skillCtrl = sc;
        m_skill = sc.Get(nIndex);
        iconTex.GetComponent<TextureLoader>().Reload(m_skill.iconId);
        nameLabel.text = CDataMngr.GetString(m_skill.nameIndex);
        costLabel.text = m_skill.castConsume.count.ToString();
        selectedObj.SetActive(false);
        gameObject.SetActive(true);
    }

    void OnClick()
    {
        // A slot is queued once; AddCast refuses what the player cannot pay.
        if (null == m_skill || selectedObj.activeSelf)
        {
            return;
        }
        if (m_skillCtrl.AddCast(m_skill.skillEffect))
        {
            selectedObj.SetActive(true);
        }
    }
}
