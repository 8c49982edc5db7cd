/*
 * A single bus, created on first access, delivers GameEvent subclasses to the listeners registered
 * for their exact runtime type. The rest of the file defines those events, each a small data
 * carrier filled by its constructor. AddListener wraps each typed callback in a Listener that
 * keeps the original delegate as its removal key and a casting wrapper for calls. Raise looks
 * listeners up by e.GetType(), so a listener registered for a base type does not receive derived
 * events.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class GameEvent { }

/// <summary>
/// Event bus: listeners are kept per event type and called in the order they were added.
/// </summary>
public class Events
{
    private static Events _instance;

    public static Events instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = new Events();
            }
            return _instance;
        }
    }

    private class Listener
    {
        /// <summary>
        /// This is the delegate as passed in, kept so RemoveListener can match it; the wrapper in
        /// call is a new closure each time and could never be compared.
        /// </summary>
        public Delegate key;
        public Action<GameEvent> call;
    }

    private readonly Dictionary<Type, List<Listener>> listeners = new Dictionary<Type, List<Listener>>();

    public void AddListener<T>(Action<T> listener) where T : GameEvent
    {
        List<Listener> list;
        if (!this.listeners.TryGetValue(typeof(T), out list))
        {
            list = new List<Listener>();
            this.listeners.Add(typeof(T), list);
        }
        // Adding the same delegate twice registers it twice, so it is called twice per Raise. The
        // cast (T)e holds because Raise only uses the list whose key is the event's own type,
        // typeof(T).
        list.Add(new Listener { key = listener, call = e => listener((T)e) });
    }

    public void RemoveListener<T>(Action<T> listener) where T : GameEvent
    {
        List<Listener> list;
        if (this.listeners.TryGetValue(typeof(T), out list))
        {
            // Delegate equality compares method and target, so every registration of that delegate
            // goes at once. A lambda written out again elsewhere is a different delegate and
            // removes nothing.
            list.RemoveAll(l => l.key.Equals(listener));
        }
    }

    /// <summary>
    /// Works on a copy, so listeners may add or remove listeners; one removed meanwhile is skipped.
    /// </summary>
    public void Raise(GameEvent e)
    {
        List<Listener> list;
        if (!this.listeners.TryGetValue(e.GetType(), out list))
        {
            // An event type that has no listener list is dropped without effect.
            return;
        }
        // Example: listener A removes B during A's call. The copy still holds B, but Contains now
        // fails, so B is skipped. A listener added during the raise is not in the copy and first
        // hears the next event.
        foreach (var listener in list.ToArray())
        {
            if (list.Contains(listener))
            {
                listener.call(e);
            }
        }
    }
}

public class EventAnimalDespawn : GameEvent
{
    public int id;
    public EventAnimalDespawn(int id) { this.id = id; }
}

public class EventAnimalSpawn : GameEvent
{
    public int id;
    public EventAnimalSpawn(int id) { this.id = id; }
}

public class EventChestDespawn : GameEvent
{
    public int id;
    public EventChestDespawn(int id) { this.id = id; }
}

public class EventChestSpawn : GameEvent
{
    public int id;
    public EventChestSpawn(int id) { this.id = id; }
}

public class EventPlayerDropItem : GameEvent
{
    public List<SavePlayerItems> items;
    public EventPlayerDropItem(List<SavePlayerItems> items) { this.items = items; }
}

public class EventDropItem : GameEvent
{
    public DropBox box;
    public EventDropItem(DropBox box) { this.box = box; }
}

public class EventDropItemDestroy : GameEvent
{
    public int id;
    public EventDropItemDestroy(int id) { this.id = id; }
}

public class EventUpdateUseIK : GameEvent { }

public class EventSetLang : GameEvent { }

public class EventBuyItem : GameEvent { }

public class EventAttackObject : GameEvent
{
    public string name;
    public int curValue;
    public int maxValue;

    public EventAttackObject(string name, int curValue, int maxValue)
    {
        this.name = name;
        this.curValue = curValue;
        this.maxValue = maxValue;
    }
}

public class EventItemUpdateCount : GameEvent
{
    public PlayerItemsTemplate item;
    public EventItemUpdateCount(PlayerItemsTemplate item) { this.item = item; }
}

public class EventItemDelete : GameEvent
{
    public PlayerItemsTemplate item;
    public EventItemDelete(PlayerItemsTemplate item) { this.item = item; }
}

public class EventShowRateUs : GameEvent { }

public class EventSystemMsg : GameEvent
{
    public string msg;
    public EventSystemMsg(string msg) { this.msg = msg; }
}

public class EventNewSkill : GameEvent
{
    public SkillsEnum skill;
    public EventNewSkill(SkillsEnum skill) { this.skill = skill; }
}

public class EventUpdateBalance : GameEvent
{
    public int difference;
    public EventUpdateBalance(int difference) { this.difference = difference; }
}

public class EventUpdateWorldCell : GameEvent
{
    public Transform cell;
    public bool loaded;

    public EventUpdateWorldCell(Transform cell, bool loaded)
    {
        this.cell = cell;
        this.loaded = loaded;
    }
}

public class EventVideoNotLoad : GameEvent { }
