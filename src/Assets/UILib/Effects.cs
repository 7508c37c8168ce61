// The program's own UILib mesh effects: shadow, bold text and colour gradients over UGUI vertex data.
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace UILib
{
    /// <summary>
    /// Adds no members, so it behaves exactly like UnityEngine.UI.Shadow under the UILib namespace.
    /// </summary>
    public class Shadow : UnityEngine.UI.Shadow
    {
    }

    // Thickens glyphs by drawing copies of the mesh shifted by Strength pixels around the original.
    public class TextBoldEffect : BaseMeshEffect
    {
        /// <summary>
        /// Scales the alpha of the shifted copies only, and the original vertices keep their own
        /// alpha. With a vertex alpha of 200 and Alpha 0.5, each copy gets 100.
        /// </summary>
        [Range(0, 1f)] public float Alpha = 1f;
        [Range(0, 5)] public int Strength = 1;

        /// <summary>
        /// Both buffers are static and shared by every TextBoldEffect. Each call clears them first,
        /// so no vertices carry over from one mesh to the next.
        /// </summary>
        private static readonly List<UIVertex> s_verts = new List<UIVertex>();
        private static readonly List<UIVertex> s_result = new List<UIVertex>();

        public override void ModifyMesh(VertexHelper vh)
        {
            // A disabled component, or a Strength of 0 or less, leaves the mesh untouched.
            if (!IsActive() || Strength <= 0)
            {
                return;
            }

            s_verts.Clear();
            s_result.Clear();
            // GetUIVertexStream expands quads into a plain triangle list (6 vertices per quad),
            // which is why the result goes back in through AddUIVertexTriangleStream.
            vh.GetUIVertexStream(s_verts);

            // Makes four copies, shifted right, left, up and down, so the vertex count grows
            // fivefold. For example, one glyph quad of 6 vertices becomes 30.
            Vector2[] offsets = { new Vector2(Strength, 0), new Vector2(-Strength, 0), new Vector2(0, Strength), new Vector2(0, -Strength) };
            foreach (Vector2 offset in offsets)
            {
                for (int i = 0; i < s_verts.Count; i++)
                {
                    UIVertex v = s_verts[i];
                    v.position = v.position + new Vector3(offset.x, offset.y, 0);
                    Color32 c = v.color;
                    // The byte cast truncates, so 255 * 0.5 = 127.5 becomes 127.
                    c.a = (byte)(c.a * Alpha);
                    v.color = c;
                    s_result.Add(v);
                }
            }
            // The originals are appended after the copies, so they are drawn last and sit on top
            // of the thickened outline.
            s_result.AddRange(s_verts);

            // Clearing first keeps the old mesh from staying in the helper alongside the new
            // triangles.
            vh.Clear();
            vh.AddUIVertexTriangleStream(s_result);
        }
    }

    // Vertical gradient over the text: topColor at the top of the mesh, bottomColor at its bottom.
    public class TextColorGradientEffect : BaseMeshEffect
    {
        public Color topColor = Color.white;
        public Color bottomColor = Color.black;

        /// <summary>
        /// This static buffer is shared by every instance and cleared on each call.
        /// </summary>
        private static readonly List<UIVertex> s_verts = new List<UIVertex>();

        public override void ModifyMesh(VertexHelper vh)
        {
            if (!IsActive())
            {
                return;
            }

            s_verts.Clear();
            vh.GetUIVertexStream(s_verts);
            // An empty mesh has no bounds to measure, so nothing is changed.
            if (s_verts.Count == 0)
            {
                return;
            }

            // Finds the vertical extent of the whole text mesh, so the gradient spans all lines
            // together rather than each glyph.
            float minY = float.MaxValue;
            float maxY = float.MinValue;
            for (int i = 0; i < s_verts.Count; i++)
            {
                minY = Mathf.Min(minY, s_verts[i].position.y);
                maxY = Mathf.Max(maxY, s_verts[i].position.y);
            }

            float height = maxY - minY;
            for (int i = 0; i < s_verts.Count; i++)
            {
                UIVertex v = s_verts[i];
                // t runs from 0 at the lowest vertex to 1 at the highest. With minY -10, maxY 30
                // and y 10, t is 0.5. A flat mesh (height 0) takes topColor everywhere.
                float t = height > 0 ? (v.position.y - minY) / height : 1f;
                Color c = Color.Lerp(bottomColor, topColor, t);
                Color orig = v.color;
                // Multiplies by the existing vertex colour, so the Text colour and alpha still
                // tint the result. White text shows the gradient unchanged.
                v.color = new Color(c.r * orig.r, c.g * orig.g, c.b * orig.b, c.a * orig.a);
                // UIVertex is a struct, so the changed copy must be written back into the list.
                s_verts[i] = v;
            }

            vh.Clear();
            vh.AddUIVertexTriangleStream(s_verts);
        }
    }

    // Two-colour gradient over any graphic, along the chosen direction; gradientAdjust shifts the midpoint.
    public class GraphicColorGradientEffect : BaseMeshEffect
    {
        public enum DirectionType
        {
            Vertical = 0,
            Horizontal = 1,
        }

        public DirectionType type = DirectionType.Vertical;
        /// <summary>
        /// Added to t after the direction flip and then clamped. With 0.5, a vertex that would sit
        /// at t 0.25 moves to 0.75, nearer endColor. Values pushed past either end are held at the
        /// pure colour.
        /// </summary>
        [Range(-1f, 1f)] public float gradientAdjust = 0f;
        public Color startColor = Color.white;
        public Color endColor = Color.black;

        private static readonly List<UIVertex> s_verts = new List<UIVertex>();

        public override void ModifyMesh(VertexHelper vh)
        {
            if (!IsActive())
            {
                return;
            }

            s_verts.Clear();
            vh.GetUIVertexStream(s_verts);
            if (s_verts.Count == 0)
            {
                return;
            }

            // Any value other than Vertical measures along x instead.
            bool vertical = type == DirectionType.Vertical;
            float min = float.MaxValue;
            float max = float.MinValue;
            for (int i = 0; i < s_verts.Count; i++)
            {
                float p = vertical ? s_verts[i].position.y : s_verts[i].position.x;
                min = Mathf.Min(min, p);
                max = Mathf.Max(max, p);
            }

            float size = max - min;
            for (int i = 0; i < s_verts.Count; i++)
            {
                UIVertex v = s_verts[i];
                float p = vertical ? v.position.y : v.position.x;
                // In horizontal mode t is 0 at the leftmost vertex, so startColor is on the left.
                // A mesh with no extent (size 0) gets t 0 before the flip and adjust.
                float t = size > 0 ? (p - min) / size : 0f;
                if (vertical)
                {
                    // start colour at the top
                    t = 1f - t;
                }
                // For example, a vertex three quarters of the way up in vertical mode has t 0.75,
                // flipped to 0.25. With gradientAdjust -0.5 it becomes -0.25, clamped to 0, which
                // gives pure startColor.
                t = Mathf.Clamp01(t + gradientAdjust);
                Color c = Color.Lerp(startColor, endColor, t);
                Color orig = v.color;
                // The gradient is multiplied by the graphic's own vertex colour, as in
                // TextColorGradientEffect.
                v.color = new Color(c.r * orig.r, c.g * orig.g, c.b * orig.b, c.a * orig.a);
                s_verts[i] = v;
            }

            vh.Clear();
            vh.AddUIVertexTriangleStream(s_verts);
        }
    }
}
