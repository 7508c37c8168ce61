// The program's own LocationService: GPS location for Lua. This host has no location device, so it never has a fix.
using System.Collections.Generic;
using LuaInterface;
using UnityEngine;

public class LocationService : Singleton<LocationService>
{
    private const float EarthRadiusMeters = 6371000f;

    private bool m_updating;
    private bool m_hasLocation;
    private Vector2 m_location = Vector2.zero;
    private readonly List<LuaFunction> m_callbacks = new List<LuaFunction>();

    // No location device on this host: locating is not permitted, and was not denied by the user either.
    public bool isLocatingPermitted()
    {
        return false;
    }

    public bool isLocatingDenied()
    {
        return false;
    }

    public void startUpdatingLocation()
    {
        if (!isLocatingPermitted())
        {
            QLog.Log("[LocationService] location is not available on this device");
            return;
        }
        m_updating = true;
    }

    public void stopUpdatingLocation()
    {
        m_updating = false;
    }

    // (latitude, longitude) in degrees; zero while there is no fix.
    public Vector2 getGPSLocation()
    {
        return m_location;
    }

    public float getGPSLatitude()
    {
        return m_location.x;
    }

    public float getGPSLongitude()
    {
        return m_location.y;
    }

    // Tells the callbacks about a new fix, once.
    public void _update()
    {
        if (!m_updating || !m_hasLocation)
        {
            return;
        }
        m_hasLocation = false;
        for (int i = 0; i < m_callbacks.Count; i++)
        {
            m_callbacks[i].Call(m_location.x, m_location.y);
        }
    }

    public void update()
    {
        _update();
    }

    // Great-circle distance in meters between two (latitude, longitude) points in degrees.
    public float calcGPSDistance(Vector2 from, Vector2 to)
    {
        float lat1 = from.x * Mathf.Deg2Rad;
        float lat2 = to.x * Mathf.Deg2Rad;
        float dLat = lat2 - lat1;
        float dLon = (to.y - from.y) * Mathf.Deg2Rad;
        float a = Mathf.Sin(dLat / 2) * Mathf.Sin(dLat / 2) + Mathf.Cos(lat1) * Mathf.Cos(lat2) * Mathf.Sin(dLon / 2) * Mathf.Sin(dLon / 2);
        float c = 2 * Mathf.Atan2(Mathf.Sqrt(a), Mathf.Sqrt(1 - a));
        return EarthRadiusMeters * c;
    }

    public void SetCallBack(LuaFunction callback)
    {
        if (callback != null && !m_callbacks.Contains(callback))
        {
            m_callbacks.Add(callback);
        }
    }

    public void UnsetCallBack(LuaFunction callback)
    {
        for (int i = m_callbacks.Count - 1; i >= 0; i--)
        {
            if (m_callbacks[i] == callback || m_callbacks[i].Equals(callback))
            {
                m_callbacks[i].Dispose();
                m_callbacks.RemoveAt(i);
            }
        }
    }
}
