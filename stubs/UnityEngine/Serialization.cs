// Stand-in for the rules of the engine's serializer: which fields it keeps, and the empty values it gives
// null lists, arrays, strings and [Serializable] class fields when a component is added.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
    internal static class Serialization
    {
        internal const int DepthLimit = 10;
        const BindingFlags Flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
        static readonly Dictionary<Type, FieldInfo[]> fieldCache = new Dictionary<Type, FieldInfo[]>();

        static bool IsFramework(Type t)
        {
            string asm = t.Assembly.GetName().Name;
            return t.Assembly == typeof(object).Assembly || asm.StartsWith("System") || asm.StartsWith("Microsoft") || asm == "netstandard";
        }

        // The engine's own types that sit below the scripts: their fields are the engine's bookkeeping.
        static bool IsEngineBase(Type t)
            => t == typeof(Object) || t == typeof(Component) || t == typeof(Behaviour) || t == typeof(MonoBehaviour);

        internal static bool IsList(Type t) => t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>);

        internal static Type ElementType(Type t)
        {
            if (t.IsArray) return t.GetArrayRank() == 1 ? t.GetElementType() : null;
            if (IsList(t)) return t.GetGenericArguments()[0];
            return null;
        }

        internal static bool IsUnityValue(Type t)
            => t == typeof(Vector2) || t == typeof(Vector3) || t == typeof(Vector4) || t == typeof(Quaternion)
            || t == typeof(Color) || t == typeof(Color32) || t == typeof(Rect);

        // A [Serializable] class or struct of the game's (or the stand-ins') own, which the serializer writes field by field.
        internal static bool IsSerializableType(Type t)
        {
            if (t.IsPrimitive || t.IsEnum || t == typeof(string) || t.IsArray || t.IsInterface || t.IsAbstract || t.IsPointer) return false;
            if (t.IsGenericTypeDefinition || typeof(Object).IsAssignableFrom(t) || typeof(Delegate).IsAssignableFrom(t)) return false;
            if (IsFramework(t)) return false;
            return t.IsDefined(typeof(SerializableAttribute), false);
        }

        // Public or [SerializeField] instance fields that are not [NonSerialized], base class fields first.
        internal static FieldInfo[] SerializedFields(Type type)
        {
            lock (fieldCache)
            {
                if (fieldCache.TryGetValue(type, out FieldInfo[] cached)) return cached;
                var chain = new List<Type>();
                for (Type t = type; t != null && t != typeof(object) && !IsEngineBase(t) && !IsFramework(t); t = t.BaseType) chain.Add(t);
                chain.Reverse();
                var list = new List<FieldInfo>();
                foreach (Type t in chain)
                    foreach (FieldInfo f in t.GetFields(Flags))
                        if (IsSerializedField(f)) list.Add(f);
                cached = list.ToArray();
                fieldCache[type] = cached;
                return cached;
            }
        }

        static bool IsSerializedField(FieldInfo f)
        {
            if (f.IsStatic || f.IsInitOnly || f.IsLiteral || (f.Attributes & FieldAttributes.NotSerialized) != 0) return false;
            // A private field marked only with [SerializeReference] is skipped here, and so is a
            // field whose type is an interface or abstract class, unlike Unity, which serializes
            // [SerializeReference] fields of such types.
            if (!(f.IsPublic || f.IsDefined(typeof(SerializeField), false))) return false;
            return IsSerializableFieldType(f.FieldType);
        }

        internal static bool IsSerializableFieldType(Type t)
        {
            if (t.IsPrimitive || t.IsEnum || t == typeof(string) || typeof(Object).IsAssignableFrom(t) || IsUnityValue(t)) return true;
            Type e = ElementType(t);
            if (e != null) return ElementType(e) == null && IsSerializableFieldType(e);
            return IsSerializableType(t);
        }

        internal static object CreateInstance(Type t)
        {
            try
            {
                return Activator.CreateInstance(t, true);
            }
            catch (MissingMethodException)
            {
                return RuntimeHelpers.GetUninitializedObject(t);
            }
        }

        // What the serializer leaves where a field is null: "" for a string, an empty list or array,
        // a fresh instance of a [Serializable] class (down to the depth limit). Engine object references stay null.
        internal static void ApplyDefaults(object target) => ApplyDefaults(target, 0);

        static void ApplyDefaults(object target, int depth)
        {
            foreach (FieldInfo f in SerializedFields(target.GetType()))
            {
                Type t = f.FieldType;
                object value = f.GetValue(target);
                object filled = Fill(value, t, depth);
                if (!ReferenceEquals(filled, value) || (t.IsValueType && IsSerializableType(t))) f.SetValue(target, filled);
            }
        }

        static object Fill(object value, Type t, int depth)
        {
            if (t == typeof(string)) return value ?? "";
            if (t.IsPrimitive || t.IsEnum || IsUnityValue(t) || typeof(Object).IsAssignableFrom(t)) return value;
            Type e = ElementType(t);
            if (e != null)
            {
                if (value == null) return t.IsArray ? Array.CreateInstance(e, 0) : CreateInstance(t);
                if (IsSerializableType(e) || e == typeof(string))
                {
                    IList list = (IList)value;
                    for (int i = 0; i < list.Count; i++)
                    {
                        object item = Fill(list[i], e, depth + 1);
                        if (item != null && (!ReferenceEquals(item, list[i]) || e.IsValueType)) list[i] = item;
                    }
                }
                return value;
            }
            if (!IsSerializableType(t)) return value;
            if (depth >= DepthLimit) return value;
            if (value == null)
            {
                if (t.IsValueType) return value;
                value = CreateInstance(t);
            }
            ApplyDefaults(value, depth + 1);
            return value;
        }
    }
}
