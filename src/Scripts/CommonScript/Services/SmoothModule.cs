/*
 * Measures frame rate once per second and maps a trimmed 15-second average to a smoothness level,
 * which sets render quality through HardWareQuality. OnUpdate is meant to run every frame. Each
 * call counts a frame, and once more than a second of real time has passed, that count becomes the
 * newest entry in a 15-entry history. SetSmoothFpsConfig supplies the two FPS thresholds; until it
 * is called both are zero.
 */
using System;
using UnityEngine;
using LuaInterface;

public class SmoothModule : Singleton<SmoothModule>
{
    public enum SmoothLevel
    {
        SHigh,
        SMedium,
        SLow
    }
    /// <summary>
    /// Time is kept in microseconds, so one second is 1,000,000 and the level-change window is
    /// 15,000,000.
    /// </summary>
    const int TIME_ONE_SECOND = 1000000;
    static int STAT_SECOND = 15;

    int fps_counter = 0;
    int runtime_fps = 0;
    int last_ave_fps = 0;
    /// <summary>
    /// Newest sample sits at index 0; older ones shift toward index 14, and the oldest drops off.
    /// </summary>
    int[] m_fps_list = new int[STAT_SECOND];

    float s_now_time = 0;
    float s_last_time = 0;

    /// <summary>
    /// Starts at SHigh and changes only when a re-evaluated level differs.
    /// </summary>
    int m_client_smooth_level = (int)SmoothLevel.SHigh;
    float m_last_change_level_time = 0;

    float s_fps_high_medium_divide;
    float s_fps_medium_low_divide;

    public static new SmoothModule GetInstance()
    {
        return Singleton<SmoothModule>.GetInstance();
    }

    [DoNotToLua]
    public void OnUpdate()
    {
        CaculateSmoothLevel();
    }

    [DoNotToLua]
    public void CaculateSmoothLevel()
    {
        s_now_time = getMicroseconds();
        ++fps_counter;
        if (s_now_time - s_last_time > TIME_ONE_SECOND)
        {
            // While a scene is settling, frames are discarded and the change window restarts, so
            // loading hitches never enter the history.
            if (TerrainHelper.changingScenetimeDelayFlag)
            {
                //场景刚加载出来，先不计算fps
                fps_counter = 0;
                s_last_time = s_now_time;
                m_last_change_level_time = s_now_time;
                return;
            }
            runtime_fps = fps_counter;
            fps_counter = 0;


            // Copying from the end moves each value before it can be overwritten.
            for (int i = STAT_SECOND - 1; i > 0; --i)
            {
                m_fps_list[i] = m_fps_list[i - 1];
            }
            m_fps_list[0] = runtime_fps;
            // Levels are re-evaluated only after more than 15 seconds since the last change or
            // scene load; in between, samples are only recorded.
            if (s_now_time - m_last_change_level_time > TIME_ONE_SECOND * STAT_SECOND)
            {
                int minFps = m_fps_list[0];
                int sum = 0;
                for (int i = 0; i < STAT_SECOND; ++i)
                {
                    if (m_fps_list[i] < minFps)
                    {
                        minFps = m_fps_list[i];
                    }
                    sum += m_fps_list[i];
                }
                // The lowest second is dropped and the other 14 are averaged with integer
                // division: thirteen 30s, one 31 and one 10 give (431 - 10) / 14 = 30.
                int ave_fps = (sum - minFps) / (STAT_SECOND - 1);

                int check_level = 0;
                // Small shifts are ignored: with last_ave_fps at 30, an average of 33 is skipped
                // and 34 is re-evaluated. last_ave_fps moves only when the gap exceeds 3.
                if (Math.Abs(last_ave_fps - ave_fps) > 3)
                {
                    // Comparisons are strict, so an average equal to the high-medium divide counts
                    // as SMedium.
                    if (ave_fps > s_fps_high_medium_divide)
                    {
                        check_level = (int)SmoothLevel.SHigh;
                    }
                    else if (ave_fps > s_fps_medium_low_divide)
                    {
                        check_level = (int)SmoothLevel.SMedium;
                    }
                    else
                    {
                        check_level = (int)SmoothLevel.SLow;
                    }

                    if (check_level != m_client_smooth_level)
                    {
                        QLog.Log("---------SmoothLevel->ave_fps : {0} ----------", ave_fps.ToString());
                        m_client_smooth_level = check_level;
                        // Resetting the change time holds the new level for at least 15 seconds.
                        m_last_change_level_time = s_now_time;

                        SetPlayerQualityLevel(check_level);
                    }

                    last_ave_fps = ave_fps;
                }
            }
            s_last_time = s_now_time;
        }
    }

    public void SetSmoothFpsConfig(int h_m_divide, int m_l_divide)
    {
        s_fps_high_medium_divide = h_m_divide;
        s_fps_medium_low_divide = m_l_divide;
    }


    public int GetSmoothLevel()
    {
        return m_client_smooth_level;
    }

    void SetPlayerQualityLevel(int level)
    {
        // The result depends on the device's first quality level. From High, SHigh selects High
        // and SMedium selects Medium, while SLow changes nothing. From Medium, SMedium selects
        // Medium and SLow selects Low, while SHigh changes nothing. Any other first level is left
        // alone.
        if (HardWareQuality.GetFirstQualityLevel() == HardWareQuality.QualityLevelType.High)
        {
            if (level == (int)SmoothLevel.SHigh)
            {
                HardWareQuality.SetPlayerQualityLevel((int)HardWareQuality.QualityLevelType.High);
            }
            if (level == (int)SmoothLevel.SMedium)
            {
                HardWareQuality.SetPlayerQualityLevel((int)HardWareQuality.QualityLevelType.Medium);
            }
        }

        if (HardWareQuality.GetFirstQualityLevel() == HardWareQuality.QualityLevelType.Medium)
        {
            if (level == (int)SmoothLevel.SMedium)
            {
                HardWareQuality.SetPlayerQualityLevel((int)HardWareQuality.QualityLevelType.Medium);
            }
            if (level == (int)SmoothLevel.SLow)
            {
                HardWareQuality.SetPlayerQualityLevel((int)HardWareQuality.QualityLevelType.Low);
            }
        }

    }

    ulong getMicroseconds()
    {
        // Real time since startup, unaffected by timeScale, converted to whole microseconds.
        ulong time = (ulong)(Time.realtimeSinceStartup * 1000000);
        return time;
    }
}
