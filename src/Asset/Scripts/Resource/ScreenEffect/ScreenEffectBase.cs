/*
 * Hosts Lua-driven screen effects on the UI camera by forwarding Unity's camera and update
 * messages to Lua callbacks, each passed the stored Lua table. Create reuses the component already
 * on that camera or adds one, and replaces all of its callbacks. It also builds a full-screen quad
 * in one static GameObject shared by every call; the static mesh and renderer expose that quad.
 * Enabling goes through OnInit, which shows the quad before the Lua enable callback, and OnDisable
 * hides it before the disable callback. Clear disposes the Lua references, and OnDestroy runs the
 * Lua destroy callback before calling it.
 */
using UnityEngine;
using System.Collections.Generic;
using Protocol;
using LuaInterface;
using UI;

[RequireComponent(typeof(Camera))]
public class ScreenEffectBase : MonoBehaviour
{

    private LuaTable table;
    private LuaFunction onPreRender = null;
    private LuaFunction onEnable = null;
    private LuaFunction onDisable = null;
    private LuaFunction onDestroy = null;
    private LuaFunction onRenderImage = null;
    private LuaFunction onPostRender = null;
    private LuaFunction onUpdate = null;
    private LuaFunction onLateUpdate = null;
    public static Renderer render;
    public static Mesh mesh;
    private static GameObject meshObj;
    /// <summary>
    /// Returns null when the UI camera root has no Camera; otherwise returns the enabled component
    /// with the given callbacks.
    /// </summary>
    public static ScreenEffectBase Create(LuaTable table, LuaFunction onPreRender, LuaFunction onEnable,
        LuaFunction onDisable, LuaFunction onDestroy, 
        LuaFunction onPostRender, LuaFunction onUpdate, LuaFunction onLateUpdate)
    {
        Camera cam = UIManager.Instance.GetUICameraRoot().GetComponent<Camera>();
        if(cam == null)
        {
            return null;
        }
        ScreenEffectBase effect = cam.gameObject.GetComponent<ScreenEffectBase>();
        if (effect == null)
        {
            effect = cam.gameObject.AddComponent<ScreenEffectBase>();
        }
        effect.table = table;
        effect.onPreRender = onPreRender;
        effect.onEnable = onEnable;
        effect.onDisable = onDisable;
        effect.onDestroy = onDestroy;
        effect.onPostRender = onPostRender;
        effect.onUpdate = onUpdate;
        effect.onLateUpdate = onLateUpdate;
        // The quad object is made only once; later calls reuse it and only rebuild its vertices
        // for the current screen size.
        if (meshObj == null)
        {
            meshObj = new GameObject("ScreenEffectMesh");
            meshObj.layer = CommonConst.UINormalLayer;
            mesh = meshObj.AddComponent<MeshFilter>().mesh;
            render = meshObj.AddComponent<MeshRenderer>();
        }
        Transform tf = meshObj.transform;
        // Detaching and resetting the transform keeps the world-space vertices below from being
        // offset by a parent.
        tf.parent = null;
        tf.localPosition = Vector3.zero;
        tf.localScale = Vector3.one;
        tf.localRotation = Quaternion.identity;
        // Screen corners at depth 1 in front of the camera become world points: point is
        // bottom-left, point2 top-left, point3 top-right and point4 bottom-right. The list holds
        // them as bottom-left, top-left, top-right, then top-right, bottom-right, bottom-left.
        List<Vector3> vertices = new List<Vector3>();
        Vector3 point = Vector3.zero;
        Vector3 point2 = Vector3.zero;
        Vector3 point3 = Vector3.zero;
        Vector3 point4 = Vector3.zero;
        int screenWidth = Screen.width;
        int screenHeight = Screen.height;
        point.z = 1.0f;
        point2.z = 1.0f;
        point3.z = 1.0f;
        point4.z = 1.0f;
        point2.y = screenHeight;
        point3.x = screenWidth;
        point3.y = screenHeight;
        point4.x = screenWidth;
        Transform cameraTransform = meshObj.transform;
        point = cam.ScreenToWorldPoint(point);
        point2 = cam.ScreenToWorldPoint(point2);
        point3 = cam.ScreenToWorldPoint(point3);
        point4 = cam.ScreenToWorldPoint(point4);
        //设置三角片
        vertices.Add(point);
        vertices.Add(point2);
        vertices.Add(point3);
        vertices.Add(point3);
        vertices.Add(point4);
        vertices.Add(point);
        // The UV order matches the vertex order, so (0,0) lands on the bottom-left corner and
        // (1,1) on the top-right.
        List<Vector2> uvs = new List<Vector2>();
        uvs.Add(new Vector2(0, 0));
        uvs.Add(new Vector2(0, 1));
        uvs.Add(new Vector2(1, 1));
        uvs.Add(new Vector2(1, 1));
        uvs.Add(new Vector2(1, 0));
        uvs.Add(new Vector2(0, 0));
        // The indices simply follow the vertex list, because the corners are duplicated rather
        // than shared.
        List<int> trianglesList = new List<int>();
        trianglesList.Add(0);
        trianglesList.Add(1);
        trianglesList.Add(2);
        trianglesList.Add(3);
        trianglesList.Add(4);
        trianglesList.Add(5);
        mesh.vertices = vertices.ToArray();
        mesh.triangles = trianglesList.ToArray();
        mesh.uv = uvs.ToArray();
        // Bounds are recomputed because the vertices change on each Create.
        mesh.RecalculateBounds();
        // OnInit is called directly after enabling, so the quad shows and the Lua enable callback
        // runs on every Create.
        effect.enabled = true;
        effect.OnInit();
        return effect;
    }

    /// <summary>
    /// Disposes and nulls every held Lua function and the table; the null checks let a repeated
    /// call skip whatever is already released.
    /// </summary>
    public void Clear()
    {
        if (onPreRender != null)
        {
            onPreRender.Dispose();
            onPreRender = null;
        }
        if (onEnable != null) 
        {
            onEnable.Dispose();
            onEnable = null;
        }
        if (onDisable != null)
        {
            onDisable.Dispose();
            onDisable = null;
        }
        if (onDestroy != null)
        {
            onDestroy.Dispose();
            onDestroy = null;
        }
        if (onRenderImage != null)
        {
            onRenderImage.Dispose();
            onRenderImage = null;
        }
        if (onPostRender != null)
        {
            onPostRender.Dispose();
            onPostRender = null;
        }
        if (onUpdate != null)
        {
            onUpdate.Dispose();
            onUpdate = null;
        }
        if (onLateUpdate != null)
        {
            onLateUpdate.Dispose();
            onLateUpdate = null;
        }
        if (table != null)
        {
            table.Dispose();
            table = null;
        }
    }

    void OnDestroy()
    {
        // The destroy callback gets the table before Clear disposes it.
        if (onDestroy != null)
        {
            onDestroy.Call(table);
        }
        Clear();
    }

    void Update()
    {
        if (onUpdate != null)
        {
            onUpdate.Call(table);
        }
    }

    void LateUpdate()
    {
        if (onLateUpdate != null)
        {
            onLateUpdate.Call(table);
        }
    }

    void OnInit()
    {
        meshObj.SetActive(true);
        if (onEnable != null)
        {
            onEnable.Call(table);
        }
    }

    void OnDisable()
    {
        // The quad object is static, so disabling any instance hides the quad for all of them.
        meshObj.SetActive(false);

        if (onDisable != null)
        {
            onDisable.Call(table);
        }
    }

    void OnPreRender()
    {
        if (onPreRender != null)
        {
            onPreRender.Call(table);
        }
    }

    void OnPostRender()
    {
        if (onPostRender != null)
        {
            onPostRender.Call(table);
        }
    }
}
