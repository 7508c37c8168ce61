// Stand-in for DOTween (DG.Tweening): a path through waypoints (linear or Catmull-Rom), walked at constant speed.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace DG.Tweening.Plugins.Core.PathCore
{
    public class Path
    {
        public PathType type;
        public int subdivisionsXSegment;
        public Vector3[] wps;
        public Color? gizmoColor;
        public float length;

        Vector3[] m_Points;
        float[] m_Distances;

        public Path(PathType type, Vector3[] waypoints, int subdivisionsXSegment, Color? gizmoColor = null)
        {
            this.type = type;
            this.subdivisionsXSegment = Math.Max(1, subdivisionsXSegment);
            this.gizmoColor = gizmoColor;
            // Null waypoints give an empty path in this stub, unlike DOTween, whose constructor
            // reads waypoints.Length and throws.
            wps = waypoints != null ? (Vector3[])waypoints.Clone() : new Vector3[0];
        }

        // The same path starting from start.
        internal Path WithStart(Vector3 start)
        {
            List<Vector3> pts = new List<Vector3>(wps.Length + 1);
            pts.Add(start);
            pts.AddRange(wps);
            Path p = new Path(type, pts.ToArray(), subdivisionsXSegment, gizmoColor);
            p.Build();
            return p;
        }

        void Build()
        {
            List<Vector3> pts = new List<Vector3>();
            if (wps.Length == 0)
            {
                pts.Add(Vector3.zero);
            }
            else if (type == PathType.Linear || wps.Length < 3)
            {
                pts.AddRange(wps);
            }
            else
            {
                for (int i = 0; i < wps.Length - 1; i++)
                {
                    Vector3 p0 = wps[Math.Max(0, i - 1)], p1 = wps[i], p2 = wps[i + 1], p3 = wps[Math.Min(wps.Length - 1, i + 2)];
                    for (int s = 0; s < subdivisionsXSegment; s++)
                        pts.Add(CatmullRom(p0, p1, p2, p3, (float)s / subdivisionsXSegment));
                }
                pts.Add(wps[wps.Length - 1]);
            }
            m_Points = pts.ToArray();
            m_Distances = new float[m_Points.Length];
            for (int i = 1; i < m_Points.Length; i++)
                m_Distances[i] = m_Distances[i - 1] + Vector3.Distance(m_Points[i - 1], m_Points[i]);
            length = m_Distances[m_Distances.Length - 1];
        }

        static Vector3 CatmullRom(Vector3 p0, Vector3 p1, Vector3 p2, Vector3 p3, float t)
        {
            float t2 = t * t, t3 = t2 * t;
            return 0.5f * (2f * p1 + (p2 - p0) * t + (2f * p0 - 5f * p1 + 4f * p2 - p3) * t2 + (3f * p1 - p0 - 3f * p2 + p3) * t3);
        }

        // The point at a fraction (0..1) of the path's length.
        internal Vector3 PointAt(float t)
        {
            if (m_Points == null)
                Build();
            if (m_Points.Length == 1 || length <= 0f)
                return m_Points[m_Points.Length - 1];
            float d = t * length;
            int i = Array.BinarySearch(m_Distances, d);
            if (i < 0) i = ~i;
            if (i <= 0) return m_Points[0];
            if (i >= m_Points.Length) return m_Points[m_Points.Length - 1];
            float seg = m_Distances[i] - m_Distances[i - 1];
            float f = seg > 0f ? (d - m_Distances[i - 1]) / seg : 1f;
            return Vector3.Lerp(m_Points[i - 1], m_Points[i], f);
        }
    }
}
