/*
 * Draws character plane shadows with a second camera living on one shared GameObject that is kept
 * across scene loads. CreatePlaneShadow builds or returns that object's component, and
 * OpenPlaneShadow pushes the shadow color and light direction as global shader values and creates
 * a camera copied from the main camera that draws only the given layers with a replacement shader,
 * after the main camera and without clearing. LateUpdate keeps the camera at the main camera's
 * position and feeds the target model's world-to-local matrix to shaders. Most state is static, so
 * one setup serves the whole game.
 */
using UnityEngine;

public class CharacterPlaneShadow : MonoBehaviour
{
    /// <summary>
    /// Also carries the Camera, which is added to this same object.
    /// </summary>
    static GameObject planeShadowObject;      //Plane shadow camera object
    static int World2ReceiverId;              //_World2Receiver

    public static Camera PlaneShadowCam;

    static public bool OpenHandlePostEffect = true;           //Open handle for render texture size changed        

    ModelObject     mTargetModeldata;         //character model object

    public Vector4 mLightDir;                 //Directional light direction

    [LuaInterface.DoNotToLua]
    public Color mShadowColor;               //Shadow Color

    [LuaInterface.DoNotToLua]
    public bool OpenDebug = false;           //Open Debug mode


    [LuaInterface.DoNotToLua]
    static public bool EnabledShadow;              //Is shadow enable, public for other script

    /// <summary>
    /// Awake runs inside AddComponent, so the id is ready before OpenPlaneShadow is called.
    /// </summary>
    private void Awake()
    {
        World2ReceiverId = Shader.PropertyToID("_World2Receiver");        //the parameter name for character in shadow shader
    }

    public static CharacterPlaneShadow CreatePlaneShadow()
    {
        CharacterPlaneShadow planeShadow;
        if (planeShadowObject == null)
        {
            planeShadowObject = new GameObject("planeShadowCamera");
            GameObject.DontDestroyOnLoad(planeShadowObject);

            planeShadow = planeShadowObject.AddComponent(typeof(CharacterPlaneShadow)) as CharacterPlaneShadow;
        }
        else
        {
            planeShadow = planeShadowObject.GetComponent(typeof(CharacterPlaneShadow)) as CharacterPlaneShadow;
        }

        return planeShadow;
    }
    //return the plane shadow camera
    public static Camera GetPlaneShadowCamera()
    {
        // Returns null while the camera is disabled, which includes after
        // HandlePlaneShadowCamForPostEffect, since that leaves it disabled.
        if (planeShadowObject == null || !planeShadowObject.activeInHierarchy)
        {
            return null;
        }
        if (PlaneShadowCam == null || !PlaneShadowCam.enabled)
        {
            return null;
        }
        return PlaneShadowCam;
    }

    [LuaInterface.DoNotToLua]
    public static bool GetOpenPlaneShadow()
    {
        return CharacterPlaneShadow.EnabledShadow;          
    }

    /// <summary>
    /// Returns false and changes nothing without stencil support, true otherwise. layer becomes the
    /// camera's cullingMask, so it is a layer bitmask. Turning off deactivates the object, so Unity
    /// stops calling Update and LateUpdate and GetPlaneShadowCamera returns null.
    /// </summary>
    public bool OpenPlaneShadow(bool enable, Color shadowColor, Vector4 lightDir, int layer ,ModelObject model)
    {
        if (!HardWareQuality.SupportStencilBuffer())
        {
            return false;
        }

        CharacterPlaneShadow.EnabledShadow = enable;

        if (CharacterPlaneShadow.EnabledShadow)
        {
            this.enabled = true;
            gameObject.SetActive(true);

            mTargetModeldata = (ModelObject)model;
            mShadowColor = shadowColor;
            Shader.SetGlobalColor("_ShadowColor", mShadowColor);                        

            mLightDir = lightDir;
            // Normalizing covers all four components, so a nonzero w shortens the xyz direction.
            mLightDir = mLightDir.normalized;
            Shader.SetGlobalVector("_LightDirection", mLightDir);                   //Set light director for shadow shader

            CreateShadowCamera(layer);
        }
        else
        {
            enable = false;
            gameObject.SetActive(false);
        }

        return true;
    }
  
    /// <summary>
    /// With false only the static flag is cleared and the object stays active; with true the stored
    /// direction and color are pushed again.
    /// </summary>
    public void ResetLightColor(bool enable)
    {
        CharacterPlaneShadow.EnabledShadow = enable;
        if (!enable)
        {
            return;
        }
        mLightDir = mLightDir.normalized;                                  
        Shader.SetGlobalVector("_LightDirection", mLightDir);
        Shader.SetGlobalColor("_ShadowColor", mShadowColor);
    }

    private void Update()
    {
        // Pushing every frame lets direction and color edits in the inspector show at once.
        if (OpenDebug)
        {
            mLightDir = mLightDir.normalized;
            Shader.SetGlobalVector("_LightDirection", mLightDir);
            Shader.SetGlobalColor("_ShadowColor", mShadowColor);
        }
    }

    //Destroy the plane shadow camera
    private void DestroyShadowCamera()
    {
        // The camera's object is planeShadowObject itself, so this destroys the whole shared
        // object, this component included; the cleared statics let CreatePlaneShadow build a new
        // one.
        if (PlaneShadowCam != null)
        {
            GameObject.Destroy(PlaneShadowCam.gameObject);
            CharacterPlaneShadow.PlaneShadowCam = null;

            CharacterPlaneShadow.planeShadowObject = null;
        }
    }

    //Create the plane shadow camera
    private void CreateShadowCamera(int layer)
    {
        // An existing camera only gets the new culling mask.
        if (CharacterPlaneShadow.PlaneShadowCam == null)
        {
            Camera mainCam = ImageEffectManager.GetMainCamera();
            if (mainCam != null)
            {                
                CharacterPlaneShadow.PlaneShadowCam = CharacterPlaneShadow.planeShadowObject.AddComponent<Camera>();
                CharacterPlaneShadow.planeShadowObject.transform.parent = mainCam.transform.parent;       //Fix position offset by foot push
                CharacterPlaneShadow.PlaneShadowCam.CopyFrom(mainCam);                                    //Copy all the settings from main camera
                CharacterPlaneShadow.PlaneShadowCam.depth = CommonConst.PlaneShadowCameraDepth;           //Draw after main camera
                CharacterPlaneShadow.PlaneShadowCam.clearFlags = CameraClearFlags.Nothing;                //Keep the existing image, no clear
                CharacterPlaneShadow.PlaneShadowCam.cullingMask = layer;                                  //Layer for draw
                                                                                                          //  Let the shader replace all the shader
                Shader sh = ShaderManager.GetInstance().FindShader("T1/ModelEffect/ScenePlaneShadow", true);
                // Without the shader the camera stays in place with no replacement shader, and a
                // warning is logged.
                if (sh != null)
                {
                    PlaneShadowCam.SetReplacementShader(sh, string.Empty);
                    return;
                }
                QLog.LogWarning("Open scene plane shadow failed, plane shadow shader is null !");
            }
            else
            {
                QLog.LogWarning("Open scene plane shadow failed, main camera is null.");
                return;
            }
        }
        else
        {
            PlaneShadowCam.cullingMask = layer;
        }

    }

    private void LateUpdate()
    {
        // Relies on mTargetModeldata set by OpenPlaneShadow, and does work only while the main
        // camera's transform hasChanged flag is set.
        if (CharacterPlaneShadow.EnabledShadow)
        {
            GameObject go = mTargetModeldata.GetRootObj();             
            Camera mainCamera = ImageEffectManager.GetMainCamera();		//Get main camera

            if (mainCamera != null && mainCamera.transform.hasChanged && go != null)
            {
                //should by place before camera.copyForm(maincamera), or update not right
                CharacterPlaneShadow.planeShadowObject.transform.position = mainCamera.transform.position;

                if (go.transform.hasChanged)
                {
                    // The matrix is pushed only when the model root has moved.
                    Shader.SetGlobalMatrix(CharacterPlaneShadow.World2ReceiverId, go.transform.worldToLocalMatrix);   
                }
            }
        }
    }

    //Reset the values for cache
    private void Clear()
    {
        DestroyShadowCamera();
        mTargetModeldata = null;
        CharacterPlaneShadow.EnabledShadow = false;
    }

    /// <summary>
    /// EnabledShadow is static, so destroying this component turns the shadow off for every reader
    /// of GetOpenPlaneShadow.
    /// </summary>
    private void OnDestroy()
    {
        Clear();
    }

    //handle plane shadow render texture
    public static void HandlePlaneShadowCamForPostEffect(RenderTexture tex)
    {
        // Disables the camera so it no longer renders by itself, renders it once into tex, and
        // detaches the texture; the caller must repeat this each frame.
        if (CharacterPlaneShadow.OpenHandlePostEffect)
        {
            if (CharacterPlaneShadow.PlaneShadowCam != null)
            {
                CharacterPlaneShadow.PlaneShadowCam.enabled = false;
                CharacterPlaneShadow.PlaneShadowCam.targetTexture = tex;
                CharacterPlaneShadow.PlaneShadowCam.Render();
                CharacterPlaneShadow.PlaneShadowCam.targetTexture = null;
            }            
        }
    }
}
