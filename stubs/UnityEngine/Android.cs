// Stand-in for the Unity engine's Android bridge: there is no device here; a static call is logged
// ("android class.method(args)") and does nothing, and calls return defaults.
using System;

namespace UnityEngine
{
    public class AndroidJavaObject : IDisposable
    {
        public AndroidJavaObject(string className, params object[] args) { ClassName = className; }
        public string ClassName { get; private set; }
        public void Call(string methodName, params object[] args) { }
        public T Call<T>(string methodName, params object[] args) { return default(T); }
        public void CallStatic(string methodName, params object[] args) { Log(methodName, args); }
        public T CallStatic<T>(string methodName, params object[] args) { Log(methodName, args); return default(T); }
        void Log(string methodName, object[] args) { Debug.Log("android " + ClassName + "." + methodName + "(" + string.Join(", ", args) + ")"); }
        public T Get<T>(string fieldName) { return default(T); }
        public T GetStatic<T>(string fieldName) { return default(T); }
        public void Set<T>(string fieldName, T val) { }
        public void SetStatic<T>(string fieldName, T val) { }
        public void Dispose() { }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(className) { }
    }
}
