/*
 * Holds device facts and three QualityInfo presets in static state, and applies the preset of the
 * player's chosen level to Unity. Init copies hardware values from SystemInfo and Unity3DHelper
 * for logging and feature checks. The presets are installed through the Set...QualityInfo methods.
 * SetPlayerQualityLevel then clamps and stores the level, switches Unity's quality level, sets the
 * main camera's far clip and per-layer cull distances, passes the GC threshold to xClientProxy and
 * sets the pixel light count. Getters such as GetTargetFrameRate read from whichever preset
 * matches the stored level.
 */
using UnityEngine;

/// <summary>
/// 存储设备硬件信息
/// </summary>

public class HardWareQuality
{
    /// <summary>
    /// Values run from 0 to 2, the range both level setters clamp to; SetQualitySetting adds 1 to
    /// get Unity's quality index.
    /// </summary>
    public enum QualityLevelType
    {
        Low = 0,
        Medium = 1,
        High = 2,
    }

    // 质量相关信息
    public class QualityInfo
    {
        /// <summary>
        /// The layer distances become entries in the camera's layerCullDistances, where Unity
        /// treats an entry of 0 as culling at the far clip plane.
        /// </summary>
        public float mCameraClipFar = 120f;                   // 相机裁剪远
        public float mTerrainLayerCullDistance = 45f;           // 地形层裁剪
        public float mObjectLayerClipDistance = 35f;           // Object层裁剪
        public float mMonsterLayerCullDistance = 35f;           // 怪物层裁剪
        public float mNPCLayerCullDistance = 35f;           // NPC层裁剪
        public float mStaticEffectLayerCullDistance = 30f;           // 特效层裁剪
        public float mSceneObjSmallLayerCullDistance = 55f;           // 场景小物件裁剪
        public float mSceneObjLargeLayerCullDistance = 85f;           // 场景大物件裁剪
        public float mSceneObjHugeLayerCullDistance = 150f;           // 场景超大物件裁剪
        public float mSceneFightingHideEffectCullDistance = 20f;           // 场景内打斗时隐藏的特效裁剪
        public float mSceneAttachEffectDistance = 20f;       //场景中绑在特效
        public int mTargetFrameRate = 30;        // 目标帧率
        /// <summary>
        /// Read by GetParticleBalanceCount from the preset of the current level.
        /// </summary>
        public short mParticleBalanceCount = 60;

        // 表演相关
        public float mFxUpdateFrequency = 30f;
        public float mFxTemplateLiveTime = 60f;
        public float mUpdateFrequency = 20.0f;
        public float mWornTime = 180f;
        //场景特效的AOI
        public Vector2 mSceneEffectAoiRadis = new Vector2(70f, 80f);

        public int mSceneEffectCount = 20;
        public int mPlayerCount = 20;
        public int mPlayerWingCount = 20;

        // gc相关
        public float mMemoryVailRatio = 0.2f;
        public float mMemoryBaselineRatio = -1.0f;  //基线
        /// <summary>
        /// Passed to xClientProxy.SetGCWeightThreshold each time SetPlayerQualityLevel runs.
        /// </summary>
        public int mGCWeightThreshold = 400;        //GC阈值
    }

    /// <summary>
    /// All members are static, so no instance is created.
    /// </summary>
    private HardWareQuality() { }

    public static void Init()
    {
        processorType = SystemInfo.processorType;
        deviceModel = deviceModel = SystemInfo.deviceModel;
        processorCount = SystemInfo.processorCount;
        cpuCores = Unity3DHelper.getNumberOfCPUCores();
        // Converts kHz to the MHz value printed in logs by dividing by 1024, so 2,048,000 kHz
        // becomes 2000.
        processorFreq = Unity3DHelper.getCPUMaxFreqKHz() / 1024.0f;
        graphicsDeviceName = SystemInfo.graphicsDeviceName;
        graphicsDeviceVersion = SystemInfo.graphicsDeviceVersion;
        systemMemorySize = SystemInfo.systemMemorySize;
        graphicsMemorySize = SystemInfo.graphicsMemorySize;
        supportImageEffects = SystemInfo.supportsImageEffects;
        supportRenderTexture = SystemInfo.supportsRenderTextures;
        supportStencilBuffer = SystemInfo.supportsStencil;
    }

    //注意QLog尽量输出一行
    public static void PrintDeviceInfo()
    {
        QLog.Log("This Device's cpuName = {0}, devcieModel = {1}", processorType, deviceModel);
        QLog.Log("processorCount = {0}, cpuCores = {1}, processorFreq = {2}(MHz)", processorCount, cpuCores, processorFreq.ToString("f2"));
        // Init never assigns graphicsPixelFillrate, so this prints the field's initial 0 unless it
        // was assigned.
        QLog.Log("graphicsDeviceName = {0}, graphicsDeviceVersion = {1}, graphicsPixelFillrate = {2}", graphicsDeviceName, graphicsDeviceVersion, graphicsPixelFillrate);
        QLog.Log("systemMemorySize = {0}, graphicsMemorySize = {1}", systemMemorySize, graphicsMemorySize);
        QLog.Log("SupportImmageEffct = {0}, SupportRenderTexture = {1}, SupportStencilBuffer = {2} supportsInstancing = {3}",
            supportImageEffects, supportRenderTexture, supportStencilBuffer, SystemInfo.supportsInstancing);
        QLog.Log("anisotropicFiltering = {0}, antiAliasing = {1}, QualityLevel = {2}",
            QualitySettings.anisotropicFiltering, QualitySettings.antiAliasing, QualitySettings.GetQualityLevel());
    }

    public static string GetDeviceHareWareInfo()
    {
        // Reuses the shared CommonConst.StringBuffer, so callers must take the returned string
        // before another user resets the buffer. The last line has no trailing newline.
        CommonConst.StringBuffer.Length = 0;
        CommonConst.StringBuffer.AppendFormat("This Device's cpuName = {0}, devcieModel = {1}\n", processorType, deviceModel);
        CommonConst.StringBuffer.AppendFormat("processorCount = {0}, cpuCores = {1}, processorFreq = {2}(MHz)\n", processorCount, cpuCores, processorFreq.ToString("f2"));
        CommonConst.StringBuffer.AppendFormat("graphicsDeviceName = {0}, graphicsDeviceVersion = {1}, graphicsPixelFillrate = {2}\n", graphicsDeviceName, graphicsDeviceVersion, graphicsPixelFillrate);
        CommonConst.StringBuffer.AppendFormat("systemMemorySize = {0}, graphicsMemorySize = {1}", systemMemorySize, graphicsMemorySize);

        return CommonConst.StringBuffer.ToString();
    }

    public static void SetFirstQualityLevel(int level)
    {
        // Clamps into Low..High, so 5 becomes High and -1 becomes Low. Only the stored first level
        // changes; no settings are applied.
        if (level > (int)QualityLevelType.High)
        {
            level = (int)QualityLevelType.High;
        }
        if (level < (int)QualityLevelType.Low)
        {
            level = (int)QualityLevelType.Low;
        }
        mFirstQualityLevel = (QualityLevelType)level;
        QLog.Log("---------FirstQualityLevel: {0} -level ---------------", mFirstQualityLevel.ToString());
    }

    public static void SetScriptFrame(int targeFrame)
    {
        // Converts frames per second to seconds per frame, so 30 gives about 0.0333. Float
        // division by 0 gives infinity rather than throwing.
        scriptUpdateDelta = 1.0f / targeFrame;
    }

    // level (0-2)
    public static void SetPlayerQualityLevel(int level)
    {
        // Any exception in the steps below is logged as a warning. The level is stored before
        // those steps run, so a failure leaves the new level set while the later steps are
        // skipped.
        try
        {
            if (level > (int)QualityLevelType.High)
            {
                level = (int)QualityLevelType.High;
            }
            if (level < (int)QualityLevelType.Low)
            {
                level = (int)QualityLevelType.Low;
            }
            mPlayerQualityLevel = (QualityLevelType)level;
            QLog.Log("---------PlayerQualityLevel: {0} -level ---------------", mPlayerQualityLevel.ToString());

            // The pixel light count is set last because switching Unity's quality level applies
            // that level's own pixel light count.
            SetQualitySetting();
            SetCameraQuality();
            SetQualityRelateProperty();
            SetPixelLightCount(2);

        }
        catch (System.Exception ex)
        {
            QLog.LogWarning(ex.Message.ToString());
        }
    }

    public static void SetPixelLightCount(int count)
    {
        QualitySettings.pixelLightCount = count;
    }

    private static void SetQualitySetting()
    {
        // Low maps to Unity quality index 1, Medium to 2 and High to 3, so index 0 is never
        // selected here.
        QualitySettings.SetQualityLevel((int)mPlayerQualityLevel + 1);
    }

    //设置相机阴影质量
    public static void SetCameraQuality()
    {
        // Uses the preset of the stored player level, so it matches the level set just before when
        // called from SetPlayerQualityLevel.
        QualityInfo info = GetQualityInfo();

        //设置裁剪
        Camera camera = Camera.main;
        // Without an enabled camera tagged MainCamera, nothing changes.
        if (camera != null)
        {
            camera.farClipPlane = info.mCameraClipFar;

            //会根据距离检测
            int terrainLayer = CommonConst.TerrainLayer;
            int mainEffectLayer = CommonConst.EffectLayer;
            int monsterLayer = CommonConst.MonsterLayer;
            int npcLayer = CommonConst.NpcLayer;
            int objectLayer = CommonConst.ItemLayer;
            int sceneObjSmallLayer = CommonConst.SceneObjSmall;
            int sceneObjLargeLayer = CommonConst.SceneObjLarge;
            int sceneFightingHideEffectdLayer = CommonConst.FightingHideEffectLayer;
            int attachEffectLayer = CommonConst.AttachEffectLayer;
            int sceneObjHugeLayer = CommonConst.SceneObjHuge;
            // One entry per Unity layer, 32 in all. Layers left at 0 are culled at the far clip
            // plane.
            float[] layerCullDistancesArray = new float[32];

            // Layer lookups yield -1 for names the project does not define, which is not a valid
            // index, so each one is checked first.
            if (terrainLayer >= 0)
            {
                layerCullDistancesArray[terrainLayer] = info.mTerrainLayerCullDistance;
            }
            if (mainEffectLayer >= 0)
            {
                layerCullDistancesArray[mainEffectLayer] = info.mStaticEffectLayerCullDistance;
            }
            if (monsterLayer >= 0)
            {
                layerCullDistancesArray[monsterLayer] = info.mMonsterLayerCullDistance;
            }
            if (npcLayer >= 0)
            {
                layerCullDistancesArray[npcLayer] = info.mNPCLayerCullDistance;
            }
            if (objectLayer >= 0)
            {
                layerCullDistancesArray[objectLayer] = info.mObjectLayerClipDistance;
            }
            if (sceneObjSmallLayer >= 0)
            {
                layerCullDistancesArray[sceneObjSmallLayer] = info.mSceneObjSmallLayerCullDistance;
            }
            if (sceneObjLargeLayer >= 0)
            {
                layerCullDistancesArray[sceneObjLargeLayer] = info.mSceneObjLargeLayerCullDistance;
            }
            layerCullDistancesArray[sceneFightingHideEffectdLayer] = info.mSceneFightingHideEffectCullDistance;
            layerCullDistancesArray[attachEffectLayer] = info.mSceneAttachEffectDistance;

            // SceneObjHuge is fixed at -1 in CommonConst, so this distance is not applied while
            // that holds.
            if (sceneObjHugeLayer > 0)
            {
                layerCullDistancesArray[sceneObjHugeLayer] = info.mSceneObjHugeLayerCullDistance;
            }
            // The whole array is assigned in one step, replacing any earlier per-layer distances
            // on this camera.
            camera.layerCullDistances = layerCullDistancesArray;
        }
    }

    private static void SetQualityRelateProperty()
    {
        xClientProxy.SetGCWeightThreshold(GetGCWeightThreshold());
    }

    /// <summary>
    /// Presets are stored by reference. Getters see a new preset at once, but camera and Unity
    /// settings change only on the next SetPlayerQualityLevel or SetCameraQuality call.
    /// </summary>
    public static void SetHighQualityInfo(QualityInfo high)
    {
        mHighQuality = high;
    }

    public static void SetMediumQualityInfo(QualityInfo medium)
    {
        mMediumQuality = medium;
    }

    public static void SetLowQualityInfo(QualityInfo low)
    {
        mLowQuality = low;
    }

    public static QualityInfo GetQualityInfo()
    {
        // Any value outside the three defined levels falls back to the Low preset.
        if (mPlayerQualityLevel == QualityLevelType.High)
        {
            return mHighQuality;
        }
        else if (mPlayerQualityLevel == QualityLevelType.Medium)
        {
            return mMediumQuality;
        }
        else if (mPlayerQualityLevel == QualityLevelType.Low)
        {
            return mLowQuality;
        }

        return mLowQuality;
    }

    public static QualityLevelType GetPlayerQualityLevel()
    {
        return mPlayerQualityLevel;
    }

    public static QualityLevelType GetFirstQualityLevel()
    {
        return mFirstQualityLevel;
    }

    //获取质量信息
    public static short GetParticleBalanceCount()
    {
        return GetQualityInfo().mParticleBalanceCount;
    }

    public static int GetTargetFrameRate()
    {
        return GetQualityInfo().mTargetFrameRate;
    }

    public static int GetGCWeightThreshold()
    {
        return GetQualityInfo().mGCWeightThreshold;
    }

    public static int GetParseSceneMatCntPerFrame()
    {
        // High and Medium parse 2 scene materials per frame; Low and any other value parse 1.
        if (mPlayerQualityLevel == QualityLevelType.High)
        {
            return 2;
        }
        else if (mPlayerQualityLevel == QualityLevelType.Medium)
        {
            return 2;
        }

        return 1;
    }

    /// <summary>
    /// Requires both flags captured by Init; before Init runs, both default to true.
    /// </summary>
    public static bool SupportImageEffects()
    {
        //运行光影效果的条件 1:支持GPU使用图像效果；2：支持生成自定义渲染纹理
        return supportImageEffects && supportRenderTexture;
    }

    public static bool SupportStencilBuffer()
    {
        // Holds the integer copied from SystemInfo.supportsStencil; any positive value counts as
        // supported.
        return supportStencilBuffer > 0;
    }

    public static void SetAntiAliasing(int level)
    {
        // Unity accepts 0, 2, 4 or 8 samples here.
        QualitySettings.antiAliasing = level;
        QLog.Log("---------SetAntiAliasing: {0} -level ---------------", level.ToString());
    }

    public static QualityInfo mHighQuality = new QualityInfo();
    public static QualityInfo mMediumQuality = new QualityInfo();
    public static QualityInfo mLowQuality = new QualityInfo();
    public static string deviceModel = string.Empty;
    public static string processorType = string.Empty;
    public static int processorCount = 0;
    public static int cpuCores = 0;
    public static double processorFreq = 0.0;
    public static int systemMemorySize = 0;
    public static string graphicsDeviceVersion = string.Empty;
    public static string graphicsDeviceName = string.Empty;
    public static int graphicsMemorySize = 0;
    public static int graphicsPixelFillrate = 0;
    public static bool supportImageEffects = true;
    public static bool supportRenderTexture = true;
    public static int supportStencilBuffer = 1;
    /// <summary>
    /// Stays 0 until SetScriptFrame is called.
    /// </summary>
    public static float scriptUpdateDelta = 0.0f;

    // 质量等级
    private static QualityLevelType mPlayerQualityLevel;
    /// <summary>
    /// mPlayerQualityLevel starts as Low, the enum's 0. mFirstQualityLevel is only recorded and
    /// read back; this class never applies it.
    /// </summary>
    private static QualityLevelType mFirstQualityLevel;

    // CPU质量
    private static QualityLevelType mCpuQuality;

    // Memory质量
    private static QualityLevelType mMemoryQuality;
}
