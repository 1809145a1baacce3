using System;
using System.Collections.Generic;

/// <summary>
/// Named events: registerEvent keeps one action a name (a new one replaces it), triggerEvent runs it.
/// </summary>
public class EventsManager {

    private static EventsManager instance;
    private Dictionary<string, Action> events = new Dictionary<string, Action>();

    public static EventsManager Instance {
        get {
            if (instance == null) {
                instance = new EventsManager();
            }
            return instance;
        }
    }

    public void registerEvent(string eventKey, Action action) {
        events[eventKey] = action;
    }

    public void triggerEvent(string eventKey) {
        Action action;
        if (events.TryGetValue(eventKey, out action)) {
            action();
        }
    }
}
