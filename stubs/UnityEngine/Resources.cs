// Stand-in for the Unity engine: Resources.Load reads the Resources folder that ships beside the program.
// An absent asset of an art type (prefab, texture, clip, material...) comes back as a blank placeholder
// of the asked type; absent data (a TextAsset) comes back null, as in Unity. A prefab that ships (name.prefab)
// is the list of its scripts, one class name a line, on a blank object whose art fields are blank (BlankArt),
// "Script.field: Scripts" lines for the scripts of the parts it makes copies of (a line a part; an array or list field
// gets one element a line; the script may be a part's, named on an earlier line; "Script.field/child/path: Scripts" makes
// a named child of the part (of a list's last); "/child/path: Scripts" a named child of the prefab), and "Script.field = values" for its serialized text (an array or a list: one a word, "-" an empty slot of parts; an enum: its name; "@field": what another field holds);
// "Script.field = hidden": a part that starts hidden (a list: each of its parts; "/child/path = hidden": a named child); "= /child/path": a named child of the prefab ("= /": the prefab; an array: a path each); "= <Path>": another prefab; "/child/path Script.field" in either names the script of a named child (two of one script in a prefab).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public class ResourceRequest : AsyncOperation
    {
        internal Object m_Asset;
        public Object asset { get { return m_Asset; } }
    }

    public static class Resources
    {
        static readonly Dictionary<string, Object> s_Loaded = new Dictionary<string, Object>();

        /// <summary>The folder Resources.Load reads: Resources beside the program unless set.</summary>
        public static string Root { get; set; } = Path.Combine(AppContext.BaseDirectory, "Resources");

        static string FindFile(string path)
        {
            string full = Path.Combine(Root, path);
            string dir = Path.GetDirectoryName(full);
            if (!Directory.Exists(dir)) return null;
            string file = Path.GetFileName(full);
            foreach (string candidate in Directory.GetFiles(dir, file + ".*"))
            {
                if (Path.GetFileNameWithoutExtension(candidate) == file) return candidate;
            }
            return null;
        }

        static Type TypeOf(string file)
        {
            switch (Path.GetExtension(file).ToLowerInvariant())
            {
                case ".wav": case ".ogg": case ".mp3": return typeof(AudioClip);
                case ".png": case ".jpg": case ".tga": return typeof(Texture2D);
                case ".mat": return typeof(Material);
                case ".prefab": return typeof(GameObject);
                default: return typeof(TextAsset);
            }
        }

        static Object Read(string file, Type type, string name)
        {
            Object asset;
            if (type == typeof(TextAsset)) asset = new TextAsset(File.ReadAllBytes(file));
            else if (type == typeof(Texture2D)) { var t = (Texture2D)Placeholder(type, name); t.LoadImage(File.ReadAllBytes(file)); asset = t; }
            else asset = Placeholder(type, name);
            if (asset is GameObject prefab)
            {
                // a prefab ships as the list of its scripts, a class name a line, and "Script.field: Scripts" for the
                // scripts of a part it makes copies of; its art is blank
                var parts = new List<string>();
                var values = new List<string>();
                foreach (string line in File.ReadAllLines(file))
                {
                    if (line.Contains(" = ")) { values.Add(line); continue; }
                    Type script = line.Contains(":") ? null : FindType(line.Trim());
                    if (script != null) prefab.AddComponent(script);
                    else if (line.Contains(":")) parts.Add(line);
                }
                foreach (MonoBehaviour script in prefab.GetComponents<MonoBehaviour>()) BlankArt(script);
                foreach (string line in parts)
                {
                    string scripts = line.Substring(line.IndexOf(':') + 1);
                    GameObject scope = Scope(prefab, line.Substring(0, line.IndexOf(':')).Trim(), out string ownerText);
                    if (scope == prefab && line.StartsWith("/"))
                    {
                        // "/child/path: Scripts": a named child of the prefab, which its script finds by name
                        AddScripts(ChildAt(prefab, line.Substring(1, line.IndexOf(':') - 1).Trim().Split('/')), scripts);
                        continue;
                    }
                    string[] owner = ownerText.Split('.');
                    string[] path = owner[1].Split('/');   // "field/child/path": a named child of the part
                    Component holder = scope.GetComponentInChildren(FindType(owner[0]), true);   // a part's script may own parts too
                    System.Reflection.FieldInfo field = holder.GetType().GetField(path[0]);
                    object held = field.GetValue(holder);
                    if (path.Length > 1 && held is System.Collections.IList list && list.Count > 0) held = list[list.Count - 1];   // a list's last part
                    GameObject part = ObjectOf(held);   // a held part (or its child) gets the scripts
                    if (part == null)
                    {
                        // a part held as one of its scripts: a blank object carrying them
                        part = new GameObject(path[0]);
                        part.transform.parent = holder.transform;
                    }
                    if (path.Length > 1)
                    {
                        AddScripts(ChildAt(part, path.Skip(1)), scripts);
                        continue;
                    }
                    AddScripts(part, scripts);
                    if (field.FieldType.IsArray)
                    {
                        Array old = (Array)field.GetValue(holder);
                        Array grown = Array.CreateInstance(field.FieldType.GetElementType(), old.Length + 1);
                        old.CopyTo(grown, 0);
                        grown.SetValue(As(part, field.FieldType.GetElementType()), old.Length);
                        field.SetValue(holder, grown);
                    }
                    else if (typeof(System.Collections.IList).IsAssignableFrom(field.FieldType))
                    {
                        ((System.Collections.IList)field.GetValue(holder)).Add(As(part, field.FieldType.GetGenericArguments()[0]));
                    }
                    else if (field.FieldType != typeof(GameObject)) field.SetValue(holder, part.GetComponent(field.FieldType));
                }
                foreach (string line in values)
                {
                    string target = line.Substring(0, line.IndexOf(" = "));
                    if (target.StartsWith("/") && !target.Contains(' ') && line.EndsWith(" = hidden")) { ChildAt(prefab, target.Substring(1).Split('/')).SetActive(false); continue; }   // "/child/path = hidden"
                    GameObject scope = Scope(prefab, target.Trim(), out string ownerText);
                    string[] owner = ownerText.Split('.');
                    Component holder = scope.GetComponentInChildren(FindType(owner[0]), true);
                    System.Reflection.FieldInfo field = holder.GetType().GetField(owner[1]);
                    string value = line.Substring(line.IndexOf(" = ") + 3).Trim();
                    if (value == "hidden" && ObjectOf(field.GetValue(holder)) != null) { ObjectOf(field.GetValue(holder)).SetActive(false); continue; }   // a part that starts hidden
                    if (value == "hidden" && field.GetValue(holder) is System.Collections.IList hiddenParts) { foreach (object part in hiddenParts) ObjectOf(part).SetActive(false); continue; }   // each of a list of parts
                    if (value.StartsWith("<") && value.EndsWith(">"))
                    {
                        // "= <Path>": another prefab that ships, which the script makes copies of
                        GameObject other = Load<GameObject>(value.Substring(1, value.Length - 2));
                        field.SetValue(holder, field.FieldType == typeof(GameObject) ? (object)other : other.GetComponent(field.FieldType));
                        continue;
                    }
                    if (value.StartsWith("/"))
                    {
                        // "= /child/path": a named child of the prefab (a part the script finds under another)
                        // an array: a named child a word (parts whose names their script reads)
                        GameObject[] ats = value.Split(' ', StringSplitOptions.RemoveEmptyEntries).Select(at => at == "/" ? prefab : ChildAt(prefab, at.Substring(1).Split('/'))).ToArray();   // "/": the prefab itself
                        if (!field.FieldType.IsArray) { field.SetValue(holder, Held(ats[0], field.FieldType)); continue; }
                        Array named = Array.CreateInstance(field.FieldType.GetElementType(), ats.Length);
                        for (int i = 0; i < ats.Length; i++) named.SetValue(Held(ats[i], field.FieldType.GetElementType()), i);
                        field.SetValue(holder, named);
                        continue;
                    }
                    if (value.StartsWith("@"))
                    {
                        // "= @otherField": the object another field of the script holds (a list that is also its rows' parent)
                        GameObject same = ObjectOf(holder.GetType().GetField(value.Substring(1)).GetValue(holder));
                        field.SetValue(holder, Held(same, field.FieldType));
                        continue;
                    }
                    Type valueType = field.FieldType;
                    if (valueType.IsArray || typeof(System.Collections.IList).IsAssignableFrom(valueType))
                    {
                        // an array or a list: one a word (strings or numbers)
                        string[] words = value.Split(' ', StringSplitOptions.RemoveEmptyEntries);
                        Type element = valueType.IsArray ? valueType.GetElementType() : valueType.GetGenericArguments()[0];
                        Array array = Array.CreateInstance(element, words.Length);
                        for (int i = 0; i < words.Length; i++) array.SetValue(typeof(Object).IsAssignableFrom(element) ? null : Convert.ChangeType(words[i], element, System.Globalization.CultureInfo.InvariantCulture), i);   // parts: an empty slot a word, which the script fills
                        field.SetValue(holder, valueType.IsArray ? array : Activator.CreateInstance(valueType, array));
                    }
                    else field.SetValue(holder, valueType.IsEnum ? Enum.Parse(valueType, value) : Convert.ChangeType(value, valueType, System.Globalization.CultureInfo.InvariantCulture));
                }
            }
            asset.name = name;
            return asset;
        }

        /// <summary>Where a line's script is looked for: the prefab, or a named child of it ("/child/path Script.field").</summary>
        static GameObject Scope(GameObject prefab, string owner, out string rest)
        {
            int space = owner.StartsWith("/") ? owner.IndexOf(' ') : -1;
            rest = space < 0 ? owner : owner.Substring(space + 1).Trim();
            return space < 0 ? prefab : ChildAt(prefab, owner.Substring(1, space - 1).Split('/'));
        }

        /// <summary>The object a field holds: itself, or the one its component is on.</summary>
        static GameObject ObjectOf(object held)
        {
            return held is Component ? ((Component)held).gameObject : held as GameObject;
        }

        /// <summary>An object as a field of this type holds it: the object, or its component of the type (added where it has none).</summary>
        static object Held(GameObject at, Type type)
        {
            return type == typeof(GameObject) ? (object)at : at.GetComponent(type) ?? at.AddComponent(type);
        }

        /// <summary>A part as an element of a field: the object, or its script of the element's type.</summary>
        static object As(GameObject part, Type element)
        {
            return element == typeof(GameObject) ? (object)part : part.GetComponent(element);
        }

        /// <summary>The named child under an object, by a path of names, made where it is not there yet.</summary>
        static GameObject ChildAt(GameObject from, IEnumerable<string> names)
        {
            Transform at = from.transform;
            foreach (string childName in names)
            {
                Transform child = at.Find(childName);
                if (child == null) { child = new GameObject(childName).transform; child.parent = at; }
                at = child;
            }
            return at.gameObject;
        }

        /// <summary>Scripts named by a line (a word each) on an object, each script's art blank.</summary>
        static void AddScripts(GameObject on, string names)
        {
            foreach (string scriptName in names.Split(' ', StringSplitOptions.RemoveEmptyEntries))
            {
                Component added = on.AddComponent(FindType(scriptName));
                if (added is MonoBehaviour) BlankArt(added);
            }
        }

        /// <summary>Whether a field's type is art: an object, or an engine or widget component.</summary>
        static bool IsArt(Type type)
        {
            return type == typeof(GameObject) || (typeof(Component).IsAssignableFrom(type) && type.Assembly == typeof(GameObject).Assembly);
        }

        /// <summary>A script's art where it does not ship: each empty GameObject field and each engine or widget
        /// component field (a serialized struct's too) gets a blank object under the script's own; a field of a game component gets the one
        /// beside the script or above it (a button's page), if that is not the script itself.</summary>
        public static void BlankArt(Component script)
        {
            foreach (System.Reflection.FieldInfo field in Serialized.Fields(script.GetType()))
            {
                Type type = field.FieldType;
                if (type.IsValueType && !type.IsPrimitive && !type.IsEnum && type.IsSerializable)
                {
                    // a serialized struct of widgets: its art is blank too
                    object value = field.GetValue(script);
                    foreach (System.Reflection.FieldInfo inner in Serialized.Fields(type))
                    {
                        if (inner.GetValue(value) as Object != null || !IsArt(inner.FieldType)) continue;
                        inner.SetValue(value, Blank(script, inner.Name, inner.FieldType));
                    }
                    field.SetValue(script, value);
                    continue;
                }
                bool art = IsArt(type);
                if (type.IsAbstract || field.GetValue(script) as Object != null) continue;
                if (!art)
                {
                    Component beside = typeof(Component).IsAssignableFrom(type) ? script.gameObject.GetComponentInParent(type) : null;
                    if (beside != null && beside != script) field.SetValue(script, beside);
                    continue;
                }
                field.SetValue(script, Blank(script, field.Name, type));
            }
        }

        /// <summary>A blank object of a field's name under a script's own: the object, or the art component it carries.</summary>
        static object Blank(Component script, string name, Type type)
        {
            GameObject blank = new GameObject(name);
            blank.transform.parent = script.transform;
            return type == typeof(GameObject) ? (object)blank : blank.AddComponent(type);
        }

        static Type FindType(string name)
        {
            if (name.Length == 0) return null;
            foreach (System.Reflection.Assembly assembly in AppDomain.CurrentDomain.GetAssemblies())
            {
                Type type = assembly.GetType(name);
                if (type != null) return type;
            }
            return null;
        }

        static Object Placeholder(Type type, string name)
        {
            Object asset = type == typeof(GameObject) ? GameObject.CreateAsset(name) : (Object)Activator.CreateInstance(type, true);
            asset.name = name;
            return asset;
        }

        static bool IsData(Type type) { return type == typeof(TextAsset); }

        public static Object Load(string path) { return Load(path, null); }
        public static T Load<T>(string path) where T : Object { return Load(path, typeof(T)) as T; }
        public static Object Load(string path, Type systemTypeInstance)
        {
            if (string.IsNullOrEmpty(path)) return null;
            string key = path + "|" + (systemTypeInstance != null ? systemTypeInstance.FullName : "");
            Object cached;
            if (s_Loaded.TryGetValue(key, out cached) && cached) return cached;
            string name = Path.GetFileName(path);
            string file = FindFile(path);
            Object asset = null;
            if (file != null)
            {
                Type found = TypeOf(file);
                Type want = systemTypeInstance == null || systemTypeInstance == typeof(Object) || systemTypeInstance.IsAssignableFrom(found) ? found : systemTypeInstance;
                asset = Read(file, want, name);
            }
            else if (systemTypeInstance != null && systemTypeInstance != typeof(Object) && !IsData(systemTypeInstance)
                     && typeof(Object).IsAssignableFrom(systemTypeInstance) && !systemTypeInstance.IsAbstract)
            {
                asset = Placeholder(systemTypeInstance, name);
            }
            if (asset != null) s_Loaded[key] = asset;
            return asset;
        }

        public static ResourceRequest LoadAsync(string path) { return new ResourceRequest { m_Asset = Load(path) }; }
        public static ResourceRequest LoadAsync<T>(string path) where T : Object { return new ResourceRequest { m_Asset = Load<T>(path) }; }
        public static void UnloadAsset(Object assetToUnload) { }
        public static AsyncOperation UnloadUnusedAssets() { return new AsyncOperation(); }
    }
}
