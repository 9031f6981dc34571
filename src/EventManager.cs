/*
 * Keeps one multicast delegate per event name in a static dictionary, so listeners outlive scene
 * loads until they are removed. TriggerEvent calls them at once, in the order they were added.
 */
using System.Collections.Generic;
using UnityEngine.Events;

/// <summary>
/// Named events between the scene's scripts, such as "MakeOrder", "UpdateUI" and "HandClicked".
/// </summary>
public static class EventManager
{
    private static Dictionary<string, UnityAction> events = new Dictionary<string, UnityAction>();

    public static void StartListening(string eventName, UnityAction listener)
    {
        UnityAction listeners;
        events.TryGetValue(eventName, out listeners);
        events[eventName] = listeners + listener;
    }

    public static void StopListening(string eventName, UnityAction listener)
    {
        UnityAction listeners;
        if (events.TryGetValue(eventName, out listeners))
        {
            // Subtraction drops the last matching entry. Removing every listener leaves null under
            // the name, and TriggerEvent skips it.
            events[eventName] = listeners - listener;
        }
    }

    public static void TriggerEvent(string eventName)
    {
        UnityAction listeners;
        if (events.TryGetValue(eventName, out listeners) && listeners != null)
        {
            listeners();
        }
    }
}
