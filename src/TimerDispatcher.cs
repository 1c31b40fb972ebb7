/*
 * Static scheduler driven by Tick, which must be called from outside, for example once per frame.
 * Tick adds the milliseconds a Stopwatch measured since the previous call to a running clock, then
 * runs each timer whose time has come. The AddTimer overloads wrap a callback taking zero, one or
 * two arguments. Each schedules its callback start milliseconds from the current clock and returns
 * an id for DeleteTimer. An interval of zero makes a one-shot timer, and a positive interval
 * reschedules the timer by that many milliseconds.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;

public class TimerDispatcher
{

    #region 单例
    //单例
    private TimerDispatcher() { }
    #endregion

    /// <summary>
    /// Running clock in milliseconds, despite counting as ticks.
    /// </summary>
    private static ulong m_Tick = 0;//帧数
    private static ulong m_InstanceID = 0;//唯一编号

    private static Stopwatch m_Stopwatch;
    private static List<TimerActionBaseData> m_ls;
    private static object TimerLock = new object();

    static TimerDispatcher()
    {
        m_ls = new List<TimerActionBaseData>();
        m_Stopwatch = new Stopwatch();
    }

    /// <summary>
    /// 现在的计时 
    /// </summary>
    public static float tick
    {
        // The clock in seconds, so 1500 ms reads as 1.5.
        get { return m_Tick * 0.001f; }
    }

    /// <summary>
    /// 第几帧
    /// </summary>
    public static void Tick()
    {
        // On the first call the stopwatch has never run, so nothing is added and timing starts
        // from here.
        m_Tick += (uint)m_Stopwatch.ElapsedMilliseconds;
        m_Stopwatch.Reset();
        m_Stopwatch.Start();
        for (int i = 0; i < m_ls.Count; i++)
        {
            TimerActionBaseData item = m_ls[i];
            // A timer fires at most once per Tick. A 100 ms timer after a 350 ms gap runs once and
            // its next time is still behind the clock, so it catches up over later Ticks.
            if (item.nextTickTime <= m_Tick)//时间到了
            {
                item.DoAction();//执行对应的动作
                if (item.interval <= 0)
                {
                    lock (TimerLock)
                    {
                        // The index is looked up again because the action may have added or
                        // removed timers; if it deleted its own entry, the next timer already
                        // stands at i.
                        int index = m_ls.IndexOf(item);
                        if (index >= 0)
                        {
                            m_ls.RemoveAt(index);
                            // i is set to where the removed item stood and then decremented, so
                            // the loop's i++ lands on the element that moved into that slot.
                            i = index;
                        }
                        i--;
                    }
                }
                else
                {
                    lock (TimerLock)
                    {
                        item.nextTickTime += item.interval;
                        // The action may have deleted timers before this one, or this one.
                        int index = m_ls.IndexOf(item);
                        // Carries on after this timer's current position, or steps back one if the
                        // timer itself was deleted.
                        i = index >= 0 ? index : i - 1;
                    }
                }
            }
        }
    }

    public delegate void TimerAction();

    public delegate void TimerAction<T>(T obj);

    public delegate void TimerAction<T1, T2>(T1 obj1, T2 obj2);

    private abstract class TimerActionBaseData
    {
        public ulong instanceID { get; set; }//唯一编号
        public ulong interval { get; set; }//间隔多少时间（毫秒）
        public ulong nextTickTime { get; set; }//下一次执行时间
        public abstract void DoAction();
    }

    private class TimerActionData : TimerActionBaseData
    {
        public TimerAction action { get; set; }
        public override void DoAction()
        {
            action();
        }
    }

    private class TimerActionData<T> : TimerActionBaseData
    {
        public TimerAction<T> action { get; set; }
        public T arg { get; set; }
        public override void DoAction()
        {
            action(arg);
        }
    }

    private class TimerActionData<T1, T2> : TimerActionBaseData
    {
        public TimerAction<T1, T2> action { get; set; }
        public T1 arg1 { get; set; }
        public T2 arg2 { get; set; }
        public override void DoAction()
        {
            action(arg1, arg2);
        }
    }

    public static ulong AddTimer(ulong start, ulong interval, TimerAction action)
    {
        var actionData = SetTimerActionBaseData(start, interval, new TimerActionData());
        actionData.action = action;
        m_ls.Add(actionData);
        return actionData.instanceID;
    }

    public static ulong AddTimer<T>(ulong start, ulong interval, TimerAction<T> action, T arg)
    {
        var actionData = SetTimerActionBaseData(start, interval, new TimerActionData<T>());
        actionData.action = action;
        actionData.arg = arg;
        m_ls.Add(actionData);
        return actionData.instanceID;
    }

    public static ulong AddTimer<T1, T2>(ulong start, ulong interval, TimerAction<T1, T2> action, T1 arg1, T2 arg2)
    {
        var actionData = SetTimerActionBaseData(start, interval, new TimerActionData<T1, T2>());
        actionData.action = action;
        actionData.arg1 = arg1;
        actionData.arg2 = arg2;
        m_ls.Add(actionData);
        return actionData.instanceID;
    }

    private static T SetTimerActionBaseData<T>(ulong start, ulong interval, T data) where T : TimerActionBaseData
    {
        // Ids start at 1 and go up by one for each timer added.
        data.instanceID = m_InstanceID = m_InstanceID + 1;
        data.interval = interval;//间隔
        // start is a delay from now: with start 500 and the clock at 2000, the timer fires on the
        // first Tick that brings the clock to 2500 or more.
        data.nextTickTime = start + m_Tick;//第几帧执行
        return data;
    }

    public static void DeleteTimer(ulong instance)//删除
    {
        // Unknown ids are ignored.
        int index = m_ls.FindIndex(x => x.instanceID == instance);
        if (index >= 0)
        {
            m_ls.RemoveAt(index);
        }
    }
}
