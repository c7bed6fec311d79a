// Stand-in for the Unity engine: GameObject with components, active state, names and paths.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public enum SendMessageOptions { RequireReceiver = 0, DontRequireReceiver = 1 }
    public enum PrimitiveType { Sphere, Capsule, Cylinder, Cube, Plane, Quad }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> m_Components = new List<Component>();
        internal bool m_ActiveSelf = true;
        internal bool m_IsAsset;
        readonly Transform m_Transform;

        public GameObject() : this("New Game Object") { }
        public GameObject(string name) : this(name, true) { }
        public GameObject(string name, params Type[] components) : this(name, true)
        {
            foreach (Type t in components) AddComponent(t);
        }

        internal GameObject(string name, bool inScene)
        {
            this.name = name;
            m_Transform = new Transform();
            m_Transform.m_GameObject = this;
            m_Components.Add(m_Transform);
            if (inScene) FrameLoop.AddRoot(this);
            else m_IsAsset = true;
        }

        /// <summary>A GameObject that is an asset (a prefab): it is not in the scene and runs nothing.</summary>
        internal static GameObject CreateAsset(string name) { return new GameObject(name, false); }

        public Transform transform { get { return m_Transform; } }
        public GameObject gameObject { get { return this; } }
        /// <summary>
        /// Any string is accepted as a tag here. Unity throws when a tag that is not defined is
        /// set.
        /// </summary>
        public string tag { get; set; } = "Untagged";
        public int layer { get; set; }
        public bool activeSelf { get { return m_ActiveSelf; } }
        public bool activeInHierarchy
        {
            get
            {
                if (m_IsAsset || m_Destroyed || !m_ActiveSelf) return false;
                Transform p = m_Transform.parent;
                return p == null || p.gameObject.activeInHierarchy;
            }
        }
        [Obsolete] public bool active { get { return activeInHierarchy; } set { SetActive(value); } }
        public bool isStatic { get; set; }
        /// <summary>
        /// Always a default Scene here. Unity gives the scene that holds the object.
        /// </summary>
        public Scene scene { get { return default(Scene); } }

        public void SetActive(bool value)
        {
            if (m_ActiveSelf == value) return;
            bool before = activeInHierarchy;
            m_ActiveSelf = value;
            bool after = activeInHierarchy;
            if (!before && after) Activate(null);
            else if (before && !after) Deactivate();
        }

        /// <summary>Awake and OnEnable for each behaviour that became active, children after parents.</summary>
        internal void Activate(List<MonoBehaviour> ignored)
        {
            if (!activeInHierarchy) return;
            foreach (Component c in m_Components.ToArray())
            {
                if (c is MonoBehaviour mb && !mb.m_Destroyed) mb.BecameActive();
            }
            foreach (Transform child in m_Transform.m_Children.ToArray()) child.gameObject.Activate(null);
        }

        internal void Deactivate()
        {
            foreach (Transform child in m_Transform.m_Children.ToArray())
            {
                if (child.gameObject.m_ActiveSelf) child.gameObject.Deactivate();
            }
            foreach (Component c in m_Components.ToArray())
            {
                if (c is MonoBehaviour mb && !mb.m_Destroyed) mb.BecameInactive();
            }
        }

        public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }
        public Component AddComponent(Type componentType)
        {
            if (componentType == typeof(Transform)) return m_Transform;
            foreach (RequireComponent rc in componentType.GetCustomAttributes(typeof(RequireComponent), true))
            {
                foreach (Type req in new[] { rc.m_Type0, rc.m_Type1, rc.m_Type2 })
                {
                    if (req != null && GetComponent(req) == null) AddComponent(req);
                }
            }
            var c = (Component)Activator.CreateInstance(componentType, true);
            c.m_GameObject = this;
            c.name = name;
            Serialized.FillEmpty(c);
            m_Components.Add(c);
            if (c is MonoBehaviour mb)
            {
                FrameLoop.Register(mb);
                if (activeInHierarchy) mb.BecameActive();
            }
            return c;
        }

        public T GetComponent<T>() { return (T)(object)GetComponent(typeof(T)); }
        public Component GetComponent(Type type)
        {
            foreach (Component c in m_Components)
            {
                if (!c.m_Destroyed && type.IsInstanceOfType(c)) return c;
            }
            return null;
        }
        public Component GetComponent(string type)
        {
            foreach (Component c in m_Components)
            {
                if (!c.m_Destroyed && c.GetType().Name == type) return c;
            }
            return null;
        }
        public T[] GetComponents<T>() { return Convert<T>(GetComponents(typeof(T))); }
        public Component[] GetComponents(Type type)
        {
            var list = new List<Component>();
            foreach (Component c in m_Components)
            {
                if (!c.m_Destroyed && type.IsInstanceOfType(c)) list.Add(c);
            }
            return list.ToArray();
        }
        public T GetComponentInChildren<T>() { return GetComponentInChildren<T>(false); }
        public T GetComponentInChildren<T>(bool includeInactive) { return (T)(object)GetComponentInChildren(typeof(T), includeInactive); }
        public Component GetComponentInChildren(Type type) { return GetComponentInChildren(type, false); }
        public Component GetComponentInChildren(Type type, bool includeInactive)
        {
            Component[] all = GetComponentsInChildren(type, includeInactive);
            return all.Length > 0 ? all[0] : null;
        }
        public T[] GetComponentsInChildren<T>() { return GetComponentsInChildren<T>(false); }
        public T[] GetComponentsInChildren<T>(bool includeInactive) { return Convert<T>(GetComponentsInChildren(typeof(T), includeInactive)); }
        public Component[] GetComponentsInChildren(Type type, bool includeInactive = false)
        {
            var list = new List<Component>();
            Collect(this, type, includeInactive, list);
            return list.ToArray();
        }
        static void Collect(GameObject go, Type type, bool includeInactive, List<Component> list)
        {
            if (!includeInactive && !go.activeInHierarchy && !go.m_IsAsset) return;
            list.AddRange(go.GetComponents(type));
            foreach (Transform child in go.m_Transform.m_Children) Collect(child.gameObject, type, includeInactive, list);
        }
        public T GetComponentInParent<T>() { return (T)(object)GetComponentInParent(typeof(T)); }
        public Component GetComponentInParent(Type type)
        {
            for (Transform t = m_Transform; t != null; t = t.parent)
            {
                Component c = t.gameObject.GetComponent(type);
                if (c != null) return c;
            }
            return null;
        }
        /// <summary>
        /// includeInactive is ignored: components of inactive objects are always included. Unity
        /// leaves them out unless includeInactive is true.
        /// </summary>
        public T[] GetComponentsInParent<T>(bool includeInactive = false)
        {
            var list = new List<Component>();
            for (Transform t = m_Transform; t != null; t = t.parent) list.AddRange(t.gameObject.GetComponents(typeof(T)));
            return Convert<T>(list.ToArray());
        }

        static T[] Convert<T>(Component[] components)
        {
            var result = new T[components.Length];
            for (int i = 0; i < components.Length; i++) result[i] = (T)(object)components[i];
            return result;
        }

        public bool CompareTag(string tag) { return this.tag == tag; }

        public void SendMessage(string methodName) { SendMessage(methodName, null, SendMessageOptions.RequireReceiver); }
        public void SendMessage(string methodName, object value) { SendMessage(methodName, value, SendMessageOptions.RequireReceiver); }
        public void SendMessage(string methodName, SendMessageOptions options) { SendMessage(methodName, null, options); }
        public void SendMessage(string methodName, object value, SendMessageOptions options)
        {
            bool received = false;
            foreach (Component c in m_Components.ToArray())
            {
                if (c is MonoBehaviour mb && !mb.m_Destroyed) received |= Messages.Send(mb, methodName, value);
            }
            if (!received && options == SendMessageOptions.RequireReceiver)
                Debug.LogError("SendMessage " + methodName + " has no receiver!");
        }
        public void SendMessageUpwards(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver)
        {
            // options is ignored, and no error is logged when nothing receives the message. Unity
            // logs one under RequireReceiver.
            for (Transform t = m_Transform; t != null; t = t.parent) t.gameObject.SendMessage(methodName, value, SendMessageOptions.DontRequireReceiver);
        }
        public void BroadcastMessage(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver)
        {
            // Each object is sent the message with DontRequireReceiver, so options never leads to
            // a missing-receiver error. Unity logs one under RequireReceiver when nothing in the
            // hierarchy receives it.
            SendMessage(methodName, value, SendMessageOptions.DontRequireReceiver);
            foreach (Transform child in m_Transform.m_Children.ToArray()) child.gameObject.BroadcastMessage(methodName, value, options);
        }

        /// <summary>Finds an active GameObject by name, or by a path from a root ("UI/Root/Panel").</summary>
        public static GameObject Find(string name)
        {
            if (string.IsNullOrEmpty(name)) return null;
            if (name.IndexOf('/') >= 0)
            {
                string path = name.TrimStart('/');
                int slash = path.IndexOf('/');
                string rootName = slash < 0 ? path : path.Substring(0, slash);
                foreach (GameObject root in FrameLoop.Roots())
                {
                    if (root.name != rootName || !root.activeInHierarchy) continue;
                    Transform t = slash < 0 ? root.transform : root.transform.Find(path.Substring(slash + 1));
                    if (t != null && t.gameObject.activeInHierarchy) return t.gameObject;
                }
                return null;
            }
            foreach (GameObject root in FrameLoop.Roots())
            {
                GameObject found = FindIn(root, name);
                if (found != null) return found;
            }
            return null;
        }
        static GameObject FindIn(GameObject go, string name)
        {
            if (!go.activeInHierarchy) return null;
            if (go.name == name) return go;
            foreach (Transform child in go.m_Transform.m_Children)
            {
                GameObject found = FindIn(child.gameObject, name);
                if (found != null) return found;
            }
            return null;
        }
        public static GameObject FindWithTag(string tag) { return FindGameObjectWithTag(tag); }
        public static GameObject FindGameObjectWithTag(string tag)
        {
            GameObject[] all = FindGameObjectsWithTag(tag);
            return all.Length > 0 ? all[0] : null;
        }
        public static GameObject[] FindGameObjectsWithTag(string tag)
        {
            var list = new List<GameObject>();
            foreach (GameObject root in FrameLoop.Roots()) CollectTag(root, tag, list);
            return list.ToArray();
        }
        static void CollectTag(GameObject go, string tag, List<GameObject> list)
        {
            if (!go.activeInHierarchy) return;
            if (go.tag == tag) list.Add(go);
            foreach (Transform child in go.m_Transform.m_Children) CollectTag(child.gameObject, tag, list);
        }
        /// <summary>
        /// Only a GameObject named after the type is made here. Unity also adds a mesh, a renderer
        /// and a collider.
        /// </summary>
        public static GameObject CreatePrimitive(PrimitiveType type) { return new GameObject(type.ToString()); }

        internal override void DestroyNow()
        {
            if (m_Destroyed) return;
            if (activeInHierarchy) Deactivate();
            foreach (Transform child in m_Transform.m_Children.ToArray()) child.gameObject.DestroyNow();
            foreach (Component c in m_Components.ToArray())
            {
                if (!(c is Transform)) c.DestroyNow();
            }
            m_Transform.SetParentSilently(null);
            FrameLoop.RemoveRoot(this);
            m_Destroyed = true;
            m_Transform.m_Destroyed = true;
        }
    }

    public struct Scene
    {
        /// <summary>
        /// Every Scene here, the default one included, is named "Main" and reports valid. In Unity
        /// a default Scene is not valid.
        /// </summary>
        public string name { get { return "Main"; } }
        public bool IsValid() { return true; }
    }

    /// <summary>Calls a script's message methods (Awake, Update, SendMessage targets...) found by name.</summary>
    internal static class Messages
    {
        static readonly Dictionary<Type, Dictionary<string, MethodInfo>> s_Cache = new Dictionary<Type, Dictionary<string, MethodInfo>>();

        public static MethodInfo Find(Type type, string name)
        {
            Dictionary<string, MethodInfo> methods;
            if (!s_Cache.TryGetValue(type, out methods))
            {
                methods = new Dictionary<string, MethodInfo>();
                s_Cache[type] = methods;
            }
            MethodInfo m;
            if (methods.TryGetValue(name, out m)) return m;
            for (Type t = type; t != null && t != typeof(MonoBehaviour); t = t.BaseType)
            {
                foreach (MethodInfo mi in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (mi.Name == name && mi.GetParameters().Length <= 1 && !mi.IsGenericMethodDefinition) { m = mi; break; }
                }
                if (m != null) break;
            }
            methods[name] = m;
            return m;
        }

        public static bool Send(MonoBehaviour target, string name, object value)
        {
            MethodInfo m = Find(target.GetType(), name);
            if (m == null) return false;
            Invoke(target, m, value);
            return true;
        }

        /// <summary>Calls the method; a coroutine method is started; an exception is logged and the caller goes on.</summary>
        public static void Invoke(MonoBehaviour target, MethodInfo m, object value)
        {
            try
            {
                object[] args = m.GetParameters().Length == 0 ? null : new[] { value };
                object result = m.Invoke(target, args);
                if (result is System.Collections.IEnumerator routine) target.StartCoroutine(routine);
            }
            catch (TargetInvocationException e)
            {
                Debug.LogException(e.InnerException ?? e, target);
            }
            catch (Exception e)
            {
                Debug.LogException(e, target);
            }
        }
    }
}
