/*
 * Casts a skill by name: finds the scene's SkillMngr once and sends "Do" to its child named after
 * the skill; without such a child nothing happens.
 */
using UnityEngine;

public class SkillMngr : MonoBehaviourEx 
{

    static SkillMngr m_main;
	
    static private SkillMngr main  //魔法管理器
	{ 
		get
		{
		   if(null == m_main)
			{
				m_main = FindObjectOfType<SkillMngr>();
			}
			return m_main;
		}
	}

	public static void Cast(string skillName)
	{
		Transform findDiff = main.transform.FindChild(skillName);
		if(null != findDiff)
		{
			findDiff.gameObject.SendMessage("Do");//"发射"对象
			return;
		}		
	}
}
