/*
 * Measures real time elapsed, in milliseconds, since the last StartTime or ResetTime. Before
 * either is called, mStart is 0, so GetTime counts from startup. For example, 1.5 s later GetTime
 * returns 1500.
 */
using UnityEngine;

/// <summary>
/// A stopwatch in milliseconds of real time.
/// </summary>
public class TimeInterval
{
    private float mStart;

    public void StartTime()
    {
        mStart = Time.realtimeSinceStartup;
    }

    public void ResetTime()
    {
        StartTime();
    }

    public int GetTime()
    {
        return (int)((Time.realtimeSinceStartup - mStart) * 1000);
    }

    public bool IsUpdateTime(int milliseconds)
    {
        return GetTime() >= milliseconds;
    }
}
