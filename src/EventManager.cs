using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Sends each GameEvent to the listeners of its exact type, in the order they were added. A
/// handler added twice for one type is kept once.
/// </summary>
public class EventManager : MonoBehaviour
{
    public delegate void EventDelegate<T>(T e) where T : GameEvent;

    private class Listener
    {
        public System.Delegate Handler;
        public System.Action<GameEvent> Invoke;
    }

    private static EventManager _Instance;
    private Dictionary<System.Type, List<Listener>> _Listeners = new Dictionary<System.Type, List<Listener>>();

    /// <summary>
    /// The scene's EventManager; one is created when the scene has none.
    /// </summary>
    public static EventManager Instance
    {
        get
        {
            if (_Instance == null)
            {
                _Instance = FindObjectOfType<EventManager>();
                if (_Instance == null)
                    _Instance = new GameObject("EventManager").AddComponent<EventManager>();
            }
            return _Instance;
        }
    }

    public void AddListener<T>(EventDelegate<T> handler) where T : GameEvent
    {
        List<Listener> listeners;
        if (!_Listeners.TryGetValue(typeof(T), out listeners))
        {
            listeners = new List<Listener>();
            _Listeners[typeof(T)] = listeners;
        }

        if (listeners.Exists(x => x.Handler.Equals(handler)))
            return;

        listeners.Add(new Listener { Handler = handler, Invoke = e => handler((T)e) });
    }

    /// <summary>
    /// Adds the handler once: a second add of the same handler is not kept. It stays for every
    /// later event.
    /// </summary>
    public void AddListenerOnce<T>(EventDelegate<T> handler) where T : GameEvent
    {
        AddListener(handler);
    }

    public void RemoveListener<T>(EventDelegate<T> handler) where T : GameEvent
    {
        List<Listener> listeners;
        if (_Listeners.TryGetValue(typeof(T), out listeners))
            listeners.RemoveAll(x => x.Handler.Equals(handler));
    }

    /// <summary>
    /// Runs over a copy of the listeners, so handlers may add or remove listeners; one removed
    /// during the trigger is not called any more.
    /// </summary>
    public void TriggerEvent(GameEvent e)
    {
        List<Listener> listeners;
        if (!_Listeners.TryGetValue(e.GetType(), out listeners))
            return;

        foreach (Listener listener in listeners.ToArray())
        {
            if (!listeners.Contains(listener))
                continue;
            listener.Invoke(e);
        }
    }
}
