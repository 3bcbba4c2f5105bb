// Stand-in only (no Unity counterpart): the player loop that the host and tests drive.
//   EngineLoop.Tick(dt)        one frame: Time advances; pending Start; FixedUpdate; 2D contacts (OnCollisionEnter2D);
//                              Update; coroutines (null, WaitForSeconds, WaitUntil...); pending Start; LateUpdate;
//                              WaitForEndOfFrame resumes; Destroy()ed objects go (OnDisable, OnDestroy).
//   EngineLoop.RunFrames(n, dt), SendApplicationPause(bool), SendApplicationFocus(bool),
//   SendApplicationQuit() (OnApplicationQuit, then every object destroyed and PlayerPrefs saved),
//   Reset() for tests (every object destroyed at once, Time/input/screen/scene/quit flag back to start, PlayerPrefs re-read),
//   QuitRequested (set by Application.Quit), RunInitializeOnLoadMethods(assembly, loadType) for the host's start.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public static class EngineLoop
    {
        internal static readonly List<GameObject> s_Objects = new List<GameObject>();
        static readonly List<Behaviour> s_Behaviours = new List<Behaviour>();
        static readonly List<Coroutine> s_Coroutines = new List<Coroutine>();
        internal static readonly List<Object> s_DestroyQueue = new List<Object>();
        static readonly List<Action> s_EndOfFrame = new List<Action>();

        public static bool QuitRequested { get; set; }

        internal static void Register(Behaviour b) => s_Behaviours.Add(b);
        internal static void AtEndOfFrame(Action action) => s_EndOfFrame.Add(action);

        public static void RunFrames(int n, float dt)
        {
            for (int i = 0; i < n; i++) Tick(dt);
        }

        public static void Tick(float deltaTime)
        {
            Time.Advance(deltaTime);
            RunStarts();
            // FixedUpdate runs exactly once per Tick, whatever the deltaTime. Unity instead runs
            // it zero or more times per frame to keep a fixed timestep. Contact detection on the
            // next line is therefore also once per Tick.
            SendToAll("FixedUpdate", true);
            Physics2D.DetectContacts();
            SendToAll("Update", true);
            ResumeCoroutines(false);
            RunStarts();
            SendToAll("LateUpdate", true);
            // Tick has no render or GUI phase, so WaitForEndOfFrame coroutines resume straight
            // after LateUpdate.
            ResumeCoroutines(true);
            // Queued destroys are carried out only after WaitForEndOfFrame coroutines have
            // resumed, so those coroutines still see objects destroyed this frame. Unity finishes
            // destruction before rendering, and so before end-of-frame resumption.
            ProcessDestroys();
            var endOfFrame = s_EndOfFrame.ToArray();
            s_EndOfFrame.Clear();
            foreach (var action in endOfFrame) action();
            s_Behaviours.RemoveAll(b => b.m_Destroyed);
            Input.EndFrame();
        }

        /// Runs the [RuntimeInitializeOnLoadMethod] static methods of an assembly, as Unity does around the first scene load.
        public static void RunInitializeOnLoadMethods(Assembly assembly, RuntimeInitializeLoadType loadType)
        {
            // Unity calls these methods on its own; here nothing runs until the host calls this,
            // once for each load type.
            foreach (var type in assembly.GetTypes())
                foreach (var m in type.GetMethods(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if (m.GetCustomAttribute<RuntimeInitializeOnLoadMethodAttribute>()?.loadType == loadType) m.Invoke(null, null);
        }

        public static void SendApplicationPause(bool paused) => SendToAll("OnApplicationPause", false, paused);
        public static void SendApplicationFocus(bool focused) => SendToAll("OnApplicationFocus", false, focused);
        public static void SendApplicationQuit()
        {
            SendToAll("OnApplicationQuit", false);
            DestroyAll();
            PlayerPrefs.Save();
        }

        public static void Reset()
        {
            DestroyAll();
            s_Behaviours.Clear();
            s_Coroutines.Clear();
            s_DestroyQueue.Clear();
            s_EndOfFrame.Clear();
            Physics2D.Reset();
            Time.Reset();
            Input.Reset();
            Screen.Reset();
            SceneManagement.SceneManager.Reset();
            PlayerPrefs.Reload();
            QuitRequested = false;
            Debug.errorCount = 0;
        }

        static void DestroyAll()
        {
            foreach (var go in s_Objects.ToArray())
                if (go.transform.m_Parent == null) DestroyNow(go);
        }

        static void RunStarts()
        {
            foreach (var b in s_Behaviours.ToArray())
                if (b is MonoBehaviour && !b.m_Started && b.isActiveAndEnabled)
                {
                    b.m_Started = true;
                    Messages.Send(b, "Start");
                }
        }

        /// Sends a message to every behaviour (started and enabled when `started`, else every awoken one on an active object).
        static void SendToAll(string message, bool started, object arg = null)
        {
            foreach (var b in s_Behaviours.ToArray())
                if (b is MonoBehaviour && (started ? b.m_Started && b.isActiveAndEnabled : !b.m_Destroyed && b.gameObject.activeInHierarchy)
                    && Messages.Has(b, message))
                    Messages.Send(b, message, arg);
        }

        // ---- coroutines ----
        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            var co = new Coroutine(owner, routine);
            s_Coroutines.Add(co);
            Step(co);
            return co;
        }

        internal static void StopCoroutines(MonoBehaviour owner)
        {
            foreach (var co in s_Coroutines)
                if (co.m_Owner == owner) co.m_Done = true;
            s_Coroutines.RemoveAll(c => c.m_Done);
        }

        /// Runs the coroutine until it yields something to wait for (or ends).
        static void Step(Coroutine co)
        {
            while (!co.m_Done)
            {
                var top = co.m_Stack.Peek();
                try
                {
                    if (!top.MoveNext())
                    {
                        co.m_Stack.Pop();
                        if (co.m_Stack.Count == 0) Finish(co);
                        continue;
                    }
                }
                catch (Exception e)
                {
                    Debug.LogException(e);
                    Finish(co);
                    return;
                }
                var current = top.Current;
                co.m_YieldFrame = Time.frameCount;
                co.m_Waiting = current;
                switch (current)
                {
                    case IEnumerator nested: co.m_Stack.Push(nested); co.m_Waiting = null; continue;
                    case Coroutine other when other.m_Done: continue;
                    case WaitForSeconds w: co.m_WakeTime = Time.time + w.m_Seconds; return;
                    default: return;
                }
            }
        }

        static void Finish(Coroutine co)
        {
            co.m_Done = true;
            s_Coroutines.Remove(co);
            foreach (var waiter in s_Coroutines.ToArray())
                if (waiter.m_Waiting == co && !waiter.m_Done) Step(waiter);
        }

        static void ResumeCoroutines(bool endOfFrame)
        {
            foreach (var co in s_Coroutines.ToArray())
            {
                if (co.m_Done) continue;
                bool ready = co.m_Waiting switch
                {
                    WaitForEndOfFrame _ => endOfFrame,
                    _ when endOfFrame => false,
                    Coroutine _ => false,
                    WaitForSeconds _ => co.m_YieldFrame < Time.frameCount && Time.time >= co.m_WakeTime,
                    _ => co.m_YieldFrame < Time.frameCount,
                };
                if (ready) Step(co);
            }
        }

        // ---- destruction ----
        static void ProcessDestroys()
        {
            while (s_DestroyQueue.Count > 0)
            {
                var obj = s_DestroyQueue[0];
                s_DestroyQueue.RemoveAt(0);
                DestroyNow(obj);
            }
        }

        internal static void DestroyNow(Object obj)
        {
            if (Object.IsNull(obj)) return;
            switch (obj)
            {
                case GameObject go:
                    bool wasActive = go.activeInHierarchy;
                    go.m_ActiveSelf = false;
                    if (wasActive) go.HierarchyActivationChanged(false);
                    go.transform.m_Parent?.m_Children.Remove(go.transform);
                    go.transform.m_Parent = null;
                    DestroyTree(go);
                    break;
                case Transform t:
                    Debug.LogError("Destroying the transform component is not permitted. Destroy the GameObject instead.");
                    break;
                case Component c:
                    if (c is Behaviour b)
                    {
                        b.Disable();
                        (b as MonoBehaviour)?.StopAllCoroutines();
                        if (b.m_Awoken) Messages.Send(b, "OnDestroy");
                    }
                    c.m_Destroyed = true;
                    c.gameObject.m_Components.Remove(c);
                    break;
                default:
                    Messages.Send(obj, "OnDisable");
                    Messages.Send(obj, "OnDestroy");
                    obj.m_Destroyed = true;
                    break;
            }
        }

        static void DestroyTree(GameObject go)
        {
            foreach (var c in go.m_Components.ToArray())
                if (c is Behaviour b && b.m_Awoken) Messages.Send(b, "OnDestroy");
            foreach (var child in go.transform.m_Children.ToArray()) DestroyTree(child.gameObject);
            foreach (var c in go.m_Components) c.m_Destroyed = true;
            go.m_Destroyed = true;
            s_Objects.Remove(go);
        }
    }
}
