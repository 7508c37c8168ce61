/*
 * Keeps a list of MyAvatar objects built from ModelObject entities and gives each new one its own
 * position far below the origin. CreateAvatar checks render texture support and the entity, moves
 * the shared position 60 units lower, then builds and records the avatar. DestroyAvatar and Clear
 * call Destroy on tracked avatars and drop them from the list.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 模型头像、立绘管理类
/// </summary>
public class AvatarManager : Singleton<AvatarManager>
{
    private List<MyAvatar> mAvatarList;
    /// <summary>
    /// Shared placement cursor; only y changes, starting at -2000 and moving by mDeltaPos per
    /// created avatar.
    /// </summary>
    private Vector3 mCurPos = new Vector3(0, -2000, 0);
    private float mDeltaPos = -60;

    public AvatarManager()
    {
        mAvatarList = new List<MyAvatar>();
    }
    public static AvatarManager GetInstance()
    {
        return Singleton<AvatarManager>.GetInstance();
    }

    public void Clear()
    {
        for (int i = 0; i < mAvatarList.Count; ++i)
        {
            mAvatarList[i].Destroy();
        }

        mAvatarList.Clear();
    }

    /// <summary>
    /// 创建模型立绘和头像 
    /// </summary>
    /// <param name="entity">模型对象，必须</param>
    /// <param name="width">生成RenderTexture的宽度</param>
    /// <param name="height">生成RenderTexture的高度</param>
    /// <param name="fieldOfView">Camera.FieldOfView </param>
    /// <param name="isClone">是否拷贝 建议true</param>
    /// <param name="isClear">用RenderTexture绘制时是否清空背景</param>
    /// <param name="needClip">是否需要裁剪为圆形</param>
    public MyAvatar CreateAvatar(ModelObject entity, int width, int height, float fieldOfView, bool isClone, bool isClear = true, bool needClip = false)
    {
        if (!SystemInfo.supportsRenderTextures)
        {
            QLog.LogWarning("AvatarManager : RenderTextures is not supported on this platform! Not support Create Avatar.");
            return null;
        }

        if (!SystemInfo.SupportsRenderTextureFormat(RenderTextureFormat.ARGB32))
        {
            QLog.LogWarning("AvatarManager : RenderTextureFormat.ARGB32 is not supported on this platform! Not support Create Avatar.");
            return null;
        }

        // Returning here leaves mCurPos unchanged, so a rejected call uses up no position.
        if (entity == null || entity.GetInstanceObj() == null)
        {
            return null;
        }

        // Trace: the first avatar goes to y = -2060 and the second to -2120. After 3301 creations
        // y would reach -200060, so it wraps to -2000 and later positions repeat earlier ones.
        mCurPos.y += mDeltaPos;
        if (mCurPos.y < -200000)
        {
            mCurPos.y = -2000;
        }

        MyAvatar myAvatar = new MyAvatar(entity, mCurPos, width, height, fieldOfView, isClone, isClear, needClip);
        if (myAvatar != null)
        {
            mAvatarList.Add(myAvatar);
        }
        return myAvatar;
    }

    public void DestroyAvatar(MyAvatar avatar)
    {
        if (avatar != null)
        {
            // Matches by hash code, destroys the passed avatar and removes the first matching list
            // entry; an avatar with no match is neither destroyed nor removed.
            int hashCode = avatar.GetHashCode();
            for (int i = 0; i < mAvatarList.Count; ++i)
            {
                MyAvatar tmpAvatar = mAvatarList[i];
                if (tmpAvatar.GetHashCode() == hashCode)
                {
                    avatar.Destroy();
                    mAvatarList.Remove(tmpAvatar);
                    return;
                }
            }
        }
    }
}
