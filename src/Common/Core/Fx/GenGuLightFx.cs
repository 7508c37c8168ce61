/*
 * Places an effect on each bone of a chain of model bones and moves each point through unactive,
 * prepare and active states. SetArg stores the effect names and levels, then reads a '#'-separated
 * bone list. Each bone found becomes an indexed point with a static effect chosen by its state.
 * Every point after the first also gets a line effect, whose success callback registers its
 * LineRenderer. Update stretches each line back to the previous point once all lines are
 * registered. LightenByLevel raises the level: it activates the points below it with a one-shot
 * flash and marks the next point as prepare.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class GenGuLightFx : MonoBehaviour
{
	public enum GenguPointState
	{
		unactive,
		prepare,
		active
	}

	public class GenguPoint
	{
		public Transform transform;

		public string boneName;

		public GenGuLightFx.GenguPointState state;

		public AttachedFX fx;

		public LineRenderer lineRender;
	}

	/// <summary>
	/// Used as both the start and end width of each line renderer once its effect has loaded.
	/// </summary>
	private float m_lineWidth = 0.5f;

	private ModelObject modelData;

	private string m_unactiveFxName;

	private string m_activeFxName;

	private string m_prepareFxname;

	private string m_lightFxname;

	private string m_lineFx;

	private int m_maxLevel;

	private int m_currentLevel;

	/// <summary>
	/// Number of attached line effects whose callback has not yet delivered a LineRenderer; Update
	/// draws lines only while this is zero.
	/// </summary>
	private int m_unInitLineder;

	/// <summary>
	/// Maps a bone name to its point index, only for points after the first, which are the only
	/// ones that get a line; the line callback uses it to find its point.
	/// </summary>
	private Dictionary<string, int> BoneIndexDic;

	/// <summary>
	/// Keys run 0, 1, 2… in list order, because each point is added under the current Count.
	/// </summary>
	private Dictionary<int, GenGuLightFx.GenguPoint> GenguDic;

	private void Awake()
	{
		this.GenguDic = new Dictionary<int, GenGuLightFx.GenguPoint>();
		this.BoneIndexDic = new Dictionary<string, int>();
	}

	private void Update()
	{
		if (this.m_unInitLineder == 0)
		{
			for (int i = 1; i < this.GenguDic.Count; i++)
			{
				if (i <= this.m_currentLevel)
				{
					LineRenderer lineRender = this.GenguDic[i].lineRender;
					if (lineRender != null)
					{
						lineRender.SetPosition(0, this.GenguDic[i].transform.position);
						lineRender.SetPosition(1, this.GenguDic[i - 1].transform.position);
					}
				}
			}
		}
	}

	public void SetArg(ModelObject model, string BoneNameListStr, string unactiveFx, string activeFx, string prepareFx, string lightFx, string lineFx, float lineWidth = 0.5f, int level = -1, int maxLevel = 0)
	{
		// A null model, any missing name, a level left at -1 or a maxLevel left at 0 stops setup
		// with only a warning; the model is stored even when the later checks fail.
		if (model == null)
		{
			QLog.LogWarning("InitGenGuSystem : The modelData should not be null", new object[0]);
			return;
		}
		this.modelData = model;
		if (unactiveFx == null || activeFx == null || prepareFx == null || lineFx == null || lightFx == null || level == -1 || maxLevel == 0)
		{
			QLog.LogWarning("InitGenGuSystem : some param is null or invalid， please check it", new object[0]);
			return;
		}
		this.m_unactiveFxName = unactiveFx;
		this.m_prepareFxname = prepareFx;
		this.m_activeFxName = activeFx;
		this.m_lineFx = lineFx;
		this.m_lightFxname = lightFx;
		this.m_currentLevel = level;
		this.m_maxLevel = maxLevel;
		this.m_lineWidth = lineWidth;
		// Names and levels must already be stored, because point states and effect names are
		// chosen from them while the bone list is read.
		if (!this.InitGenGuSystem(BoneNameListStr))
		{
			QLog.LogWarning("InitGenGuSystem : The BoneNameList is empty, Init error", new object[0]);
			return;
		}
	}

	public void LightenByLevel(int level)
	{
		// Levels only go up: a lower level is refused and the same level changes nothing.
		if (this.m_currentLevel > level)
		{
			QLog.LogWarning("[KeyPath] GenguLightFx the Lighten level can't less than current level", new object[0]);
			return;
		}
		if (level == this.m_currentLevel)
		{
			return;
		}
		// Each point below the new level that is not yet active plays the one-shot light effect
		// and swaps to the active effect; e.g. going from level 1 to 3 lights points 1 and 2, and
		// point 3 becomes prepare if it exists and is below maxLevel.
		for (int i = 0; i < level && i < this.GenguDic.Count; i++)
		{
			if (this.GenguDic[i].state != GenGuLightFx.GenguPointState.active)
			{
				this.showLightenFx(this.GenguDic[i].boneName);
				this.ChangeFx(this.GenguDic[i], GenGuLightFx.GenguPointState.active);
			}
		}
		if (level < this.m_maxLevel && level < this.GenguDic.Count)
		{
			this.ChangeFx(this.GenguDic[level], GenGuLightFx.GenguPointState.prepare);
		}
		this.m_currentLevel = level;
	}

	private bool InitGenGuSystem(string BoneNameListStr)
	{
		if (string.IsNullOrEmpty(BoneNameListStr))
		{
			QLog.LogWarning("The BoneNameList string should not be null or empty", new object[0]);
			return false;
		}
		string[] array = BoneNameListStr.Split(new char[]
		{
			'#'
		});
		// Names whose bone the model lacks are skipped, so indices and levels count found bones
		// only; with level 2, points 0 and 1 start active, point 2 prepare and the rest unactive.
		for (int i = 0; i < array.Length; i++)
		{
			string text = array[i];
			Transform boneByName = this.modelData.GetBoneByName(text, false);
			if (boneByName != null)
			{
				int num = this.GenguDic.Count;
				GenGuLightFx.GenguPoint genguPoint = new GenGuLightFx.GenguPoint();
				genguPoint.boneName = text;
				genguPoint.transform = boneByName;
				if (num < this.m_currentLevel)
				{
					genguPoint.state = GenGuLightFx.GenguPointState.active;
				}
				else if (num == this.m_currentLevel)
				{
					genguPoint.state = GenGuLightFx.GenguPointState.prepare;
				}
				else
				{
					genguPoint.state = GenGuLightFx.GenguPointState.unactive;
				}
				genguPoint.fx = this.InitPointFx(text, genguPoint.state, num);
				this.GenguDic.Add(num, genguPoint);
				if (num > 0)
				{
					// Dictionary.Add throws on a repeated key, so bone names after the first must
					// be unique.
					this.BoneIndexDic.Add(text, num);
					this.InitLineFx(text);
					this.m_unInitLineder++;
				}
			}
		}
		// False when no listed bone was found, which SetArg reports as an empty list.
		return this.GenguDic.Count > 0;
	}

	private AttachedFX InitPointFx(string boneName, GenGuLightFx.GenguPointState state, int index)
	{
		// The build info is one shared static object, so each use resets it before filling it.
		AttachFxBuildInfo mStaticBuildInfo = AttachedFX.mStaticBuildInfo;
		mStaticBuildInfo.Reset();
		mStaticBuildInfo.StickMode.Set(FxStickMode.TStickMode.UserBone, boneName, Vector3.zero);
		// Staggers the start by index: point 3 gets a delay of 0.3.
		mStaticBuildInfo.PlayDelay = 0.1f * (float)index;
		mStaticBuildInfo.PSName = this.getFxNameByState(state);
		mStaticBuildInfo.FxType = AttachedFX.TAttachedFxType.StaticFx;
		mStaticBuildInfo.ForceCreate = true;
		return this.modelData.AttachFx(mStaticBuildInfo);
	}

	private void showLightenFx(string boneName)
	{
		AttachFxBuildInfo mStaticBuildInfo = AttachedFX.mStaticBuildInfo;
		mStaticBuildInfo.Reset();
		mStaticBuildInfo.StickMode.Set(FxStickMode.TStickMode.UserBone, boneName, Vector3.zero);
		mStaticBuildInfo.PSName = this.m_lightFxname;
		mStaticBuildInfo.FxType = AttachedFX.TAttachedFxType.PlayOnceFx;
		mStaticBuildInfo.ForceCreate = true;
		// The returned one-shot effect is not kept.
		this.modelData.AttachFx(mStaticBuildInfo);
	}

	private void ChangeFx(GenGuLightFx.GenguPoint ggp, GenGuLightFx.GenguPointState state)
	{
		if (ggp.fx != null)
		{
			// The old effect is cleared and destroyed before the new one is attached, so a point
			// never carries two.
			ggp.fx.Clear();
			Singleton<CAttachedFxManager>.GetInstance().DestroyAttachedFx(ggp.fx);
			ggp.fx = null;
		}
		AttachFxBuildInfo mStaticBuildInfo = AttachedFX.mStaticBuildInfo;
		mStaticBuildInfo.Reset();
		mStaticBuildInfo.StickMode.Set(FxStickMode.TStickMode.UserBone, ggp.boneName, Vector3.zero);
		mStaticBuildInfo.PSName = this.getFxNameByState(state);
		mStaticBuildInfo.FxType = AttachedFX.TAttachedFxType.StaticFx;
		mStaticBuildInfo.ForceCreate = true;
		AttachedFX attachedFX = this.modelData.AttachFx(mStaticBuildInfo);
		ggp.fx = attachedFX;
		ggp.state = state;
	}

	private string getFxNameByState(GenGuLightFx.GenguPointState state)
	{
		string result = null;
		if (state == GenGuLightFx.GenguPointState.unactive)
		{
			result = this.m_unactiveFxName;
		}
		else if (state == GenGuLightFx.GenguPointState.active)
		{
			result = this.m_activeFxName;
		}
		else if (state == GenGuLightFx.GenguPointState.prepare)
		{
			result = this.m_prepareFxname;
		}
		else
		{
			// An unknown state gives null as the effect name.
			QLog.LogWarning("[key-path] GengulihgtFx.InitPointFx : the state is undefined", new object[0]);
		}
		return result;
	}

	private void InitLineFx(string boneName)
	{
		AttachFxBuildInfo mStaticBuildInfo = AttachedFX.mStaticBuildInfo;
		mStaticBuildInfo.Reset();
		mStaticBuildInfo.StickMode.Set(FxStickMode.TStickMode.UserBone, boneName, Vector3.zero);
		mStaticBuildInfo.PSName = this.m_lineFx;
		mStaticBuildInfo.FxType = AttachedFX.TAttachedFxType.StaticFx;
		mStaticBuildInfo.ForceCreate = true;
		// The LineRenderer is picked up later in InitLineFxSuccessCallback, not here.
		this.modelData.AttachFx(mStaticBuildInfo).mSuccCallBack = new AttachedFX.mSuccessCallBack(this.InitLineFxSuccessCallback);
	}

	public void InitLineFxSuccessCallback(AttachedFX fx)
	{
		GameObject gameobject = fx.GetGameobject();
		LineRenderer component = gameobject.GetComponent<LineRenderer>();
		if (component != null)
		{
			// World space with two vertices lets Update set both ends directly to the bone
			// positions.
			component.useWorldSpace = true;
			component.SetVertexCount(2);
			component.SetWidth(this.m_lineWidth, this.m_lineWidth);
			// The point is looked up by the name of the effect object's parent, which must match a
			// bone name from the list.
			string name = gameobject.transform.parent.name;
			int index = this.BoneIndexDic[name];
			this.GenguDic[index].lineRender = component;
			// The counter drops only when a LineRenderer is found, so a line effect without one
			// keeps Update from drawing any line.
			this.m_unInitLineder--;
		}
		else
		{
			QLog.LogWarning("InitLineFx ：Can't find LineRender", new object[0]);
		}
	}

	private void Destroy()
	{
		// Removes every effect on the model, not only the ones this component attached, then
		// clears the settings and both maps.
		this.modelData.RemoveAllAttachedFX();
		this.modelData = null;
		this.m_lineFx = null;
		this.m_lineWidth = 0f;
		this.m_maxLevel = 0;
		this.m_activeFxName = null;
		this.m_unactiveFxName = null;
		this.m_prepareFxname = null;
		this.m_lightFxname = null;
		this.m_currentLevel = 0;
		this.BoneIndexDic.Clear();
		this.BoneIndexDic = null;
		this.GenguDic.Clear();
		this.GenguDic = null;
	}
}
