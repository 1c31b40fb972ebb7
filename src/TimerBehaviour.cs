/*
 * Countdown component. StartTimer sets a duration and callbacks, and Update subtracts frame time
 * and reports the remaining seconds every frame. When the time runs out, StopTimer(true) fires the
 * stop callback once and clears everything. Pause and restart only switch the active flag, so the
 * remaining time is kept.
 */
using System;
using UnityEngine;

public class TimerBehaviour : MonoBehaviour {

    //Mono-----Mono不能new
    private bool m_IsActive;
    /// <summary>
    /// Set to zero in a few places but never read.
    /// </summary>
    private float m_Timer;
    private float m_seconds;
    private Action<float> m_OnTimer;
    private Action m_OnStopTimer;
    
    void Update()
    {
        if (m_IsActive)
        {
            // Uses scaled time, so a time scale of 0 freezes the countdown.
            m_seconds -= Time.deltaTime;
            if (m_seconds > 0)
            {
                if (m_OnTimer != null)
                {
                    m_OnTimer(m_seconds);
                }
            }
            else
            {
                // For example, 0.5 s left and a 0.6 s frame give -0.1, so onTimer is skipped and
                // the stop callback runs.
                StopTimer(true);
            }
        }
    }

    public void StartTimer( float seconds, Action<float> onTimer = null,Action onStopTimer = null)
    {
        this.m_seconds = seconds;
        this.m_OnTimer = onTimer;
        this.m_OnStopTimer = onStopTimer;

        // A duration of zero or less completes at once. The stop callback runs here, and StopTimer
        // is called without complete so it does not run a second time.
        if (this.m_seconds > 0)
        {
            m_IsActive = true;
            this.m_Timer = 0;
        }
        else
        {
            if (m_OnStopTimer != null)
            {
                this.m_OnStopTimer();
            }
            StopTimer();
        }
    }

    public void StopTimer(bool complete = false)
    {
        m_IsActive = false;
        this.m_Timer = 0;
        this.m_seconds = 0;
        this.m_OnTimer = null;
        // Only a completed stop calls m_OnStopTimer; a manual StopTimer() drops the callback
        // without calling it.
        if (complete)
        {
            if (m_OnStopTimer != null)
            {
                this.m_OnStopTimer();
            }
        }
        this.m_OnStopTimer = null;
    }

    /// <summary>
    /// 暂停
    /// </summary>
    public void PauseTimer()
    {
        m_IsActive = false;
    }

    /// <summary>
    /// 继续
    /// </summary>
    public void RestartTimer()
    {
        // After StopTimer this makes the timer active with zero seconds left, so the next Update
        // completes at once with no callback to call.
        m_IsActive = true;
    }

    /// <summary>
    /// 是否暂停
    /// </summary>
    /// <returns></returns>
    public bool IsPause()
    {
        return m_IsActive == false;
    }

    /// <summary>
    /// Reuses any TimerBehaviour already on obj, so two callers on one object share one countdown.
    /// </summary>
    public static TimerBehaviour AddTimer(GameObject obj)
    {
        TimerBehaviour timer = obj.GetComponent<TimerBehaviour>();
        if(timer == null)
        {
            timer = obj.AddComponent<TimerBehaviour>();
        }
        return timer;
    }
}
