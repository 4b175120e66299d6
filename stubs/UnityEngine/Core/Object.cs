// Stand-in for Unity's Object: base of every engine object; destroyed objects compare equal to null.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    /// <summary>Base class of all engine objects.</summary>
    public class Object
    {
        string m_Name = "";
        internal bool m_Destroyed;

        /// <summary>The object's name (a component's name is its GameObject's).</summary>
        public virtual string name { get { return m_Name; } set { m_Name = value; } }

        public override string ToString() { return name + " (" + GetType().FullName + ")"; }

        static bool IsNull(Object o) { return ReferenceEquals(o, null) || o.m_Destroyed; }

        public static bool operator ==(Object a, Object b) { return IsNull(a) ? IsNull(b) : !IsNull(b) && ReferenceEquals(a, b); }

        public static bool operator !=(Object a, Object b) { return !(a == b); }

        public static implicit operator bool(Object exists) { return !IsNull(exists); }

        /// <summary>Destroys the object at the end of the current frame.</summary>
        public static void Destroy(Object obj)
        {
            if (!IsNull(obj))
            {
                Engine.s_PendingDestroy.Add(obj);
            }
        }

        /// <summary>Destroys the object now.</summary>
        public static void DestroyImmediate(Object obj)
        {
            // Assets are destroyed here like any other object, while Unity refuses to destroy an
            // asset unless allowDestroyingAssets is passed as true.
            if (IsNull(obj))
            {
                return;
            }
            if (obj is GameObject go)
            {
                go.DestroyNow(true);
            }
            else if (obj is Component c && !(c is Transform))
            {
                c.DestroyNow();
                c.gameObject.m_Components.Remove(c);
            }
            else
            {
                obj.m_Destroyed = true;
            }
        }

        /// <summary>Keeps the root GameObject of target alive across single scene loads.</summary>
        public static void DontDestroyOnLoad(Object target)
        {
            GameObject go = target is Component c ? c.gameObject : target as GameObject;
            if (go != null)
            {
                Transform t = go.transform;
                while (t.m_Parent != null)
                {
                    t = t.m_Parent;
                }
                t.gameObject.m_DontDestroy = true;
            }
        }

        /// <summary>Returns the first component of type T on an active scene object.</summary>
        public static T FindObjectOfType<T>() where T : Object
        {
            foreach (Transform root in Engine.s_Roots)
            {
                foreach (T c in root.GetComponentsInChildren<T>())
                {
                    return c;
                }
            }
            return null;
        }

        /// <summary>Clones original; a GameObject (or a component's GameObject) is copied with its whole hierarchy.</summary>
        public static T Instantiate<T>(T original) where T : Object
        {
            return Instantiate(original, null);
        }

        /// <summary>Clones original under parent (local values kept).</summary>
        public static T Instantiate<T>(T original, Transform parent) where T : Object
        {
            if (IsNull(original))
            {
                throw new ArgumentException("The Object you want to instantiate is null.");
            }
            GameObject source = original is Component oc ? oc.gameObject : original as GameObject;
            if (source == null)
            {
                // An object that is not a GameObject, such as a ScriptableObject, is copied
                // shallowly here, so the copy shares its lists and arrays with the original; Unity
                // rebuilds serialized fields, so they are not shared.
                Object copy = (Object)original.MemberwiseClone();
                copy.m_Name = original.name + "(Clone)";
                return (T)copy;
            }
            var map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
            GameObject root = source.CloneTree(map);
            foreach (Component c in new List<Component>(Values<Component>(map)))
            {
                if (!(c is Transform))
                {
                    RemapFields(c, c.GetType(), map);
                }
            }
            root.name = source.name + "(Clone)";
            Transform rt = root.transform;
            if (parent != null)
            {
                rt.m_Parent = parent;
                parent.m_Children.Add(rt);
            }
            else
            {
                Engine.s_Roots.Add(rt);
            }
            root.UpdateRunning();
            return (T)map[original];
        }

        static IEnumerable<TV> Values<TV>(Dictionary<object, object> map)
        {
            foreach (object v in map.Values)
            {
                if (v is TV tv)
                {
                    yield return tv;
                }
            }
        }

        static readonly MethodInfo s_Clone = typeof(object).GetMethod("MemberwiseClone", BindingFlags.Instance | BindingFlags.NonPublic);

        // Points every field of copy (declared below the core classes) that refers into the copied hierarchy at the copy.
        static void RemapFields(object copy, Type type, Dictionary<object, object> map)
        {
            for (; type != null && type != typeof(MonoBehaviour) && type != typeof(Behaviour) && type != typeof(Component) && type != typeof(object); type = type.BaseType)
            {
                foreach (FieldInfo f in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (!f.FieldType.IsValueType)
                    {
                        f.SetValue(copy, CopyValue(f.GetValue(copy), map));
                    }
                }
            }
        }

        static object CopyValue(object v, Dictionary<object, object> map)
        {
            if (v == null || v is string || v is Type || v is Object && !map.ContainsKey(v))
            {
                return v;
            }
            if (map.TryGetValue(v, out object mapped))
            {
                return mapped;
            }
            Type t = v.GetType();
            if (v is Delegate d)
            {
                return d.Target != null && map.TryGetValue(d.Target, out object target) && d.GetInvocationList().Length == 1
                    ? Delegate.CreateDelegate(t, target, d.Method) : v;
            }
            if (v is Array a)
            {
                Array na = (Array)a.Clone();
                map[v] = na;
                if (!t.GetElementType().IsValueType)
                {
                    for (int i = 0; i < na.Length; i++)
                    {
                        na.SetValue(CopyValue(na.GetValue(i), map), i);
                    }
                }
                return na;
            }
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
            {
                IList nl = (IList)Activator.CreateInstance(t);
                map[v] = nl;
                foreach (object e in (IList)v)
                {
                    nl.Add(CopyValue(e, map));
                }
                return nl;
            }
            if (v is IDictionary dict)
            {
                IDictionary nd = (IDictionary)Activator.CreateInstance(t);
                map[v] = nd;
                foreach (DictionaryEntry e in dict)
                {
                    nd[CopyValue(e.Key, map)] = CopyValue(e.Value, map);
                }
                return nd;
            }
            if (t.IsClass && !(v is YieldInstruction) && (t.Assembly == typeof(Object).Assembly || t.IsDefined(typeof(SerializableAttribute), false) && t.Assembly != typeof(object).Assembly))
            {
                object nv = s_Clone.Invoke(v, null);
                map[v] = nv;
                RemapFields(nv, t, map);
                return nv;
            }
            return v;
        }
    }
}
