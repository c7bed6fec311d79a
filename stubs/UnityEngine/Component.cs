// Stand-in for the Unity engine: Component, Behaviour and MonoBehaviour with their lifecycle, coroutines and Invoke.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public class Component : Object
    {
        internal GameObject m_GameObject;

        public GameObject gameObject { get { return m_GameObject; } }
        public Transform transform { get { return m_GameObject != null ? m_GameObject.transform : null; } }
        public override string name
        {
            get { return m_GameObject != null ? m_GameObject.name : base.name; }
            set { if (m_GameObject != null) m_GameObject.name = value; else base.name = value; }
        }
        public string tag { get { return m_GameObject.tag; } set { m_GameObject.tag = value; } }

        public T GetComponent<T>() { return m_GameObject.GetComponent<T>(); }
        public Component GetComponent(Type type) { return m_GameObject.GetComponent(type); }
        public Component GetComponent(string type) { return m_GameObject.GetComponent(type); }
        public T[] GetComponents<T>() { return m_GameObject.GetComponents<T>(); }
        public Component[] GetComponents(Type type) { return m_GameObject.GetComponents(type); }
        public T GetComponentInChildren<T>() { return m_GameObject.GetComponentInChildren<T>(); }
        public T GetComponentInChildren<T>(bool includeInactive) { return m_GameObject.GetComponentInChildren<T>(includeInactive); }
        public Component GetComponentInChildren(Type type) { return m_GameObject.GetComponentInChildren(type); }
        public T[] GetComponentsInChildren<T>() { return m_GameObject.GetComponentsInChildren<T>(); }
        public T[] GetComponentsInChildren<T>(bool includeInactive) { return m_GameObject.GetComponentsInChildren<T>(includeInactive); }
        public void GetComponentsInChildren<T>(bool includeInactive, System.Collections.Generic.List<T> result) { result.Clear(); result.AddRange(GetComponentsInChildren<T>(includeInactive)); }
        public Component[] GetComponentsInChildren(Type type, bool includeInactive = false) { return m_GameObject.GetComponentsInChildren(type, includeInactive); }
        public T GetComponentInParent<T>() { return m_GameObject.GetComponentInParent<T>(); }
        public T[] GetComponentsInParent<T>(bool includeInactive = false) { return m_GameObject.GetComponentsInParent<T>(includeInactive); }
        public bool CompareTag(string tag) { return m_GameObject.CompareTag(tag); }

        public void SendMessage(string methodName) { m_GameObject.SendMessage(methodName); }
        public void SendMessage(string methodName, object value) { m_GameObject.SendMessage(methodName, value); }
        public void SendMessage(string methodName, SendMessageOptions options) { m_GameObject.SendMessage(methodName, options); }
        public void SendMessage(string methodName, object value, SendMessageOptions options) { m_GameObject.SendMessage(methodName, value, options); }
        public void SendMessageUpwards(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver) { m_GameObject.SendMessageUpwards(methodName, value, options); }
        public void BroadcastMessage(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver) { m_GameObject.BroadcastMessage(methodName, value, options); }

        /// <summary>Instantiate copies what the serializer does not see through this (none for plain components).</summary>
        internal virtual void CopyStateTo(Component copy) { }

        internal override void DestroyNow()
        {
            if (m_Destroyed) return;
            if (m_GameObject != null && !(this is Transform)) m_GameObject.m_Components.Remove(this);
            m_Destroyed = true;
        }
    }

    public class Behaviour : Component
    {
        internal bool m_Enabled = true;

        public bool enabled
        {
            get { return m_Enabled; }
            set
            {
                if (m_Enabled == value) return;
                m_Enabled = value;
                OnEnabledChanged();
            }
        }
        public bool isActiveAndEnabled { get { return m_Enabled && m_GameObject != null && m_GameObject.activeInHierarchy && !m_Destroyed; } }
        internal virtual void OnEnabledChanged() { }
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool m_Awoken;
        internal bool m_Started;
        internal bool m_OnEnableCalled;
        internal readonly List<Coroutine> m_Coroutines = new List<Coroutine>();
        internal readonly List<FrameLoop.Invocation> m_Invokes = new List<FrameLoop.Invocation>();

        public bool useGUILayout { get; set; }

        internal void BecameActive()
        {
            if (!m_Awoken)
            {
                m_Awoken = true;
                Call("Awake");
                if (m_Destroyed || !m_GameObject.activeInHierarchy) return;
            }
            if (m_Enabled && !m_OnEnableCalled)
            {
                m_OnEnableCalled = true;
                Call("OnEnable");
            }
        }

        internal void BecameInactive()
        {
            if (m_OnEnableCalled)
            {
                m_OnEnableCalled = false;
                Call("OnDisable");
            }
            StopAllCoroutines();
        }

        internal override void OnEnabledChanged()
        {
            if (m_GameObject == null || !m_GameObject.activeInHierarchy) return;
            if (m_Enabled) BecameActive();
            else if (m_OnEnableCalled)
            {
                m_OnEnableCalled = false;
                Call("OnDisable");
            }
        }

        internal void Call(string method)
        {
            MethodInfo m = Messages.Find(GetType(), method);
            if (m != null && m.GetParameters().Length == 0) Messages.Invoke(this, m, null);
        }

        internal override void DestroyNow()
        {
            if (m_Destroyed) return;
            if (m_GameObject != null && m_GameObject.activeInHierarchy && m_OnEnableCalled)
            {
                m_OnEnableCalled = false;
                Call("OnDisable");
            }
            StopAllCoroutines();
            m_Invokes.Clear();
            if (m_Awoken) Call("OnDestroy");
            FrameLoop.Unregister(this);
            base.DestroyNow();
        }

        public Coroutine StartCoroutine(IEnumerator routine)
        {
            if (routine == null) throw new ArgumentNullException("routine");
            if (m_GameObject == null || !m_GameObject.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the the game object '" + name + "' is inactive!");
                return null;
            }
            var c = new Coroutine(this, routine);
            m_Coroutines.Add(c);
            c.Advance();
            return c;
        }
        public Coroutine StartCoroutine(string methodName) { return StartCoroutine(methodName, null); }
        public Coroutine StartCoroutine(string methodName, object value)
        {
            MethodInfo m = Messages.Find(GetType(), methodName);
            if (m == null) { Debug.LogError("Coroutine '" + methodName + "' couldn't be started!"); return null; }
            var routine = (IEnumerator)m.Invoke(this, m.GetParameters().Length == 0 ? null : new[] { value });
            Coroutine c = StartCoroutine(routine);
            if (c != null) c.m_MethodName = methodName;
            return c;
        }
        [Obsolete] public Coroutine StartCoroutine_Auto(IEnumerator routine) { return StartCoroutine(routine); }
        public void StopCoroutine(Coroutine routine) { if (routine != null) routine.Stop(); }
        public void StopCoroutine(IEnumerator routine)
        {
            foreach (Coroutine c in m_Coroutines.ToArray()) if (c.m_Root == routine) c.Stop();
        }
        public void StopCoroutine(string methodName)
        {
            foreach (Coroutine c in m_Coroutines.ToArray()) if (c.m_MethodName == methodName) c.Stop();
        }
        public void StopAllCoroutines()
        {
            foreach (Coroutine c in m_Coroutines.ToArray()) c.Stop();
        }

        public void Invoke(string methodName, float time) { m_Invokes.Add(new FrameLoop.Invocation(methodName, Time.time + time, -1f)); }
        public void InvokeRepeating(string methodName, float time, float repeatRate) { m_Invokes.Add(new FrameLoop.Invocation(methodName, Time.time + time, repeatRate)); }
        public void CancelInvoke() { m_Invokes.Clear(); }
        public void CancelInvoke(string methodName) { m_Invokes.RemoveAll(i => i.method == methodName); }
        public bool IsInvoking() { return m_Invokes.Count > 0; }
        public bool IsInvoking(string methodName) { return m_Invokes.Exists(i => i.method == methodName); }

        public static void print(object message) { Debug.Log(message); }
    }
}
