/*
 * Holds the fast-blur shader keyword and the luminance and blur-factor property IDs, each resolved
 * once through Shader.PropertyToID for reuse when setting materials.
 */
namespace UI
{
    public static class UIShaderConst
    {
        /// <summary>
        /// 启用关键字
        /// </summary>
        public const string Keyword_UNITY_UI_FASTBLUR = "UNITY_UI_FASTBLUR";

        /// <summary>
        /// 照度
        /// </summary>
        public static readonly int Luminance = UnityEngine.Shader.PropertyToID("_Luminance");

        /// <summary>
        /// 模糊采样间距
        /// </summary>
        public static readonly int BlurFactor = UnityEngine.Shader.PropertyToID("_BlurFactor");
    }
}
