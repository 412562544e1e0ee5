// Stand-in for Unity's UnityEngine object model (not the real engine): Object with fake null,
// GameObject, Component, Behaviour, MonoBehaviour with coroutines, yield instructions and the
// inspector attributes. The lifecycle itself runs in EngineHost.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine;

public class Object
{
    static int nextId;
    internal readonly int id = ++nextId;
    internal bool destroyed;
    string _name = "";

    public virtual string name { get { return _name; } set { _name = value ?? ""; } }

    internal static bool IsNull(Object o) => ReferenceEquals(o, null) || o.destroyed;

    public static bool operator ==(Object a, Object b)
    {
        bool an = IsNull(a), bn = IsNull(b);
        if (an || bn) return an && bn;
        return ReferenceEquals(a, b);
    }
    public static bool operator !=(Object a, Object b) => !(a == b);
    public static implicit operator bool(Object o) => !IsNull(o);

    // Reference equality (so collections behave); a destroyed object also equals null.
    public override bool Equals(object other) => other == null ? IsNull(this) : ReferenceEquals(this, other);
    public override int GetHashCode() => id;

    public static void Destroy(Object obj) { if (!IsNull(obj)) EngineHost.DestroyNow(obj); }

    /// <summary>Keeps the root of the object's hierarchy across scene loads.</summary>
    public static void DontDestroyOnLoad(Object target)
    {
        GameObject go = target as GameObject;
        if (IsNull(go)) return;
        go.transform.root.gameObject.keep = true;
    }

    public static T FindObjectOfType<T>() where T : Object => (T)FindObjectOfType(typeof(T));
    public static Object FindObjectOfType(Type type)
    {
        foreach (GameObject g in EngineHost.objects)
        {
            if (g.destroyed || !g.activeInHierarchy) continue;
            foreach (Component c in g.components)
                if (!c.destroyed && type.IsInstanceOfType(c)) return c;
        }
        return null;
    }
}

public sealed class GameObject : Object
{
    internal readonly List<Component> components = new List<Component>();
    internal bool activeSelfValue = true;
    internal bool keep;     // DontDestroyOnLoad
    internal bool dying;
    string _tag = "Untagged";

    public GameObject(string name)
    {
        this.name = name;
        transform = new Transform();
        transform.go = this;
        components.Add(transform);
        EngineHost.Register(this);
    }

    public Transform transform { get; }
    /// <summary>
    /// Any string is accepted as a tag here, and null becomes Untagged. Unity throws when the tag
    /// is not defined in the project's tag list.
    /// </summary>
    public string tag { get { return _tag; } set { _tag = value ?? "Untagged"; } }

    public bool activeSelf => activeSelfValue;
    public bool activeInHierarchy
    {
        get
        {
            for (Transform t = transform; t != null; t = t.parentInternal)
                if (!t.go.activeSelfValue || t.go.destroyed) return false;
            return true;
        }
    }
    public void SetActive(bool value) => EngineHost.SetActive(this, value);
    public bool CompareTag(string t) => _tag == t;

    public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));
    public Component AddComponent(Type componentType)
    {
        if (destroyed) return null;
        var c = (Component)Activator.CreateInstance(componentType, true);
        c.go = this;
        components.Add(c);
        EngineHost.ComponentAdded(c);
        return c;
    }

    public T GetComponent<T>()
    {
        foreach (Component c in components) if (c is T t && !c.destroyed) return t;
        return default(T);
    }
    public T[] GetComponents<T>()
    {
        var list = new List<T>();
        foreach (Component c in components) if (c is T t && !c.destroyed) list.Add(t);
        return list.ToArray();
    }

    public T GetComponentInChildren<T>()
    {
        foreach (GameObject g in EngineHost.Subtree(this))
        {
            if (!g.activeInHierarchy) continue;
            T t = g.GetComponent<T>();
            if (t != null) return t;
        }
        return default(T);
    }
    public T[] GetComponentsInChildren<T>()
    {
        var list = new List<T>();
        foreach (GameObject g in EngineHost.Subtree(this))
            if (g.activeInHierarchy) list.AddRange(g.GetComponents<T>());
        return list.ToArray();
    }
    public T GetComponentInParent<T>()
    {
        for (Transform t = transform; t != null; t = t.parentInternal)
        {
            if (!t.go.activeInHierarchy) continue;
            T c = t.go.GetComponent<T>();
            if (c != null) return c;
        }
        return default(T);
    }

    /// <summary>
    /// A tag that matches no active object gives null here, and so does a tag that was never
    /// defined. Unity throws for a tag that is not defined.
    /// </summary>
    public static GameObject FindGameObjectWithTag(string tag)
    {
        foreach (GameObject g in EngineHost.objects)
            if (g.CompareTag(tag) && g.activeInHierarchy) return g;
        return null;
    }
}

public class Component : Object
{
    internal GameObject go;
    internal bool awoken;        // Awake sent (object was active)
    internal bool enabledState;  // OnEnable sent and no OnDisable since

    public GameObject gameObject => go;
    public Transform transform => go?.transform;
    public string tag { get { return go.tag; } set { go.tag = value; } }
    /// <summary>
    /// Only the getter is overridden, so setting name on a component goes to the base setter. That
    /// setter stores the component's own name, which this getter ignores while the component has a
    /// GameObject. In Unity, setting a component's name renames its GameObject.
    /// </summary>
    public override string name
    {
        get { return ReferenceEquals(go, null) ? base.name : go.name; }
    }

    // Whether the component counts as enabled for OnEnable/OnDisable (Behaviours only).
    internal virtual bool WantsEnabled => false;
    internal virtual void EngineEnable() { }
    internal virtual void EngineDisable() { }

    public T GetComponent<T>() => go.GetComponent<T>();
    public T GetComponentInChildren<T>() => go.GetComponentInChildren<T>();
    public T GetComponentInParent<T>() => go.GetComponentInParent<T>();
}

public class Behaviour : Component
{
    bool _enabled = true;
    public bool enabled
    {
        get { return _enabled; }
        set
        {
            if (_enabled == value) return;
            _enabled = value;
            if (!awoken || destroyed) return;
            if (value) EngineHost.EnableIfNeeded(this);
            else EngineHost.DisableIfNeeded(this);
        }
    }
    internal override bool WantsEnabled => _enabled;
    public bool isActiveAndEnabled => enabledState;
}

public class MonoBehaviour : Behaviour
{
    internal bool started;

    internal override void EngineEnable() => EngineHost.Send(this, "OnEnable");
    internal override void EngineDisable() => EngineHost.Send(this, "OnDisable");

    public Coroutine StartCoroutine(IEnumerator routine) => EngineHost.StartRoutine(this, routine, null);
    public Coroutine StartCoroutine(string methodName)
    {
        MethodInfo m = EngineHost.FindMethod(GetType(), methodName, null);
        if (m == null || !typeof(IEnumerator).IsAssignableFrom(m.ReturnType))
        {
            Debug.LogError("Coroutine '" + methodName + "' couldn't be started!");
            return null;
        }
        var routine = (IEnumerator)m.Invoke(this, null);
        return EngineHost.StartRoutine(this, routine, methodName);
    }
    public void StopCoroutine(IEnumerator routine)
    {
        if (routine == null) return;
        EngineHost.StopRoutines(this, c => c.routine == routine);
    }
    public void StopCoroutine(string methodName) => EngineHost.StopRoutines(this, c => c.method == methodName);
    public void StopAllCoroutines() => EngineHost.StopRoutines(this, c => true);
}

public sealed class Coroutine
{
    internal IEnumerator routine;
    internal MonoBehaviour owner;
    internal string method;
    internal bool done;
    // What it waits for before its next step.
    internal int resumeFrame;
    internal double resumeTime;
    internal Coroutine() { }
}

public sealed class WaitForSeconds
{
    internal readonly float seconds;
    public WaitForSeconds(float seconds) { this.seconds = seconds; }
}


// Inspector attributes: plain markers here.
[AttributeUsage(AttributeTargets.Field)] public sealed class SerializeField : Attribute { }
[AttributeUsage(AttributeTargets.Field)] public sealed class HideInInspector : Attribute { }
[AttributeUsage(AttributeTargets.Field, AllowMultiple = true)]
public class HeaderAttribute : Attribute { public HeaderAttribute(string header) { } }
[AttributeUsage(AttributeTargets.Field)]
public class TooltipAttribute : Attribute { public TooltipAttribute(string tooltip) { } }
[AttributeUsage(AttributeTargets.Field, AllowMultiple = true)]
public class SpaceAttribute : Attribute { public SpaceAttribute(float height) { } }
[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
public sealed class RequireComponent : Attribute
{
    /// <summary>
    /// The type is ignored, so nothing adds the required component. Unity adds it automatically
    /// when a component carrying this attribute is added.
    /// </summary>
    public RequireComponent(Type requiredComponent) { }
}
[AttributeUsage(AttributeTargets.Class)] public sealed class ExecuteInEditMode : Attribute { }
