/*
 * Synchronously loads asset bundles from local storage and pulls prefabs, textures, materials,
 * animator controllers and animation clips out of them. LoadBundle is the shared entry point. It
 * asks ResService for the local status of the resolved path, then for a versioned file name, and
 * loads the bytes from memory. The texture and material loaders check the ModelResourceManager
 * cache first and store new results there. Prefab and bundle-texture loads unload their bundle two
 * frames later through a coroutine. Material, controller and clip loads unload theirs at once.
 * Every unload passes false, so objects already taken from a bundle stay usable.
 */
using System.IO;
using System.Collections;
using UnityEngine;

public class SyncResLoader
{
    /// <summary>
    /// The status from GetLocalResourceStatus chooses two things: the versioned file name, and
    /// whether the bytes must be decrypted. Returns null and logs a warning when Unity cannot build
    /// a bundle from the bytes.
    /// </summary>
    public static AssetBundle LoadBundle(string resName)
    {
        string filePath = Util.GetAssetPath(resName);
        var status = Singleton<ResService>.Instance.GetLocalResourceStatus(filePath);
        string fileName = Singleton<ResService>.Instance.GetFilePathWithVersion(filePath, status);
        AssetBundle assetBundle = null;
        // Only files whose status is READ_STREAMINGASSETS are decrypted in place before loading;
        // bytes for every other status go to LoadFromMemory unchanged.
        if (status == LocalResourceStatus.READ_STREAMINGASSETS)
        {
            byte[] bytes = File.ReadAllBytes(fileName);
            AssetBundleConfig.DecryptDataRaw(ref bytes);
            assetBundle = AssetBundle.LoadFromMemory(bytes);
        }
        else
        {
            assetBundle = AssetBundle.LoadFromMemory(File.ReadAllBytes(fileName));
        }

        if (assetBundle != null)
        {
            return assetBundle;
        }

        QLog.LogWarning("SyncResLoader: Load AssetBundle Failed. filePath = {0}", filePath);
        return null;
    }

    /// <summary>
    /// 如果预制体包含脚本组件勿用此接口
    /// </summary>
    public static GameObject LoadGameObjectFromBundle(string resName)
    {
        // A null or empty name returns null before any path is resolved or any file is read.
        if (string.IsNullOrEmpty(resName))
            return null;
        GameObject gameObj;
        AssetBundle assetBundle = LoadBundle(resName);
        if (assetBundle != null)
        {
            // The prefab is looked up by its bare file name, so "ui/panel.prefab" asks the bundle
            // for "panel".
            string prefabName = Path.GetFileNameWithoutExtension(resName);
            gameObj = assetBundle.LoadAsset<GameObject>(prefabName);
            // The unload is deferred through UnloadAsync instead of running here, so the bundle
            // stays loaded for two more frames after the prefab is returned.
            Util.StartCoroutineFunc(UnloadAsync(assetBundle));
            return gameObj;
        }
        QLog.LogWarning("SyncResLoader: LoadTextureFromBundle Failed. filePath = {0}", resName);

        return null;
    }
    
    /// <summary>
    /// Yields null twice, which waits two frames, then calls Unload(false). That frees the bundle
    /// itself but keeps objects already loaded from it alive.
    /// </summary>
    private static IEnumerator UnloadAsync(AssetBundle bundle)
    {
        yield return null;
        yield return null;
        bundle.Unload(false);
    }

    public static Texture2D LoadTextureFromBundle(string resName)
    {
        // The cache is keyed by resName; a hit skips the disk entirely.
        Texture2D texture2D = ModelResourceManager.GetInstance().GetCommTexture2D(resName);
        if (texture2D == null)
        {
            AssetBundle assetBundle = LoadBundle(resName);
            if (assetBundle != null)
            {
                // Uses the bundle's mainAsset; if that is not a Texture2D the cast yields null,
                // which is returned without being cached.
                texture2D = assetBundle.mainAsset as Texture2D;
                Util.StartCoroutineFunc(UnloadAsync(assetBundle));

                if (texture2D != null)
                {
                    ModelResourceManager.GetInstance().AddCommTexture2D(resName, texture2D);
                }
                return texture2D;
            }

            QLog.LogWarning("SyncResLoader: LoadTextureFromBundle Failed. filePath = {0}", resName);
            return null;
        }

        return texture2D;
    }

    /// <summary>
    /// 加载工程外部图片
    /// </summary>
    /// <param name="has_alpha"></param>
    /// <returns></returns>
    public static Texture2D LoadTexture(string resName, bool has_alpha = false,
        string defaultResName = "textures/default.png")
    {
        // Reads a plain image file from the "/misc/" folder instead of an asset bundle, and
        // decodes it into a new texture.
        Texture2D texture2D = ModelResourceManager.GetInstance().GetCommTexture2D(resName);
        if (texture2D == null)
        {
            // CommonConst.StringBuffer is shared, so it is emptied before each use; "icons/a.png"
            // becomes "/misc/icons/a.png".
            CommonConst.StringBuffer.Length = 0;
            CommonConst.StringBuffer.AppendFormat("/misc/{0}", resName);
            string fullpath = CommonConst.StringBuffer.ToString();
            LocalResourceStatus status = Singleton<ResService>.Instance.GetLocalResourceStatus(fullpath);
            // 如果文件不存在则加载默认图片
            if (status == LocalResourceStatus.RESOURCE_NOT_FOUND)
            {
                // resName is replaced here, so the fallback texture is named and cached under
                // defaultResName. A later request for the missing name misses the cache and
                // resolves again.
                resName = defaultResName;
                CommonConst.StringBuffer.Length = 0;
                CommonConst.StringBuffer.AppendFormat("/misc/{0}", resName);
                fullpath = CommonConst.StringBuffer.ToString();
            }
            byte[] bytedata = Singleton<ResService>.Instance.ReadFileWithVersion(fullpath);
            if (bytedata != null && bytedata.Length > 0)
            {
                // Without alpha the texture is 16-bit RGB565; with alpha it uses the default
                // format. The 1x1 size is only a placeholder that LoadImage replaces with the
                // image's real size.
                if (!has_alpha)
                {
                    texture2D = new Texture2D(1, 1, TextureFormat.RGB565, false);
                }
                else
                {
                    texture2D = new Texture2D(1, 1);
                }
                texture2D.name = resName;
                texture2D.LoadImage(bytedata);
                // Apply(false, true) uploads without mipmaps and marks the texture no longer
                // readable, dropping its CPU-side copy.
                texture2D.Apply(false, true);
                ModelResourceManager.GetInstance().AddCommTexture2D(resName, texture2D);
                return texture2D;
            }
            QLog.LogWarning("SyncResLoader: Load Texture Failed. filePath = {0}", fullpath);
            return null;
        }
        return texture2D;
    }

    /// <summary>
    /// With getCopy true, a new Material built from the cached one is returned, so the caller can
    /// change it without affecting other users of the shared instance.
    /// </summary>
    public static Material LoadMaterialFromBundle(string resFile, bool getCopy = false)
    {
        Material material = ModelResourceManager.GetInstance().GetCommMaterial(resFile);
        if (material == null)
        {
            AssetBundle assetBundle = LoadBundle(resFile);
            if (assetBundle == null)
            {
                QLog.LogWarning("SyncResLoader: LoadMaterialFromBundle Failed. filePath = {0}", resFile);
                return null;
            }
            material = assetBundle.mainAsset as Material;
            // Unload(false) runs right after mainAsset is read; the material stays valid while the
            // bundle's data is released.
            assetBundle.Unload(false);
            ModelResourceManager.GetInstance().AddCommMaterial(resFile, material);
        }
        if (getCopy)
        {
            return new Material(material);
        }
        return material;
    }

    /// <summary>
    /// Assigns the controller through the ref Animator and returns true only when the bundle loaded
    /// and contained a RuntimeAnimatorController named resName.
    /// </summary>
    public static bool LoadAnimationControllerFromBundle(string resName, string resFile, ref Animator animator)
    {
        AssetBundle assetBundle = LoadBundle(resFile);
        if (assetBundle == null)
        {
            QLog.LogWarning("SyncResLoader: LoadAnimationClipFromBundle Failed. filePath = {0}", resFile);
            return false;
        }
        RuntimeAnimatorController tempCtrl =
            (RuntimeAnimatorController) assetBundle.LoadAsset(resName, typeof(RuntimeAnimatorController));
        assetBundle.Unload(false);
        if (tempCtrl != null)
        {
            animator.runtimeAnimatorController = tempCtrl;
            return true;
        }
        QLog.LogWarning("SyncResLoader: LoadAnimationClipFromBundle can't find a AnimatorController. filePath = {0}", resFile);
        return false;
    }
    /// <summary>
    /// Returns null both when the bundle cannot be loaded and when resName is missing from it or is
    /// not an AnimationClip.
    /// </summary>
    public static AnimationClip LoadAnimationClipFromBundle(string resName, string resFile)
    {
        AssetBundle assetBundle = LoadBundle(resFile);
        if (assetBundle != null)
        {
            AnimationClip tempclip = assetBundle.LoadAsset(resName) as AnimationClip;
            assetBundle.Unload(false);
            return tempclip;
        }
        QLog.LogWarning("SyncResLoader: LoadAnimationClipFromBundle Failed. filePath = {0}", resFile);
        return null;
    }
}
