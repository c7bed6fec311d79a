// Stand-in for the Unity engine: colliders, cameras, the screen, particles and animators keep their values;
// nothing is rendered, simulated or hit.
using System;

namespace UnityEngine
{
    public class Collider : Component
    {
        public bool enabled { get; set; } = true;
        public bool isTrigger { get; set; }
    }

    public class BoxCollider : Collider
    {
        public Vector3 size { get; set; } = Vector3.one;
        public Vector3 center { get; set; }
    }

    public class MeshRenderer : Renderer { }
    public class TrailRenderer : Renderer { }

    public class ParticleSystem : Component
    {
        public bool isPlaying { get; private set; }
        public void Play() { isPlaying = true; }
        public void Stop() { isPlaying = false; }
        public void Clear() { }
    }

    public class Animator : Behaviour
    {
        readonly System.Collections.Generic.Dictionary<string, bool> m_Bools = new System.Collections.Generic.Dictionary<string, bool>();
        public float speed { get; set; } = 1f;
        public void SetBool(string name, bool value) { m_Bools[name] = value; }
        public bool GetBool(string name) { bool v; return m_Bools.TryGetValue(name, out v) && v; }
    }

    public class AnimationCurve
    {
        /// <summary>
        /// Evaluate returns time unchanged, so every curve acts as the straight line y = x, unlike
        /// Unity, which evaluates the curve's keys at that time.
        /// </summary>
        public float Evaluate(float time) { return time; }
    }

    public struct Ray
    {
        public Vector3 origin { get; set; }
        public Vector3 direction { get; set; }
        public Ray(Vector3 origin, Vector3 direction) { this.origin = origin; this.direction = direction; }
    }

    public struct LayerMask
    {
        int m_Mask;
        public int value { get { return m_Mask; } set { m_Mask = value; } }
        public static implicit operator int(LayerMask mask) { return mask.m_Mask; }
        public static implicit operator LayerMask(int intVal) { LayerMask m; m.m_Mask = intVal; return m; }
        /// <summary>The layers have no names here but their numbers ("12").</summary>
        public static int NameToLayer(string layerName) { int l; return int.TryParse(layerName, out l) ? l : -1; }
    }

    public class Camera : Behaviour
    {
        static Camera s_Main;

        /// <summary>The camera tagged MainCamera, or one made for the scene when there is none.</summary>
        public static Camera main
        {
            get
            {
                if (s_Main == null)
                {
                    GameObject tagged = GameObject.FindWithTag("MainCamera");
                    s_Main = tagged != null ? tagged.GetComponent<Camera>() : null;
                    if (s_Main == null)
                    {
                        var go = new GameObject("Main Camera");
                        go.tag = "MainCamera";
                        s_Main = go.AddComponent<Camera>();
                    }
                }
                return s_Main;
            }
        }

        public float orthographicSize { get; set; } = 1f;
        public Rect rect { get; set; } = new Rect(0f, 0f, 1f, 1f);
        public bool orthographic { get; set; } = true;
        public int cullingMask { get; set; } = -1;
        public float depth { get; set; }
        public Color backgroundColor { get; set; }

        /// <summary>
        /// Both point conversions return their input unchanged, unlike Unity, which maps between
        /// screen and world space through the camera's projection, rect and transform.
        /// </summary>
        public Vector3 ScreenToWorldPoint(Vector3 position) { return position; }
        public Vector3 WorldToScreenPoint(Vector3 position) { return position; }
        /// <summary>
        /// The ray starts at the screen point itself and always points along world forward,
        /// whatever the camera's position, rotation or projection.
        /// </summary>
        public Ray ScreenPointToRay(Vector3 position) { return new Ray(position, Vector3.forward); }
    }

    public static class Screen
    {
        public static int width { get; set; } = 1280;
        public static int height { get; set; } = 720;
        public static int sleepTimeout { get; set; }
    }

    public static class SleepTimeout
    {
        public const int NeverSleep = -1;
        public const int SystemSetting = -2;
    }

    public static class SystemInfo
    {
        /// <summary>
        /// The machine name stands in for the device identifier, unlike Unity, which reports an
        /// identifier unique to the device.
        /// </summary>
        public static string deviceUniqueIdentifier { get { return Environment.MachineName; } }
    }

    public static class Random
    {
        static System.Random s_Random = new System.Random();
        public static int Range(int min, int max) { return max <= min ? min : s_Random.Next(min, max); }
        public static float Range(float min, float max) { return min + (float)s_Random.NextDouble() * (max - min); }
        public static float value { get { return (float)s_Random.NextDouble(); } }
        public static void InitState(int seed) { s_Random = new System.Random(seed); }
    }

    public class UnityException : Exception
    {
        public UnityException() { }
        public UnityException(string message) : base(message) { }
    }

    [AttributeUsage(AttributeTargets.Method, AllowMultiple = true)]
    public sealed class ContextMenu : Attribute
    {
        public ContextMenu(string itemName) { }
    }
}
