// Stand-in for the Unity player loop (not the real engine, not Unity API): the host-facing static
// class EngineHost that loads scenes, steps frames and feeds input, plus the lifecycle it drives
// (Awake, OnEnable, Start, Update, coroutines, OnDisable, OnDestroy).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine;

public static partial class EngineHost
{
    // ---------------------------------------------------------------- host-facing API

    /// <summary>Where Debug.Log/LogWarning/LogError, "[scene] NAME" and "[sound] CLIP" go.</summary>
    public static Action<string> Output = Console.WriteLine;

    static readonly Dictionary<string, Action> sceneBuilders = new Dictionary<string, Action>();

    public static void RegisterScene(string name, Action build) => sceneBuilders[name] = build;

    /// <summary>
    /// Loads at once: destroys the current scene's objects (not DontDestroyOnLoad ones), prints
    /// "[scene] NAME", builds the scene, then sends Awake/OnEnable.
    /// </summary>
    public static void LoadScene(string name)
    {
        if (name == null || !sceneBuilders.TryGetValue(name, out Action build))
        {
            Debug.LogError("Scene '" + name + "' couldn't be loaded because it has not been registered.");
            return;
        }
        DestroyGameObjects(objects.Where(o => o.transform.parentInternal == null && !o.keep).ToArray());
        CurrentScene = name;
        Output("[scene] " + name);
        Build(build);
    }

    public static string CurrentScene { get; private set; }
    public static bool QuitRequested { get; internal set; }

    /// <summary>Live objects in creation order.</summary>
    public static IReadOnlyList<GameObject> AllGameObjects => objects.AsReadOnly();

    /// <summary>Exceptions thrown by game code inside messages, coroutines and Tick (each also printed).</summary>
    public static readonly List<Exception> Exceptions = new List<Exception>();

    public static event Action<float> Tick;
    public static event Action Resetting;

    /// <summary>
    /// Runs build with Awake/OnEnable held back, then sends them (per object, in creation order)
    /// to everything active, as a scene load does. LoadScene uses it; tests may too.
    /// </summary>
    public static void Build(Action build)
    {
        suspend++;
        try { build?.Invoke(); }
        finally { suspend--; }
        if (suspend == 0) WakeAll();
    }

    /// <summary>
    /// One frame: input edges, Start, 2D triggers, Update, coroutines, audio, Tick (tweens, Spine),
    /// mouse messages, visibility messages, then a pending scene load.
    /// </summary>
    public static void Step(float dt)
    {
        // Negative steps become zero, but large ones are not capped. Unity limits deltaTime to
        // Time.maximumDeltaTime, a third of a second by default. Here a 5-second step advances
        // time, audio, tweens and WaitForSeconds by the full 5 seconds.
        if (dt < 0f) dt = 0f;
        frame++;
        deltaTime = dt;
        time += deltaTime;
        Input.BeginFrame();

        RunStarts();
        // Triggers are checked once per Step, whatever dt is. Unity runs physics on its fixed
        // timestep, which may happen zero or several times in one frame.
        Physics2D.UpdateTriggers();
        // Step has no FixedUpdate or LateUpdate pass, whereas Unity calls both every frame.
        CallAll("Update");
        RunCoroutines();
        AudioSource.Advance(deltaTime);
        RaiseTick(deltaTime);
        // Mouse messages come after Update and coroutines here. In Unity, OnMouse events run
        // before Update, so an Update that reads state they set sees it one frame later in this
        // stub.
        Physics.UpdateMouse();
        Renderer.UpdateVisibility();

        if (pendingScene != null)
        {
            string s = pendingScene;
            pendingScene = null;
            LoadScene(s);
        }
    }

    /// <summary>
    /// For tests: destroys every object (kept ones too) without messages and clears input,
    /// PlayerPrefs, time, pending load, QuitRequested and CurrentScene; raises Resetting.
    /// Registered scene builders stay.
    /// </summary>
    public static void Reset()
    {
        foreach (GameObject g in objects)
        {
            g.destroyed = true;
            foreach (Component c in g.components) c.destroyed = true;
        }
        objects.Clear();
        coroutines.Clear();
        pendingScene = null;
        suspend = 0;
        frame = 0;
        time = 0;
        deltaTime = 0f;
        Input.ResetState();
        PlayerPrefs.DeleteAll();
        Physics2D.ResetState();
        Physics.ResetState();
        Renderer.ResetState();
        AudioSource.ResetState();
        Resources.ResetState();
        QuitRequested = false;
        CurrentScene = null;
        Exceptions.Clear();
        Resetting?.Invoke();
    }

    // Input, applied at the next Step.
    public static void PressKey(KeyCode key) => Input.pendingKeys.Add(key);
    public static void SetMouseButton(int button, bool down) => Input.pendingButtons.Add((button, down));
    public static void SetMousePosition(float x, float y) => Input.pendingMouse = new Vector3(x, y, 0f);
    public static void SetAxes(float mouseX, float mouseY) { Input.pendingAxisX = mouseX; Input.pendingAxisY = mouseY; }

    // ---------------------------------------------------------------- frame state

    internal static readonly List<GameObject> objects = new List<GameObject>();
    internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
    internal static string pendingScene;
    internal static int frame;
    internal static double time;
    internal static float deltaTime;
    static int suspend;     // > 0 while a scene is built: Awake/OnEnable wait

    internal static void Register(GameObject g) => objects.Add(g);

    internal static void ReportException(Exception e)
    {
        if (e is TargetInvocationException t && t.InnerException != null) e = t.InnerException;
        Exceptions.Add(e);
        // Only the first line of the stack trace is printed, whereas Unity's console shows the
        // whole trace.
        string where = e.StackTrace?.Split('\n').FirstOrDefault()?.Trim() ?? "";
        Output("Error: " + e.GetType().Name + ": " + e.Message + (where.Length > 0 ? " (" + where + ")" : ""));
    }

    static void RaiseTick(float dt)
    {
        if (Tick == null) return;
        foreach (Action<float> d in Tick.GetInvocationList())
        {
            try { d(dt); }
            catch (Exception e) { ReportException(e); }
        }
    }

    static void RunStarts()
    {
        for (int pass = 0; pass < 20; pass++)
        {
            bool any = false;
            foreach (GameObject g in objects.ToArray())
            {
                if (g.destroyed || !g.activeInHierarchy) continue;
                foreach (Component c in g.components.ToArray())
                {
                    if (c is MonoBehaviour m && !m.started && m.enabledState && !m.destroyed && g.activeInHierarchy)
                    {
                        m.started = true;
                        any = true;
                        Send(m, "Start");
                    }
                }
            }
            if (!any) break;
        }
    }

    static void CallAll(string message)
    {
        foreach (GameObject g in objects.ToArray())
        {
            if (g.destroyed || !g.activeSelfValue) continue;
            foreach (Component c in g.components.ToArray())
                if (c is MonoBehaviour m && m.started && m.enabledState && !m.destroyed)
                    Send(m, message);
        }
    }

    // ---------------------------------------------------------------- messages

    static readonly Dictionary<(Type, string, bool), MethodInfo> methodCache = new Dictionary<(Type, string, bool), MethodInfo>();

    /// <summary>
    /// The method of that name on the most derived class that declares it, at any access level
    /// (searching up to MonoBehaviour): one taking the argument, else one taking nothing.
    /// </summary>
    internal static MethodInfo FindMethod(Type type, string name, object arg)
    {
        bool hasArg = arg != null;
        var key = (type, name, hasArg);
        if (methodCache.TryGetValue(key, out MethodInfo found)) return found;
        const BindingFlags flags = BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
        for (Type t = type; t != null && t != typeof(MonoBehaviour) && t != typeof(object); t = t.BaseType)
        {
            var candidates = t.GetMethods(flags).Where(m => m.Name == name && !m.IsGenericMethodDefinition).ToArray();
            if (candidates.Length == 0) continue;
            found = hasArg ? candidates.FirstOrDefault(m => m.GetParameters().Length == 1 && m.GetParameters()[0].ParameterType.IsInstanceOfType(arg)) : null;
            found = found ?? candidates.FirstOrDefault(m => m.GetParameters().Length == 0);
            if (found != null) break;
        }
        methodCache[key] = found;
        return found;
    }

    internal static void Send(MonoBehaviour target, string message) => Send(target, message, null);
    internal static void Send(MonoBehaviour target, string message, object arg)
    {
        MethodInfo m = FindMethod(target.GetType(), message, arg);
        if (m == null) return;
        try { m.Invoke(target, m.GetParameters().Length == 1 ? new[] { arg } : null); }
        catch (Exception e) { ReportException(e); }
    }

    /// <summary>Sends a message to the scripts on one object; onlyEnabled skips disabled ones.</summary>
    internal static void SendToObject(GameObject g, string message, object arg, bool onlyEnabled)
    {
        if (Object.IsNull(g)) return;
        foreach (Component c in g.components.ToArray())
        {
            if (!(c is MonoBehaviour m) || m.destroyed || !m.awoken) continue;
            if (onlyEnabled && !m.enabledState) continue;
            Send(m, message, arg);
        }
    }

    // ---------------------------------------------------------------- lifecycle

    internal static void ComponentAdded(Component c)
    {
        if (suspend == 0 && c.go.activeInHierarchy) Wake(c);
    }

    static void Wake(Component c)
    {
        if (c.awoken || c.destroyed) return;
        c.awoken = true;
        if (c is MonoBehaviour m) Send(m, "Awake");
        EnableIfNeeded(c);
    }

    static void WakeAll()
    {
        foreach (GameObject g in objects.ToArray())
        {
            if (g.destroyed || !g.activeInHierarchy) continue;
            foreach (Component c in g.components.ToArray())
                if (!c.awoken && g.activeInHierarchy) Wake(c);
        }
    }

    internal static void EnableIfNeeded(Component c)
    {
        if (c.enabledState || !c.WantsEnabled || !c.awoken || c.destroyed || !c.go.activeInHierarchy) return;
        c.enabledState = true;
        c.EngineEnable();
    }

    internal static void DisableIfNeeded(Component c)
    {
        if (!c.enabledState) return;
        c.enabledState = false;
        c.EngineDisable();
    }

    internal static void SetActive(GameObject g, bool value)
    {
        if (g.destroyed || g.activeSelfValue == value) return;
        bool was = g.activeInHierarchy;
        g.activeSelfValue = value;
        ActiveMaybeChanged(g, was);
    }

    /// <summary>Sends Awake/OnEnable or OnDisable to the part of the subtree whose activity changed.</summary>
    internal static void ActiveMaybeChanged(GameObject g, bool was)
    {
        bool now = g.activeInHierarchy;
        if (now == was) return;
        var changed = new List<GameObject>();
        CollectSelfActive(g.transform, changed, true);
        foreach (GameObject x in changed)
        {
            foreach (Component c in x.components.ToArray())
            {
                if (c.destroyed) continue;
                if (now)
                {
                    if (!x.activeInHierarchy) break;
                    if (!c.awoken) { if (suspend == 0) Wake(c); }
                    else EnableIfNeeded(c);
                }
                else
                {
                    DisableIfNeeded(c);
                    if (c is MonoBehaviour m) StopRoutines(m, _ => true);
                }
            }
        }
    }

    static void CollectSelfActive(Transform t, List<GameObject> list, bool isRoot)
    {
        if (!isRoot && !t.go.activeSelfValue) return;
        list.Add(t.go);
        foreach (Transform c in t.children.ToArray()) CollectSelfActive(c, list, false);
    }

    internal static List<GameObject> Subtree(GameObject root)
    {
        var list = new List<GameObject>();
        Collect(root.transform, list);
        return list;
    }
    static void Collect(Transform t, List<GameObject> list)
    {
        list.Add(t.go);
        foreach (Transform c in t.children) Collect(c, list);
    }

    internal static void DestroyNow(Object o)
    {
        if (o is GameObject g) DestroyGameObjects(g);
        else DestroyComponent((Component)o);
    }

    // OnDisable to all, then OnDestroy to all, then all are gone: while the messages run, every
    // object of the batch (a scene being unloaded, say) can still be found.
    static void DestroyGameObjects(params GameObject[] roots)
    {
        List<GameObject> list = roots.Where(g => !g.destroyed && !g.dying).SelectMany(Subtree).Distinct().ToList();
        foreach (GameObject x in list) x.dying = true;
        foreach (GameObject x in list)
            foreach (Component c in x.components.ToArray())
            {
                DisableIfNeeded(c);
                if (c is MonoBehaviour m) StopRoutines(m, _ => true);
            }
        foreach (GameObject x in list)
            foreach (Component c in x.components.ToArray())
                if (c is MonoBehaviour m && m.awoken && !m.destroyed) Send(m, "OnDestroy");
        foreach (GameObject x in list)
        {
            x.destroyed = true;
            foreach (Component c in x.components) c.destroyed = true;
        }
        foreach (GameObject g in roots) g.transform.parentInternal?.children.Remove(g.transform);
        objects.RemoveAll(x => x.destroyed);
    }

    static void DestroyComponent(Component c)
    {
        if (c.destroyed) return;
        DisableIfNeeded(c);
        if (c is MonoBehaviour m)
        {
            StopRoutines(m, _ => true);
            if (m.awoken) Send(m, "OnDestroy");
        }
        c.destroyed = true;
        c.go.components.Remove(c);
    }

    // ---------------------------------------------------------------- coroutines

    internal static Coroutine StartRoutine(MonoBehaviour owner, IEnumerator routine, string method)
    {
        if (routine == null) { Debug.LogError("Coroutine routine is null"); return null; }
        if (Object.IsNull(owner)) return null;
        if (!owner.go.activeInHierarchy)
        {
            Debug.LogError("Coroutine couldn't be started because the the game object '" + owner.name + "' is inactive!");
            return null;
        }
        var co = new Coroutine { routine = routine, owner = owner, method = method };
        coroutines.Add(co);
        Advance(co);
        return co;
    }

    static void Advance(Coroutine co)
    {
        if (co.done) return;
        bool more;
        try { more = co.routine.MoveNext(); }
        catch (Exception e) { ReportException(e); more = false; }
        if (co.done) return;
        if (!more) { co.done = true; return; }

        object y = co.routine.Current;
        co.resumeFrame = frame + 1;
        co.resumeTime = double.MinValue;
        // Only WaitForSeconds holds a routine past the next frame. Any other yielded value resumes
        // on the next frame, including a nested IEnumerator, a Coroutine or WaitForEndOfFrame.
        // Unity, by contrast, waits for a yielded coroutine or IEnumerator to finish.
        if (y is WaitForSeconds w) co.resumeTime = time + w.seconds;
    }

    static bool Ready(Coroutine co) =>
        frame >= co.resumeFrame && time >= co.resumeTime - 1e-6;

    static void RunCoroutines()
    {
        foreach (Coroutine co in coroutines.ToArray())
        {
            if (co.done) continue;
            if (Object.IsNull(co.owner) || !co.owner.go.activeInHierarchy) { co.done = true; continue; }
            if (Ready(co)) Advance(co);
        }
        coroutines.RemoveAll(c => c.done);
    }

    internal static void StopRoutines(MonoBehaviour owner, Func<Coroutine, bool> which)
    {
        foreach (Coroutine co in coroutines)
            if (co.owner == (object)owner && !co.done && which(co)) co.done = true;
    }
}
