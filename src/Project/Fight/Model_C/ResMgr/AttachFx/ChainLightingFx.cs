/*
 * Draws a jagged lightning line from this object's transform to a target point, using the first
 * LineRenderer found among its children. Each frame the target is refreshed from an optional
 * transform plus offset. The vertex count is the distance times segmentFactor, clamped to between
 * 2 and 15. The inner vertices are spaced evenly along the straight line, each with a random
 * offset. SetChainTarget and SetChainArg change the target and the look; if Start finds no
 * LineRenderer, Update draws nothing.
 */
using UnityEngine;

public class ChainLightingFx : MonoBehaviour
{
    /// <summary>
    /// 闪电起始头和结束尾的宽度 分别设置 可以设出带角度的特效
    /// </summary>
    public float startBoltWidth = 0.15f;
    public float endBoltWidth = 0.15f;

    /// <summary>
    /// 闪电随机度 越大闪电偏离直线轨迹的偏离度越大
    /// </summary>
    public float noise = 0.1f;

    /// <summary>
    /// 闪电分布的密度 该值越高 闪电产生弧度的次数越多
    /// </summary>
    public int segmentFactor = 5;

    //分布节点的理论上限 不知如果继续调高会否正确表现
    private static int maxLength = 15;

    /// <summary>
    /// 目标的固定世界坐标
    /// </summary>
    public Vector3 targetPos;

    /// <summary>
    /// 目标的固定位置的transform
    /// </summary>
    public Transform targetTrans;

    /// <summary>
    /// 当目标的transform存在时 加在transform上的offset量
    /// </summary>
    public Vector3 offsetPos;

    public Color color = Color.blue;
    private LineRenderer lineRenderer;

    /// <summary>
    /// 总共的分布节点的数量
    /// </summary>
    private int length;

    /// <summary>
    /// 分布节点的间距 通过起始点的距离除以数量得到
    /// </summary>
    private float sectionLen;

    /// <summary>
    /// 起始点到目标点的向量
    /// </summary>
    private Vector3 dir;
    private Transform cachedTransform;

    public void Start()
    {
        // The true argument makes the search include inactive children.
        LineRenderer[] lineRendererTab = gameObject.GetComponentsInChildren<LineRenderer>(true);
        
        if (lineRendererTab != null && lineRendererTab.Length > 0)
        {
            //只支持一个lineRender组件 后续会废弃多余的lineRender
            lineRenderer = lineRendererTab[0];

            lineRenderer.SetWidth(startBoltWidth, endBoltWidth);
            lineRenderer.SetColors(color, color);
            lineRenderer.SetVertexCount(length);
            lineRenderer.receiveShadows = false;
            lineRenderer.useWorldSpace = true;

            cachedTransform = transform;
        }
        else
        {
            QLog.LogWarning("ChainLightingFx need a lineRender on gameObject, no lineRender found!!");
            return;
        }       
    }

    public void Update()
    {
        if (lineRenderer != null){
            RenderLightning(); 
        }
    }

    /// <summary>
    /// 渲染三端闪电 逻辑为始端为宿主节点 向目标点延伸替算量
    /// 以目标点为基准的朝向向量 然后求得理论的等分节点距离向量
    /// 然后对每个节点加上一个限定的随机偏差形成闪电形状
    /// </summary>
    public void RenderLightning() 
	{
        UpdateLength();
        // Turns the host to face the target that UpdateLength just refreshed.
        cachedTransform.LookAt(targetPos);

        Vector3 localPos = Vector3.zero;
        // The first vertex is the host position and the last is exactly the target. Inner vertices
        // sit at equal steps along dir, each moved by up to noise on every axis. They are
        // re-randomised every frame, so the bolt flickers.
        for (int lIndex = 0; lIndex < length; lIndex++)
        {
            if (lIndex == 0)
            {
                localPos = cachedTransform.position;
            }
            else if (lIndex == length - 1)
            {
                localPos = targetPos;
            }
            else 
            {
                Vector3 ranOff = new Vector3(Random.Range(-noise, noise), Random.Range(-noise, noise), Random.Range(-noise, noise));
                localPos = cachedTransform.position + dir * lIndex * sectionLen + ranOff;
            }

            lineRenderer.SetPosition(lIndex, localPos);
        }
	}

    /// <summary>
    /// 如果目标点挂了transform 以transform的位置为准根计算移动位置
    /// 移动后就检测节点数量是否发生变化 转移内存中的数据量
    /// </summary>
    public void UpdateLength() 
	{
        if (targetTrans != null){
            targetPos = targetTrans.position + offsetPos;
        }

        // If the host and the target coincide, Normalize gives a zero vector and the distance is
        // 0, so the count clamps to 2.
        dir = Vector3.Normalize(targetPos - cachedTransform.position);
        float len = Vector3.Distance(cachedTransform.position, targetPos);

        // For example, a distance of 2.2 with segmentFactor 5 gives 11 vertices; a distance of 4
        // gives 20, capped to 15; a distance of 0.1 gives 1, raised to 2.
        int newLength = Mathf.RoundToInt( len * segmentFactor);
        if (length != newLength)
        {
            length = newLength;
            if (length > maxLength)
            {
                length = maxLength;
            }
            //线条的最小组成必须是起始点和终点量点
            //该部分保证线条最小支持起始点和终点的配置格式
            if (length <= 2) {
                length = 2;
            }

            lineRenderer.SetVertexCount(length);
        }
        // The count is at least 2, so the divisor is at least 1. With 11 vertices over 2.2 units
        // each step is 0.22.
        sectionLen = len / (length - 1);
	}

    /// <summary>
    /// 设置目标的位置
    /// </summary>
    public void SetChainTarget(Vector3 targetP, Transform targetTra, Vector3 offset) {
        // When targetTra is non-null, targetPos is overwritten every frame with the transform's
        // position plus offset.
        targetPos = targetP;
        targetTrans = targetTra;
        offsetPos = offset;
    }

    /// <summary>
    /// 设置闪电的渲染参数
    /// </summary>
    public void SetChainArg(Color clr, float startWidth, float endWidth, int segmentFac, float noiseFac) 
	{
        // segmentFactor and noise take effect at the next UpdateLength and RenderLightning. Colour
        // and widths reach the renderer at once if Start has found it; otherwise Start applies
        // them.
        color = clr;
        startBoltWidth = startWidth;
        endBoltWidth = endWidth;
        segmentFactor = segmentFac;
        noise = noiseFac;

        if (lineRenderer != null) {
            lineRenderer.SetColors(color, color);
            lineRenderer.SetWidth(startBoltWidth, endBoltWidth);
        }
	}
}
