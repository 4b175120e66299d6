// Stand-in for Unity's prefab deserialisation: builds a GameObject template (not in the scene) from the JSON prefab format.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Text.Json;

namespace UnityEngine
{
    internal static class PrefabLoader
    {
        static readonly Dictionary<string, Type> s_Types = new Dictionary<string, Type>();

        /// <summary>
        /// {"name", "active", "layer", "tag", "components": [{"type": ..., key: value}], "children": [...]}; an
        /// Animator lists its controller's parameters as "parameterNames": ["name", ...].
        /// </summary>
        internal static GameObject Load(string json)
        {
            using (JsonDocument doc = JsonDocument.Parse(json))
            {
                var refs = new List<Action<GameObject>>();
                GameObject root = Build(doc.RootElement, null, refs);
                foreach (Action<GameObject> resolve in refs)
                {
                    resolve(root);
                }
                return root;
            }
        }

        static GameObject Build(JsonElement e, Transform parent, List<Action<GameObject>> refs)
        {
            var go = new GameObject(e.TryGetProperty("name", out JsonElement n) ? n.GetString() : "GameObject", false);
            if (parent != null)
            {
                go.transform.m_Parent = parent;
                parent.m_Children.Add(go.transform);
            }
            go.m_ActiveSelf = !e.TryGetProperty("active", out JsonElement a) || a.GetBoolean();
            go.layer = e.TryGetProperty("layer", out JsonElement l) ? l.GetInt32() : 0;
            if (e.TryGetProperty("tag", out JsonElement t))
            {
                go.tag = t.GetString();
            }
            if (e.TryGetProperty("components", out JsonElement comps))
            {
                foreach (JsonElement ce in comps.EnumerateArray())
                {
                    Type type = FindType(ce.GetProperty("type").GetString());
                    Component c = typeof(Transform).IsAssignableFrom(type) && go.GetComponent(type) is Component t0 ? t0 : go.AddComponent(type);
                    foreach (JsonProperty p in ce.EnumerateObject())
                    {
                        if (p.Name != "type")
                        {
                            SetMember(c, p.Name, p.Value.Clone(), refs);
                        }
                    }
                }
            }
            if (e.TryGetProperty("children", out JsonElement children))
            {
                foreach (JsonElement ce in children.EnumerateArray())
                {
                    Build(ce, go.transform, refs);
                }
            }
            return go;
        }

        // A component type by full or short name, from every loaded assembly.
        static Type FindType(string name)
        {
            if (!s_Types.TryGetValue(name, out Type found))
            {
                foreach (Assembly asm in AppDomain.CurrentDomain.GetAssemblies())
                {
                    foreach (Type t in asm.GetTypes())
                    {
                        if ((t.FullName == name || t.Name == name) && typeof(Component).IsAssignableFrom(t) && (found == null || t.Assembly == typeof(Component).Assembly))
                        {
                            found = t;
                        }
                    }
                }
                s_Types[name] = found ?? throw new ArgumentException("Prefab component type not found: " + name);
            }
            return found;
        }

        static void SetMember(Component c, string key, JsonElement value, List<Action<GameObject>> refs)
        {
            const BindingFlags flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
            FieldInfo f = c.GetType().GetField(key, flags);
            PropertyInfo p = f == null ? c.GetType().GetProperty(key, flags) : null;
            // Properties with a public setter and public fields marked NonSerialized are accepted
            // here, whereas Unity's serializer fills only serialized fields and never properties.
            if (f != null && !f.IsPublic && f.GetCustomAttribute<SerializeField>() == null || p != null && p.GetSetMethod() == null || f == null && p == null)
            {
                throw new ArgumentException("Prefab key " + key + " is not a public field or property of " + c.GetType().Name);
            }
            Type type = f != null ? f.FieldType : p.PropertyType;
            Action<object> set = v => { if (f != null) f.SetValue(c, v); else p.SetValue(c, v); };
            if (NeedsRoot(type))
            {
                refs.Add(root => set(Convert(value, type, root)));
            }
            else
            {
                set(Convert(value, type, null));
            }
        }

        static bool NeedsRoot(Type type)
        {
            Type e = type.IsArray ? type.GetElementType() : type.IsGenericType ? type.GetGenericArguments()[0] : type;
            return typeof(Object).IsAssignableFrom(e);
        }

        static object Convert(JsonElement v, Type type, GameObject root)
        {
            if (v.ValueKind == JsonValueKind.Null)
            {
                return null;
            }
            if (typeof(Object).IsAssignableFrom(type))
            {
                string path = v.GetString();
                Transform t = path.Length == 0 ? root.transform : root.transform.Find(path);
                if (t == null || type == typeof(Transform) || type == typeof(GameObject))
                {
                    return type == typeof(GameObject) ? t?.gameObject : t;
                }
                return t.GetComponent(type);
            }
            if (type == typeof(string))
            {
                return v.GetString();
            }
            if (type.IsEnum)
            {
                return v.ValueKind == JsonValueKind.String ? Enum.Parse(type, v.GetString()) : Enum.ToObject(type, v.GetInt32());
            }
            if (type.IsPrimitive)
            {
                return System.Convert.ChangeType(v.ValueKind == JsonValueKind.True || v.ValueKind == JsonValueKind.False ? v.GetBoolean() : v.GetDouble(), type);
            }
            var items = new List<JsonElement>(v.EnumerateArray());
            if (type.IsValueType)
            {
                // Vectors, colours, rects: [a, b(, c, d)] through the constructor taking that many floats.
                var args = items.ConvertAll(i => (object)i.GetSingle()).ToArray();
                return Activator.CreateInstance(type, args);
            }
            Type et = type.IsArray ? type.GetElementType() : type.GetGenericArguments()[0];
            IList list = (IList)Activator.CreateInstance(typeof(List<>).MakeGenericType(et));
            foreach (JsonElement i in items)
            {
                list.Add(Convert(i, et, root));
            }
            if (!type.IsArray)
            {
                return list;
            }
            Array arr = Array.CreateInstance(et, list.Count);
            list.CopyTo(arr, 0);
            return arr;
        }
    }
}
