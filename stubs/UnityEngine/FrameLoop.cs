// Stand-in for the Unity engine's player loop: the scene's roots, and each frame's Start, FixedUpdate, Update,
// coroutines, Invoke, LateUpdate and end-of-frame work. The program's start drives it (Run or Step).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.Threading;

namespace UnityEngine
{
    public static class FrameLoop
    {
        internal enum Phase { Update, EndOfFrame }

        internal sealed class Invocation
        {
            public readonly string method;
            public float due;
            public readonly float repeat;
            public Invocation(string method, float due, float repeat) { this.method = method; this.due = due; this.repeat = repeat; }
        }

        sealed class PendingDestroy
        {
            public Object target;
            public float due;
        }

        static readonly List<GameObject> s_Roots = new List<GameObject>();
        static readonly List<MonoBehaviour> s_Behaviours = new List<MonoBehaviour>();
        static readonly List<PendingDestroy> s_Destroys = new List<PendingDestroy>();
        static readonly Stopwatch s_Clock = Stopwatch.StartNew();
        static double s_LastFrame;
        internal static bool s_QuitRequested;

        internal static void AddRoot(GameObject go) { if (!go.m_IsAsset && !s_Roots.Contains(go)) s_Roots.Add(go); }
        internal static void RemoveRoot(GameObject go) { s_Roots.Remove(go); }
        internal static GameObject[] Roots() { return s_Roots.ToArray(); }
        internal static void Register(MonoBehaviour mb) { s_Behaviours.Add(mb); }
        internal static void Unregister(MonoBehaviour mb) { s_Behaviours.Remove(mb); }
        internal static double RealTime { get { return s_Clock.Elapsed.TotalSeconds; } }

        internal static IEnumerable<Object> AllObjectsOfType(Type type)
        {
            foreach (MonoBehaviour mb in s_Behaviours.ToArray())
            {
                if (type.IsInstanceOfType(mb) && mb.isActiveAndEnabled) yield return mb;
            }
        }

        internal static void ScheduleDestroy(Object target, float delay)
        {
            s_Destroys.Add(new PendingDestroy { target = target, due = Time.time + delay });
        }

        /// <summary>Runs frames until Application.Quit, or until <paramref name="frames"/> have run (when not negative).</summary>
        public static void Run(int frames = -1)
        {
            s_QuitRequested = false;
            for (int i = 0; frames < 0 || i < frames; i++)
            {
                double now = RealTime;
                Step((float)(now - s_LastFrame));
                if (s_QuitRequested) break;
                int rate = Application.targetFrameRate > 0 ? Application.targetFrameRate : 30;
                double wait = 1.0 / rate - (RealTime - now);
                if (wait > 0) Thread.Sleep(TimeSpan.FromSeconds(wait));
            }
        }

        /// <summary>One frame, <paramref name="deltaTime"/> seconds after the one before.</summary>
        public static void Step(float deltaTime)
        {
            s_LastFrame = RealTime;
            Time.Advance(deltaTime);

            foreach (MonoBehaviour mb in Live())
            {
                if (!mb.m_Started && mb.isActiveAndEnabled)
                {
                    mb.m_Started = true;
                    mb.Call("Start");
                }
            }
            // FixedUpdate runs once each frame, whatever Time.fixedDeltaTime is. Unity runs it as
            // many times as needed, zero or more, to keep pace with fixed time.
            foreach (MonoBehaviour mb in Live()) if (mb.isActiveAndEnabled) mb.Call("FixedUpdate");
            foreach (MonoBehaviour mb in Live()) if (mb.isActiveAndEnabled && mb.m_Started) mb.Call("Update");
            foreach (MonoBehaviour mb in Live()) StepCoroutines(mb, Phase.Update);
            foreach (MonoBehaviour mb in Live()) RunInvokes(mb);
            foreach (MonoBehaviour mb in Live()) if (mb.isActiveAndEnabled && mb.m_Started) mb.Call("LateUpdate");
            foreach (MonoBehaviour mb in Live()) StepCoroutines(mb, Phase.EndOfFrame);
            DestroyDue();
        }

        static MonoBehaviour[] Live() { return s_Behaviours.ToArray(); }

        static void StepCoroutines(MonoBehaviour mb, Phase phase)
        {
            if (mb.m_Destroyed || mb.m_Coroutines.Count == 0) return;
            foreach (Coroutine c in mb.m_Coroutines.ToArray())
            {
                if (!c.m_Done && c.m_StartFrame < Time.frameCount) c.Step(phase);
            }
        }

        static void RunInvokes(MonoBehaviour mb)
        {
            if (mb.m_Destroyed || mb.m_Invokes.Count == 0) return;
            foreach (Invocation inv in mb.m_Invokes.ToArray())
            {
                if (Time.time < inv.due || !mb.m_Invokes.Contains(inv)) continue;
                if (inv.repeat > 0f) inv.due += inv.repeat;
                else mb.m_Invokes.Remove(inv);
                if (mb.isActiveAndEnabled || inv.repeat <= 0f)
                {
                    System.Reflection.MethodInfo m = Messages.Find(mb.GetType(), inv.method);
                    if (m != null) Messages.Invoke(mb, m, null);
                    else Debug.LogError("Trying to Invoke method: " + mb.GetType().Name + "." + inv.method + " couldn't be called.");
                }
            }
        }

        static void DestroyDue()
        {
            foreach (PendingDestroy d in s_Destroys.ToArray())
            {
                if (d.due > Time.time) continue;
                s_Destroys.Remove(d);
                d.target.DestroyNow();
            }
        }

        /// <summary>Destroys every object of the scene: a new scene for the next run (tests use it).</summary>
        public static void Reset()
        {
            foreach (GameObject go in Roots()) go.DestroyNow();
            s_Destroys.Clear();
            s_QuitRequested = false;
        }
    }

    public class YieldInstruction { }

    public sealed class WaitForEndOfFrame : YieldInstruction { }
    public sealed class WaitForFixedUpdate : YieldInstruction { }
    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float m_Seconds;
        public WaitForSeconds(float seconds) { m_Seconds = seconds; }
    }
    public class WaitForSecondsRealtime : CustomYieldInstruction
    {
        readonly double m_Until;
        public WaitForSecondsRealtime(float time) { m_Until = FrameLoop.RealTime + time; }
        public override bool keepWaiting { get { return FrameLoop.RealTime < m_Until; } }
    }
    public abstract class CustomYieldInstruction : IEnumerator
    {
        public abstract bool keepWaiting { get; }
        public object Current { get { return null; } }
        public bool MoveNext() { return keepWaiting; }
        public virtual void Reset() { }
    }
    public sealed class WaitUntil : CustomYieldInstruction
    {
        readonly Func<bool> m_Predicate;
        public WaitUntil(Func<bool> predicate) { m_Predicate = predicate; }
        public override bool keepWaiting { get { return !m_Predicate(); } }
    }
    public sealed class WaitWhile : CustomYieldInstruction
    {
        readonly Func<bool> m_Predicate;
        public WaitWhile(Func<bool> predicate) { m_Predicate = predicate; }
        public override bool keepWaiting { get { return m_Predicate(); } }
    }

    public class AsyncOperation : YieldInstruction
    {
        /// <summary>
        /// Always done here, so yielding an operation resumes at the next Update phase. In Unity an
        /// operation can stay pending across frames.
        /// </summary>
        public virtual bool isDone { get { return true; } }
        public virtual float progress { get { return isDone ? 1f : 0f; } }
        public int priority { get; set; }
        public bool allowSceneActivation { get; set; } = true;
    }

    /// <summary>A running coroutine: a stack of enumerators and what the top one waits for.</summary>
    public sealed class Coroutine : YieldInstruction
    {
        readonly MonoBehaviour m_Owner;
        readonly Stack<IEnumerator> m_Stack = new Stack<IEnumerator>();
        internal readonly IEnumerator m_Root;
        internal string m_MethodName;
        internal bool m_Done;
        internal int m_StartFrame;
        object m_Wait;
        float m_WaitUntil;

        internal Coroutine(MonoBehaviour owner, IEnumerator routine)
        {
            m_Owner = owner;
            m_Root = routine;
            m_Stack.Push(routine);
            m_StartFrame = Time.frameCount;
        }

        internal void Stop()
        {
            m_Done = true;
            m_Owner.m_Coroutines.Remove(this);
        }

        bool Waiting(FrameLoop.Phase phase)
        {
            object w = m_Wait;
            if (w == null) return phase != FrameLoop.Phase.Update;
            if (w is WaitForEndOfFrame) return phase != FrameLoop.Phase.EndOfFrame;
            if (phase != FrameLoop.Phase.Update) return true;
            if (w is WaitForSeconds) return Time.time < m_WaitUntil;
            if (w is Coroutine c) return !c.m_Done;
            if (w is AsyncOperation op) return !op.isDone;
            if (w is CustomYieldInstruction cy) return cy.keepWaiting;
            // WaitForFixedUpdate and any other yielded value land here and resume at the next
            // Update phase. Unity resumes WaitForFixedUpdate after the fixed step.
            return false;
        }

        internal void Step(FrameLoop.Phase phase)
        {
            if (m_Done || Waiting(phase)) return;
            Advance();
        }

        /// <summary>Runs the enumerators until one yields something to wait for, as Unity does.</summary>
        internal void Advance()
        {
            m_Wait = null;
            while (m_Stack.Count > 0)
            {
                IEnumerator top = m_Stack.Peek();
                bool more;
                try
                {
                    more = top.MoveNext();
                }
                catch (Exception e)
                {
                    Debug.LogException(e, m_Owner);
                    Stop();
                    return;
                }
                if (m_Done) return;
                if (!more)
                {
                    m_Stack.Pop();
                    continue;
                }
                object y = top.Current;
                if (y is IEnumerator nested && !(y is CustomYieldInstruction))
                {
                    m_Stack.Push(nested);
                    continue;
                }
                m_Wait = y;
                if (y is WaitForSeconds ws) m_WaitUntil = Time.time + ws.m_Seconds;
                return;
            }
            Stop();
        }
    }

    public static class Time
    {
        public static float time { get; private set; }
        public static float deltaTime { get; private set; }
        public static float unscaledTime { get; private set; }
        public static float unscaledDeltaTime { get; private set; }
        /// <summary>
        /// Just deltaTime here. Unity smooths it over recent frames.
        /// </summary>
        public static float smoothDeltaTime { get { return deltaTime; } }
        public static float timeScale { get; set; } = 1f;
        public static float fixedDeltaTime { get; set; } = 0.02f;
        /// <summary>
        /// Same as time here. Unity's fixedTime moves in steps of fixedDeltaTime.
        /// </summary>
        public static float fixedTime { get { return time; } }
        public static float maximumDeltaTime { get; set; } = 0.3333333f;
        public static int frameCount { get; private set; }
        public static float realtimeSinceStartup { get { return (float)FrameLoop.RealTime; } }
        /// <summary>
        /// Same as time here and never reset. Unity counts from the last scene load.
        /// </summary>
        public static float timeSinceLevelLoad { get { return time; } }

        internal static void Advance(float dt)
        {
            if (dt < 0f) dt = 0f;
            frameCount++;
            unscaledDeltaTime = dt;
            unscaledTime += dt;
            deltaTime = Math.Min(dt, maximumDeltaTime) * timeScale;
            time += deltaTime;
        }
    }
}
