using UnityEngine;

/// <summary>
/// A stopwatch in seconds of real time.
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

    public float GetTime()
    {
        return Time.realtimeSinceStartup - mStart;
    }

    public bool IsUpdateTime(float seconds)
    {
        return GetTime() >= seconds;
    }
}
