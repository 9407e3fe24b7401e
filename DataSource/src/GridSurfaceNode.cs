/*
 * Holds a prefab and, at Start in play mode or whenever the prefab is set, replaces its children
 * with a copy of it and renames itself after it. Outside play mode it snaps its local position
 * each frame to the parent GridSurface's ruler, and it draws a cyan sphere while it has no
 * children.
 */
using UnityEngine;

[ExecuteInEditMode]
public class GridSurfaceNode : MonoBehaviour
{
    //重新执行脚本后,可以获取上次的值;
    [SerializeField]
    [HideInInspector]
    private GameObject m_prefab;

    public GameObject prefab
    {
        get { return m_prefab; }
        set { m_prefab = value;Reload(); }
    }
    
    public void Reload(GameObject obj)
    {
        prefab = obj;
        Reload();
    }

    public void Reload()
    {
        if( null != m_prefab )
        {
            Clean();
            CreateUtility.CloneTo(m_prefab, transform);
            name = m_prefab.name + "(Grid Node)";
        }
    }

    public void Clean()
    {
        transform.Clear();
    }

    void Update()
    {
        //编辑器修改同步
        if (Application.isPlaying == false)
        {
            Vector3 pos = transform.localPosition;
            pos.x = Normalize(pos.x);
            pos.y = Normalize(pos.y);
            pos.z = Normalize(pos.z);
            transform.localPosition = pos;
        }
    }
    float Normalize(float value)
    {
        // The int cast truncates toward zero: with ruler 1, 2.7 snaps to 2 and -2.7 to -2, not -3.
        return (int)(value / gridSize) * gridSize;
    }

    private float gridSize
    {
        get
        {
            // Falls back to 1 when there is no parent or the parent has no GridSurface.
            if (null == transform.parent) return 1.0f;
            GridSurface grid = transform.parent.GetComponent<GridSurface>();
            if (null != grid) return grid.ruler;
            return 1.0f;
        }
    }

    void Start()
    {
        if( Application.isPlaying )
        {
            Reload();
            
        }
    }

    void OnDrawGizmos()
    {
        if (transform.childCount == 0)
        {
            Gizmos.matrix = transform.localToWorldMatrix;
            Gizmos.color = Color.cyan;
            Gizmos.DrawWireSphere(Vector3.zero, 0.5f);
        }
    }
}
