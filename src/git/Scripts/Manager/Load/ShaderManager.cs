/*
 * Keeps a name-to-shader registry that the resource layer queries through FindShader after Init
 * installs it. InitAllShader fills the registry via AllShaderLoadManagerEx, and AddShader adds
 * scene shaders directly. Lookups fall back to the "T1/Default" shader when a name is missing.
 * Once loading completes, a fixed table maps certain opaque or cutout shader names to transparent
 * counterparts. Helpers also set global and per-shader LOD limits and global mipmap bias values.
 */
using UnityEngine;
using UnityEngine.Rendering;
using System.Collections.Generic;
using System;
using OpenResource;
using Object = UnityEngine.Object;

public class ShaderManager : Singleton<ShaderManager>
{
    [LuaInterface.DoNotToLua]
    public static int ColorId = Shader.PropertyToID("_Color");
    [LuaInterface.DoNotToLua]
    public static int MainTexId = Shader.PropertyToID("_MainTex");
    [LuaInterface.DoNotToLua]
    public static int AlphaTexId = Shader.PropertyToID("_AlphaTex");
    [LuaInterface.DoNotToLua]
    public static int AlphaTex2Id = Shader.PropertyToID("_AlphaTex2");
    [LuaInterface.DoNotToLua]
    public static int MaskTexId = Shader.PropertyToID("_MaskTex");
    [LuaInterface.DoNotToLua]
    public static int FlowTexId = Shader.PropertyToID("_FlowTex");
    [LuaInterface.DoNotToLua]
    public static int IntensityId = Shader.PropertyToID("_intensity");
    [LuaInterface.DoNotToLua]
    public static int GrayPercentId = Shader.PropertyToID("_GrayPercent");
    [LuaInterface.DoNotToLua]
    public static int CutOffId = Shader.PropertyToID("_Cutoff");
    [LuaInterface.DoNotToLua]
    public static int RimColorId = Shader.PropertyToID("_RimColor");
    [LuaInterface.DoNotToLua]
    public static int RimPower = Shader.PropertyToID("_RimPower");
    [LuaInterface.DoNotToLua]
    public static int NormalMapId = Shader.PropertyToID("_Normal");
    [LuaInterface.DoNotToLua]
    public static int UVStrengthId = Shader.PropertyToID("_UVStrength");
    [LuaInterface.DoNotToLua]
    public static int ColorIntensityId = Shader.PropertyToID("_ColorIntensity");
    [LuaInterface.DoNotToLua]
    public static int DissloveId = Shader.PropertyToID("_Disslove");
    [LuaInterface.DoNotToLua]
    public static int ZeroPosId = Shader.PropertyToID("_ZeroPos");

    #region delegate

    public delegate void AllShaderFindComplete(Object[] allShader);
    public delegate void ShaderFindComplete();
    #endregion

    #region callback

    [LuaInterface.DoNotToLua]
    public AllShaderFindComplete OnAllShaderFind;
    [LuaInterface.DoNotToLua]
    public ShaderFindComplete OnShaderFind;
    #endregion

    [LuaInterface.DoNotToLua]
    public bool mAllShaderLoadComplete = false;

    /// <summary>
    /// Keyed by Shader.name, so a later shader with the same name replaces the earlier one.
    /// </summary>
    private Dictionary<string, Shader> mShaderList = new Dictionary<string, Shader>();

    /// <summary>
    /// Set to the first loaded shader named "T1/Default". It stays null until then, so fallback
    /// lookups can return null before loading finishes.
    /// </summary>
    private Shader mDefaultShader = null;

    /// <summary>
    /// Empty until InitCommUseShader runs at the end of a full shader load.
    /// </summary>
    private Dictionary<string, string> mTransparentDic = new Dictionary<string, string>();

    public Shader SceneTexShader;
    [LuaInterface.DoNotToLua]
    public Shader UITranspartEtcUsingRShader;
    [LuaInterface.DoNotToLua]
    public Shader UITranspartColorShader;
    [LuaInterface.DoNotToLua]
    public Shader SceneSpriteShaderOrder2;
    [LuaInterface.DoNotToLua]
    public Shader SceneSpriteShaderOrder5;
    [LuaInterface.DoNotToLua]
    public Shader SceneSpriteAlphaShaderOrder5;
    [LuaInterface.DoNotToLua]
    public Shader SceneSpriteAlphaShaderOrder6;
    [LuaInterface.DoNotToLua]
    public Shader ScenefloorWaterFlow;
    [LuaInterface.DoNotToLua]
    public Shader ScenefloorWaterFlowAlpha;
    [LuaInterface.DoNotToLua]
    public Shader TK2DModelAlphaShader;

    public static ShaderManager GetInstance()
    {
        return Singleton<ShaderManager>.GetInstance();
    }

    [LuaInterface.DoNotToLua]
    public void Init()
    {
        // Routes every shader lookup made through ResCommon into this registry.
        ResCommon.instance.findShader = Singleton<ShaderManager>.GetInstance().FindShader;
    }

    void InitCommUseShader()
    {
        mTransparentDic = new Dictionary<string, string>
        {
            {"T1/Character/Unlit/Texture", "T1/Character/Unlit/Transparent"},
            {"T1/Character/Unlit/Transparent Cutout", "T1/Character/Unlit/Transparent"},
            {"T1/ModelEffect/FlowLight","T1/ModelEffect/FlowLightTransparent"},
            {"T1/ModelEffect/FlowLightCutout","T1/ModelEffect/FlowLightTransparent"},
            {"T1/ModelEffect/FlowLightOneMask","T1/ModelEffect/FlowLightOneMaskTransparent"},
            {"T1/ModelEffect/FlowLightOneMaskCutout","T1/ModelEffect/FlowLightOneMaskTransparent"},
            {"T1/ModelEffect/FlowLightTwoMask","T1/ModelEffect/FlowLightTwoMaskTransparent"},
            {"T1/ModelEffect/FlowLightTwoMaskCutout","T1/ModelEffect/FlowLightTwoMaskTransparent"},
        };
    }

    [LuaInterface.DoNotToLua]
    public void InitAllShader(string shaderAssetName, ShaderFindComplete onShaderFind = null)
    {
        QLog.Log("ShaderManager Load All");
        // Replaces any earlier callback; passing null means no notification.
        OnShaderFind = onShaderFind;
        AllShaderLoadManagerEx.GetInstance().LoadIndependentShader(shaderAssetName);
        // The listener is set on AllShaderLoadManagerEx, which invokes it from the batch
        // completion with the loaded objects.
        AllShaderLoadManagerEx.GetInstance().OnIndependentShaderLoad = LoadIndependentShaderSuc;
    }

    void LoadIndependentShaderSuc(Object[] allShader)
    {
        // A null or empty result still completes initialisation and fires OnShaderFind.
        if (allShader != null && allShader.Length != 0)
        {
            for (int i = 0; i < allShader.Length; ++i)
            {
                Shader temp = allShader[i] as Shader;
                if (temp == null || temp.name == null)
                    continue;
                mShaderList[temp.name] = temp;
                if (mDefaultShader == null && temp.name.Equals("T1/Default", StringComparison.Ordinal))
                {
                    mDefaultShader = temp;
                }
                // Unsupported shaders are still registered; only a warning is logged.
                if (!temp.isSupported)
                {
                    QLog.LogWarning("Shader is not supported on this graphic card !!! shader = {0}", temp.name);
                }
            }
        }
        InitCommUseShader();
        mAllShaderLoadComplete = true;
        if (OnShaderFind != null) OnShaderFind();
    }

    public Shader FindShader(string shaderName, bool useDefault = true)
    {
        // Null or empty names skip the lookup and go straight to the fallback path.
        if (!string.IsNullOrEmpty(shaderName))
        {
            Shader temp;
            if (mShaderList.TryGetValue(shaderName, out temp))
            {
                return temp;
            }
        }
        // For example, FindShader("Missing") logs an error and returns mDefaultShader, while
        // FindShader("Missing", false) returns null.
        if(useDefault)
        {
            QLog.LogError("cann't find {0} ! use defaultshader !",shaderName);
            return mDefaultShader;
        }
        return null;
    }

   
    public Shader GetDefaultShader()
    {
        return mDefaultShader;
    }

    [LuaInterface.DoNotToLua]
    public void AddShader(Shader shader)
    {
        if (shader != null && shader.name != null)
            mShaderList[shader.name] = shader;
    }

    public bool CheckAllShaderLoadComplete()
    {
        return mAllShaderLoadComplete;
    }

    public Shader GetTransparentVersion(Shader rawShader)
    {
        if(rawShader == null)
        {
            return null;
        }

        string altShaderName;
        string shaderName = rawShader.name;
        // For example, "T1/Character/Unlit/Transparent Cutout" maps to
        // "T1/Character/Unlit/Transparent".
        if(mTransparentDic.TryGetValue(shaderName,out altShaderName))
        {
            Shader altShader = FindShader(altShaderName);
            // If the lookup fell back to the default shader, the original shader is returned
            // instead.
            if(altShader != null && altShader != mDefaultShader)
            {
                return altShader;
            }
        }

        return rawShader;
    }

    public void SetGlobalShaderLOD(int level)
    {
        // Caps the subshader LOD for all shaders that have no per-shader limit.
        Shader.globalMaximumLOD = level;
        QLog.Log("SetGlobalShaderLOD {0}", level);
    }

    /// <summary>
    /// set single Shader LOD
    /// </summary>
    public void SetSingleShaderLOD(string name, int level)
    {
        // useDefault is false so a missing name does not change the default shader's LOD.
        Shader shader = FindShader(name, false);
        if (shader)
        {
            shader.maximumLOD = level;
            return;
        }
        QLog.LogError("SetSingleShaderLOD {0} failed, shader not found. {0}", name);
    }

    public void SetGlobalModelMipmapBias(int bias)
    {
        // Sets a global integer that any shader declaring _gModelMipmapBias can read. The
        // normal-map variant below works the same way.
        Shader.SetGlobalInt("_gModelMipmapBias", bias);
    }

    public void SetGlobalNormalMipmapBias(int bias)
    {
        Shader.SetGlobalInt("_gNormalMipmapBias", bias);
    }
}
