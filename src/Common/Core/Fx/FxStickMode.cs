/*
 * Holds how an effect is attached: a stick mode, a bone name and an offset. Set fills all three at
 * once, Clone copies them field by field from another instance, and Reset returns them to Unknown,
 * an empty name and a zero offset.
 */
using UnityEngine;

public class FxStickMode
{
	public enum TStickMode
	{
		Spawn,
		UserBone,
		UserBoneNoRotation,
		UserBoneFixedZeroRotation,
		Follow,
		FollowNoRotation,
		PartFollow,
		BoxColiderTop,
		SpawnNoPerspective,
		FollowNoRotationNoPerspective,
		UserBoneNoFixedLocalScale,
		FollowFixedLocalScale,
		SpawnNoRotation,
		Unknown
	}

	public FxStickMode.TStickMode Mode;

	public string BoneName;

	public Vector3 Offset;

	public void Set(FxStickMode.TStickMode m, string b, Vector3 v)
	{
		this.Mode = m;
		this.BoneName = b;
		this.Offset = v;
	}

	public void Clone(FxStickMode copy)
	{
		this.Mode = copy.Mode;
		this.BoneName = copy.BoneName;
		this.Offset = copy.Offset;
	}

	public void Reset()
	{
		this.Mode = FxStickMode.TStickMode.Unknown;
		this.BoneName = string.Empty;
		this.Offset = Vector3.zero;
	}
}
