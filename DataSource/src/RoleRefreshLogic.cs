/*
 * Brings the role list saved in coreData.roleTable into line with the role definitions in
 * CDataMngr.roleDict, applies automatic upgrades, and makes sure the selected role id names an
 * existing role. The constructor runs all of it through RefreshRoles, and every step edits one
 * shared list, so results land directly in the caller's CoreData.
 */
using DataSource;
using System.Collections.Generic;
using UnityEngine;


public class RoleRefreshLogic
{
    /// <summary>
    /// This is the same list object as coreData.roleTable.roles, not a copy, so clearing or editing
    /// it changes the saved data.
    /// </summary>
    private List<Role> m_roles;

    public RoleRefreshLogic(CoreData coreData, bool resetRole)
    {
        m_roles = coreData.roleTable.roles;
        if (resetRole)
        {
            m_roles.Clear();
        }
        this.RefreshRoles(coreData);
    }

    private bool AutoRoleLevelup(Role role, DataSource.Items.ItemMngr itemMngr)
    {
        if (role.upgradeConsume.IsEmpty && role.CheckUpgrade(itemMngr))
        {
            if (role.Upgrade(itemMngr))
            {
                return true;
            }
        }
        return false;
    }

    private void RefreshRoles(CoreData m_data)
    {
        // Stale roles are removed before the upgrade pass so they are never upgraded, and the
        // selection is fixed last against the final list.
        this.AutoRemoveOldRoles();
        this.AutoAddNewRoles();
        this.AutoAllRoleLevelup(m_data.itemMngr);
        this.RefreshRolesNormalizeRoleSelectId(m_data);
    }

    private void AutoRemoveOldRoles()
    {
        // Removal waits for a second loop so that deleting does not shift indices during the scan.
        var these_roles_will_be_deleted = new List<Role>();
        for (int i = 0; i < this.m_roles.Count; i++)
        {
            if (!CDataMngr.roleDict.ContainsKey(this.m_roles[i].id))
            {
                these_roles_will_be_deleted.Add(this.m_roles[i]);
            }
        }
        foreach (Role role in these_roles_will_be_deleted)
        {
            this.m_roles.Remove(role);
        }
    }

    private void AutoAddNewRoles()
    {
        foreach (KeyValuePair<string, TableRoleAttr.Group> roleDicKeyPair in CDataMngr.roleDict)
        {
            if (this.FindRole(roleDicKeyPair.Value.roleId) == null)
                this.m_roles.Add(new Role(roleDicKeyPair.Value.roleId, 0));
        }
    }

    private Role FindRole(string roleId)
    {
        for (int i = 0; i < this.m_roles.Count; i++)
        {
            if (this.m_roles[i].id == roleId)
            {
                return this.m_roles[i];
            }
        }
        return null;
    }

    private void AutoAllRoleLevelup(DataSource.Items.ItemMngr itemMngr)
    {
        for (int i = 0; i < this.m_roles.Count; i++)
        {
            // This repeats until an upgrade fails, so one refresh can raise a role several times.
            while (this.AutoRoleLevelup(this.m_roles[i], itemMngr))
            {
                Debug.Log("自动升级:" + this.m_roles[i].name);
            }
        }
    }

    private void RefreshRolesNormalizeRoleSelectId(CoreData m_data)
    {
        if (0 < this.m_roles.Count)
        {
            for (int i = 0; i < this.m_roles.Count; i++)
            {
                if (this.m_roles[i].id == m_data.currentRoleId)
                {
                    return;
                }
            }
            // The current id was not found, so the first role is selected instead; with an empty
            // list, currentRoleId stays unchanged.
            m_data.currentRoleId = this.m_roles[0].id;
        }
        else
        {
            Debug.LogError("一个玩家都没有！没有默认角色了.");
        }
    }
}
