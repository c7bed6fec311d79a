// Stand-in for the Unity engine (UnityEngine.Object): names, fake-null after Destroy, Instantiate as a copy.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    /// <summary>
    /// Only four flags are declared here, while Unity's HideFlags also has HideInInspector,
    /// DontSaveInEditor, NotEditable, DontSaveInBuild and DontUnloadUnusedAsset.
    /// </summary>
    public enum HideFlags { None = 0, HideInHierarchy = 1, DontSave = 52, HideAndDontSave = 61 }

    public class Object
    {
        static int s_NextId = 1;
        readonly int m_Id = s_NextId++;
        string m_Name = string.Empty;
        internal bool m_Destroyed;
        internal bool m_PendingDestroy;

        public virtual string name { get { return m_Name; } set { m_Name = value ?? string.Empty; } }
        public HideFlags hideFlags { get; set; }

        public int GetInstanceID() { return m_Id; }

        static bool IsNull(Object o) { return ReferenceEquals(o, null) || o.m_Destroyed; }

        public static bool operator ==(Object a, Object b)
        {
            bool an = IsNull(a), bn = IsNull(b);
            if (an || bn) return an && bn;
            return ReferenceEquals(a, b);
        }
        public static bool operator !=(Object a, Object b) { return !(a == b); }
        public static implicit operator bool(Object o) { return !IsNull(o); }

        public override bool Equals(object other)
        {
            if (other == null) return m_Destroyed;
            return ReferenceEquals(this, other) || (other is Object o && this == o);
        }
        public override int GetHashCode() { return m_Id; }
        public override string ToString() { return name + " (" + GetType().FullName + ")"; }

        /// <summary>Copy of an asset that is not a GameObject (textures, materials, clips...).</summary>
        protected internal virtual Object CloneAsset()
        {
            var copy = (Object)MemberwiseClone();
            typeof(Object).GetField("m_Id", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(copy, s_NextId++);
            return copy;
        }

        public static Object Instantiate(Object original) { return Instantiate(original, null, false); }
        public static Object Instantiate(Object original, Transform parent) { return Instantiate(original, parent, false); }
        /// <summary>
        /// The instantiateInWorldSpace argument is ignored in this stub. In Unity, true keeps the
        /// copy's world position when it is given a parent, and false places it by its local
        /// position under that parent.
        /// </summary>
        public static Object Instantiate(Object original, Transform parent, bool instantiateInWorldSpace)
        {
            if (IsNull(original)) throw new ArgumentException("The Object you want to instantiate is null.");
            if (original is GameObject go) return Cloner.Clone(go, parent);
            if (original is Component c)
            {
                GameObject copy = Cloner.Clone(c.gameObject, parent);
                int index = c.gameObject.m_Components.IndexOf(c);
                return copy.m_Components[index];
            }
            Object asset = original.CloneAsset();
            asset.name = original.name + "(Clone)";
            return asset;
        }
        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
        {
            Object copy = Instantiate(original);
            Transform t = copy is GameObject g ? g.transform : (copy as Component)?.transform;
            if (t != null) { t.position = position; t.rotation = rotation; }
            return copy;
        }
        public static T Instantiate<T>(T original) where T : Object { return (T)Instantiate((Object)original); }
        public static T Instantiate<T>(T original, Transform parent) where T : Object { return (T)Instantiate((Object)original, parent); }
        public static T Instantiate<T>(T original, Transform parent, bool worldPositionStays) where T : Object { return (T)Instantiate((Object)original, parent, worldPositionStays); }
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object { return (T)Instantiate((Object)original, position, rotation); }

        /// <summary>Destroyed at the end of the frame, as in Unity.</summary>
        public static void Destroy(Object obj) { Destroy(obj, 0f); }
        public static void Destroy(Object obj, float t)
        {
            if (IsNull(obj) || obj.m_PendingDestroy) return;
            obj.m_PendingDestroy = true;
            FrameLoop.ScheduleDestroy(obj, t);
        }
        public static void DestroyImmediate(Object obj) { DestroyImmediate(obj, false); }
        /// <summary>
        /// allowDestroyingAssets is ignored here, so assets are destroyed like any other object,
        /// whereas Unity refuses to destroy an asset unless that argument is true.
        /// </summary>
        public static void DestroyImmediate(Object obj, bool allowDestroyingAssets) { if (!IsNull(obj)) obj.DestroyNow(); }
        /// <summary>
        /// The body is empty in this stub, while Unity keeps the target's root object alive across
        /// scene loads.
        /// </summary>
        public static void DontDestroyOnLoad(Object target) { }

        internal virtual void DestroyNow() { m_Destroyed = true; }

        public static T FindObjectOfType<T>() where T : Object
        {
            foreach (Object o in FrameLoop.AllObjectsOfType(typeof(T))) return (T)o;
            return null;
        }
        public static T[] FindObjectsOfType<T>() where T : Object
        {
            var list = new List<T>();
            foreach (Object o in FrameLoop.AllObjectsOfType(typeof(T))) list.Add((T)o);
            return list.ToArray();
        }
    }

    [AttributeUsage(AttributeTargets.Field)] public sealed class SerializeField : Attribute { }
    [AttributeUsage(AttributeTargets.Field)] public sealed class HideInInspector : Attribute { }
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public sealed class RequireComponent : Attribute
    {
        public Type m_Type0, m_Type1, m_Type2;
        public RequireComponent(Type requiredComponent) { m_Type0 = requiredComponent; }
        public RequireComponent(Type requiredComponent, Type requiredComponent2) { m_Type0 = requiredComponent; m_Type1 = requiredComponent2; }
        public RequireComponent(Type requiredComponent, Type requiredComponent2, Type requiredComponent3) { m_Type0 = requiredComponent; m_Type1 = requiredComponent2; m_Type2 = requiredComponent3; }
    }
    [AttributeUsage(AttributeTargets.Class)] public sealed class ExecuteInEditMode : Attribute { }
    [AttributeUsage(AttributeTargets.Class)] public sealed class DisallowMultipleComponent : Attribute { }
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public sealed class AddComponentMenu : Attribute { public AddComponentMenu(string menuName) { } public AddComponentMenu(string menuName, int order) { } }
    /// <summary>
    /// These attributes drop their constructor arguments, whereas Unity's versions keep them in
    /// public readonly fields such as tooltip, header, min and max, height, lines, minLines and
    /// maxLines.
    /// </summary>
    [AttributeUsage(AttributeTargets.Field)] public sealed class TooltipAttribute : Attribute { public TooltipAttribute(string tooltip) { } }
    [AttributeUsage(AttributeTargets.Field)] public sealed class HeaderAttribute : Attribute { public HeaderAttribute(string header) { } }
    [AttributeUsage(AttributeTargets.Field)] public sealed class RangeAttribute : Attribute { public RangeAttribute(float min, float max) { } }
    [AttributeUsage(AttributeTargets.Field)] public sealed class SpaceAttribute : Attribute { public SpaceAttribute() { } public SpaceAttribute(float height) { } }
    [AttributeUsage(AttributeTargets.Field)] public sealed class MultilineAttribute : Attribute { public MultilineAttribute() { } public MultilineAttribute(int lines) { } }
    [AttributeUsage(AttributeTargets.Field)] public sealed class TextAreaAttribute : Attribute { public TextAreaAttribute() { } public TextAreaAttribute(int minLines, int maxLines) { } }

    /// <summary>The serializer's view of a component: which fields it keeps, and their empty values.</summary>
    internal static class Serialized
    {
        static readonly Dictionary<Type, FieldInfo[]> s_Fields = new Dictionary<Type, FieldInfo[]>();

        public static FieldInfo[] Fields(Type type)
        {
            FieldInfo[] fields;
            if (s_Fields.TryGetValue(type, out fields)) return fields;
            var list = new List<FieldInfo>();
            for (Type t = type; t != null && t != typeof(Component) && t != typeof(Object); t = t.BaseType)
            {
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (f.IsInitOnly || f.IsNotSerialized) continue;
                    if (f.IsPublic || f.IsDefined(typeof(SerializeField), false)) list.Add(f);
                }
            }
            fields = list.ToArray();
            s_Fields[type] = fields;
            return fields;
        }

        /// <summary>Unity's serializer leaves public strings, lists and arrays empty, never null.</summary>
        public static void FillEmpty(object component)
        {
            foreach (FieldInfo f in Fields(component.GetType()))
            {
                if (f.GetValue(component) != null) continue;
                Type ft = f.FieldType;
                if (ft == typeof(string)) f.SetValue(component, string.Empty);
                else if (ft.IsArray && ft.GetArrayRank() == 1) f.SetValue(component, Array.CreateInstance(ft.GetElementType(), 0));
                else if (ft.IsGenericType && ft.GetGenericTypeDefinition() == typeof(List<>)) f.SetValue(component, Activator.CreateInstance(ft));
            }
        }
    }

    /// <summary>Instantiate: a copy of a hierarchy whose references inside it point at the copy.</summary>
    internal static class Cloner
    {
        public static GameObject Clone(GameObject original, Transform parent)
        {
            var map = new Dictionary<Object, Object>();
            GameObject copy = CopyTree(original, map);
            copy.name = original.name + "(Clone)";
            foreach (KeyValuePair<Object, Object> pair in map)
            {
                if (pair.Key is Component && !(pair.Key is Transform)) Remap(pair.Value, map);
            }
            foreach (Object made in map.Values)
            {
                if (made is GameObject part) part.m_IsAsset = false;
            }
            copy.transform.SetParentSilently(parent);
            if (parent == null) FrameLoop.AddRoot(copy);
            copy.Activate(null);
            return copy;
        }

        static GameObject CopyTree(GameObject original, Dictionary<Object, Object> map)
        {
            var copy = new GameObject(original.name, false);
            copy.m_ActiveSelf = original.m_ActiveSelf;
            copy.tag = original.tag;
            copy.layer = original.layer;
            map[original] = copy;
            Transform ot = original.transform, ct = copy.transform;
            map[ot] = ct;
            ct.localPosition = ot.localPosition;
            ct.localRotation = ot.localRotation;
            ct.localScale = ot.localScale;
            foreach (Component c in original.m_Components)
            {
                if (c is Transform) continue;
                var cc = (Component)Activator.CreateInstance(c.GetType(), true);
                cc.m_GameObject = copy;
                cc.name = c.name;
                foreach (FieldInfo f in Serialized.Fields(c.GetType())) f.SetValue(cc, CopyValue(f.GetValue(c)));
                if (c is Behaviour b) ((Behaviour)cc).m_Enabled = b.m_Enabled;
                c.CopyStateTo(cc);
                copy.m_Components.Add(cc);
                if (cc is MonoBehaviour mb) FrameLoop.Register(mb);
                map[c] = cc;
            }
            foreach (Transform child in ot.m_Children.ToArray())
            {
                GameObject cchild = CopyTree(child.gameObject, map);
                cchild.transform.SetParentSilently(ct);
            }
            return copy;
        }

        static object CopyValue(object value)
        {
            if (value is Array a) return a.Clone();
            if (value is IList list && value.GetType().IsGenericType)
            {
                var copy = (IList)Activator.CreateInstance(value.GetType());
                foreach (object o in list) copy.Add(o);
                return copy;
            }
            return value;
        }

        static void Remap(Object component, Dictionary<Object, Object> map)
        {
            foreach (FieldInfo f in Serialized.Fields(component.GetType()))
            {
                object v = f.GetValue(component);
                if (v is Object o && map.TryGetValue(o, out Object mapped)) f.SetValue(component, mapped);
                else if (v is IList list && !(v is string))
                {
                    for (int i = 0; i < list.Count; i++)
                    {
                        if (list[i] is Object e && map.TryGetValue(e, out Object m)) list[i] = m;
                    }
                }
            }
        }
    }
}
