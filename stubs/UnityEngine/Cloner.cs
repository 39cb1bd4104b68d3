// Stand-in for Object.Instantiate: copies a GameObject tree with its components and their serialized fields;
// references into the copied tree point at the copies, [Serializable] values are copied, outside references kept.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
    /// <summary>
    /// Copies a GameObject tree in two passes. CopyTree first makes each object with its transform
    /// and a blank copy of each live component other than the Transform, and records every
    /// original-to-copy pair in one map. CopyFields then fills the copies' fields, so a reference
    /// to anything inside the tree already finds its copy. The clone is then parented and placed,
    /// and only after that are the components on active objects activated. An original that is
    /// neither a GameObject nor a Component is copied shallowly instead.
    /// </summary>
    internal static class Cloner
    {
        const BindingFlags Flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
        static readonly object NotCopied = new object();
        static readonly Dictionary<Type, FieldInfo[]> componentFields = new Dictionary<Type, FieldInfo[]>();

        internal static Object Instantiate(Object original, Transform parent, bool worldPositionStays, Vector3? position, Quaternion? rotation)
        {
            if (Object.IsNull(original)) throw new ArgumentException("The Object you want to instantiate is null.");
            GameObject source = original as GameObject ?? (original as Component)?.m_GameObject;
            if (source == null)
            {
                Object copy = original.ShallowCopy();
                copy.name = original.name + "(Clone)";
                return copy;
            }

            var map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
            var pairs = new List<(Component from, Component to)>();
            GameObject clone = CopyTree(source, map, pairs);
            clone.name = source.name + "(Clone)";
            foreach (var (from, to) in pairs) CopyFields(from, to, map);

            Transform ct = clone.m_Transform;
            if (parent != null)
            {
                ct.m_Parent = parent;
                parent.m_Children.Add(ct);
            }
            if (position.HasValue)
            {
                ct.position = position.Value;
                ct.rotation = rotation.Value;
            }
            else if (parent != null && worldPositionStays)
            {
                ct.position = source.m_Transform.position;
                ct.rotation = source.m_Transform.rotation;
            }

            var tree = new List<GameObject>();
            Collect(clone, tree);
            foreach (GameObject go in tree)
                foreach (Component c in go.m_Components.ToArray())
                    if (!c.m_Destroyed && go.activeInHierarchy) EngineLoop.Activate(c);

            return original is GameObject ? clone : map[original];
        }

        static void Collect(GameObject go, List<GameObject> list)
        {
            list.Add(go);
            foreach (Transform child in go.m_Transform.m_Children.ToArray()) Collect(child.m_GameObject, list);
        }

        static GameObject CopyTree(GameObject source, Dictionary<Object, Object> map, List<(Component, Component)> pairs)
        {
            var go = new GameObject(source.name);
            go.m_ActiveSelf = source.m_ActiveSelf;
            go.tag = source.tag;
            go.layer = source.layer;
            map[source] = go;
            Transform st = source.m_Transform, t = go.m_Transform;
            map[st] = t;
            t.localPosition = st.localPosition;
            t.localRotation = st.localRotation;
            t.localScale = st.localScale;
            foreach (Component c in source.m_Components)
            {
                if (c is Transform || c.m_Destroyed) continue;
                Component copy = EngineLoop.CreateComponent(go, c.GetType(), false);
                map[c] = copy;
                pairs.Add((c, copy));
            }
            foreach (Transform child in st.m_Children)
            {
                GameObject childCopy = CopyTree(child.m_GameObject, map, pairs);
                childCopy.m_Transform.m_Parent = t;
                t.m_Children.Add(childCopy.m_Transform);
            }
            return go;
        }

        // A script keeps its serialized fields; the engine's own components (and auto-properties of the
        // stand-ins) keep all their state, as the native ones do.
        static FieldInfo[] FieldsToCopy(Type type)
        {
            lock (componentFields)
            {
                if (componentFields.TryGetValue(type, out FieldInfo[] cached)) return cached;
                var list = new List<FieldInfo>();
                for (Type t = type; t != null && t != typeof(Component) && t != typeof(Behaviour) && t != typeof(MonoBehaviour) && t != typeof(Object); t = t.BaseType)
                {
                    bool engine = t.Namespace != null && t.Namespace.StartsWith("UnityEngine");
                    foreach (FieldInfo f in t.GetFields(Flags))
                    {
                        if (f.IsStatic || f.IsLiteral || (f.Attributes & FieldAttributes.NotSerialized) != 0) continue;
                        bool backing = f.Name.EndsWith(">k__BackingField");
                        // Compiler backing fields of auto-properties are taken for every type,
                        // scripts included, unlike Unity, which serializes such a field only when
                        // it carries SerializeField, so here a script's auto-property goes through
                        // CopyValue like a serialized field.
                        if (engine || backing || ((f.IsPublic || f.IsDefined(typeof(SerializeField), false)) && !f.IsInitOnly)) list.Add(f);
                    }
                }
                cached = list.ToArray();
                componentFields[type] = cached;
                return cached;
            }
        }

        static void CopyFields(Component from, Component to, Dictionary<Object, Object> map)
        {
            if (from is ISerializationCallbackReceiver before) Call(() => before.OnBeforeSerialize(), from);
            if (from is Behaviour b) ((Behaviour)to).enabled = b.enabled;
            foreach (FieldInfo f in FieldsToCopy(from.GetType()))
            {
                object value = CopyValue(f.GetValue(from), f.FieldType, map, 0, f.DeclaringType.Namespace?.StartsWith("UnityEngine") == true);
                if (!ReferenceEquals(value, NotCopied)) f.SetValue(to, value);
            }
            Serialization.ApplyDefaults(to);
            if (to is ISerializationCallbackReceiver after) Call(() => after.OnAfterDeserialize(), to);
        }

        static void Call(Action a, Object context)
        {
            try { a(); }
            catch (Exception e) { Debug.LogException(e, context); }
        }

        // The serializer's copy of a value; NotCopied where it does not serialize the value (the copy keeps its own).
        static object CopyValue(object value, Type declared, Dictionary<Object, Object> map, int depth, bool keepOthers)
        {
            if (value == null) return null;
            Type t = value.GetType();
            if (value is Object o) return map.TryGetValue(o, out Object mapped) ? mapped : o;
            if (t.IsPrimitive || t.IsEnum || value is string || value is decimal || Serialization.IsUnityValue(t)) return value;
            Type e = Serialization.ElementType(t);
            if (e != null && (Serialization.IsSerializableFieldType(e) || keepOthers))
            {
                IList src = (IList)value;
                IList dst = t.IsArray ? Array.CreateInstance(e, src.Count) : (IList)Serialization.CreateInstance(t);
                for (int i = 0; i < src.Count; i++)
                {
                    object item = CopyValue(src[i], e, map, depth + 1, keepOthers);
                    if (ReferenceEquals(item, NotCopied)) item = src[i];
                    if (t.IsArray) dst[i] = item;
                    else dst.Add(item);
                }
                return dst;
            }
            if (Serialization.IsSerializableType(t))
            {
                if (depth >= Serialization.DepthLimit) return null;
                object copy = t.IsValueType ? value : Serialization.CreateInstance(t);
                if (value is ISerializationCallbackReceiver before) before.OnBeforeSerialize();
                foreach (FieldInfo f in Serialization.SerializedFields(t))
                {
                    object v = CopyValue(f.GetValue(value), f.FieldType, map, depth + 1, false);
                    if (!ReferenceEquals(v, NotCopied)) f.SetValue(copy, v);
                }
                Serialization.ApplyDefaults(copy);
                if (copy is ISerializationCallbackReceiver after) after.OnAfterDeserialize();
                return copy;
            }
            if (t.IsValueType || keepOthers) return value;
            return NotCopied;
        }
    }
}
