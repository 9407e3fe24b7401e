/*
 * Lays out count instances of a prefab along the CurvySpline found above it, starting start units
 * along the spline and spaced space apart. Each instance is shifted sideways by lane and offset
 * mode and turned by angle about the spline's up. In the editor it listens to the spline's
 * OnRefresh and re-lays on every change. In play mode instances come from InstancePool, loading is
 * staggered through a shared next-load time, and afterwards the component removes itself unless
 * the prefab is tagged Dynamic. Instances are this transform's children, matched to layout slots
 * by child index.
 */
using UnityEngine;
using System.Collections.Generic;

[ExecuteInEditMode]
public class ObjectLayout : MonoBehaviour
{
    public enum Mode
    {
        Normal = 0, //  普通
        Horizontal, //  水平偏移
        Vertical,   //  垂直偏移
        Building,   //  建筑
        Custom,     //  自定义 
    }

    public enum StageType
    {
        Left = -1,
        NearLeft = -2,
        Center = 0,
        NearRight = 2,
        Right = 1,
    }

    public enum SourceType
    {
        Internal = 0,
        RandomObjectSource = 1,
    }

    /// <summary>
    /// Seconds between loads in play mode. With the shared m_nextLoadTime, at most one absent
    /// layout becomes present per interval.
    /// </summary>
    const float LoadInterval = 0.01f;

    public SourceType sourceType = SourceType.Internal;
    
    [HideInInspector]
    public StageType stage = StageType.Center;
    [HideInInspector]
    public Mode offsetAxis = Mode.Normal;
    [HideInInspector]
    public float buildingModeOffsetY = 0F;
    [HideInInspector]
    public float angle = 0;
    [HideInInspector]
    public float start = 0;

    [HideInInspector]
    public AnimationCurve offsetCurve = new AnimationCurve();
    [HideInInspector]
    public float offsetSpace = 1;
    [HideInInspector]
    public float space = 1;
    [HideInInspector]
    public float scale = 1;


    CurvySpline m_spline = null;
    public CurvySpline spline
    {
        get
        {
            if (null == m_spline)
            {
                FindAndBindSpline();
            }
            return m_spline;
        }
    }

    [SerializeField, HideInInspector]
    GameObject m_prefab = null;
    public GameObject prefab
    {
        get 
        {
            // In RandomObjectSource mode each read calls Get again, and AppendIns reads it once
            // per new instance.
            if (sourceType == SourceType.RandomObjectSource)
            {
                ObjectSource source = GetComponent<ObjectSource>();
                if (null != source)
                {
                    return source.Get() as GameObject;
                }
            }
            return m_prefab; 
        }
        set
        {
            if (m_prefab != value)
            {
                // Setting count to 0 removes every instance of the old prefab; the old count, at
                // least 1, is then rebuilt from the new one. So 3 instances of one prefab become 3
                // of the other, while a null prefab leaves count at 0.
                int c = count;
                count = 0;

                m_prefab = value;
                if (null != m_prefab)
                {
                    count = Mathf.Max(1, c);

                    NormalizeName();
                }

                Refresh();
            }
        }
    }

    public void NormalizeName()
    {
        string postfix;
        if (null == prefab)
        {
            postfix = "(Unknown)";
        }
        else
        {
            postfix = prefab.name;
        }
        // A prefab named Tree with count 3 yields the name Treex3; a single instance keeps the
        // plain prefab name.
        if (1 < count)
        {
            postfix += "x" + count.ToString();
        }
        name = postfix;
    }

    [SerializeField, HideInInspector]
    int m_count = 0;
    public int count
    {
        get { return m_count; }
        set
        {
            if (m_count != value)
            {
                m_count = value;
                // Changing count only adds or removes children; Refresh sets their positions.
                BuildInstance(m_count);
                NormalizeName();
            }
        }
    }

    [HideInInspector, SerializeField]
    bool m_isPresent = true;
    public bool present
    {
        get { return m_isPresent; }
        set
        {
            if (m_isPresent != value)
            {
                m_isPresent = value;
                if (m_isPresent)
                {
                    Refresh();
                }
                else
                {
                    ClearInstance();
                }
            }
        }
    }

    private void BindSpline(CurvySpline spline)
    {
        // Only the editor subscribes to OnRefresh, after dropping any previous subscription so the
        // handler is never attached twice. In play mode only the reference is kept.
        if (false == Application.isPlaying)
        {
            if (null != m_spline)
            {
                UnbindSpline();
            }

            m_spline = spline;

            if (null != m_spline)
            {
                m_spline.OnRefresh += OnRefresh;
            }
        }
        else
        {
            m_spline = spline;
        }
    }

    private void UnbindSpline()
    {
        if (null != m_spline)
        {
            m_spline.OnRefresh -= OnRefresh;
            m_spline = null;
        }
    }

    private void FindAndBindSpline()
    {
        // Run on every OnEnable and whenever spline is read while still null.
        BindSpline(AddonTransformGetComponentUpward.GetComponentUpward<CurvySpline>(transform));
    }

    bool TestAutoDestroySelf()
    {
        // True unless the prefab exists and is tagged Dynamic, so only Dynamic layouts keep their
        // component after loading.
        return false == (null != prefab && prefab.CompareTag("Dynamic"));
    }

    void Start()
    {
        // A Static-tagged prefab gets one clone under this transform and the component is removed,
        // so no layout or pooling applies to it.
        if (isStaticPrefab)
        {
            CreateUtility.CloneTo(prefab, transform);
            CreateUtility.Destroy(this);
            return;
        }
        else if (prefab == null && null == GetComponent<RandomObjectSource>())
        {
            Debug.LogError("此处缺少prefab!策划修改:" + transform.GetHierarchyPath());
        }

        // A layout saved with count 0 adopts its existing number of children as its count.
        if (m_count == 0)
        {
            m_count = transform.childCount;
        }
    }

    bool isStaticPrefab
    {
        get { return null != prefab && prefab.tag == "Static"; }
    }

    void Update()
    {
        if (Application.isPlaying && spline.IsInitialized)
        {
            if (false == present)
            {
                if (isStaticPrefab)
                {
                    return;
                }
                else
                {
                    // Because m_nextLoadTime is static, the first absent layout to run after that
                    // time loads and pushes the time 0.01 s ahead, so the others wait.
                    if (Time.time >= m_nextLoadTime)
                    {
                        present = true;
                        m_nextLoadTime = Time.time + LoadInterval;
                    }
                    else
                    {
                        return;
                    }
                }
            }

            // Reached each frame by present layouts. Non-Dynamic ones destroy this component right
            // after loading and leave their instances in place.
            present = true;
            if (TestAutoDestroySelf())
            {
                CreateUtility.Destroy(this);
            }
        }
    }

    void OnEnable()
    {
        FindAndBindSpline();
    }

    void OnDisable()
    {
        UnbindSpline();
    }

    void OnDestroy()
    {
        UnbindSpline();
    }

    void OnRefresh(CurvySpline curvySpline)
    {
        Refresh();
    }

    public struct PointInfo
    {
        public Vector3 pos;
        public Quaternion pathRotation;
        /// <summary>
        /// pathRotation faces along the spline tangent with the spline's up. localRotation adds
        /// angle degrees about that up and is what instances receive.
        /// </summary>
        public Quaternion localRotation;

        public override string ToString()
        {
            return "pos = " + pos.ToString() +
                ", pathRotation = " + pathRotation.ToString() +
                ", localRotation = " + localRotation.ToString();
        }
    }

    [System.Serializable]
    public class Data
    {
        /// <summary>
        /// Position and rotation are world values but scale is local, matching FillTransform and
        /// FromTransform.
        /// </summary>
        public Vector3 position;
        public Quaternion rotation;
        public Vector3 scale;

        public void FillTransform(Transform transform)
        {
            transform.position = position;
            transform.rotation = rotation;
            transform.localScale = scale;
        }

        public void FromTransform(Transform transform)
        {
            position = transform.position;
            rotation = transform.rotation;
            scale = transform.localScale;
        }

        public override string ToString()
        {
            return "position = " + position.ToString() +
                ", rotation = " + rotation.ToString() +
                ", scale = " + scale.ToString() ;
        }
    }
    public void Refresh()
    {
        if (false == present)
        {
            return;
        }

        //refresh instance count
        BuildInstance(m_count);

        //refresh instance position
        RefreshPosition();
    }

    public void RefreshPosition()
    {
        List<Data> list = CalcRefreshResult();
        for (int i = 0; i < list.Count; i++)
        {
            RefreshToInstance(i, list[i]);
        }
    }

    float stageOffset
    {
        get
        {
            // Maps the lane enum to a fraction of stageWidth: Left -1, NearLeft -0.5, Center 0,
            // NearRight 0.5, Right 1. The enum's own numbers are not these fractions.
            switch (stage)
            {
                case StageType.Left:
                    return -1F;
                case StageType.Right:
                    return 1F;
                case StageType.NearLeft:
                    return -0.5F;
                case StageType.NearRight:
                    return 0.5F;
            }
            return 0F;
        }
    }

    public List<Data> CalcRefreshResult()
    {
        List<Data> list = new List<Data>();
        PointInfo[] points = this.points;

        for (int i = 0; i < count; i++)
        {
            //free mode
            Data data = new Data();
            if (offsetAxis == Mode.Custom)
            {
                // Custom mode puts every instance at this layout's own transform and ignores the
                // spline.
                data.position = transform.position;
                data.rotation = transform.rotation;
            }
            else
            {
                //device stage
                Vector3 offset = new Vector3(spline.stageWidth * stageOffset, 0F, 0F);

                // t runs 0..1 across instances; with count 5, instance 2 gets 0.5. With count 1
                // only i = 0 occurs, so count - 1 is never a zero divisor.
                float t = i == 0 ? 0 : (float)i / (float)(count - 1);
                float spaceT = offsetSpace * offsetCurve.Evaluate(t);
                if (offsetAxis == Mode.Horizontal)
                {
                    // For example, offsetSpace 2 with a curve value of 1 at t adds 2 sideways in
                    // Horizontal mode.
                    offset.x += spaceT;
                }
                else if (offsetAxis == Mode.Vertical)
                {
                    offset.y += spaceT;
                }

                // Building mode shifts every instance by the same offsetSpace rather than by the
                // curve. buildingModeOffsetY below is added in every non-Custom mode.
                if (offsetAxis == Mode.Building)
                {
                    offset.x += offsetSpace;
                }
                offset.y = offset.y + buildingModeOffsetY;

                // The offset is in path space: after rotation by pathRotation, x is the spline's
                // right and y its up. With stageWidth 4 and NearRight, the base x is 2.
                Vector3 at = points[i].pathRotation * offset;
                data.position = points[i].pos + at;
                data.rotation = points[i].localRotation;
            }
            data.scale = new Vector3(scale, scale, scale);
            list.Add(data);
        }
        return list;
    }

    public void RefreshToInstance(int index, Data data)
    {
        // Data beyond the existing children is ignored, for example when a null prefab left fewer
        // instances than count.
        if (index < transform.childCount)
        {
            Transform ins = transform.GetChild(index);
            if (null != ins)
            {
                data.FillTransform(ins);
            }
        }
    }

    void BuildInstance(int insCount)
    {
        if (false == present)
        {
            ClearInstance();
            return;
        }

        // Only one loop does work: it either appends up to insCount or removes from the end down
        // to it.
        int oldCount = transform.childCount;
        for (int i = oldCount; i < insCount; i++)
        {
            AppendIns();
        }
        for (int i = insCount; i < oldCount; i++)
        {
            RemoveIns();
        }
    }

    void AppendIns()
    {
        GameObject p = prefab;
        // With no prefab nothing is appended, so childCount can stay below count.
        if (null != p)
        {
            if (Application.isPlaying)
            {
                // Play mode takes instances from InstancePool and resets their local transform;
                // the editor clones the prefab instead.
                GameObject appendInst = InstancePool.Pop(p);
                appendInst.transform.parent = transform;
                appendInst.transform.Reset();
            }
            else
            {
                CreateUtility.CloneTo(p, transform);
            }
        }
    }

    void RemoveIns()
    {
        CreateUtility.Destroy(transform.GetChild(transform.childCount - 1).gameObject);
    }

    void ClearInstance()
    {
        transform.Clear();
    }

    PointInfo[] points
    {
        get
        {
            if (null == spline)
            {
                // With no spline there are no points.
                return new PointInfo[0];
            }

            if (Application.isPlaying && null != prefab)
            {
                // In play mode the points are computed once, except for Dynamic prefabs, which
                // recompute each time. A later change of count recomputes the cache.
                if ((null == m_cachePoints || m_cachePoints.Length != count) && false == prefab.CompareTag("Dynamic"))
                {
                    m_cachePoints = CalcPoints();
                }

                // Dynamic prefabs never fill the cache, so every read falls through to a fresh
                // computation.
                if (null != m_cachePoints)
                {
                    return m_cachePoints;
                }
            }
            return CalcPoints();
        }
    }
    PointInfo[] m_cachePoints = null;

    /// <summary>
    /// Shared by all ObjectLayout instances to stagger their loading.
    /// </summary>
    static float m_nextLoadTime = 0;

    PointInfo[] CalcPoints()
    {
        PointInfo[] points = new PointInfo[count];
        // Slot distances run start, start + space, and so on. Start 5, space 2 and count 3 give 5,
        // 7 and 9, each converted to a spline parameter.
        float d = start;

        for (int i = 0; i < count; i++)
        {
            float tf = spline.DistanceToTF(d);
            points[i].pos = spline.Interpolate(tf);
            Vector3 worldUp = spline.GetOrientationUpFast(tf);
            points[i].pathRotation = Quaternion.LookRotation(spline.GetTangent(tf), worldUp);
            points[i].localRotation = Quaternion.AngleAxis(angle, worldUp) * points[i].pathRotation;
            d += space;
        }
        return points;
    }

    void OnDrawGizmos()
    {
        if (null == spline || false==spline.IsInitialized)
        {
            return;
        }

        //设置待普通互斥状态的物体颜色
        Color color = new Color(1F, 1F, 0F, 0.25F);
        Color colorBounds = new Color(0F, 1F, 0F, 0.25F);
        float r = 0.5f;

        Gizmos.color = color;
        // Draws the positions Refresh would apply as 0.5-radius spheres, then the child mesh
        // bounds.
        List<Data> pointInfo = CalcRefreshResult();
        for (int i = 0; i < pointInfo.Count; i++)
        {
            Gizmos.DrawWireSphere(pointInfo[i].position, r);
        }
        colorBounds = DrawMeshBounds(colorBounds, Vector3.zero);
    }

    public Color DrawMeshBounds(Color colorBounds, Vector3 edgeSize)
    {
        Gizmos.color = colorBounds;
        // Each child mesh's bounds are drawn in that mesh's own space, grown by edgeSize.
        // Gizmos.matrix and color stay as last set, and the colour is returned unchanged.
        MeshFilter[] meshFilters = transform.GetComponentsInChildren<MeshFilter>();
        foreach (MeshFilter meshFilter in meshFilters)
        {
            if (null != meshFilter)
            {
                Gizmos.matrix = meshFilter.transform.localToWorldMatrix;
                Mesh mesh = meshFilter.sharedMesh;
                if (null != mesh)
                {
                    Bounds bounds = mesh.bounds;
                    Gizmos.DrawWireCube(bounds.center, bounds.size + edgeSize);
                }
            }
        }
        return colorBounds;
    }
}
