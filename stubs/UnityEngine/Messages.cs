// Stand-in for Unity's message dispatch (Unity 4 behaviour): finds a script method by name through
// reflection (private, protected or public, declared on the class or a base class; an override is
// found once, at its most-derived declaration) and calls it. Used for the lifecycle messages,
// SendMessage/BroadcastMessage and Invoke. Lookups are cached per type.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    internal static class Messages
    {
        private const BindingFlags DeclaredInstance = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
        private static readonly Dictionary<(Type, string, Type), MethodInfo> s_Cache = new Dictionary<(Type, string, Type), MethodInfo>();

        // Marks "called with an argument whose value is null" in the cache key.
        private sealed class NullArgument
        {
        }

        // The most-derived instance method `name` taking no argument, or (hasArg) taking one argument
        // of argType (null: any reference type) or none; null when there is none.
        internal static MethodInfo Find(Type type, string name, bool hasArg, Type argType)
        {
            (Type, string, Type) key = (type, name, hasArg ? (argType ?? typeof(NullArgument)) : null);
            MethodInfo found;
            if (s_Cache.TryGetValue(key, out found))
            {
                return found;
            }
            Assembly engine = typeof(Object).Assembly;
            for (Type t = type; found == null && t != null && t.Assembly != engine; t = t.BaseType)
            {
                MethodInfo noArg = null;
                foreach (MethodInfo m in t.GetMethods(DeclaredInstance))
                {
                    if (m.Name != name || m.IsAbstract || m.ContainsGenericParameters)
                    {
                        continue;
                    }
                    ParameterInfo[] ps = m.GetParameters();
                    if (ps.Length == 0)
                    {
                        noArg = noArg ?? m;
                    }
                    else if (hasArg && ps.Length == 1 && Accepts(ps[0].ParameterType, argType))
                    {
                        found = m;
                        break;
                    }
                }
                found = found ?? noArg;
            }
            s_Cache[key] = found;
            return found;
        }

        private static bool Accepts(Type parameter, Type argType)
        {
            if (argType == null)
            {
                return !parameter.IsValueType || Nullable.GetUnderlyingType(parameter) != null;
            }
            return parameter.IsAssignableFrom(argType);
        }

        // Calls the method; an exception thrown by it is logged (as Unity does) and null returned.
        internal static object Invoke(object target, MethodInfo method, object arg)
        {
            try
            {
                object[] args = method.GetParameters().Length == 0 ? null : new object[] { arg };
                return method.Invoke(target, args);
            }
            catch (TargetInvocationException e)
            {
                Debug.LogException(e.InnerException ?? e);
            }
            return null;
        }

        // Calls the no-argument message `name` on target if it has one; returns what it returned.
        internal static object Call(object target, string name)
        {
            MethodInfo method = Find(target.GetType(), name, false, null);
            return method == null ? null : Invoke(target, method, null);
        }

        internal static void Send(GameObject go, string name, object value, bool hasValue, SendMessageOptions options, bool broadcast)
        {
            bool received = SendTo(go, name, value, hasValue, broadcast);
            if (!received && options == SendMessageOptions.RequireReceiver)
            {
                Debug.LogError("SendMessage " + name + " has no receiver!");
            }
        }

        private static bool SendTo(GameObject go, string name, object value, bool hasValue, bool broadcast)
        {
            if (!go.activeInHierarchy)
            {
                return false;
            }
            bool received = false;
            Type argType = value == null ? null : value.GetType();
            foreach (Component c in go.m_Components.ToArray())
            {
                if (!(c is MonoBehaviour) || c.m_Destroyed)
                {
                    continue;
                }
                MethodInfo method = Find(c.GetType(), name, hasValue, argType);
                if (method != null)
                {
                    received = true;
                    Invoke(c, method, value);
                }
            }
            if (broadcast)
            {
                foreach (Transform child in go.m_Transform.m_Children.ToArray())
                {
                    received |= SendTo(child.m_GameObject, name, value, hasValue, true);
                }
            }
            return received;
        }
    }
}
