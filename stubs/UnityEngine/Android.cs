// Stand-in for UnityEngine.AndroidJavaObject and AndroidJavaClass (Unity 4 API): there is no Java
// side. Every call is recorded in AndroidJavaObject.calls as one line ("CallStatic
// com.example.Util share a b") and answered with a default value (an object field answers a new
// recording object), so nothing is ever confirmed.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class AndroidJavaObject : IDisposable
    {
        public static readonly List<string> calls = new List<string>();

        private readonly string m_ClassName;

        internal AndroidJavaObject(string className)
        {
            m_ClassName = className;
        }

        private void Record(string kind, string member, object[] args)
        {
            string line = kind + " " + m_ClassName + " " + member;
            if (args != null && args.Length > 0)
            {
                line += " " + string.Join(" ", args);
            }
            lock (calls)
            {
                calls.Add(line);
            }
        }

        private FieldType Answer<FieldType>(string member)
        {
            if (typeof(FieldType) == typeof(AndroidJavaObject))
            {
                return (FieldType)(object)new AndroidJavaObject(m_ClassName + "." + member);
            }
            return default(FieldType);
        }

        public void Call(string methodName, params object[] args)
        {
            Record("Call", methodName, args);
        }

        public void CallStatic(string methodName, params object[] args)
        {
            Record("CallStatic", methodName, args);
        }

        public FieldType Get<FieldType>(string fieldName)
        {
            Record("Get", fieldName, null);
            return Answer<FieldType>(fieldName);
        }

        public FieldType GetStatic<FieldType>(string fieldName)
        {
            Record("GetStatic", fieldName, null);
            return Answer<FieldType>(fieldName);
        }

        public void Dispose()
        {
        }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(className)
        {
        }
    }
}
