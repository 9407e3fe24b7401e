/*
 * Wraps level pieces onto a sphere around this object: each MeshRenderer object under target is
 * turned to point up from the center and pushed onto the radius, and RoadSurface meshes get their
 * vertices bent too. At play start this acts on the sources in place and then destroys itself;
 * ticking preview in the editor builds clones under this object instead.
 */
using UnityEngine;

[ExecuteInEditMode]
public class EarthSurface : MonoBehaviour
{
    public GameObject target;

    public bool preview;

	public GameObject[] targets
	{
		get
		{
			// Rebuilt on each access, with one entry per MeshRenderer under target, including
			// target itself.
			MeshRenderer[] mrs = target.GetComponentsInChildren<MeshRenderer>();
			GameObject[] gos = new GameObject[mrs.Length];
			for(int i=0; i<mrs.Length; ++i)
			{
				gos[i] = mrs[i].gameObject;
			}
			return gos;
		}
	}
	
    public float radius = 100;
    void OnDrawGizmos()
    {
        Gizmos.matrix = transform.localToWorldMatrix;
        Gizmos.DrawWireSphere(Vector3.zero, radius);
        
		Gizmos.color = Color.red;
    }
	
	void Start()
    {
        if (Application.isPlaying)
        {
            transform.Clear();
            // Identity function: the source objects are bent in place rather than cloned.
            Foreach(src => src);
            CreateUtility.Destroy(gameObject);
        }
    }

    void Update()
    {
        if (preview)
        {
            preview = !preview;

            transform.Clear();

            Foreach(src=>
            {
                GameObject instance = Instantiate(src) as GameObject;
                instance.transform.parent = transform;
                return instance;
            });
        }
    }

    Vector3 center
    {
        get { return transform.position; }
    }

    void Foreach(System.Func<GameObject, GameObject> getInstance)
    {
        foreach (var go in targets)
        {
            GameObject instance = getInstance(go);

            instance.transform.rotation = go.transform.rotation;
            instance.transform.position = go.transform.position;

            // Rotating first is fine, because landing moves along the same radial direction and
            // leaves it unchanged.
            ForceRotate(instance.transform, center);
            ForceLandSphere(instance.transform, center, radius);

            if (go.layer == LayerMask.NameToLayer("RoadSurface"))
            {
                ModifyMesh(instance.GetComponent<MeshFilter>());
            }
        }
    }

    void ModifyMesh(MeshFilter mf)
    {
        var m = mf.sharedMesh;
        {
            // Works on a copy so the shared mesh asset and its other users stay untouched.
            var clone = Instantiate(m) as Mesh;
            clone.name = m.name;
            m = clone;
        }

        Vector3 center = mf.transform.worldToLocalMatrix.MultiplyPoint(transform.position);
        Vector3[] vertices = m.vertices;
        for (int i = 0; i < vertices.Length; ++i)
        {
            Vector3 direction = (vertices[i] - center).normalized;
            // A vertex's local y becomes its height above the sphere: with radius 100, y 2 puts it
            // 102 from the center along its direction.
            vertices[i] = center + direction * (vertices[i].y + radius);
        }
        m.vertices = vertices;
        m.RecalculateBounds();
        m.Optimize();
        m.RecalculateNormals();
        m.UploadMeshData(true);
        mf.mesh = m;
    }

    /// <summary>
    /// Projects onto a cylinder along the x axis: x is kept and the y-z offset is scaled to radius.
    /// </summary>
    public static void ForceLandCylinder(Transform tf, Vector3 center, float radius)
    {
        Vector3 localcenterPos = center;
        localcenterPos.x = tf.position.x;

        var localVector = tf.position - localcenterPos;
        tf.position = localcenterPos + localVector.normalized * radius;
    }

    public static void ForceLandSphere(Transform tf, Vector3 center, float radius)
    {
        var localVector = tf.position - center;
        tf.position = center + localVector.normalized * radius;
    }

    public static void ForceRotate(Transform tf, Vector3 center)
    {
        Vector3 direction = (tf.position - center).normalized;
        Vector3 localup = tf.up.normalized;
        float d = Vector3.Dot(localup, direction);
        // Skips rotation when up already points outward, where the dot product is 1.
        if (1f > d)
        {
            tf.rotation = Quaternion.FromToRotation(localup, direction) * tf.rotation;
        }
    }
}
