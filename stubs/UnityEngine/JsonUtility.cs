// Stand-in for UnityEngine.JsonUtility: JSON of the fields the serializer keeps (public and [SerializeField]),
// by reflection; System.Text.Json does the parsing.
using System;
using System.Collections;
using System.Globalization;
using System.Reflection;
using System.Text;
using System.Text.Json;

namespace UnityEngine
{
    public static class JsonUtility
    {
        public static string ToJson(object obj) => ToJson(obj, false);
        public static string ToJson(object obj, bool prettyPrint)
        {
            if (obj == null) return "";
            var sb = new StringBuilder();
            WriteObject(sb, obj, prettyPrint, 0, 0);
            return sb.ToString();
        }

        public static T FromJson<T>(string json) => (T)FromJson(json, typeof(T));
        public static object FromJson(string json, Type type)
        {
            if (json == null) throw new ArgumentNullException(nameof(json));
            if (typeof(Object).IsAssignableFrom(type))
                throw new ArgumentException("Cannot deserialize JSON to new instances of type '" + type.Name + ".'");
            object obj = Serialization.CreateInstance(type);
            if (string.IsNullOrWhiteSpace(json)) return obj;
            // Malformed JSON makes JsonDocument.Parse throw System.Text.Json's JsonException in
            // this stub, here and in FromJsonOverwrite, where Unity's JsonUtility throws an
            // ArgumentException reporting a JSON parse error.
            using (JsonDocument doc = JsonDocument.Parse(json, Options))
                obj = ReadInto(doc.RootElement, obj, type);
            return obj;
        }

        public static void FromJsonOverwrite(string json, object objectToOverwrite)
        {
            if (objectToOverwrite == null) throw new ArgumentNullException(nameof(objectToOverwrite));
            if (string.IsNullOrWhiteSpace(json)) return;
            using (JsonDocument doc = JsonDocument.Parse(json, Options))
                ReadInto(doc.RootElement, objectToOverwrite, objectToOverwrite.GetType());
        }

        static readonly JsonDocumentOptions Options = new JsonDocumentOptions { AllowTrailingCommas = true, CommentHandling = JsonCommentHandling.Skip };

        // ---- reading ----

        static object ReadInto(JsonElement e, object target, Type type)
        {
            // A root that is not a JSON object, such as an array, leaves the target unchanged in
            // this stub, so FromJson returns a fresh default instance, whereas Unity throws an
            // ArgumentException saying the JSON must represent an object type.
            if (e.ValueKind != JsonValueKind.Object) return target;
            if (type == typeof(Rect))
            {
                Rect r = (Rect)target;
                foreach (JsonProperty p in e.EnumerateObject())
                {
                    float v = p.Value.ValueKind == JsonValueKind.Number ? (float)p.Value.GetDouble() : 0f;
                    switch (p.Name)
                    {
                        case "x": r.x = v; break;
                        case "y": r.y = v; break;
                        case "width": r.width = v; break;
                        case "height": r.height = v; break;
                    }
                }
                return r;
            }
            FieldInfo[] fields = Serialization.SerializedFields(type);
            foreach (JsonProperty p in e.EnumerateObject())
            {
                FieldInfo f = Array.Find(fields, x => x.Name == p.Name);
                if (f == null || typeof(Object).IsAssignableFrom(f.FieldType)) continue;
                object current = f.GetValue(target);
                object value = ReadValue(p.Value, f.FieldType, current);
                f.SetValue(target, value);
            }
            if (target is ISerializationCallbackReceiver receiver) receiver.OnAfterDeserialize();
            return target;
        }

        static object ReadValue(JsonElement e, Type t, object current)
        {
            if (e.ValueKind == JsonValueKind.Null || e.ValueKind == JsonValueKind.Undefined) return current;
            if (t == typeof(string))
                return e.ValueKind == JsonValueKind.String ? e.GetString() : e.GetRawText();
            if (t == typeof(bool))
            {
                if (e.ValueKind == JsonValueKind.True) return true;
                if (e.ValueKind == JsonValueKind.False) return false;
                if (e.ValueKind == JsonValueKind.Number) return e.GetDouble() != 0;
                return bool.TryParse(e.GetString(), out bool b) ? b : current;
            }
            if (t.IsEnum)
            {
                if (e.ValueKind == JsonValueKind.Number) return Enum.ToObject(t, e.GetInt64());
                string s = e.ValueKind == JsonValueKind.String ? e.GetString() : e.GetRawText();
                if (long.TryParse(s, out long n)) return Enum.ToObject(t, n);
                return Enum.TryParse(t, s, true, out object ev) ? ev : current;
            }
            if (t.IsPrimitive || t == typeof(decimal))
            {
                double d;
                if (e.ValueKind == JsonValueKind.Number) d = e.GetDouble();
                else if (e.ValueKind == JsonValueKind.True) d = 1;
                else if (e.ValueKind == JsonValueKind.False) d = 0;
                else if (!double.TryParse(e.GetString(), NumberStyles.Float, CultureInfo.InvariantCulture, out d)) return current;
                if (t == typeof(float)) return (float)d;
                if (t == typeof(double)) return d;
                if (t == typeof(char)) return (char)(int)d;
                if (e.ValueKind == JsonValueKind.Number && e.TryGetInt64(out long whole)) return Convert.ChangeType(whole, t, CultureInfo.InvariantCulture);
                return Convert.ChangeType(Math.Truncate(d), t, CultureInfo.InvariantCulture);
            }
            Type elem = Serialization.ElementType(t);
            if (elem != null)
            {
                if (e.ValueKind != JsonValueKind.Array) return current;
                var list = (IList)Serialization.CreateInstance(typeof(System.Collections.Generic.List<>).MakeGenericType(elem));
                foreach (JsonElement item in e.EnumerateArray())
                {
                    object start = elem.IsValueType ? Activator.CreateInstance(elem) : null;
                    list.Add(ReadValue(item, elem, start));
                }
                if (t.IsArray)
                {
                    Array arr = Array.CreateInstance(elem, list.Count);
                    list.CopyTo(arr, 0);
                    return arr;
                }
                if (t == list.GetType()) return list;
                IList typed = (IList)Serialization.CreateInstance(t);
                foreach (object o in list) typed.Add(o);
                return typed;
            }
            if (e.ValueKind == JsonValueKind.Object && (Serialization.IsSerializableType(t) || Serialization.IsUnityValue(t)))
            {
                object target = current ?? Serialization.CreateInstance(t);
                return ReadInto(e, target, t);
            }
            return current;
        }

        // ---- writing ----

        static void WriteObject(StringBuilder sb, object obj, bool pretty, int indent, int depth)
        {
            if (obj is ISerializationCallbackReceiver receiver) receiver.OnBeforeSerialize();
            Type type = obj.GetType();
            sb.Append('{');
            bool first = true;
            if (type == typeof(Rect))
            {
                Rect r = (Rect)obj;
                WriteMember(sb, "x", r.x, typeof(float), pretty, indent, depth, ref first);
                WriteMember(sb, "y", r.y, typeof(float), pretty, indent, depth, ref first);
                WriteMember(sb, "width", r.width, typeof(float), pretty, indent, depth, ref first);
                WriteMember(sb, "height", r.height, typeof(float), pretty, indent, depth, ref first);
            }
            else
            {
                foreach (FieldInfo f in Serialization.SerializedFields(type))
                    WriteMember(sb, f.Name, f.GetValue(obj), f.FieldType, pretty, indent, depth, ref first);
            }
            if (pretty && !first) NewLine(sb, indent);
            sb.Append('}');
        }

        static void WriteMember(StringBuilder sb, string name, object value, Type type, bool pretty, int indent, int depth, ref bool first)
        {
            if (!first) sb.Append(',');
            first = false;
            if (pretty) NewLine(sb, indent + 1);
            WriteString(sb, name);
            sb.Append(pretty ? ": " : ":");
            WriteValue(sb, value, type, pretty, indent + 1, depth + 1);
        }

        static void WriteValue(StringBuilder sb, object value, Type type, bool pretty, int indent, int depth)
        {
            if (typeof(Object).IsAssignableFrom(type))
            {
                sb.Append("{\"instanceID\":").Append(Object.IsNull(value as Object) ? 0 : ((Object)value).GetInstanceID()).Append('}');
                return;
            }
            if (type == typeof(string)) { WriteString(sb, (string)value ?? ""); return; }
            if (type == typeof(bool)) { sb.Append((bool)value ? "true" : "false"); return; }
            if (type.IsEnum) { sb.Append(Convert.ToInt64(value, CultureInfo.InvariantCulture).ToString(CultureInfo.InvariantCulture)); return; }
            if (type == typeof(float)) { sb.Append(((float)value).ToString("R", CultureInfo.InvariantCulture)); return; }
            if (type == typeof(double)) { sb.Append(((double)value).ToString("R", CultureInfo.InvariantCulture)); return; }
            if (type == typeof(char)) { sb.Append(((int)(char)value).ToString(CultureInfo.InvariantCulture)); return; }
            if (type.IsPrimitive || type == typeof(decimal)) { sb.Append(Convert.ToString(value, CultureInfo.InvariantCulture)); return; }
            Type elem = Serialization.ElementType(type);
            if (elem != null)
            {
                sb.Append('[');
                if (value is IList list)
                {
                    for (int i = 0; i < list.Count; i++)
                    {
                        if (i > 0) sb.Append(',');
                        if (pretty) NewLine(sb, indent + 1);
                        WriteValue(sb, list[i], elem, pretty, indent + 1, depth + 1);
                    }
                    if (pretty && list.Count > 0) NewLine(sb, indent);
                }
                sb.Append(']');
                return;
            }
            if (depth > Serialization.DepthLimit) { sb.Append("{}"); return; }
            WriteObject(sb, value ?? Serialization.CreateInstance(type), pretty, indent, depth);
        }

        static void NewLine(StringBuilder sb, int indent)
        {
            sb.Append('\n');
            sb.Append(' ', indent * 4);
        }

        static void WriteString(StringBuilder sb, string s)
        {
            sb.Append('"');
            foreach (char c in s)
            {
                switch (c)
                {
                    case '"': sb.Append("\\\""); break;
                    case '\\': sb.Append("\\\\"); break;
                    case '\n': sb.Append("\\n"); break;
                    case '\r': sb.Append("\\r"); break;
                    case '\t': sb.Append("\\t"); break;
                    case '\b': sb.Append("\\b"); break;
                    case '\f': sb.Append("\\f"); break;
                    default:
                        if (c < 0x20) sb.Append("\\u").Append(((int)c).ToString("x4"));
                        else sb.Append(c);
                        break;
                }
            }
            sb.Append('"');
        }
    }
}
