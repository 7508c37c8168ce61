// Stand-in for Xft (X-Weapon Trail): XWeaponTrail records the blade's start and end points while active (nothing is drawn).
using System.Collections.Generic;
using UnityEngine;

namespace Xft
{
    public class XWeaponTrail : MonoBehaviour
    {
        public Transform PointStart;
        public Transform PointEnd;
        public Material MyMaterial;
        public int MaxFrame = 14;
        public int Granularity = 60;
        public float Fps = 60f;
        public Color MyColor = Color.white;

        readonly List<Vector3> m_Starts = new List<Vector3>();
        readonly List<Vector3> m_Ends = new List<Vector3>();
        bool m_Inited;
        bool m_Active;

        public bool IsActive { get { return m_Active; } }
        public int SnapshotCount { get { return m_Starts.Count; } }

        public void Init()
        {
            m_Inited = true;
            m_Starts.Clear();
            m_Ends.Clear();
        }

        public void Activate()
        {
            if (!m_Inited)
                Init();
            m_Starts.Clear();
            m_Ends.Clear();
            m_Active = true;
            enabled = true;
            Record();
        }

        public void Deactivate()
        {
            m_Active = false;
            m_Starts.Clear();
            m_Ends.Clear();
        }

        /// <summary>
        /// The fadeTime argument is ignored here, and the recorded points are cleared at once,
        /// whereas in Xft the trail fades out over that time before it stops.
        /// </summary>
        public void StopSmoothly(float fadeTime)
        {
            Deactivate();
        }

        void LateUpdate()
        {
            if (m_Active)
                Record();
        }

        // Keeps the last MaxFrame positions of the two points.
        void Record()
        {
            if (PointStart == null || PointEnd == null)
                return;
            m_Starts.Add(PointStart.position);
            m_Ends.Add(PointEnd.position);
            while (m_Starts.Count > Mathf.Max(1, MaxFrame))
            {
                m_Starts.RemoveAt(0);
                m_Ends.RemoveAt(0);
            }
        }
    }
}
