// Scene-building helper: the scene's EventManager with named events, each noting its name when it runs.
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;

public static class NamedEvents
{
    public static List<string> Manager(params string[] names)
    {
        var fired = new List<string>();
        var manager = new GameObject("EventManager").AddComponent<EventManager>();
        foreach (var name in names)
        {
            var e = new EventManager.NamedEvent { name = name, action = new UnityEvent() };
            e.action.AddListener(() => fired.Add(name));
            manager.events.Add(e);
        }
        return fired;
    }
}
