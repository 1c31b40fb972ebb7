/*
 * Keeps, for each UI event, all listeners added for it combined into one delegate, which Trigger
 * calls in the order they were added. The listeners of one event must share one delegate type,
 * since Delegate.Combine throws on mixed types.
 */
using System;
using System.Collections.Generic;

public static class Events
{
    public enum UIEvent
    {
        ShowThiefTip,
        UpdateThieftask,
        ThiefTaskFinish,
    }
}

/// <summary>
/// 事件派发 A trigger reaches the listeners added for its event.
/// </summary>
public static class EventDispatcher
{
    private static Dictionary<Events.UIEvent, Delegate> mListeners = new Dictionary<Events.UIEvent, Delegate>();

    public static void AddListener(Events.UIEvent evt, Action action)
    {
        Add(evt, action);
    }

    public static void AddListener<T>(Events.UIEvent evt, Action<T> action)
    {
        Add(evt, action);
    }

    private static void Add(Events.UIEvent evt, Delegate action)
    {
        mListeners.TryGetValue(evt, out Delegate d);
        // Combining with a null d yields action itself, so the first listener needs no special
        // case.
        mListeners[evt] = Delegate.Combine(d, action);
    }

    public static void Trigger(Events.UIEvent evt)
    {
        // If the stored delegate is of another type, such as Action<int> met by a plain Trigger,
        // nothing runs.
        if (mListeners.TryGetValue(evt, out Delegate d) && d is Action action)
        {
            action();
        }
    }

    public static void Trigger<T>(Events.UIEvent evt, T arg)
    {
        if (mListeners.TryGetValue(evt, out Delegate d) && d is Action<T> action)
        {
            action(arg);
        }
    }
}
