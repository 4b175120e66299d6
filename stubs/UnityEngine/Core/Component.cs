// Stand-in for Unity's Component: something attached to a GameObject; also tracks its Awake/OnEnable/Start state.
using System;

namespace UnityEngine
{
    /// <summary>Base class of everything attached to a GameObject.</summary>
    public class Component : Object
    {
        internal GameObject m_GameObject;
        internal bool m_Awoken;
        internal bool m_Live;
        internal bool m_Started;

        public override string name { get { return m_GameObject.name; } set { m_GameObject.name = value; } }

        public GameObject gameObject { get { return m_GameObject; } }

        public Transform transform { get { return m_GameObject.m_Transform; } }

        public string tag { get { return m_GameObject.tag; } set { m_GameObject.tag = value; } }

        public bool CompareTag(string tag) { return m_GameObject.CompareTag(tag); }

        public T GetComponent<T>() { return m_GameObject.GetComponent<T>(); }

        public Component GetComponent(Type type) { return m_GameObject.GetComponent(type); }

        public T GetComponentInChildren<T>() { return m_GameObject.GetComponentInChildren<T>(); }

        public T[] GetComponentsInChildren<T>(bool includeInactive = false) { return m_GameObject.GetComponentsInChildren<T>(includeInactive); }

        public void SendMessage(string methodName, object value = null) { m_GameObject.SendMessage(methodName, value); }

        public void BroadcastMessage(string methodName, object value = null) { m_GameObject.BroadcastMessage(methodName, value); }

        internal virtual bool isEnabled { get { return true; } }

        // Awake once, then OnEnable (and a pending Start) while the object runs and the component is enabled.
        internal void Activate()
        {
            if (this is Transform || !m_GameObject.m_Running || m_Destroyed)
            {
                return;
            }
            if (!m_Awoken)
            {
                m_Awoken = true;
                Messages.Send(this, "Awake");
                if (!m_GameObject.m_Running || m_Destroyed)
                {
                    return;
                }
            }
            if (isEnabled && !m_Live)
            {
                m_Live = true;
                Messages.Send(this, "OnEnable");
                if (!m_Started)
                {
                    Engine.s_PendingStart.Add(this);
                }
            }
        }

        internal void Deactivate()
        {
            if (m_Live)
            {
                m_Live = false;
                Messages.Send(this, "OnDisable");
            }
        }

        internal void DestroyNow()
        {
            Deactivate();
            if (this is MonoBehaviour mb)
            {
                mb.StopAllCoroutines();
            }
            if (m_Awoken)
            {
                Messages.Send(this, "OnDestroy");
            }
            m_Destroyed = true;
        }

        // A fresh copy for go: same field values, but not yet awake.
        internal virtual Component CloneFor(GameObject go)
        {
            // MemberwiseClone copies every field, including private fields that are not
            // serialized; Unity's Instantiate copies only serialized fields and leaves the others
            // at their initial values.
            var c = (Component)MemberwiseClone();
            c.m_GameObject = go;
            c.m_Awoken = c.m_Live = c.m_Started = false;
            return c;
        }
    }
}
