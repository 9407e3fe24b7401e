// Stand-in for UnityEngine.Object (Unity 4 API): the base of every engine object. Keeps the name
// and instance id, makes destroyed objects compare equal to null ("fake null"), and forwards
// Instantiate/Destroy/Find* to the scene kept by PlayerLoop.
using System;
using System.Collections.Generic;
using System.Threading;

namespace UnityEngine
{
    public class Object
    {
        private static int s_NextInstanceId;

        private readonly int m_InstanceID;
        private string m_Name = string.Empty;
        internal bool m_Destroyed;

        public Object()
        {
            m_InstanceID = Interlocked.Increment(ref s_NextInstanceId);
        }

        public string name
        {
            get
            {
                Component component = this as Component;
                if (component != null && component.m_GameObject != null)
                {
                    return component.m_GameObject.name;
                }
                return m_Name;
            }
            set
            {
                Component component = this as Component;
                if (component != null && component.m_GameObject != null)
                {
                    component.m_GameObject.name = value;
                    return;
                }
                m_Name = value;
            }
        }

        public int GetInstanceID()
        {
            return m_InstanceID;
        }

        public override string ToString()
        {
            return name + " (" + GetType().FullName + ")";
        }

        public override bool Equals(object other)
        {
            if (other != null && !(other is Object))
            {
                return false;
            }
            return CompareBaseObjects(this, other as Object);
        }

        public override int GetHashCode()
        {
            return m_InstanceID;
        }

        internal static bool IsAlive(Object o)
        {
            return !ReferenceEquals(o, null) && !o.m_Destroyed;
        }

        private static bool CompareBaseObjects(Object lhs, Object rhs)
        {
            bool lhsAlive = IsAlive(lhs);
            bool rhsAlive = IsAlive(rhs);
            if (!lhsAlive || !rhsAlive)
            {
                return lhsAlive == rhsAlive;
            }
            return ReferenceEquals(lhs, rhs);
        }

        public static bool operator ==(Object x, Object y)
        {
            return CompareBaseObjects(x, y);
        }

        public static bool operator !=(Object x, Object y)
        {
            return !CompareBaseObjects(x, y);
        }

        public static implicit operator bool(Object exists)
        {
            return IsAlive(exists);
        }

        public static Object Instantiate(Object original)
        {
            return Cloner.Instantiate(original);
        }

        public static void Destroy(Object obj)
        {
            Scene.Destroy(obj);
        }

        public static void DestroyImmediate(Object obj)
        {
            // Scene.DestroyNow makes no asset check here, so a GameObject marked as an asset is
            // destroyed like any other. Unity refuses to destroy an asset unless
            // allowDestroyingAssets is passed, and this stub has no such overload.
            Scene.DestroyNow(obj);
        }

        public static void DontDestroyOnLoad(Object target)
        {
            GameObject go = target as GameObject;
            if (go == null && target is Component)
            {
                go = ((Component)target).gameObject;
            }
            if (go != null)
            {
                go.transform.root.gameObject.m_DontDestroyOnLoad = true;
            }
        }

        public static T FindObjectOfType<T>() where T : Object
        {
            return (T)FindObjectOfType(typeof(T));
        }

        public static T[] FindObjectsOfType<T>() where T : Object
        {
            List<T> result = new List<T>();
            foreach (Object o in Scene.FindObjects(typeof(T), false))
            {
                result.Add((T)o);
            }
            return result.ToArray();
        }

        public static Object FindObjectOfType(Type type)
        {
            List<Object> found = Scene.FindObjects(type, true);
            return found.Count > 0 ? found[0] : null;
        }
    }
}
