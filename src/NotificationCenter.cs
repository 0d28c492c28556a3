using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Sends a posted name as a message, carrying the notification, to each living observer of that name.
/// </summary>
public class NotificationCenter
{
    public class Notification
    {
        public Component sender;
        public string name;

        public Notification(Component sender, string name)
        {
            this.sender = sender;
            this.name = name;
        }
    }

    static NotificationCenter defaultCenter;
    Dictionary<string, List<Component>> observers = new Dictionary<string, List<Component>>();

    public static NotificationCenter DefaultCenter
    {
        get
        {
            if (defaultCenter == null)
            {
                defaultCenter = new NotificationCenter();
            }
            return defaultCenter;
        }
    }

    public void AddObserver(Component observer, string name)
    {
        if (!observers.ContainsKey(name))
        {
            observers[name] = new List<Component>();
        }
        observers[name].Add(observer);
    }

    public void PostNotification(Component sender, string name)
    {
        if (!observers.ContainsKey(name))
        {
            return;
        }
        // Observers destroyed since, with their scene, are dropped.
        observers[name].RemoveAll(observer => observer == null);
        Notification note = new Notification(sender, name);
        foreach (Component observer in observers[name].ToArray())
        {
            observer.gameObject.SendMessage(name, note);
        }
    }
}
