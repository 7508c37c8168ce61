/*
 * Captures a frame into a reusable screen-sized texture and shows it in a RawImage. It can also
 * save that texture as a PNG under persistentDataPath/Photography, or delete a saved file.
 * DoPhotography must run before SavePhotography, which encodes whatever screenShot holds.
 * DeletePhotography takes the file name that SavePhotography returns.
 */
using UnityEngine;

/// <summary>
/// 拍照功能服务模块
/// </summary>
public class Photography : Singleton<Photography>
{
    /// <summary>
    /// Both sizes are fixed when the singleton is created; later screen size changes are not
    /// reflected.
    /// </summary>
    private Rect screenResolution = new Rect(0f, 0f, Screen.width, Screen.height);
    private Texture2D screenShot = new Texture2D(UnityEngine.Screen.width, UnityEngine.Screen.height, TextureFormat.RGB24, false);

    private string filePath = Application.persistentDataPath + "/Photography/";

    public void DoPhotography(UILib.RawImage rawImage, Camera mainCamera, int width, int height)
    {
        if (rawImage == null)
        {
            return;
        }

        if (mainCamera == null)
        {
            mainCamera = Camera.main;
        }
        QLog.Log("Photography:DoPhotography mainCamera name: " + mainCamera.gameObject.name);
        var postEffect = mainCamera.GetComponent<PostRenderEffect>();
        RenderTexture activeRenderTexture = postEffect.GetPostRenderTexture();
        // Reads from the post effect's render texture. When it has none, reads from a temporary
        // width by height texture with a 24-bit depth buffer.
        activeRenderTexture = (activeRenderTexture == null) ? RenderTexture.GetTemporary(width, height, 24) : activeRenderTexture;

        RenderTexture prevRT = RenderTexture.active;
        RenderTexture.active = activeRenderTexture;
        screenShot.ReadPixels(screenResolution, 0, 0);
        screenShot.Apply();
        // The previous active render texture is restored so later rendering is not redirected.
        RenderTexture.active = prevRT;
        rawImage.texture = screenShot;
        RenderTexture.ReleaseTemporary(activeRenderTexture);
    }

    /// <summary>
    /// 保存图片到本地
    /// </summary>
    public string SavePhotography()
    {
        byte[] bytes = screenShot.EncodeToPNG();
        System.TimeSpan timeSpan = System.DateTime.Now - new System.DateTime(1970, 1, 1, 8, 0, 0, 0);
        // The name uses whole seconds since the fixed epoch built above, measured from local time,
        // and is prefixed below with the screen size, for example 1920_1080_<seconds>.png. Two
        // saves in the same second share a name, and the second overwrites the first.
        string fileName = string.Format("{0}.{1}", (int)timeSpan.TotalSeconds, "png");
        if (!System.IO.Directory.Exists(filePath))
        {
            QLog.Log("Photography:SavePhotography create path is :" + filePath);
            System.IO.Directory.CreateDirectory(filePath);
        }

        fileName = Screen.width.ToString() + "_" + Screen.height.ToString() + "_" + fileName;
        string path = filePath + fileName;
        QLog.Log("Photography:SavePhotography save path is:" + path);
        System.IO.File.WriteAllBytes(path, bytes);
        return fileName;
    }

    /// <summary>
    /// 删除本地保存图片
    /// </summary>
    public void DeletePhotography(string name)
    {
        if (string.IsNullOrEmpty(name))
        {
            QLog.Log("Photography:DeletePhotography not has file name");
            return;
        }

        if (System.IO.Directory.Exists(filePath))
        {
            string path = filePath + name;
            QLog.Log("Photography:DeletePhotography delete path is :" + path);
            // File.Delete does not throw when the file is absent, and nothing happens when the
            // folder is missing.
            System.IO.File.Delete(path);
        }
    }
}
