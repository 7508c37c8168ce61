/*
 * Clips the particle effects under this object to the area of a UI RectTransform. Begin gathers
 * the renderer material of each child particle system whose name lacks "no_cilp" and switches it
 * to a shader named with "Clip" appended, keeping its render queue. It then converts the rect's
 * corners to world space and writes them, with a radius factor, into every gathered material.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class ParticleSystemClipper : MonoBehaviour
{
	public RectTransform m_rectTrans;
	private Transform m_canvas;
	private float m_halfWidth;
	private float m_halfHeight;
	private float m_canvasScale;

	/// <summary>
	/// When is_share_material is true, the shared material asset is edited and every renderer using
	/// it is affected; otherwise Unity's per-renderer material copy is used. Repeated calls append
	/// to the list again.
	/// </summary>
	public void Begin(RectTransform rect, bool is_share_material, float cut_radius_factor = 0)
	{
		m_rectTrans = rect;
		m_canvas = GameObject.Find("UICanvasRoot").transform;

		var components = GetComponentsInChildren<ParticleSystem>();
		for (int i = 0, iMax = components.Length; i < iMax; ++i)
		{
			ParticleSystem comp = components[i];
		    if (comp.name.Contains("no_cilp"))
		        continue;

			Material material = is_share_material ? comp.GetComponent<Renderer>().sharedMaterial : comp.GetComponent<Renderer>().material;
			m_materialList.Add(material);

			if (material.shader.name.Contains("Clip") == false)
			{
				Shader shader = ShaderManager.GetInstance().FindShader(material.shader.name + "Clip", true);
				if (shader != null)
				{
					// Saved because assigning a shader resets the material's render queue to the
					// shader's default.
					int renderQueue = material.renderQueue;
					material.shader = shader;
					material.renderQueue = renderQueue;
				}
			}
		}
		m_canvasScale = m_canvas.localScale.x;
		m_halfWidth = m_rectTrans.rect.width * 0.5f * m_canvasScale;
		m_halfHeight = m_rectTrans.rect.height * 0.5f * m_canvasScale;

		Vector4 area = CalculateArea(m_rectTrans.localPosition);

		for (int i = 0, iMax = m_materialList.Count; i < iMax; ++i)
		{
			m_materialList[i].SetVector("_Area", area);
			m_materialList[i].SetFloat("_AreaRadiusFactor", cut_radius_factor);
		}
	}


	/// <summary>
	/// 计算特效裁减区
	/// </summary>
	/// <param name="position">中心位置</param>
	private Vector4 CalculateArea(Vector3 position)
	{
		// Example: center (0,0) with half sizes 100 and 50 gives local corners (-100,-50) and
		// (100,50), which the parent transform turns into world points packed as (minX, minY,
		// maxX, maxY).
		float fMinX = position.x - m_halfWidth;
		float fMinY = position.y - m_halfHeight;
		float fMaxX = position.x + m_halfWidth;
		float fMaxY = position.y + m_halfHeight;
		float fZ = position.z;

		Vector3 fMin = m_rectTrans.parent.TransformPoint(new Vector3(fMinX, fMinY, fZ));
		Vector3 fMax = m_rectTrans.parent.TransformPoint(new Vector3(fMaxX, fMaxY, fZ));

		return new Vector4
		{
			x = fMin.x,
			y = fMin.y,
			z = fMax.x,
			w = fMax.y,
		};
	}


	private List<Material> m_materialList = new List<Material>();
}
