/*
 * Routes events by name: every listener of a name is combined into one multicast delegate in
 * eventTable, and Broadcast invokes them in the order they were added. The overloads for zero,
 * one, two and four parameters share Add and Remove. The table is static, so listeners stay
 * registered across scene loads until they are removed.
 */
using System;
using System.Collections.Generic;

/// <summary>
/// Listeners per event name; a listener's signature must match the signature the event was first
/// registered with.
/// </summary>
public static class Messenger
{
    public static Dictionary<string, Delegate> eventTable = new Dictionary<string, Delegate>();

    static void Add(string eventType, Delegate handler)
    {
        Delegate d;
        eventTable.TryGetValue(eventType, out d);
        // With no entry, d stays null and Combine returns the handler alone; a handler added twice
        // runs twice, and a handler of another delegate type makes Combine throw.
        eventTable[eventType] = Delegate.Combine(d, handler);
    }

    static void Remove(string eventType, Delegate handler)
    {
        Delegate d;
        if (!eventTable.TryGetValue(eventType, out d))
            return;

        // Delegate.Remove takes out the last occurrence of the handler; a handler that was never
        // added leaves d unchanged.
        d = Delegate.Remove(d, handler);
        // An event with no listener left leaves the table.
        if (d == null)
            eventTable.Remove(eventType);
        else
            eventTable[eventType] = d;
    }

    public static void AddListener(string eventType, Callback handler)
    {
        Add(eventType, handler);
    }

    public static void AddListener<T>(string eventType, Callback<T> handler)
    {
        Add(eventType, handler);
    }

    public static void AddListener<T, U>(string eventType, Callback<T, U> handler)
    {
        Add(eventType, handler);
    }

    public static void AddListener<T, U, V, W>(string eventType, Callback<T, U, V, W> handler)
    {
        Add(eventType, handler);
    }

    public static void RemoveListener(string eventType, Callback handler)
    {
        Remove(eventType, handler);
    }

    public static void RemoveListener<T>(string eventType, Callback<T> handler)
    {
        Remove(eventType, handler);
    }

    public static void RemoveListener<T, U>(string eventType, Callback<T, U> handler)
    {
        Remove(eventType, handler);
    }

    public static void Broadcast(string eventType)
    {
        Delegate d;
        // An unknown name does nothing; an entry registered with another signature fails this cast
        // with InvalidCastException.
        if (eventTable.TryGetValue(eventType, out d))
            ((Callback)d)();
    }

    public static void Broadcast<T>(string eventType, T arg1)
    {
        Delegate d;
        if (eventTable.TryGetValue(eventType, out d))
            ((Callback<T>)d)(arg1);
    }

    public static void Broadcast<T, U>(string eventType, T arg1, U arg2)
    {
        Delegate d;
        if (eventTable.TryGetValue(eventType, out d))
            ((Callback<T, U>)d)(arg1, arg2);
    }
}
