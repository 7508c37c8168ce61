/*
 * Gathers shared static settings: layer indices looked up by name at type initialization, resource
 * cache times and counts, reusable StringBuilders, a stack of depth values, and feature switches.
 * Static initializers run in declaration order, so derived values such as PlaneShadowCameraDepth
 * and the height chain depend on where they sit in the file. Moving one above its source would
 * make it read 0. Most fields are public and mutable, and other code reads them directly, as
 * HardWareQuality does with the layer indices when it builds camera cull distances.
 */
using System.Text;
using UnityEngine;
using LuaInterface;

/// <summary>
/// CommonConst.cs
/// </summary>
public class CommonConst
{
    // 全局共用，减少GC
    // 深度越小，越在底层 （StartDepth = -200）
    [DoNotToLua] public static int MainCameraDepth = 0;
    /// <summary>
    /// Computed once from MainCameraDepth at type initialization, so later changes to
    /// MainCameraDepth do not move it.
    /// </summary>
    [DoNotToLua] public static int PlaneShadowCameraDepth = MainCameraDepth + 1;
    /* Layers */
    public static int DefaultLayer = LayerMask.NameToLayer("Default");
    /// <summary>
    /// NameToLayer returns -1 when the project defines no layer of that name, so users must check a
    /// value before indexing with it.
    /// </summary>
    public static int UILowestLayer = LayerMask.NameToLayer("UILowest");
    public static int UIBottomLayer = LayerMask.NameToLayer("UIBottom");
    public static int UINormalLayer = LayerMask.NameToLayer("UI");
    public static int UITopLayer = LayerMask.NameToLayer("UITop");
    public static int UIFullScreenLayer = LayerMask.NameToLayer("UIFullScreen");
    public static int UIHighestLayer = LayerMask.NameToLayer("UIHighest");
    public static int UIPopupLayer = LayerMask.NameToLayer("UIPopup");
    public static int UILoadingLayer = LayerMask.NameToLayer("UILoading");
    public static int UITipsLayer = LayerMask.NameToLayer("UITips");
    public static int TerrainLayer = LayerMask.NameToLayer("Terrain");
    public static int UserLayer = LayerMask.NameToLayer("User");
    public static int PlayerLayer = LayerMask.NameToLayer("Player");
    public static int MonsterLayer = LayerMask.NameToLayer("Monster");
    public static int NpcLayer = LayerMask.NameToLayer("NPC");
    public static int ItemLayer = LayerMask.NameToLayer("ItemObject");
    public static int AvatarLayer = LayerMask.NameToLayer("Avatar");
    public static int EffectLayer = LayerMask.NameToLayer("Effect");
    public static int AttachEffectLayer = LayerMask.NameToLayer("AttachEffect");
    public static int SceneEffectLayer = LayerMask.NameToLayer("SceneEffect");
    /// <summary>
    /// Fixed at -1 rather than looked up, which makes HardWareQuality skip the huge-object cull
    /// distance.
    /// </summary>
    public static int SceneObjHuge = -1;
    public static int AirWallLayer = LayerMask.NameToLayer("AirWall");
    public static int UI3DLayer = LayerMask.NameToLayer("UI_3D");
    public static int SceneObjSmall = LayerMask.NameToLayer("SceneObjSmall");
    public static int SceneObjLarge = LayerMask.NameToLayer("SceneObjLarge");
    public static int WaterLayer = LayerMask.NameToLayer("Water");
    public static int FightingHideEffectLayer = LayerMask.NameToLayer("FightingHideEffect");

    /* 缓存时间 */
    public static float TemplateFactoryCacheTime = 60.0f;
    public static float FactorySubTimeAfterChangeScene = 10f;
    public static float ModelResSubTimeAfterChangeScene = 5f;
    public static float ModelResCacheTime = 60.0f;
    public static float MainRoleResExtraCacheTime = 120.0f;   //主角的额外缓存时间，因为经常要用
    public static float PlayerResExtraCacheTime = 90.0f;      //玩家角色的额外缓存
    public static float PetResExtraCacheTime = 40.0f;          //宠物额外缓存时间
    public static float MountResExtraCacheTime = 60.0f;        //坐骑额外缓存时间
    public static float WingResExtraCacheTime = 60.0f;        //翅膀额外缓存时间
    public static int TemplateFactoryWarningCount = 3;
    public static float SceneTileResCacheTime = 30.0f;
    public static float SceneTileResCheckTime = 5f;
    public static float UI3DResCacheTime = 900f;
    public static int SceneTileResMaxCacheCnt = 50;
    public static int SceneTileResMinCacheCnt = 25;  //当缓存数目超过最小值，立即检查，删除头部资源
    public static int SceneConfigMinCachecCnt = 8;
    public static float SceneConfigCacheTime = 1200f;
    public static float SceneConfigCheckTime = 600f;

    public static int MaxGameObjectReleaseOneFrame = 4; // 每一帧删除GameObject的数目

    //ui assetbundle 60秒 自动释放(这里未配置框架 写死)
    public static int MaxUIAssetBundleCacheTime = 60;

    /// <summary>
    /// Each user resets Length to 0, appends, and converts to a string before anyone else resets
    /// the builder. StringBuilder has no locking, so two threads sharing one would interleave their
    /// text.
    /// </summary>
    public static StringBuilder StringBuffer = new StringBuilder(400);
    public static StringBuilder LogStringBuffer = new StringBuilder(400);
    public static StringBuilder TmpDownloadStringBuffer = new StringBuilder(400);   // 留给增量下载包使用

    //图层深度
    public static int StartHeight = -200;
    public static int deltaHeight = 20;
    /// <summary>
    /// Each value sits deltaHeight above the previous one: -180, -160, then -140 for water display,
    /// -120 terrain, -100 water, -80 shadow, and -60 and -40 for the two terrain effect levels.
    /// </summary>
    public static int BackGroundHeight_1 = StartHeight + deltaHeight;
    public static int BackGroundHeight_2 = BackGroundHeight_1 + deltaHeight;
    public static int WaterShowHeight = BackGroundHeight_2 + deltaHeight;
    public static int TerrainHeight = WaterShowHeight + deltaHeight;
    public static int WaterHeight = TerrainHeight + deltaHeight;
    public static int ShadowHeight = WaterHeight + deltaHeight;
    public static int TerrainEffectHeight_1 = ShadowHeight + deltaHeight;
    public static int TerrainEffectHeight_2 = TerrainEffectHeight_1 + deltaHeight;
    public static int BatchCallBackCntEachFrame = 1;

    //bundle加载
    public static int MaxConcurrentWWWCnt = 3;
    public static bool UseWWWLoadAssetBundle = false;

    public static int AutoHandleUnLoadUnusedAssetTime = 3000;

    /*特效和内存相关的问题*/
    public static bool ForceEffectTextureShare = true;

    //纹理解码
    public static int TextureDecodeInThreadSizeThreshold = 129; // 要小于该阈值之内的生成

    // webp开关
    public static bool Scene2dUseWebp = true;
    public static bool EffectUseWebp = true;
    public static bool UIUseWebp = true;
    public static bool ModelUseWebp = true;

    // 统计相关功能开关
    public static bool EnableStatDebugInfo = false;

    public static bool OpenFPSPanel = false;

    // 模型绑定骨骼列表
    public static string[] ModelBindBone = new string[] { "Bip_Spine1", "Bip_L_Hand", "Bip_R_Hand", "wing", "pf" };
    public static int BackGDownloadCntPerF = 10;   // 后台下载数，每帧

    //是否使用2D补光
    public static bool Use2DHeadLight = false;

    //用于检查avatar有没有被泄漏使用
    public static bool CheckAvatarLeak = false;
    //开启异步加载动作
    public static bool OpenAsyncLoadAnimation = true;
}
