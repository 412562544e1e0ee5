// Stand-in for Unity's UnityEngine object model (not the real engine): Object with fake null,
// GameObject, Component, Behaviour, MonoBehaviour with coroutines, yield instructions and the
// inspector attributes. The lifecycle itself runs in EngineHost.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine;

public enum Space { World = 0, Self = 1 }

public class Object
{
    static int nextId;
    internal readonly int id = ++nextId;
    internal bool destroyed;
    string _name = "";

    public virtual string name { get { return _name; } set { _name = value ?? ""; } }
    public int GetInstanceID() => id;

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
    public override string ToString() => IsNull(this) ? "null" : name + " (" + GetType().FullName + ")";

    public static void Destroy(Object obj) => Destroy(obj, 0f);
    public static void Destroy(Object obj, float t)
    {
        if (IsNull(obj)) return;
        if (t > 0f) EngineHost.DestroyLater(obj, t);
        else EngineHost.DestroyNow(obj);
    }
    public static void DestroyImmediate(Object obj) { if (!IsNull(obj)) EngineHost.DestroyNow(obj); }

    /// <summary>Keeps the root of the object's hierarchy across scene loads.</summary>
    public static void DontDestroyOnLoad(Object target)
    {
        GameObject go = target as GameObject ?? (target as Component)?.gameObject;
        if (IsNull(go)) return;
        go.transform.root.gameObject.keep = true;
    }

    public static T FindObjectOfType<T>() where T : Object => (T)FindObjectOfType(typeof(T));
    public static Object FindObjectOfType(Type type)
    {
        var all = EngineHost.FindAll(type, false, true);
        return all.Count > 0 ? all[0] : null;
    }
    public static T[] FindObjectsOfType<T>() where T : Object => FindObjectsOfType<T>(false);
    public static T[] FindObjectsOfType<T>(bool includeInactive) where T : Object
    {
        var all = EngineHost.FindAll(typeof(T), includeInactive, false);
        var result = new T[all.Count];
        for (int i = 0; i < all.Count; i++) result[i] = (T)all[i];
        return result;
    }
}

public sealed class GameObject : Object
{
    internal readonly List<Component> components = new List<Component>();
    internal bool activeSelfValue = true;
    internal bool keep;     // DontDestroyOnLoad
    internal bool dying;
    string _tag = "Untagged";

    public GameObject() : this("New Game Object") { }
    public GameObject(string name)
    {
        this.name = name;
        transform = new Transform();
        transform.go = this;
        components.Add(transform);
        EngineHost.Register(this);
    }
    public GameObject(string name, params Type[] components) : this(name)
    {
        foreach (Type t in components) AddComponent(t);
    }

    public Transform transform { get; }
    public GameObject gameObject => this;
    public string tag { get { return _tag; } set { _tag = value ?? "Untagged"; } }
    public int layer;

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
        if (typeof(Transform).IsAssignableFrom(componentType)) return transform;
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
    public Component GetComponent(Type type)
    {
        foreach (Component c in components) if (type.IsInstanceOfType(c) && !c.destroyed) return c;
        return null;
    }
    public T[] GetComponents<T>()
    {
        var list = new List<T>();
        foreach (Component c in components) if (c is T t && !c.destroyed) list.Add(t);
        return list.ToArray();
    }
    public Component[] GetComponents(Type type)
    {
        var list = new List<Component>();
        foreach (Component c in components) if (type.IsInstanceOfType(c) && !c.destroyed) list.Add(c);
        return list.ToArray();
    }

    public T GetComponentInChildren<T>() => GetComponentInChildren<T>(false);
    public T GetComponentInChildren<T>(bool includeInactive)
    {
        foreach (GameObject g in EngineHost.Subtree(this))
        {
            if (!includeInactive && !g.activeInHierarchy) continue;
            T t = g.GetComponent<T>();
            if (t != null) return t;
        }
        return default(T);
    }
    public Component GetComponentInChildren(Type type, bool includeInactive = false)
    {
        foreach (GameObject g in EngineHost.Subtree(this))
        {
            if (!includeInactive && !g.activeInHierarchy) continue;
            Component c = g.GetComponent(type);
            if (c != null) return c;
        }
        return null;
    }
    public T[] GetComponentsInChildren<T>() => GetComponentsInChildren<T>(false);
    public T[] GetComponentsInChildren<T>(bool includeInactive)
    {
        var list = new List<T>();
        foreach (GameObject g in EngineHost.Subtree(this))
            if (includeInactive || g.activeInHierarchy) list.AddRange(g.GetComponents<T>());
        return list.ToArray();
    }
    public T GetComponentInParent<T>() => GetComponentInParent<T>(false);
    public T GetComponentInParent<T>(bool includeInactive)
    {
        for (Transform t = transform; t != null; t = t.parentInternal)
        {
            if (!includeInactive && !t.go.activeInHierarchy) continue;
            T c = t.go.GetComponent<T>();
            if (c != null) return c;
        }
        return default(T);
    }
    public Component GetComponentInParent(Type type)
    {
        for (Transform t = transform; t != null; t = t.parentInternal)
        {
            if (!t.go.activeInHierarchy) continue;
            Component c = t.go.GetComponent(type);
            if (c != null) return c;
        }
        return null;
    }

    public static GameObject Find(string name)
    {
        if (name.Contains("/"))
        {
            string[] parts = name.TrimStart('/').Split(new[] { '/' }, 2);
            foreach (GameObject g in EngineHost.objects)
                if (g.transform.parentInternal == null && g.name == parts[0] && g.activeInHierarchy)
                {
                    Transform t = g.transform.Find(parts[1]);
                    if (t != null && t.gameObject.activeInHierarchy) return t.gameObject;
                }
            return null;
        }
        foreach (GameObject g in EngineHost.objects)
            if (g.name == name && g.activeInHierarchy) return g;
        return null;
    }
    public static GameObject FindGameObjectWithTag(string tag)
    {
        foreach (GameObject g in EngineHost.objects)
            if (g.CompareTag(tag) && g.activeInHierarchy) return g;
        return null;
    }
    public static GameObject FindWithTag(string tag) => FindGameObjectWithTag(tag);
    public static GameObject[] FindGameObjectsWithTag(string tag)
    {
        var list = new List<GameObject>();
        foreach (GameObject g in EngineHost.objects)
            if (g.CompareTag(tag) && g.activeInHierarchy) list.Add(g);
        return list.ToArray();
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
    public override string name
    {
        get { return ReferenceEquals(go, null) ? base.name : go.name; }
        set { if (ReferenceEquals(go, null)) base.name = value; else go.name = value; }
    }

    // Whether the component counts as enabled for OnEnable/OnDisable (Behaviours only).
    internal virtual bool WantsEnabled => false;
    internal virtual void EngineEnable() { }
    internal virtual void EngineDisable() { }

    public bool CompareTag(string t) => go.CompareTag(t);
    public T GetComponent<T>() => go.GetComponent<T>();
    public Component GetComponent(Type type) => go.GetComponent(type);
    public T[] GetComponents<T>() => go.GetComponents<T>();
    public Component[] GetComponents(Type type) => go.GetComponents(type);
    public T GetComponentInChildren<T>() => go.GetComponentInChildren<T>(false);
    public T GetComponentInChildren<T>(bool includeInactive) => go.GetComponentInChildren<T>(includeInactive);
    public Component GetComponentInChildren(Type type, bool includeInactive = false) => go.GetComponentInChildren(type, includeInactive);
    public T[] GetComponentsInChildren<T>() => go.GetComponentsInChildren<T>(false);
    public T[] GetComponentsInChildren<T>(bool includeInactive) => go.GetComponentsInChildren<T>(includeInactive);
    public T GetComponentInParent<T>() => go.GetComponentInParent<T>(false);
    public T GetComponentInParent<T>(bool includeInactive) => go.GetComponentInParent<T>(includeInactive);
    public Component GetComponentInParent(Type type) => go.GetComponentInParent(type);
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
    public Coroutine StartCoroutine(string methodName) => StartCoroutine(methodName, null);
    public Coroutine StartCoroutine(string methodName, object value)
    {
        MethodInfo m = EngineHost.FindMethod(GetType(), methodName, value);
        if (m == null || !typeof(IEnumerator).IsAssignableFrom(m.ReturnType))
        {
            Debug.LogError("Coroutine '" + methodName + "' couldn't be started!");
            return null;
        }
        var routine = (IEnumerator)m.Invoke(this, m.GetParameters().Length == 1 ? new[] { value } : null);
        return EngineHost.StartRoutine(this, routine, methodName);
    }
    public void StopCoroutine(IEnumerator routine)
    {
        if (routine == null) return;
        EngineHost.StopRoutines(this, c => c.routine == routine);
    }
    public void StopCoroutine(Coroutine routine)
    {
        if (routine == null) return;
        EngineHost.StopRoutines(this, c => c == routine);
    }
    public void StopCoroutine(string methodName) => EngineHost.StopRoutines(this, c => c.method == methodName);
    public void StopAllCoroutines() => EngineHost.StopRoutines(this, c => true);
}

public class YieldInstruction { }

public sealed class Coroutine : YieldInstruction
{
    internal IEnumerator routine;
    internal MonoBehaviour owner;
    internal string method;
    internal bool done;
    // What it waits for before its next step.
    internal int resumeFrame;
    internal double resumeTime;
    internal Coroutine waitFor;
    internal Coroutine() { }
}

public sealed class WaitForSeconds : YieldInstruction
{
    internal readonly float seconds;
    public WaitForSeconds(float seconds) { this.seconds = seconds; }
}
public sealed class WaitForEndOfFrame : YieldInstruction { }


// Inspector attributes: plain markers here.
[AttributeUsage(AttributeTargets.Field)] public sealed class SerializeField : Attribute { }
[AttributeUsage(AttributeTargets.Field)] public sealed class HideInInspector : Attribute { }
[AttributeUsage(AttributeTargets.Field, AllowMultiple = true)]
public class HeaderAttribute : Attribute { public readonly string header; public HeaderAttribute(string header) { this.header = header; } }
[AttributeUsage(AttributeTargets.Field)]
public class TooltipAttribute : Attribute { public readonly string tooltip; public TooltipAttribute(string tooltip) { this.tooltip = tooltip; } }
[AttributeUsage(AttributeTargets.Field, AllowMultiple = true)]
public class SpaceAttribute : Attribute { public readonly float height; public SpaceAttribute() { height = 8; } public SpaceAttribute(float height) { this.height = height; } }
[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
public sealed class RequireComponent : Attribute
{
    public Type m_Type0, m_Type1, m_Type2;
    public RequireComponent(Type requiredComponent) { m_Type0 = requiredComponent; }
    public RequireComponent(Type requiredComponent, Type requiredComponent2) : this(requiredComponent) { m_Type1 = requiredComponent2; }
    public RequireComponent(Type requiredComponent, Type requiredComponent2, Type requiredComponent3) : this(requiredComponent, requiredComponent2) { m_Type2 = requiredComponent3; }
}
[AttributeUsage(AttributeTargets.Class)] public sealed class ExecuteInEditMode : Attribute { }
