// Stand-in for Unity 4's Object.Instantiate: a deep copy of a GameObject tree (or of a component's
// GameObject, returning the matching component of the copy) whose components get their fields
// copied as Unity serializes them: public and [SerializeField] instance fields of serializable
// types; arrays, lists and [Serializable] classes copied element-wise; references to objects inside
// the copied tree remapped to the copies, references outside kept; other fields keep the values a
// fresh instance has. The copy's root is named "<name>(Clone)" and gets Awake/OnEnable (if active).
// Any other object (Mesh, Material, a ScriptableObject) is copied field by field.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
    internal static class Cloner
    {
        private const int MaxDepth = 7;
        private const BindingFlags DeclaredInstance = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
        private static readonly Assembly s_Engine = typeof(Object).Assembly;
        private static readonly Dictionary<Type, FieldInfo[]> s_Fields = new Dictionary<Type, FieldInfo[]>();

        internal static Object Instantiate(Object original)
        {
            if (!Object.IsAlive(original))
            {
                throw new ArgumentException("The Object you want to instantiate is null.");
            }
            Component component = original as Component;
            GameObject go = component != null ? component.m_GameObject : original as GameObject;
            if (go == null)
            {
                return CloneObject(original);
            }
            Dictionary<Object, Object> map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
            GameObject clone = CloneTree(go.m_Transform, null, map);
            clone.name = go.name + "(Clone)";
            foreach (KeyValuePair<Object, Object> pair in map)
            {
                if (pair.Key is Component && !(pair.Key is Transform))
                {
                    CopyFields(pair.Key, pair.Value, map);
                }
            }
            clone.m_ActiveSelf = go.m_ActiveSelf;
            Scene.OnActiveChanged(clone, false);
            return component != null ? map[component] : clone;
        }

        // The copy is built under an inactive root, so no script runs before its fields are set.
        private static GameObject CloneTree(Transform source, Transform parent, Dictionary<Object, Object> map)
        {
            GameObject original = source.m_GameObject;
            GameObject copy = new GameObject(original.name);
            copy.m_ActiveSelf = parent == null ? false : original.m_ActiveSelf;
            copy.layer = original.layer;
            copy.tag = original.tag;
            copy.isStatic = original.isStatic;
            Transform t = copy.m_Transform;
            t.localPosition = source.localPosition;
            t.localRotation = source.localRotation;
            t.localScale = source.localScale;
            if (parent != null)
            {
                t.m_Parent = parent;
                parent.m_Children.Add(t);
            }
            map[original] = copy;
            map[source] = t;
            foreach (Component c in original.m_Components.ToArray())
            {
                if (c is Transform || c.m_Destroyed)
                {
                    continue;
                }
                Component cc = (Component)Activator.CreateInstance(c.GetType(), true);
                Scene.AttachComponent(copy, cc);
                map[c] = cc;
            }
            foreach (Transform child in source.m_Children.ToArray())
            {
                CloneTree(child, t, map);
            }
            return copy;
        }

        private static Object CloneObject(Object original)
        {
            Object copy = (Object)Activator.CreateInstance(original.GetType(), true);
            CopyFields(original, copy, new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance));
            copy.name = original.name + "(Clone)";
            if (copy is ScriptableObject)
            {
                Messages.Call(copy, "Awake");
                Messages.Call(copy, "OnEnable");
            }
            return copy;
        }

        private static void CopyFields(object source, object target, Dictionary<Object, Object> map)
        {
            foreach (FieldInfo f in SerializedFields(source.GetType()))
            {
                f.SetValue(target, CopyValue(f.GetValue(source), f.FieldType, map, 0));
            }
        }

        // Engine types (built-in components, Mesh, ...): their own state fields of plain types.
        // Project types: what Unity serializes.
        private static FieldInfo[] SerializedFields(Type type)
        {
            FieldInfo[] cached;
            if (s_Fields.TryGetValue(type, out cached))
            {
                return cached;
            }
            List<FieldInfo> fields = new List<FieldInfo>();
            for (Type t = type; t != null && t != typeof(Object) && t != typeof(Component) && t != typeof(ScriptableObject); t = t.BaseType)
            {
                if (t == typeof(MonoBehaviour))
                {
                    continue;
                }
                foreach (FieldInfo f in t.GetFields(DeclaredInstance))
                {
                    if (t == typeof(Behaviour) ? f.Name == "m_Enabled" : t.Assembly == s_Engine ? IsEngineState(f.FieldType) : IsSerialized(f))
                    {
                        fields.Add(f);
                    }
                }
            }
            cached = fields.ToArray();
            s_Fields[type] = cached;
            return cached;
        }

        private static bool IsEngineState(Type type)
        {
            return type.IsValueType || type == typeof(string) || type.IsArray || typeof(Object).IsAssignableFrom(type);
        }

        private static bool IsSerialized(FieldInfo f)
        {
            if (f.IsStatic || f.IsInitOnly || f.IsLiteral || f.IsDefined(typeof(NonSerializedAttribute), false))
            {
                return false;
            }
            if (!f.IsPublic && !f.IsDefined(typeof(SerializeField), true))
            {
                return false;
            }
            Type type = f.FieldType;
            if (type.IsArray)
            {
                return type.GetArrayRank() == 1 && IsSerializableElement(type.GetElementType());
            }
            if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>))
            {
                return IsSerializableElement(type.GetGenericArguments()[0]);
            }
            return IsSerializableElement(type);
        }

        private static bool IsSerializableElement(Type type)
        {
            if (type.IsPrimitive || type.IsEnum || type == typeof(string) || typeof(Object).IsAssignableFrom(type))
            {
                return true;
            }
            if (type.Assembly == s_Engine)
            {
                return type.IsValueType || type == typeof(AnimationCurve);
            }
            return IsSerializableClass(type);
        }

        private static bool IsSerializableClass(Type type)
        {
            return type.IsDefined(typeof(SerializableAttribute), false) && !type.IsAbstract && !type.IsGenericType
                && !typeof(Delegate).IsAssignableFrom(type) && (type.Namespace == null || !type.Namespace.StartsWith("System"));
        }

        private static object CopyValue(object value, Type declared, Dictionary<Object, Object> map, int depth)
        {
            Object obj = value as Object;
            if (!ReferenceEquals(obj, null))
            {
                Object mapped;
                return map.TryGetValue(obj, out mapped) ? mapped : obj;
            }
            if (declared == typeof(string))
            {
                return value ?? string.Empty;
            }
            if (declared.IsArray)
            {
                Type element = declared.GetElementType();
                Array source = (Array)value ?? Array.CreateInstance(element, 0);
                Array array = Array.CreateInstance(element, source.Length);
                for (int i = 0; i < source.Length; i++)
                {
                    array.SetValue(CopyValue(source.GetValue(i), element, map, depth), i);
                }
                return array;
            }
            if (declared.IsGenericType && declared.GetGenericTypeDefinition() == typeof(List<>))
            {
                Type element = declared.GetGenericArguments()[0];
                IList list = (IList)Activator.CreateInstance(declared);
                if (value != null)
                {
                    foreach (object item in (IList)value)
                    {
                        list.Add(CopyValue(item, element, map, depth));
                    }
                }
                return list;
            }
            // Engine classes such as AnimationCurve come back as the same reference, so the
            // original and the clone share one curve; Unity serializes such a field and gives the
            // clone its own copy.
            if (declared.Assembly == s_Engine || declared.IsPrimitive || declared.IsEnum || !IsSerializableClass(declared) || typeof(Object).IsAssignableFrom(declared))
            {
                return value;
            }
            if (depth >= MaxDepth)
            {
                return declared.IsValueType ? Activator.CreateInstance(declared) : null;
            }
            Type type = value == null ? declared : value.GetType();
            object copy = CreateInstance(type);
            if (value != null)
            {
                foreach (FieldInfo f in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
                {
                    if (IsSerialized(f))
                    {
                        f.SetValue(copy, CopyValue(f.GetValue(value), f.FieldType, map, depth + 1));
                    }
                }
            }
            return copy;
        }

        private static object CreateInstance(Type type)
        {
            try
            {
                return Activator.CreateInstance(type, true);
            }
            catch (MissingMethodException)
            {
                return RuntimeHelpers.GetUninitializedObject(type);
            }
        }
    }
}
