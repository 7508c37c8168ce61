// Stand-in for the Unity engine: Transform (hierarchy and parent-child position/rotation/scale math).
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public enum Space
    {
        World = 0,
        Self = 1
    }

    public partial class Transform : Component, IEnumerable
    {
        internal Transform m_Parent;
        internal readonly List<Transform> m_Children = new List<Transform>();
        internal Vector3 m_LocalPosition;
        internal Quaternion m_LocalRotation = new Quaternion { x = 0f, y = 0f, z = 0f, w = 1f };
        internal Vector3 m_LocalScale = new Vector3 { x = 1f, y = 1f, z = 1f };

        protected internal Transform()
        {
        }

        public bool hasChanged { get; set; }

        public int hierarchyCapacity { get; set; }

        public int hierarchyCount
        {
            get
            {
                int n = 1;
                foreach (Transform c in m_Children)
                    n += c.hierarchyCount;
                return n;
            }
        }

        // ---- hierarchy ----

        public Transform parent
        {
            get { return m_Parent; }
            set { SetParent(value, true); }
        }

        public Transform root
        {
            get
            {
                Transform t = this;
                while (t.m_Parent != null)
                    t = t.m_Parent;
                return t;
            }
        }

        public int childCount
        {
            get { return m_Children.Count; }
        }

        public void SetParent(Transform p)
        {
            SetParent(p, true);
        }

        public void SetParent(Transform p, bool worldPositionStays)
        {
            if (ReferenceEquals(p, m_Parent))
                return;
            if (p != null && p.IsChildOf(this))
            {
                Debug.LogError("Cannot set the parent of " + name + " to one of its own children.");
                return;
            }
            GameObject go = m_GameObject;
            bool wasActive = go != null && go.activeInHierarchy;
            Transform oldParent = m_Parent;
            PlayerLoop.SendToTree(this, "OnBeforeTransformParentChanged");
            Vector3 wp = position;
            Quaternion wr = rotation;
            Vector3 ws = lossyScale;
            if (m_Parent != null)
                m_Parent.m_Children.Remove(this);
            else
                SceneRegistry.RemoveRoot(this);
            m_Parent = p;
            if (p != null)
            {
                p.m_Children.Add(this);
                if (go != null && go.m_IsAsset && !p.m_GameObject.m_IsAsset)
                    go.m_IsAsset = false;
            }
            else if (go != null && !go.m_IsAsset)
            {
                SceneRegistry.AddRoot(this);
            }
            if (worldPositionStays)
            {
                position = wp;
                rotation = wr;
                Vector3 ps = p == null ? One : p.lossyScale;
                m_LocalScale = V(Div(ws.x, ps.x), Div(ws.y, ps.y), Div(ws.z, ps.z));
            }
            hasChanged = true;
            bool isActive = go != null && go.activeInHierarchy;
            if (go != null && wasActive != isActive)
                PlayerLoop.OnHierarchyActiveChanged(this, isActive);
            OnTransformParentChanged();
            PlayerLoop.SendToTree(this, "OnTransformParentChanged");
            PlayerLoop.SendTo(oldParent, "OnTransformChildrenChanged");
            PlayerLoop.SendTo(p, "OnTransformChildrenChanged");
        }

        internal virtual void OnTransformParentChanged()
        {
        }

        public Transform GetChild(int index)
        {
            if (index < 0 || index >= m_Children.Count)
                throw new UnityException("Transform child out of bounds");
            return m_Children[index];
        }

        public int GetChildCount()
        {
            return m_Children.Count;
        }

        public Transform Find(string n)
        {
            if (n == null)
                return null;
            Transform t = this;
            foreach (string part in n.Split('/'))
            {
                if (part.Length == 0)
                    continue;
                Transform next = null;
                foreach (Transform c in t.m_Children)
                {
                    if (c.m_GameObject != null && !c.m_GameObject.m_Destroyed && c.name == part)
                    {
                        next = c;
                        break;
                    }
                }
                if (next == null)
                    return null;
                t = next;
            }
            return t;
        }

        [Obsolete("FindChild has been deprecated. Use Find instead")]
        public Transform FindChild(string n)
        {
            return Find(n);
        }

        public bool IsChildOf(Transform p)
        {
            for (Transform t = this; t != null; t = t.m_Parent)
            {
                if (ReferenceEquals(t, p))
                    return true;
            }
            return false;
        }

        public void DetachChildren()
        {
            foreach (Transform c in m_Children.ToArray())
                c.SetParent(null, true);
        }

        List<Transform> Siblings
        {
            get { return m_Parent != null ? m_Parent.m_Children : SceneRegistry.Roots; }
        }

        public int GetSiblingIndex()
        {
            return Math.Max(0, Siblings.IndexOf(this));
        }

        public void SetSiblingIndex(int index)
        {
            List<Transform> s = Siblings;
            if (!s.Remove(this))
                return;
            if (index < 0)
                index = 0;
            if (index > s.Count)
                index = s.Count;
            s.Insert(index, this);
        }

        public void SetAsFirstSibling()
        {
            SetSiblingIndex(0);
        }

        public void SetAsLastSibling()
        {
            SetSiblingIndex(int.MaxValue);
        }

        /// <summary>
        /// Enumerates a snapshot array of the children, so adding or removing children inside the
        /// loop does not affect it. Unity's enumerator instead reads childCount and GetChild live
        /// at each step.
        /// </summary>
        public IEnumerator GetEnumerator()
        {
            return m_Children.ToArray().GetEnumerator();
        }

        internal void ReplaceWith(Transform nt)
        {
            nt.m_Parent = m_Parent;
            nt.m_LocalPosition = m_LocalPosition;
            nt.m_LocalRotation = m_LocalRotation;
            nt.m_LocalScale = m_LocalScale;
            nt.m_Children.AddRange(m_Children);
            foreach (Transform c in m_Children)
                c.m_Parent = nt;
            List<Transform> s = Siblings;
            int i = s.IndexOf(this);
            if (i >= 0)
                s[i] = nt;
            m_Children.Clear();
            m_Parent = null;
            m_Destroyed = true;
        }

        // ---- local values ----

        public Vector3 localPosition
        {
            get { return m_LocalPosition; }
            set { m_LocalPosition = value; hasChanged = true; }
        }

        public Quaternion localRotation
        {
            get { return m_LocalRotation; }
            set { m_LocalRotation = Normalize(value); hasChanged = true; }
        }

        public Vector3 localScale
        {
            get { return m_LocalScale; }
            set { m_LocalScale = value; hasChanged = true; }
        }

        public Vector3 localEulerAngles
        {
            get { return ToEuler(m_LocalRotation); }
            set { localRotation = FromEuler(value.x, value.y, value.z); }
        }

        // ---- world values ----

        public Vector3 position
        {
            get { return m_Parent == null ? m_LocalPosition : m_Parent.TransformPoint(m_LocalPosition); }
            set { localPosition = m_Parent == null ? value : m_Parent.InverseTransformPoint(value); }
        }

        public Quaternion rotation
        {
            get { return m_Parent == null ? m_LocalRotation : Mul(m_Parent.rotation, m_LocalRotation); }
            set { localRotation = m_Parent == null ? value : Mul(Inverse(m_Parent.rotation), value); }
        }

        public Vector3 eulerAngles
        {
            get { return ToEuler(rotation); }
            set { rotation = FromEuler(value.x, value.y, value.z); }
        }

        /// <summary>
        /// Multiplies each axis of the local scale up the parent chain and ignores rotations. Unity
        /// derives lossyScale from the world matrix, so the two differ when a rotated child sits
        /// under a non-uniformly scaled parent.
        /// </summary>
        public Vector3 lossyScale
        {
            get
            {
                Vector3 s = m_LocalScale;
                for (Transform t = m_Parent; t != null; t = t.m_Parent)
                    s = V(s.x * t.m_LocalScale.x, s.y * t.m_LocalScale.y, s.z * t.m_LocalScale.z);
                return s;
            }
        }

        public Vector3 forward
        {
            get { return Rotate(rotation, V(0f, 0f, 1f)); }
            set { rotation = LookRotation(value, V(0f, 1f, 0f)); }
        }

        public Vector3 right
        {
            get { return Rotate(rotation, V(1f, 0f, 0f)); }
            set { rotation = FromToRotation(V(1f, 0f, 0f), value); }
        }

        public Vector3 up
        {
            get { return Rotate(rotation, V(0f, 1f, 0f)); }
            set { rotation = FromToRotation(V(0f, 1f, 0f), value); }
        }

        public void SetPositionAndRotation(Vector3 position, Quaternion rotation)
        {
            this.position = position;
            this.rotation = rotation;
        }

        public void GetPositionAndRotation(out Vector3 position, out Quaternion rotation)
        {
            position = this.position;
            rotation = this.rotation;
        }

        public void SetLocalPositionAndRotation(Vector3 localPosition, Quaternion localRotation)
        {
            this.localPosition = localPosition;
            this.localRotation = localRotation;
        }

        public Matrix4x4 localToWorldMatrix
        {
            get { return BuildMatrix(false); }
        }

        public Matrix4x4 worldToLocalMatrix
        {
            get { return BuildMatrix(true); }
        }

        Matrix4x4 BuildMatrix(bool inverse)
        {
            // Columns are the images of the basis vectors; the last column is the image of the origin.
            Vector3 o = inverse ? InverseTransformPoint(Zero) : TransformPoint(Zero);
            Vector3 ex = Sub(inverse ? InverseTransformPoint(V(1f, 0f, 0f)) : TransformPoint(V(1f, 0f, 0f)), o);
            Vector3 ey = Sub(inverse ? InverseTransformPoint(V(0f, 1f, 0f)) : TransformPoint(V(0f, 1f, 0f)), o);
            Vector3 ez = Sub(inverse ? InverseTransformPoint(V(0f, 0f, 1f)) : TransformPoint(V(0f, 0f, 1f)), o);
            Matrix4x4 m = new Matrix4x4();
            m.m00 = ex.x; m.m10 = ex.y; m.m20 = ex.z; m.m30 = 0f;
            m.m01 = ey.x; m.m11 = ey.y; m.m21 = ey.z; m.m31 = 0f;
            m.m02 = ez.x; m.m12 = ez.y; m.m22 = ez.z; m.m32 = 0f;
            m.m03 = o.x; m.m13 = o.y; m.m23 = o.z; m.m33 = 1f;
            return m;
        }

        // ---- conversions ----

        public Vector3 TransformPoint(Vector3 p)
        {
            Vector3 v = Add(Rotate(m_LocalRotation, Scale(m_LocalScale, p)), m_LocalPosition);
            return m_Parent == null ? v : m_Parent.TransformPoint(v);
        }

        public Vector3 TransformPoint(float x, float y, float z)
        {
            return TransformPoint(V(x, y, z));
        }

        public Vector3 InverseTransformPoint(Vector3 p)
        {
            Vector3 q = m_Parent == null ? p : m_Parent.InverseTransformPoint(p);
            Vector3 r = Rotate(Inverse(m_LocalRotation), Sub(q, m_LocalPosition));
            return V(Div(r.x, m_LocalScale.x), Div(r.y, m_LocalScale.y), Div(r.z, m_LocalScale.z));
        }

        public Vector3 InverseTransformPoint(float x, float y, float z)
        {
            return InverseTransformPoint(V(x, y, z));
        }

        public Vector3 TransformDirection(Vector3 d)
        {
            return Rotate(rotation, d);
        }

        public Vector3 TransformDirection(float x, float y, float z)
        {
            return TransformDirection(V(x, y, z));
        }

        public Vector3 InverseTransformDirection(Vector3 d)
        {
            return Rotate(Inverse(rotation), d);
        }

        public Vector3 InverseTransformDirection(float x, float y, float z)
        {
            return InverseTransformDirection(V(x, y, z));
        }

        public Vector3 TransformVector(Vector3 v)
        {
            return Sub(TransformPoint(v), TransformPoint(Zero));
        }

        public Vector3 TransformVector(float x, float y, float z)
        {
            return TransformVector(V(x, y, z));
        }

        public Vector3 InverseTransformVector(Vector3 v)
        {
            return Sub(InverseTransformPoint(v), InverseTransformPoint(Zero));
        }

        public Vector3 InverseTransformVector(float x, float y, float z)
        {
            return InverseTransformVector(V(x, y, z));
        }

        // ---- movement ----

        public void Translate(Vector3 translation)
        {
            Translate(translation, Space.Self);
        }

        public void Translate(Vector3 translation, Space relativeTo)
        {
            position = Add(position, relativeTo == Space.World ? translation : TransformDirection(translation));
        }

        public void Translate(float x, float y, float z)
        {
            Translate(V(x, y, z), Space.Self);
        }

        public void Translate(float x, float y, float z, Space relativeTo)
        {
            Translate(V(x, y, z), relativeTo);
        }

        public void Translate(Vector3 translation, Transform relativeTo)
        {
            position = Add(position, relativeTo == null ? translation : relativeTo.TransformDirection(translation));
        }

        public void Translate(float x, float y, float z, Transform relativeTo)
        {
            Translate(V(x, y, z), relativeTo);
        }

        public void Rotate(Vector3 eulers)
        {
            Rotate(eulers, Space.Self);
        }

        public void Rotate(Vector3 eulers, Space relativeTo)
        {
            Quaternion q = FromEuler(eulers.x, eulers.y, eulers.z);
            if (relativeTo == Space.Self)
                localRotation = Mul(m_LocalRotation, q);
            else
                rotation = Mul(q, rotation);
        }

        public void Rotate(float xAngle, float yAngle, float zAngle)
        {
            Rotate(V(xAngle, yAngle, zAngle), Space.Self);
        }

        public void Rotate(float xAngle, float yAngle, float zAngle, Space relativeTo)
        {
            Rotate(V(xAngle, yAngle, zAngle), relativeTo);
        }

        public void Rotate(Vector3 axis, float angle)
        {
            Rotate(axis, angle, Space.Self);
        }

        public void Rotate(Vector3 axis, float angle, Space relativeTo)
        {
            Quaternion q = AngleAxis(angle, relativeTo == Space.Self ? TransformDirection(axis) : axis);
            rotation = Mul(q, rotation);
        }

        public void RotateAround(Vector3 point, Vector3 axis, float angle)
        {
            Quaternion q = AngleAxis(angle, axis);
            position = Add(point, Rotate(q, Sub(position, point)));
            rotation = Mul(q, rotation);
        }

        public void LookAt(Transform target)
        {
            if (target != null)
                LookAt(target.position, V(0f, 1f, 0f));
        }

        public void LookAt(Transform target, Vector3 worldUp)
        {
            if (target != null)
                LookAt(target.position, worldUp);
        }

        public void LookAt(Vector3 worldPosition)
        {
            LookAt(worldPosition, V(0f, 1f, 0f));
        }

        public void LookAt(Vector3 worldPosition, Vector3 worldUp)
        {
            Vector3 f = Sub(worldPosition, position);
            if (Dot(f, f) < 1e-12f)
                return;
            rotation = LookRotation(f, worldUp);
        }

        // ---- local float math (kept here so the Transform does not lean on the math types' members) ----

        static readonly Vector3 Zero = new Vector3();
        static readonly Vector3 One = new Vector3 { x = 1f, y = 1f, z = 1f };

        static Vector3 V(float x, float y, float z)
        {
            return new Vector3 { x = x, y = y, z = z };
        }

        static Quaternion Q(float x, float y, float z, float w)
        {
            return new Quaternion { x = x, y = y, z = z, w = w };
        }

        static float Div(float a, float b)
        {
            return b == 0f ? 0f : a / b;
        }

        static Vector3 Add(Vector3 a, Vector3 b) { return V(a.x + b.x, a.y + b.y, a.z + b.z); }
        static Vector3 Sub(Vector3 a, Vector3 b) { return V(a.x - b.x, a.y - b.y, a.z - b.z); }
        static Vector3 Scale(Vector3 a, Vector3 b) { return V(a.x * b.x, a.y * b.y, a.z * b.z); }
        static float Dot(Vector3 a, Vector3 b) { return a.x * b.x + a.y * b.y + a.z * b.z; }
        static Vector3 Cross(Vector3 a, Vector3 b) { return V(a.y * b.z - a.z * b.y, a.z * b.x - a.x * b.z, a.x * b.y - a.y * b.x); }

        static Vector3 Normalized(Vector3 a)
        {
            float m = (float)Math.Sqrt(Dot(a, a));
            return m < 1e-9f ? Zero : V(a.x / m, a.y / m, a.z / m);
        }

        internal static Quaternion Mul(Quaternion a, Quaternion b)
        {
            return Q(a.w * b.x + a.x * b.w + a.y * b.z - a.z * b.y,
                     a.w * b.y + a.y * b.w + a.z * b.x - a.x * b.z,
                     a.w * b.z + a.z * b.w + a.x * b.y - a.y * b.x,
                     a.w * b.w - a.x * b.x - a.y * b.y - a.z * b.z);
        }

        static Quaternion Inverse(Quaternion q)
        {
            float n = q.x * q.x + q.y * q.y + q.z * q.z + q.w * q.w;
            if (n < 1e-12f)
                return Q(0f, 0f, 0f, 1f);
            return Q(-q.x / n, -q.y / n, -q.z / n, q.w / n);
        }

        static Quaternion Normalize(Quaternion q)
        {
            float n = (float)Math.Sqrt(q.x * q.x + q.y * q.y + q.z * q.z + q.w * q.w);
            if (n < 1e-9f)
                return Q(0f, 0f, 0f, 1f);
            return Q(q.x / n, q.y / n, q.z / n, q.w / n);
        }

        internal static Vector3 Rotate(Quaternion q, Vector3 v)
        {
            Vector3 u = V(q.x, q.y, q.z);
            Vector3 t = Cross(u, v);
            t = V(2f * t.x, 2f * t.y, 2f * t.z);
            Vector3 c = Cross(u, t);
            return V(v.x + q.w * t.x + c.x, v.y + q.w * t.y + c.y, v.z + q.w * t.z + c.z);
        }

        static Quaternion AngleAxis(float degrees, Vector3 axis)
        {
            Vector3 a = Normalized(axis);
            double h = degrees * Math.PI / 360.0;
            float s = (float)Math.Sin(h);
            return Q(a.x * s, a.y * s, a.z * s, (float)Math.Cos(h));
        }

        // Unity's order: Z first, then X, then Y.
        internal static Quaternion FromEuler(float x, float y, float z)
        {
            double k = Math.PI / 360.0;
            Quaternion qx = Q((float)Math.Sin(x * k), 0f, 0f, (float)Math.Cos(x * k));
            Quaternion qy = Q(0f, (float)Math.Sin(y * k), 0f, (float)Math.Cos(y * k));
            Quaternion qz = Q(0f, 0f, (float)Math.Sin(z * k), (float)Math.Cos(z * k));
            return Mul(Mul(qy, qx), qz);
        }

        internal static Vector3 ToEuler(Quaternion q)
        {
            q = Normalize(q);
            double sx = 2.0 * (q.w * q.x - q.y * q.z);
            double ex, ey, ez;
            if (sx > 0.99999)
            {
                ex = Math.PI / 2;
                ey = Math.Atan2(-2.0 * (q.x * q.z - q.w * q.y), 1.0 - 2.0 * (q.y * q.y + q.z * q.z));
                ez = 0;
            }
            else if (sx < -0.99999)
            {
                ex = -Math.PI / 2;
                ey = Math.Atan2(-2.0 * (q.x * q.z - q.w * q.y), 1.0 - 2.0 * (q.y * q.y + q.z * q.z));
                ez = 0;
            }
            else
            {
                ex = Math.Asin(sx);
                ey = Math.Atan2(2.0 * (q.x * q.z + q.w * q.y), 1.0 - 2.0 * (q.x * q.x + q.y * q.y));
                ez = Math.Atan2(2.0 * (q.x * q.y + q.w * q.z), 1.0 - 2.0 * (q.x * q.x + q.z * q.z));
            }
            return V(Deg360(ex), Deg360(ey), Deg360(ez));
        }

        static float Deg360(double rad)
        {
            double d = rad * 180.0 / Math.PI;
            d %= 360.0;
            if (d < 0)
                d += 360.0;
            if (d >= 359.9999)
                d = 0;
            return (float)d;
        }

        static Quaternion LookRotation(Vector3 forward, Vector3 up)
        {
            Vector3 z = Normalized(forward);
            if (Dot(z, z) < 1e-12f)
                return Q(0f, 0f, 0f, 1f);
            Vector3 x = Cross(up, z);
            if (Dot(x, x) < 1e-12f)
                return FromToRotation(V(0f, 0f, 1f), z);
            x = Normalized(x);
            Vector3 y = Cross(z, x);
            return FromBasis(x, y, z);
        }

        static Quaternion FromBasis(Vector3 x, Vector3 y, Vector3 z)
        {
            float m00 = x.x, m01 = y.x, m02 = z.x;
            float m10 = x.y, m11 = y.y, m12 = z.y;
            float m20 = x.z, m21 = y.z, m22 = z.z;
            float tr = m00 + m11 + m22;
            if (tr > 0f)
            {
                float s = (float)Math.Sqrt(tr + 1f) * 2f;
                return Normalize(Q((m21 - m12) / s, (m02 - m20) / s, (m10 - m01) / s, 0.25f * s));
            }
            if (m00 > m11 && m00 > m22)
            {
                float s = (float)Math.Sqrt(1f + m00 - m11 - m22) * 2f;
                return Normalize(Q(0.25f * s, (m01 + m10) / s, (m02 + m20) / s, (m21 - m12) / s));
            }
            if (m11 > m22)
            {
                float s = (float)Math.Sqrt(1f + m11 - m00 - m22) * 2f;
                return Normalize(Q((m01 + m10) / s, 0.25f * s, (m12 + m21) / s, (m02 - m20) / s));
            }
            float s2 = (float)Math.Sqrt(1f + m22 - m00 - m11) * 2f;
            return Normalize(Q((m02 + m20) / s2, (m12 + m21) / s2, 0.25f * s2, (m10 - m01) / s2));
        }

        static Quaternion FromToRotation(Vector3 from, Vector3 to)
        {
            Vector3 a = Normalized(from);
            Vector3 b = Normalized(to);
            float d = Dot(a, b);
            if (d < -0.999999f)
            {
                Vector3 axis = Cross(V(1f, 0f, 0f), a);
                if (Dot(axis, axis) < 1e-6f)
                    axis = Cross(V(0f, 1f, 0f), a);
                return AngleAxis(180f, axis);
            }
            Vector3 c = Cross(a, b);
            return Normalize(Q(c.x, c.y, c.z, 1f + d));
        }
    }
}
