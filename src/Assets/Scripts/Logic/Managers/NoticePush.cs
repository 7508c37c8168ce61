// The program's own NoticePush: local notifications scheduled from Lua. This host has no notification service,
// so it keeps the schedule but delivers nothing.
using System;
using System.Collections.Generic;

public class NoticePush
{
    public class Notification
    {
        public int id;
        public string title;
        public string des;
        public DateTime fireTime;
        public int repeatDailyTimes;
    }

    private readonly Dictionary<int, Notification> m_notifications = new Dictionary<int, Notification>();
    private bool m_ready;

    public void scheduleNotification(int delayTime_in_min, int id, string title, string des, int repeatDailyTimes)
    {
        Notification n = new Notification();
        n.id = id;
        n.title = title;
        n.des = des;
        n.fireTime = DateTime.Now.AddMinutes(delayTime_in_min);
        n.repeatDailyTimes = repeatDailyTimes;
        m_notifications[id] = n;
        if (!m_ready)
        {
            QLog.Log("[NoticePush] notifications are not available on this device; {0} kept, not delivered", id);
        }
    }

    public void unscheduleNotification(int id)
    {
        m_notifications.Remove(id);
    }

    public void unscheduleAllNotifications()
    {
        m_notifications.Clear();
    }

    // The service is ready only where the device has one; here it is not.
    public void readyForNotificationService()
    {
        m_ready = false;
        QLog.Log("[NoticePush] no notification service on this device");
    }
}
