// Stand-in for UnityEngine.Component and UnityEngine.Behaviour (Unity 4 API): a part attached to
// a GameObject; forwards the component queries and messages to it, and has the Unity 4 shortcut
// properties (rigidbody, collider, camera, animation). Behaviour adds `enabled`, which raises
// OnEnable/OnDisable on scripts.

namespace UnityEngine
{
    public class Component : Object
    {
        internal GameObject m_GameObject;

        public GameObject gameObject
        {
            get { return m_GameObject; }
        }

        public Transform transform
        {
            get { return m_GameObject == null ? null : m_GameObject.m_Transform; }
        }

        public Rigidbody rigidbody
        {
            get { return GetComponent<Rigidbody>(); }
        }

        public Collider collider
        {
            get { return GetComponent<Collider>(); }
        }

        public Camera camera
        {
            get { return GetComponent<Camera>(); }
        }

        public Animation animation
        {
            get { return GetComponent<Animation>(); }
        }

        public bool CompareTag(string tag)
        {
            return m_GameObject.CompareTag(tag);
        }

        public T GetComponent<T>() where T : Component
        {
            return m_GameObject.GetComponent<T>();
        }

        public T[] GetComponents<T>() where T : Component
        {
            return m_GameObject.GetComponents<T>();
        }

        public T GetComponentInChildren<T>() where T : Component
        {
            return m_GameObject.GetComponentInChildren<T>();
        }

        public T[] GetComponentsInChildren<T>() where T : Component
        {
            return m_GameObject.GetComponentsInChildren<T>(false);
        }

        public T[] GetComponentsInChildren<T>(bool includeInactive) where T : Component
        {
            return m_GameObject.GetComponentsInChildren<T>(includeInactive);
        }

        public void SendMessage(string methodName)
        {
            m_GameObject.SendMessage(methodName);
        }

        public void BroadcastMessage(string methodName)
        {
            m_GameObject.BroadcastMessage(methodName);
        }
    }

    public class Behaviour : Component
    {
        internal bool m_Enabled = true;

        public bool enabled
        {
            get { return m_Enabled; }
            set
            {
                if (value == m_Enabled)
                {
                    return;
                }
                m_Enabled = value;
                // Only scripts are told of the change; a built-in Behaviour here just stores the
                // flag, while in Unity disabling one, a Light for instance, stops what it does.
                MonoBehaviour script = this as MonoBehaviour;
                if (script != null)
                {
                    Scene.UpdateEnabledState(script);
                }
            }
        }
    }
}
