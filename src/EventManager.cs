using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;

/// <summary>
/// Passes the game's events from whoever triggers them to every listener of that type. It lives in
/// the scene and is found or made on first use, so a new scene starts with no listeners.
/// </summary>
public class EventManager : MonoBehaviour
{
    public enum EventTypes { StartGame, GameOver, Reset, Revive, Crashed, LevelPieceSpawn }

    private static EventManager instance;
    private Dictionary<EventTypes, UnityEvent> events = new Dictionary<EventTypes, UnityEvent>();

    private static EventManager Instance
    {
        get
        {
            if (!instance)
            {
                EventManager[] found = FindObjectsOfType<EventManager>();
                instance = found.Length > 0 ? found[0] : new GameObject("EventManager").AddComponent<EventManager>();
            }
            return instance;
        }
    }

    public static void StartListening(EventTypes eventType, UnityAction listener)
    {
        UnityEvent thisEvent;
        if (!Instance.events.TryGetValue(eventType, out thisEvent))
        {
            thisEvent = new UnityEvent();
            Instance.events.Add(eventType, thisEvent);
        }
        thisEvent.AddListener(listener);
    }

    /// <summary>
    /// A listener that is destroyed stops listening; when the manager is gone with its scene, so are
    /// its listeners.
    /// </summary>
    public static void StopListening(EventTypes eventType, UnityAction listener)
    {
        UnityEvent thisEvent;
        if (instance && instance.events.TryGetValue(eventType, out thisEvent))
        {
            thisEvent.RemoveListener(listener);
        }
    }

    public static void TriggerEvent(EventTypes eventType)
    {
        UnityEvent thisEvent;
        if (Instance.events.TryGetValue(eventType, out thisEvent))
        {
            thisEvent.Invoke();
        }
    }
}
