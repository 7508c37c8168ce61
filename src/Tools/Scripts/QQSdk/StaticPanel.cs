/*
 * Draws a scrolling FPS graph over the main camera's image. Update measures FPS in half-second
 * windows and appends a two-point segment to a static list. While StatHelper's enableFpsPanel is
 * set, OnPostRender turns those points into GL lines in 0–1 orthographic space on top of a fixed
 * grid. The component lives on the main camera, added by CreateInstance and removed by Destroy.
 */
using UnityEngine;
using System.Collections.Generic;

public class StaticPanel : MonoBehaviour {

    private Color coordinate_color = new Color(0.5f, 0.5f, 0.5f, 1f);
    private float f_UpdateInterval = 0.5f;
    private static StaticPanel mInst = null;
    private static List<UnityEngine.Vector3> fpsPointList = new List<UnityEngine.Vector3>();

    /// <summary>
    /// Adds the component only when a main camera exists and lacks one; otherwise it returns the
    /// stored instance, which is null if none was ever added here.
    /// </summary>
    public static StaticPanel CreateInstance()
    {
        if (Camera.main != null && Camera.main.transform.gameObject.GetComponent<StaticPanel>() == null )
        {
            mInst = Camera.main.transform.gameObject.AddComponent<StaticPanel>();
        }
        return mInst;
    }

    public static void Destroy()
    {
        if (mInst != null)
        {
            DestroyImmediate(mInst,true);
        }
    }

    public static StaticPanel Instance()
    {
        return CreateInstance();
    }

    private Material lineMaterial;
    private float m_current_time;
    public float f_Fps = 0;
    private float f_LastInterval; // Last interval end time
    private int i_Frames; // Frames over current interval

    //fps坐标绘制
    public Vector3 pos1;
    public Vector3 pos2;
    private float time_click = 0;  

    // Use this for initialization
    private void Start () {
        CreateLineMaterial();
        // The first segment starts at two thirds of the width and 80% of the height.
        pos2 = new Vector3(Screen.width * 2 / 3, 80 * Screen.height / 100, 0);
	}

    //计算fps，mem
    void Update()
    {
        m_current_time = Time.realtimeSinceStartup;
        time_click += Time.deltaTime;
        i_Frames++;

        if (Time.realtimeSinceStartup < f_LastInterval + f_UpdateInterval)
            return;

        f_Fps = i_Frames / (Time.realtimeSinceStartup - f_LastInterval);
        i_Frames = 0;
        f_LastInterval = Time.realtimeSinceStartup;

        // Every half second, the previous end point moved 10 pixels left becomes the new start,
        // and the new end sits at (20 + fps) percent of the height: 60 FPS gives 80% and 30 FPS
        // gives 50%.
        if (time_click > 0.5)
        {
            pos1 = pos2;
            pos1.x -= 10;
            pos2.Set(Screen.width * 2/3, (20 + f_Fps) * Screen.height / 100, 0);

            fpsPointList.Add(pos1);
            fpsPointList.Add(pos2);

            time_click = 0;
          
        }
    }
    
    private void CreateFPSCoordinateWord()
    {
        // Labels sit 20/35/50/65% down from the top, matching grid lines at 0.8/0.65/0.5/0.35 in
        // GL's bottom-up coordinates. Each label is 1000 / fps for its line, e.g. 60 FPS at 0.8
        // gives 16.66 ms.
        GUI.Label(new Rect(Screen.width/8, 20 * Screen.height / 100, 200, 200), "16.66ms");
        GUI.Label(new Rect(Screen.width / 8,35 * Screen.height / 100 , 200, 200), "22.22ms");
        GUI.Label(new Rect(Screen.width / 8, 50 * Screen.height / 100, 200, 200), "33.33ms");
        GUI.Label(new Rect(Screen.width / 8, 65 * Screen.height / 100, 200, 200), "66.66ms");
    }
    /// <summary>
    /// Draws a vertical axis at x = 0.2 plus horizontal lines at the heights where 60, 45, 30 and
    /// 15 FPS land under the (20 + fps) / 100 mapping.
    /// </summary>
    private void CreateFPSCoordinate()
    {
        GL.Begin(GL.LINES);
        GL.Color(coordinate_color);
        GL.Vertex3(0.2f, 0.2f, 0);
        GL.Vertex3(0.2f, 0.9f, 0);
        GL.End();

        GL.Begin(GL.LINES);
        GL.Color(coordinate_color);
        GL.Vertex3(0.2f, 0.8f, 0);
        GL.Vertex3(0.8f,0.8f,0);
        GL.End();

        GL.Begin(GL.LINES);
        GL.Color(coordinate_color);
        GL.Vertex3(0.2f, 0.65f, 0);
        GL.Vertex3(0.8f, 0.65f, 0);
        GL.End();

        GL.Begin(GL.LINES);
        GL.Color(coordinate_color);
        GL.Vertex3(0.2f, 0.5f, 0);
        GL.Vertex3(0.8f, 0.5f, 0);
        GL.End();

        GL.Begin(GL.LINES);
        GL.Color(coordinate_color);
        GL.Vertex3(0.2f, 0.35f, 0);
        GL.Vertex3(0.8f, 0.35f, 0);
        GL.End();
    }

    void OnPostRender()
    {
        if (StatHelper.Instance().enableFpsPanel)
        {
            // More than 30 points drops the oldest segment, one per frame, which keeps the graph
            // near 15 segments.
            if (fpsPointList.Count > 30)
            {
                fpsPointList.RemoveAt(0);
                fpsPointList.RemoveAt(0);
            }

            GL.PushMatrix();
            lineMaterial.SetPass(0);
            GL.LoadOrtho();

            CreateFPSCoordinate();

            GL.Begin(GL.LINES);
            GL.Color(lineMaterial.color);
            for (int i = 0; i < fpsPointList.Count - 1; ++i)
            {

                // num counts positions back from the end, and each older point is pushed 10 pixels
                // further left so the curve scrolls, e.g. with 30 points the first one moves 290
                // pixels. Dividing by the screen size converts pixels to the 0–1 range set by
                // GL.LoadOrtho.
                int num = fpsPointList.Count - i - 1;

                GL.Vertex3((fpsPointList[i].x - 10 *num)/ Screen.width, fpsPointList[i].y / Screen.height, fpsPointList[i].z);
                GL.Vertex3((fpsPointList[i + 1].x - 10 *num)/ Screen.width, fpsPointList[i + 1].y / Screen.height ,fpsPointList[i + 1].z);
            }

            GL.End();
            GL.PopMatrix();
        }
    }

    /// <summary>
    /// 创建一个绘图用的材质
    /// </summary>
    public void CreateLineMaterial()
    {

        // 创建材质
        if (!lineMaterial)
        {
            // Builds a material from inline shader source that blends by alpha, skips depth writes
            // and culling, and takes vertex colors.
            lineMaterial = new Material("Shader \"Lines/Colored Blended\" {" + "Properties {_Color (\"MainColor\", Color) = (1,1,1,1)}"
                + "SubShader { Pass { " + " Blend SrcAlpha OneMinusSrcAlpha " + " ZWrite Off Cull Off Fog { Mode Off } " + " BindChannels {" + " Bind \"vertex\", vertex Bind \"color\", color }"
                + "} } }");

            // Kept hidden, and neither saved nor unloaded with scenes.
            lineMaterial.hideFlags = HideFlags.HideAndDontSave;
            lineMaterial.shader.hideFlags = HideFlags.HideAndDontSave;
            // Red is the curve color, read through lineMaterial.color in OnPostRender.
            lineMaterial.color = Color.red;
        }
    }

}
