/*
 * Lazily created singleton that keeps a list of Component observers for each message name. A post
 * calls Unity's SendMessage with that name on each observer, passing a new Notification whose data
 * stays null. AddObserver ignores duplicates, and posting a name nobody registered does nothing.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 消息中心：观察者以消息名为方法名接收消息
/// </summary>
public class NotificationCenter
{
    public class Notification
    {
        public Hashtable data;
    }

    static NotificationCenter instance_;
    public static NotificationCenter Instance
    {
        get
        {
            if (instance_ == null)
            {
                instance_ = new NotificationCenter();
            }
            return instance_;
        }
    }

    Dictionary<string, List<Component>> observers = new Dictionary<string, List<Component>>();

    public void AddObserver(Component observer, string name)
    {
        List<Component> list;
        if (!observers.TryGetValue(name, out list))
        {
            list = new List<Component>();
            observers[name] = list;
        }
        if (!list.Contains(observer))
        {
            list.Add(observer);
        }
    }

    public void RemoveObserver(Component observer, string name)
    {
        List<Component> list;
        if (observers.TryGetValue(name, out list))
        {
            list.Remove(observer);
        }
    }

    public void PostNotification(Component sender, string name)
    {
        List<Component> list;
        if (!observers.TryGetValue(name, out list))
        {
            return;
        }
        Notification n = new Notification();
        for (int i = 0; i < list.Count; i++)
        {
            // SendMessage reaches every script on the observer's GameObject that has a method of
            // this name, not only the registered component.
            list[i].SendMessage(name, n);
        }
    }
}
