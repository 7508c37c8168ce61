// The program's own idle ("sleep") manager: after a time with no input it lowers the frame rate and the light, and
// brings them back on the next input. Lua starts and stops it; xClientProxy ticks it.
using UnityEngine;

public class CSSleepManager
{
    private static CSSleepManager s_instance;

    public bool canCheck = true;
    public bool IsWakeUp = true;

    private bool m_running = false;
    private float m_idle_seconds = 0f;
    private int m_sleep_frame_rate = 0;
    private int m_wake_frame_rate = 0;
    private int m_sleep_light = 0;
    private int m_light = 100;
    private float m_last_input_time = 0f;

    public static CSSleepManager GetInstance()
    {
        if (s_instance == null)
        {
            s_instance = new CSSleepManager();
        }
        return s_instance;
    }

    // idleSeconds without input put the game to sleep at sleepFrameRate and sleepLight (percent); wakeFrameRate is
    // the frame rate restored on waking.
    public void StartSleepManager(int idleSeconds, int sleepFrameRate, int wakeFrameRate, int sleepLight)
    {
        m_idle_seconds = idleSeconds;
        m_sleep_frame_rate = sleepFrameRate;
        m_wake_frame_rate = wakeFrameRate;
        m_sleep_light = sleepLight;
        m_last_input_time = Time.realtimeSinceStartup;
        m_running = true;
    }

    public void StopSleepManager()
    {
        if (!IsWakeUp)
        {
            OnWakeUp();
        }
        m_running = false;
    }

    public void OnTick()
    {
        if (!m_running || !canCheck)
        {
            return;
        }
        float now = Time.realtimeSinceStartup;
        if (Input.anyKey)
        {
            m_last_input_time = now;
            if (!IsWakeUp)
            {
                OnWakeUp();
            }
        }
        else if (IsWakeUp && m_idle_seconds > 0f && now - m_last_input_time >= m_idle_seconds)
        {
            OnSleep();
        }
    }

    public void OnSleep()
    {
        IsWakeUp = false;
        if (m_sleep_frame_rate > 0)
        {
            Application.targetFrameRate = m_sleep_frame_rate;
        }
        SetLight(m_sleep_light);
        QLog.Log("CSSleepManager: sleep");
    }

    public void OnWakeUp()
    {
        IsWakeUp = true;
        m_last_input_time = Time.realtimeSinceStartup;
        if (m_wake_frame_rate > 0)
        {
            Application.targetFrameRate = m_wake_frame_rate;
        }
        ResetLight();
        QLog.Log("CSSleepManager: wake up");
    }

    // Light in percent of the normal one.
    public void SetLight(int light)
    {
        m_light = Mathf.Clamp(light, 0, 100);
    }

    public void ResetLight()
    {
        m_light = 100;
    }
}
