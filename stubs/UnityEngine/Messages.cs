// Stand-in for the engine's script messages: finds Awake, Update, SendMessage targets and the like by name, as Unity does.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    internal static class Messages
    {
        const BindingFlags Flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
        static readonly Dictionary<(Type, string, int), MethodInfo> cache = new Dictionary<(Type, string, int), MethodInfo>();

        // The most derived instance method of that name with that many parameters (-1: any count up to one).
        internal static MethodInfo Find(Type type, string name, int parameterCount)
        {
            var key = (type, name, parameterCount);
            if (cache.TryGetValue(key, out MethodInfo found)) return found;
            for (Type t = type; t != null && t != typeof(MonoBehaviour) && t != typeof(object); t = t.BaseType)
            {
                foreach (MethodInfo m in t.GetMethods(Flags))
                {
                    if (m.Name != name || m.IsGenericMethodDefinition) continue;
                    int n = m.GetParameters().Length;
                    if (parameterCount >= 0 ? n == parameterCount : n <= 1) { found = m; break; }
                }
                if (found != null) break;
            }
            cache[key] = found;
            return found;
        }

        // Calls a message of the script; an exception is logged and swallowed, as the engine does.
        internal static object Call(MonoBehaviour target, MethodInfo method, object[] args = null)
        {
            try
            {
                return method.Invoke(target, args);
            }
            catch (TargetInvocationException e)
            {
                Debug.LogException(e.InnerException ?? e, target);
            }
            catch (Exception e)
            {
                Debug.LogException(e, target);
            }
            return null;
        }

        // Calls a parameterless lifecycle message if the script has it; an IEnumerator Start runs as a coroutine.
        internal static void Lifecycle(MonoBehaviour target, string name)
        {
            MethodInfo m = Find(target.GetType(), name, 0);
            if (m == null) return;
            object result = Call(target, m);
            if (result is IEnumerator routine && !Object.IsNull(target)) Coroutines.Start(target, routine);
        }

        internal static bool Has(MonoBehaviour target, string name) => Find(target.GetType(), name, 0) != null;

        // SendMessage: every script of the object that has the method is called (disabled ones too);
        // an inactive object gets no messages.
        internal static bool Send(GameObject go, string methodName, object value)
        {
            bool received = false;
            if (!go.activeInHierarchy) return false;
            foreach (Component c in go.m_Components.ToArray())
            {
                if (!(c is MonoBehaviour mb) || Object.IsNull(mb)) continue;
                MethodInfo m = null;
                if (value != null)
                {
                    m = Find(mb.GetType(), methodName, 1);
                    if (m != null && !m.GetParameters()[0].ParameterType.IsInstanceOfType(value)) m = null;
                }
                if (m == null) m = Find(mb.GetType(), methodName, 0);
                if (m == null && value == null)
                {
                    m = Find(mb.GetType(), methodName, 1);
                    if (m != null && m.GetParameters()[0].ParameterType.IsValueType) m = null;
                }
                if (m == null) continue;
                received = true;
                object[] args = m.GetParameters().Length == 1 ? new[] { value } : null;
                object result = Call(mb, m, args);
                if (result is IEnumerator routine && !Object.IsNull(mb)) Coroutines.Start(mb, routine);
            }
            return received;
        }
    }
}
