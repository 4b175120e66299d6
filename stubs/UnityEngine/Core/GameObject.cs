// Stand-in for Unity's GameObject: a named, activatable holder of components with a Transform.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>An object in the scene (or a prefab template) carrying components.</summary>
    public sealed class GameObject : Object
    {
        internal readonly List<Component> m_Components = new List<Component>();
        internal Transform m_Transform;
        internal bool m_ActiveSelf = true;
        internal bool m_InScene;
        internal bool m_Running;
        internal bool m_DontDestroy;
        string m_Tag = "Untagged";

        public GameObject() : this("New Game Object")
        {
        }

        public GameObject(string name) : this(name, true)
        {
        }

        internal GameObject(string name, bool inScene)
        {
            this.name = name;
            m_InScene = inScene;
            m_Transform = new Transform();
            m_Transform.m_GameObject = this;
            m_Components.Add(m_Transform);
            if (inScene)
            {
                Engine.s_Roots.Add(m_Transform);
                m_Running = true;
            }
        }

        public Transform transform { get { return m_Transform; } }

        public GameObject gameObject { get { return this; } }

        /// <summary>
        /// Any int is stored here, while Unity accepts only layers 0 to 31 and reports an error for
        /// any other value.
        /// </summary>
        public int layer { get; set; }

        /// <summary>
        /// Any string is stored as the tag in this stub, whereas Unity throws when the tag is not
        /// defined in the project's tag list.
        /// </summary>
        public string tag { get { return m_Tag; } set { m_Tag = value; } }

        public bool CompareTag(string tag) { return m_Tag == tag; }

        public bool activeSelf { get { return m_ActiveSelf; } }

        /// <summary>True when this object and all its parents are active.</summary>
        public bool activeInHierarchy { get { return m_ActiveSelf && (m_Transform.m_Parent == null || m_Transform.m_Parent.gameObject.activeInHierarchy); } }

        [Obsolete("use SetActive / activeSelf")]
        public bool active { get { return activeInHierarchy; } set { SetActive(value); } }

        public void SetActive(bool value)
        {
            if (m_ActiveSelf != value)
            {
                m_ActiveSelf = value;
                UpdateRunning();
            }
        }

        // Sends Awake/OnEnable or OnDisable to the subtree whose running state (active in the scene) changed.
        internal void UpdateRunning()
        {
            Transform p = m_Transform.m_Parent;
            bool now = !m_Destroyed && m_ActiveSelf && (p == null ? m_InScene : p.gameObject.m_Running);
            if (now != m_Running)
            {
                m_Running = now;
                foreach (Component c in m_Components.ToArray())
                {
                    if (now)
                    {
                        c.Activate();
                    }
                    else
                    {
                        c.Deactivate();
                        if (c is MonoBehaviour mb)
                        {
                            mb.StopAllCoroutines();
                        }
                    }
                }
            }
            foreach (Transform child in m_Transform.m_Children.ToArray())
            {
                child.gameObject.UpdateRunning();
            }
        }

        public T AddComponent<T>() where T : Component
        {
            return (T)AddComponent(typeof(T));
        }

        public Component AddComponent(Type componentType)
        {
            foreach (RequireComponent r in componentType.GetCustomAttributes(typeof(RequireComponent), true))
            {
                if (GetComponent(r.m_Type) == null)
                {
                    AddComponent(r.m_Type);
                }
            }
            if (componentType == typeof(RectTransform))
            {
                return m_Transform is RectTransform ? null : ReplaceTransform();
            }
            // DisallowMultipleComponent is not checked here, so a second copy of such a component
            // is added where Unity would refuse it and return null.
            var c = (Component)Activator.CreateInstance(componentType, true);
            c.m_GameObject = this;
            m_Components.Add(c);
            c.Activate();
            return c;
        }

        RectTransform ReplaceTransform()
        {
            Transform old = m_Transform;
            var rt = new RectTransform();
            rt.m_GameObject = this;
            rt.m_Parent = old.m_Parent;
            rt.m_Children = old.m_Children;
            rt.m_LocalRotation = old.m_LocalRotation;
            rt.m_LocalScale = old.m_LocalScale;
            List<Transform> siblings = old.Siblings();
            int index = siblings.IndexOf(old);
            if (index >= 0)
            {
                siblings[index] = rt;
            }
            foreach (Transform child in rt.m_Children)
            {
                child.m_Parent = rt;
            }
            rt.localPosition = old.m_LocalPosition;
            m_Components[0] = rt;
            m_Transform = rt;
            old.m_Destroyed = true;
            return rt;
        }

        public T GetComponent<T>()
        {
            return (T)(object)GetComponent(typeof(T));
        }

        public Component GetComponent(Type type)
        {
            foreach (Component c in m_Components)
            {
                if (type.IsInstanceOfType(c))
                {
                    return c;
                }
            }
            return null;
        }

        public T GetComponentInChildren<T>()
        {
            T[] found = GetComponentsInChildren<T>();
            return found.Length > 0 ? found[0] : default(T);
        }

        public T[] GetComponentsInChildren<T>(bool includeInactive = false)
        {
            var list = new List<T>();
            Collect(list, includeInactive);
            return list.ToArray();
        }

        void Collect<T>(List<T> list, bool includeInactive)
        {
            if (!includeInactive && !activeInHierarchy)
            {
                return;
            }
            foreach (Component c in m_Components)
            {
                if (c is T t)
                {
                    list.Add(t);
                }
            }
            foreach (Transform child in m_Transform.m_Children)
            {
                child.gameObject.Collect(list, includeInactive);
            }
        }

        /// <summary>Calls the method named methodName on every component of this active object.</summary>
        public void SendMessage(string methodName, object value = null)
        {
            if (m_Running)
            {
                foreach (Component c in m_Components.ToArray())
                {
                    Messages.Send(c, methodName, value);
                }
            }
        }

        /// <summary>Calls the method named methodName on every component of this object and its active children.</summary>
        public void BroadcastMessage(string methodName, object value = null)
        {
            SendMessage(methodName, value);
            foreach (Transform child in m_Transform.m_Children.ToArray())
            {
                child.gameObject.BroadcastMessage(methodName, value);
            }
        }

        // Copies this subtree (not yet placed in the scene); map gets original -> copy for objects and components.
        internal GameObject CloneTree(Dictionary<object, object> map)
        {
            var go = new GameObject(name, false);
            go.m_InScene = true;
            go.m_ActiveSelf = m_ActiveSelf;
            go.layer = layer;
            go.m_Tag = m_Tag;
            go.m_Components.Clear();
            map[this] = go;
            foreach (Component c in m_Components)
            {
                Component copy = c.CloneFor(go);
                go.m_Components.Add(copy);
                map[c] = copy;
            }
            go.m_Transform = (Transform)go.m_Components[0];
            foreach (Transform child in m_Transform.m_Children)
            {
                GameObject cc = child.gameObject.CloneTree(map);
                cc.m_Transform.m_Parent = go.m_Transform;
                go.m_Transform.m_Children.Add(cc.m_Transform);
            }
            return go;
        }

        internal void DestroyNow(bool detach)
        {
            if (m_Destroyed)
            {
                return;
            }
            m_Running = false;
            foreach (Component c in m_Components.ToArray())
            {
                c.Deactivate();
            }
            foreach (Component c in m_Components.ToArray())
            {
                c.DestroyNow();
            }
            m_Destroyed = true;
            foreach (Transform child in m_Transform.m_Children.ToArray())
            {
                child.gameObject.DestroyNow(false);
            }
            if (detach)
            {
                m_Transform.Siblings().Remove(m_Transform);
            }
        }
    }
}
