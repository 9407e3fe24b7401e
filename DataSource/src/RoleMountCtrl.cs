/*
 * Shows the attachment named mountName on the RoleMountTable while this component is enabled and
 * hides it on disable; the table is found once and cached.
 */
using UnityEngine;

public class RoleMountCtrl : MonoBehaviourEx
{
    public string mountName;
    private RoleMountTable m_table;
    private RoleMountTable table
    {
        get
        {
            // Unity's null test also covers a destroyed table, so a destroyed table is looked up
            // again.
            if (null == m_table)
            {
                m_table = this.FindComponent<RoleMountTable>();
            }
            return m_table;
        }
    }

    private void OnEnable()
    {
        if (null != table)
        {
            table.Show(mountName);
        }
    }

    private void OnDisable()
    {
        if (null != table)
        {
            table.Hide(mountName);
        }
    }
}
