// Stand-in for UnityEngine.MonoBehaviour and UnityEngine.ScriptableObject (Unity 4 API): the base
// of the project's scripts. PlayerLoop sends them their messages (Awake, OnEnable, Start, Update,
// ...); coroutines and Invoke by name run on the loop too.
using System;
using System.Collections;

namespace UnityEngine
{
    public class MonoBehaviour : Behaviour
    {
        internal bool m_Awoken;
        internal bool m_Started;
        internal bool m_OnEnableCalled;

        public Coroutine StartCoroutine(IEnumerator routine)
        {
            return Coroutines.Start(this, routine);
        }

        public void StopAllCoroutines()
        {
            Coroutines.StopAll(this);
        }

        // Unity stops only coroutines started by name (StartCoroutine(string)); the project starts
        // every coroutine from an IEnumerator, so this stops nothing, as in Unity.
        public void StopCoroutine(string methodName)
        {
        }

        public void Invoke(string methodName, float time)
        {
            Coroutines.AddInvoke(this, methodName, time, -1f);
        }

        public void InvokeRepeating(string methodName, float time, float repeatRate)
        {
            Coroutines.AddInvoke(this, methodName, time, repeatRate);
        }
    }

    public class ScriptableObject : Object
    {
        public static T CreateInstance<T>() where T : ScriptableObject
        {
            return (T)CreateInstance(typeof(T));
        }

        public static ScriptableObject CreateInstance(Type type)
        {
            ScriptableObject instance = (ScriptableObject)Activator.CreateInstance(type, true);
            instance.name = string.Empty;
            Messages.Call(instance, "Awake");
            Messages.Call(instance, "OnEnable");
            return instance;
        }
    }
}
