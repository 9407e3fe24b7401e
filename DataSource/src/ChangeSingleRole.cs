/*
 * Builds one hidden model under target for each role the player owns, keyed by role id, and shows
 * one at a time. ChangeRole activates the named model and hides the previous one; unknown names
 * are ignored.
 */
using UnityEngine;
using System.Collections.Generic;

public class ChangeSingleRole : MonoBehaviour {
    public GameObject target;
	/// <summary>
	///记录当前角色
	/// </summary>
	private string strCurRole;

	/// <summary>
	///记录所有角色模型
	/// </summary>
	private Dictionary<string,GameObject> dicRole = new Dictionary<string,GameObject>();
	
	// Use this for initialization
	void Start () {
		LoadRole();
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	/// <summary>
	/// 改变party里显示的角色
	/// change roleName--Party\role_*
	/// </summary>
	public void ChangeRole(string strRoleNameIndex)
	{
		if(dicRole.ContainsKey(strRoleNameIndex))
		{
			dicRole[strRoleNameIndex].SetActive(true);
			if(strCurRole != null && strCurRole != strRoleNameIndex && dicRole.ContainsKey(strCurRole))
			{
				dicRole[strCurRole].SetActive(false);
			}
			strCurRole = strRoleNameIndex;
		}
	}
	/// <summary>
	///初始化角色
	/// </summary>
	private void LoadRole()
	{
		foreach(DataSource.Role role in User.main.roles)
		{
			GameObject obj = AssetMngr.GetRole(role.id);
			if(obj != null)
			{
				GameObject goItem = CreateUtility.CloneTo(obj,target.transform);
				MountUtility.Reset(goItem.transform);
				goItem.transform.Translate(0,0,2.0f);
				// The model is activated before the renderer search because
				// GetComponentsInChildren skips inactive objects by default; it is hidden again
				// afterwards.
				goItem.SetActive(true) ;
				// Dictionary.Add throws if two roles share an id.
				dicRole.Add(role.id,goItem);
				Renderer[] renders = goItem.GetComponentsInChildren<Renderer>();
				foreach(Renderer render in renders)
				{
					render.gameObject.layer = LayerMask.NameToLayer("ChangeRoom");
				}
				goItem.SetActive(false) ;
			}
		}
	}
}
