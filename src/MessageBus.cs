/*
 * Routes messages to handlers registered per message type and keeps a pending list of messages.
 * Publish calls the handlers of T at once. Revert stores a message that Clear<T> later replays to
 * the same handlers. GetInstance hands out one shared instance.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;

internal sealed class MessageBus : IJobRunner
{
    /// <summary>
    /// Keyed by the T used at the call site, not by the message's runtime type, so a message
    /// published as a base type reaches only that base type's handlers.
    /// </summary>
    private readonly ConcurrentDictionary<Type, List<object>> aDictionary = new ConcurrentDictionary<Type, List<object>>();
    private List<IPrintable> aNotifications = new List<IPrintable>();

    public MessageBus() { }

    private static readonly IJobRunner App = new MessageBus();
    public static IJobRunner GetInstance()
    {
        return App;
    }

    public void Publish<T>(T theMessage) where T : IPrintable
    {
        if (aDictionary.TryGetValue(typeof(T), out List<object> typeList))
        {
            // Iterates a snapshot, so a handler that subscribes or unsubscribes during the call
            // does not change this loop.
            foreach (var handler in typeList.ToArray())
            {
                ((Action<T>)handler)(theMessage);
            }
        }
    }
    public void Revert<T>(T theMessage) where T : IPrintable
    {
        // The message is skipped when an entry whose runtime type is exactly T already exists, so
        // the first stored message of that type is kept.
        if (aNotifications.Count(a => a.GetType().Equals(typeof(T))) == 0)
        {
            aNotifications.Add(theMessage);
        }
    }

    public int GetCount()
    {
        return aNotifications.Count;
    }

    public void Reset()
    {
        aNotifications.Clear();
    }

    public void ForEachItem<T>(Action<T> theHandler) where T : IPrintable
    {
        var typeList = aDictionary.GetOrAdd(typeof(T), k1 => new List<object>());

        lock (typeList)
        {
            typeList.Add(theHandler);
        }
    }

    public void ForEachBatch<T>(Action<T> theHandle) where T : IPrintable
    {
        if (aDictionary.TryGetValue(typeof(T), out List<object> handlerType))
        {
            // Removal relies on delegate equality, so the same method on the same target must be
            // passed as was registered.
            lock (handlerType) { handlerType.Remove(theHandle); }
        }
    }

    public void ClearSubscribers()
    {
        aDictionary.Clear();
    }

    public void Clear<T>()
    {
        foreach (var not in aNotifications.ToList())
        {
            if (not.GetType() != typeof(T))
                continue;

            T notification = (T)(object)not;

            if (aDictionary.TryGetValue(typeof(T), out List<object> handlers))
            {
                var hands = handlers.ToArray();
                for (int i = 0, count = hands.Length; i < count; i++)
                {
                    ((Action<T>)hands[i])(notification);
                }
            }
        }
        // Entries of every type are dropped here, not only those of T.
        aNotifications.Clear();
    }
}
