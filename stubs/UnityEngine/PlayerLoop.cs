// Stand-in for the Unity engine: the player loop the host drives. It calls Awake, OnEnable, Start,
// Update, OnDisable, OnDestroy, OnApplicationPause and OnApplicationQuit by name, runs coroutines,
// animators and scene loads frame by frame, and holds the host's input for the next frame.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public static class PlayerLoop
    {
        /// <summary>
        /// Every frame advances time by this fixed 0.05 seconds, whereas Unity's Time.deltaTime is
        /// the measured length of the previous frame.
        /// </summary>
        public const float FrameTime = 0.05f;

        internal static readonly List<GameObject> s_Objects = new List<GameObject>();
        internal static readonly List<MonoBehaviour> s_Behaviours = new List<MonoBehaviour>();
        static readonly List<Coroutine> s_Coroutines = new List<Coroutine>();
        static readonly List<Action> s_NextFrame = new List<Action>();
        static readonly List<Action> s_Input = new List<Action>();
        static readonly List<Action> s_EndOfFrame = new List<Action>();
        internal static readonly List<AsyncOperation> s_Loading = new List<AsyncOperation>();
        static readonly Dictionary<string, Action> s_Scenes = new Dictionary<string, Action>();
        static readonly Dictionary<string, MethodInfo> s_Methods = new Dictionary<string, MethodInfo>();
        static readonly HashSet<KeyCode> s_PendingKeys = new HashSet<KeyCode>();
        static readonly HashSet<int> s_PendingButtons = new HashSet<int>();
        internal static readonly HashSet<KeyCode> s_Keys = new HashSet<KeyCode>();
        internal static readonly HashSet<int> s_Buttons = new HashSet<int>();
        static int s_Suspended;
        static int s_SceneCount = 1;

        internal static readonly Scene DontDestroyScene = new Scene(-1, "DontDestroyOnLoad");
        internal static Scene ActiveScene = new Scene(0, "");

        /// <summary>Every line the engine and the game print, in order.</summary>
        public static readonly List<string> Output = new List<string>();
        /// <summary>Raised when the host starts a new run, for the service stand-ins to forget theirs.</summary>
        public static event Action Resetting = delegate { };
        public static bool QuitRequested { get; internal set; }

        public static void Print(string line)
        {
            Output.Add(line);
            Console.WriteLine(line);
        }

        public static void RegisterScene(string name, Action build) { s_Scenes[name] = build; }

        /// <summary>Runs the action at the start of the next frame (a service's answer).</summary>
        public static void NextFrame(Action action) { s_NextFrame.Add(action); }

        /// <summary>Runs the action in the next frame once Starts have run, as a UI click is handled.</summary>
        public static void Input(Action action) { s_Input.Add(action); }

        public static void PressKey(KeyCode key) { s_PendingKeys.Add(key); }
        public static void PressMouseButton(int button) { s_PendingButtons.Add(button); }

        public static void Frame()
        {
            Time.deltaTime = FrameTime;
            Time.time += FrameTime;
            s_Keys.Clear(); s_Keys.UnionWith(s_PendingKeys); s_PendingKeys.Clear();
            s_Buttons.Clear(); s_Buttons.UnionWith(s_PendingButtons); s_PendingButtons.Clear();

            Action[] answers = s_NextFrame.ToArray();
            s_NextFrame.Clear();
            foreach (Action a in answers) a();

            MonoBehaviour[] all = s_Behaviours.ToArray();
            foreach (MonoBehaviour b in all)
                if (IsRunning(b) && !b.m_Started) { b.m_Started = true; Call(b, "Start"); }
            Action[] input = s_Input.ToArray();
            s_Input.Clear();
            foreach (Action a in input) a();
            // A behaviour enabled during this pass gets its first Update next frame.
            foreach (MonoBehaviour b in all.Where(x => IsRunning(x) && x.m_Started).ToArray())
                if (IsRunning(b)) Call(b, "Update");

            // Coroutines resume after every Update, as in Unity, but no LateUpdate or FixedUpdate
            // is ever called here, which Unity also calls.
            foreach (Coroutine c in s_Coroutines.ToArray()) c.Step();
            s_Coroutines.RemoveAll(c => c.done);

            foreach (MonoBehaviour b in s_Behaviours.ToArray())
                if (b is Animator && IsRunning(b)) ((Animator)b).Step();

            foreach (AsyncOperation op in s_Loading.ToArray()) op.Step();
            s_Loading.RemoveAll(op => op.isDone);
            Action[] endOfFrame = s_EndOfFrame.ToArray();
            s_EndOfFrame.Clear();
            foreach (Action a in endOfFrame) a();

            s_Keys.Clear();
            s_Buttons.Clear();
        }

        static bool IsRunning(MonoBehaviour b)
        {
            return !b.m_Destroyed && b.m_Awoken && b.m_Enabled && b.gameObject.activeInHierarchy;
        }

        /// <summary>OnApplicationPause(paused) to every active behaviour.</summary>
        public static void Pause(bool paused)
        {
            foreach (MonoBehaviour b in s_Behaviours.ToArray())
                if (IsRunning(b)) Call(b, "OnApplicationPause", paused);
        }

        /// <summary>Quits: OnApplicationQuit to every behaviour, then every object is destroyed, so the
        /// next run starts as a new process would.</summary>
        public static void Quit()
        {
            foreach (MonoBehaviour b in s_Behaviours.ToArray())
                if (b.m_Awoken && !b.m_Destroyed) Call(b, "OnApplicationQuit");
            foreach (GameObject go in s_Objects.ToArray())
                if (go.transform.parent == null) DestroyObject(go);
            s_Objects.Clear(); s_Behaviours.Clear(); s_Coroutines.Clear();
            s_NextFrame.Clear(); s_Input.Clear(); s_EndOfFrame.Clear(); s_Loading.Clear(); Output.Clear();
            s_Keys.Clear(); s_PendingKeys.Clear(); s_Buttons.Clear(); s_PendingButtons.Clear();
            Time.time = 0;
            QuitRequested = false;
            Application.internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
            ActiveScene = new Scene(0, "");
            Resetting();
        }

        internal static void LoadScene(string name, LoadSceneMode mode)
        {
            Action build;
            if (!s_Scenes.TryGetValue(name, out build))
            {
                Debug.LogError("Scene '" + name + "' couldn't be loaded: it is not registered.");
                return;
            }
            if (mode == LoadSceneMode.Single)
            {
                foreach (GameObject go in s_Objects.ToArray())
                    if (go.transform.parent == null && go.m_Scene != DontDestroyScene) DestroyObject(go);
            }
            Scene scene = new Scene(s_SceneCount++, name);
            Scene previous = ActiveScene;
            ActiveScene = scene;
            using (Suspend()) build();
            foreach (GameObject go in s_Objects.ToArray())
                if (go.m_Scene == scene && go.transform.parent == null) Activate(go);
            if (mode == LoadSceneMode.Additive) ActiveScene = previous;
        }

        internal static void UnloadScene(Scene scene)
        {
            foreach (GameObject go in s_Objects.ToArray())
                if (go.m_Scene == scene && go.transform.parent == null) DestroyObject(go);
        }

        internal static void AtEndOfFrame(Action action) { s_EndOfFrame.Add(action); }

        sealed class Suspension : IDisposable { public void Dispose() { s_Suspended--; } }

        /// <summary>While a scene is built or a copy made, no lifecycle call is made.</summary>
        internal static IDisposable Suspend() { s_Suspended++; return new Suspension(); }

        internal static void Activate(GameObject go)
        {
            if (s_Suspended > 0 || !go.activeInHierarchy) return;
            foreach (Component c in go.m_Components.ToArray()) Activate(c);
            foreach (Transform child in go.transform.m_Children.ToArray()) Activate(child.gameObject);
        }

        internal static void Activate(Component c)
        {
            MonoBehaviour b = c as MonoBehaviour;
            if (s_Suspended > 0 || b == null || b.m_Destroyed || !b.gameObject.activeInHierarchy) return;
            if (!b.m_Awoken) { b.m_Awoken = true; Call(b, "Awake"); }
            if (b.m_Enabled && !b.m_OnEnabled && !b.m_Destroyed) { b.m_OnEnabled = true; Call(b, "OnEnable"); }
        }

        internal static void Deactivate(GameObject go)
        {
            foreach (Component c in go.m_Components.ToArray())
                if (c is MonoBehaviour) Disable((MonoBehaviour)c);
            foreach (Transform child in go.transform.m_Children.ToArray()) Deactivate(child.gameObject);
            s_Coroutines.RemoveAll(r => r.owner.gameObject == go);
        }

        internal static void Disable(MonoBehaviour b)
        {
            if (!b.m_OnEnabled) return;
            b.m_OnEnabled = false;
            Call(b, "OnDisable");
        }

        internal static void DestroyObject(Object obj)
        {
            if (ReferenceEquals(obj, null) || obj.m_Destroyed) return;
            GameObject go = obj as GameObject;
            if (go != null)
            {
                foreach (Transform child in go.transform.m_Children.ToArray()) DestroyObject(child.gameObject);
                foreach (Component c in go.m_Components.ToArray()) DestroyObject(c);
                if (go.transform.m_Parent != null) go.transform.m_Parent.m_Children.Remove(go.transform);
                go.m_Destroyed = true;
                s_Objects.Remove(go);
                return;
            }
            Component comp = (Component)obj;
            MonoBehaviour b = comp as MonoBehaviour;
            if (b != null)
            {
                Disable(b);
                if (b.m_Awoken) Call(b, "OnDestroy");
                s_Behaviours.Remove(b);
                s_Coroutines.RemoveAll(r => r.owner == b);
            }
            comp.m_Destroyed = true;
            if (!(comp is Transform)) comp.gameObject.m_Components.Remove(comp);
        }

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            var c = new Coroutine(owner, routine);
            s_Coroutines.Add(c);
            c.Step();
            return c;
        }

        /// <summary>Calls the method of that name (public or not, in the class or a base) that takes
        /// the given arguments.</summary>
        internal static object Call(MonoBehaviour b, string method, params object[] args)
        {
            string key = b.GetType().FullName + "." + method + "/" + args.Length;
            MethodInfo m;
            if (!s_Methods.TryGetValue(key, out m))
            {
                for (Type t = b.GetType(); m == null && t != null; t = t.BaseType)
                    m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                         .FirstOrDefault(x => x.Name == method && x.GetParameters().Length == args.Length);
                s_Methods[key] = m;
            }
            if (m == null) return null;
            try { return m.Invoke(b, args); }
            catch (TargetInvocationException e)
            {
                // An exception from Awake, Update or any other call is rethrown with its own stack
                // and stops the rest of the frame; Unity catches such exceptions, logs them and
                // goes on with the other behaviours.
                System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(e.InnerException).Throw();
                throw;
            }
        }
    }

    public sealed class Coroutine : YieldInstruction
    {
        internal readonly MonoBehaviour owner;
        readonly IEnumerator routine;
        object waitFor;
        float resumeAt;
        internal bool done;

        internal Coroutine(MonoBehaviour owner, IEnumerator routine) { this.owner = owner; this.routine = routine; }

        internal void Step()
        {
            if (done) return;
            if (waitFor is AsyncOperation && !((AsyncOperation)waitFor).isDone) return;
            if (waitFor is Coroutine && !((Coroutine)waitFor).done) return;
            if (waitFor is WaitForSeconds && Time.time < resumeAt) return;
            if (!routine.MoveNext()) { done = true; return; }
            waitFor = routine.Current;
            if (waitFor is WaitForSeconds) resumeAt = Time.time + ((WaitForSeconds)waitFor).seconds;
        }
    }

    public class YieldInstruction { }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    /// <summary>A scene load: its progress stops at 0.9 until allowSceneActivation, then the scene is
    /// built and it is done.</summary>
    public class AsyncOperation : YieldInstruction
    {
        internal Action onActivate;
        public bool isDone { get; internal set; }
        public float progress { get; internal set; }
        public bool allowSceneActivation = true;

        internal void Step()
        {
            // The first Step jumps straight to 0.9 and activation can come no sooner than the next
            // Step, so every load spans at least two frames; in Unity, progress climbs over as
            // many frames as the load really takes.
            if (progress < 0.9f) { progress = 0.9f; return; }
            if (!allowSceneActivation) return;
            onActivate();
            progress = 1f;
            isDone = true;
        }
    }
}
