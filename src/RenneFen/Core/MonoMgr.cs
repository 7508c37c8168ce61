/*
 * Provides a static bridge through which the rest of the game reaches services such as resource
 * loading, path lookup, batch downloads, memory and CPU queries, coroutines and garbage
 * collection. Each service is a public delegate field assigned from outside. The matching static
 * method calls that delegate when it is set; otherwise it does nothing or returns a fixed default:
 * null, 0, false, or 1 for the CPU queries. Hooks therefore have to be installed before callers
 * can expect real results. A few helpers work without hooks: path slash handling, MD5 hex digests,
 * the screen diagonal estimate and the rebinding of material shaders on non-Windows platforms.
 */
using System;
using System.Collections;
using System.Collections.Generic;

using UnityEngine;

///全局UnityProxy
public class CommonProxy
{
    /// <summary>
    /// Delegate shapes for the hook fields below. Most names list parameter types and then the
    /// return type: TypeStringString takes a string and returns a string, and TypeNullBool takes
    /// nothing and returns a bool.
    /// </summary>
    public delegate void TypeAddBatchDownload( string[] downloadList, int size, DownloadManager.DownloadAllComplete allCallback, FileType fileType = FileType.NormalFile );
    public delegate void TypeAddBatchDownload2( DiffFileList downloadList, DownloadManager.DownloadAllComplete allCallback, FileType fileType = FileType.NormalFile );
    public delegate void TypeBoolNull( bool flag );
    public delegate void TypeDoubleNull( double time );
    public delegate GameObject TypeGetChild( GameObject go, string name, bool includeSelf = false );
    public delegate string TypeGetHTTPDownloadPath( string url, int version, bool useBakUrl );
    public delegate void TypeIntNull( int weight );
    public delegate GameObject TypeLoadGameObjectFromBundle( string resName );
    public delegate Material TypeLoadMaterialFromBundle( string resFile, bool getCopy );
    public delegate Texture2D TypeLoadTexture( string resName, bool has_alpha, string defaultResName );
    public delegate Texture2D TypeLoadTextureFromBundle( string resName );
    public delegate void TypeLuaFunctionNull( LuaInterface.LuaFunction callBack );
    public delegate bool TypeNullBool();
    public delegate float TypeNullFloat();
    public delegate int TypeNullInt();
    public delegate void TypeNullNull();
    public delegate string TypeNullString();
    public delegate void TypeSetObjectAndChildrenLayer( GameObject gObj, int layer );
    public delegate Coroutine TypeStartCoroutineFunc( IEnumerator func );
    public delegate void TypeStopCoroutineFunc( Coroutine func );
    public delegate byte[] TypeStringBytes( string url );
    public delegate void TypeStringRefStringNull( string key, ref string str );
    public delegate string TypeStringString( string path );
    public delegate string TypeStringStringBoolean( string path, bool encrypt );

    /// <summary>
    /// Cached flag. The setter forwards to the SetbSceneResDownload hook only when the value
    /// changes, so assigning false before any true never reaches the hook, because the field starts
    /// false.
    /// </summary>
    public static bool bSceneResDownload
    {
        get
        {
            return _bSceneResDownload;
        }
        set
        {
            if (value != _bSceneResDownload)
            {
                _bSceneResDownload = value;
                CommonProxy.SetbSceneResDownload( value );
            }
        }
    }
    /// <summary>
    /// Same change-only forwarding as bSceneResDownload, through SetbPlayResDownload.
    /// </summary>
    public static bool bPlayResDownload
    {
        get
        {
            return _bPlayResDownload;
        }
        set
        {
            if ( value != _bPlayResDownload )
            {
                _bPlayResDownload = value;
                CommonProxy.SetbPlayResDownload( value );
            }
        }
    }

    /// <summary>
    /// The getter ignores _IsFullPackage and is true only while ResLocalLevel equals 9999. The
    /// setter stores the flag and forwards changes to SetIsFullPackage without touching
    /// ResLocalLevel.
    /// </summary>
    public static bool IsFullPackage
    {
        get
        {
            return ResLocalLevel == 9999;
        }
        set
        {
            if ( value != _IsFullPackage )
            {
                _IsFullPackage = value;
                CommonProxy.SetIsFullPackage( value );
            }
        }
    }

    /// <summary>
    /// Starts at 0. Changes are stored and forwarded to SetResLevel, and the stored value also
    /// decides what IsFullPackage returns.
    /// </summary>
    public static int ResLocalLevel
    {
        get
        {
            return _ResLevel;
        }
        set
        {
            if ( value != _ResLevel )
            {
                _ResLevel = value;
                CommonProxy.SetResLevel( value );
            }
        }
    }

    /// <summary>
    /// Download size and speed come from optional providers; each of these three properties reads 0
    /// until its provider is assigned.
    /// </summary>
    public static TypeNullFloat GetShowDownSizeFun = null;
    public static float ShowDownSize
    {
        get
        {
            if ( GetShowDownSizeFun != null )
            {
                return GetShowDownSizeFun();
            }
            return 0.0f;
        }
    }

    public static TypeNullFloat GetTotalDownSizeFun = null;
    public static float TotalDownSize
    {
        get
        {
            if ( GetTotalDownSizeFun != null )
            {
                return GetTotalDownSizeFun();
            }
            return 0.0f;
        }
    }

    public static TypeNullFloat GetShowDownSpeedFun = null;
    public static float ShowDownSpeed
    {
        get
        {
            if ( GetShowDownSpeedFun != null )
            {
                return GetShowDownSpeedFun();
            }
            return 0.0f;
        }
    }

    public static string sound_path = "sound";
    public static string lua_key_path = string.Empty;
    public static bool debugUILog = false;
    public static string m_Platform = string.Empty;
    /// <summary>
    /// m_Platform is read by GetPlatForm and HandleMobileResourceShader; it starts empty, which
    /// both treat as unset.
    /// </summary>
    public static string m_data_path = string.Empty;

    public static int ResDownloadTimeoutSecond = 120;
    public static bool BResReadOutSide = false;

    public static string GetOsType(  )
    {
        return CommonProxy.GetPlatForm(  );
    }

    /// <summary>
    /// Returns m_Platform once it holds a non-empty value, and the literal "windows" otherwise;
    /// GetOsType simply forwards here.
    /// </summary>
    public static string GetPlatForm( )
    {
        if( !string.IsNullOrEmpty( m_Platform ) )
        {
            return m_Platform;
        }
        return "windows";
    }

    public static TypeLoadTexture LoadTextureFun = null;
    /// <summary>
    /// Always asks the hook for a texture with alpha and an empty default resource name.
    /// </summary>
    public static Texture2D LoadTexture( string resName )
    {
        if( CommonProxy.LoadTextureFun != null )
        {
            return CommonProxy.LoadTextureFun( resName, true, "" );
        }
        return null;
    }

    public static TypeLoadGameObjectFromBundle LoadGameObjectFromBundleFun = null;
    /// <summary>
    /// LoadGameObjectFromBundleFun(resName)  :从AB中Load的层级
    /// return:  GameObject
    /// </summary>
    public static GameObject LoadGameObjectFromBundle( string resName )
    {
        if ( CommonProxy.LoadGameObjectFromBundleFun != null )
        {
            return CommonProxy.LoadGameObjectFromBundleFun( resName );
        }
        return null;
    }

    public static TypeLoadTextureFromBundle LoadTextureFromBundleFun = null;
    public static Texture2D LoadTextureFromBundle( string resName )
    {
        if (CommonProxy.LoadTextureFromBundleFun != null)
        {
            return CommonProxy.LoadTextureFromBundleFun(resName);
        }
        return null;
    }

    public static TypeLoadMaterialFromBundle LoadMaterialFromBundleFun = null;
    /// <summary>
    /// getCopy defaults to false and is passed to the hook as given.
    /// </summary>
    public static Material LoadMaterialFromBundle( string resFile, bool getCopy = false )
    {
        if ( CommonProxy.LoadMaterialFromBundleFun != null )
        {
            return CommonProxy.LoadMaterialFromBundleFun( resFile, getCopy );
        }
        return null;
    }

    ///垃圾回收
    public static TypeNullNull GCCollectFun = null;
    public static void DoGCCollect()
    {
        if ( CommonProxy.GCCollectFun != null )
        {
            CommonProxy.GCCollectFun();
        }
    }

    //释放无用资源
    public static TypeIntNull UnloadUnusedAssetsFun = null;
    public static void UnloadUnusedAssets( int weight = 1 )
    {
        if ( CommonProxy.UnloadUnusedAssetsFun != null )
        {
            CommonProxy.UnloadUnusedAssetsFun( weight );
        }
    }

    ///开启一个协程,最好不要用不受控的协程.
    public static TypeStartCoroutineFunc StartCoroutineFuncFun = null;
    /// <summary>
    /// Returns null when no coroutine hook is installed, so callers keeping the result must handle
    /// a null Coroutine, which StopCoroutineFunc would then receive.
    /// </summary>
    public static Coroutine StartCoroutineFunc( IEnumerator func )
    {
        if ( CommonProxy.StartCoroutineFuncFun != null )
        {
            return CommonProxy.StartCoroutineFuncFun( func );
        }
        return null;
    }

    public static TypeStopCoroutineFunc StopCoroutineFuncFun = null;
    public static void StopCoroutineFunc( Coroutine func )
    {
        if (CommonProxy.StopCoroutineFuncFun != null)
        {
            CommonProxy.StopCoroutineFuncFun(func);
        }
    }

    //GC触发阈值
    public static TypeIntNull SetGCWeightThresholdFun = null;
    /// <summary>
    /// The threshold is passed through unchecked. SetGCDelayTimeFun below has no wrapper method in
    /// this class, so it has to be invoked directly.
    /// </summary>
    public static void SetGCWeightThreshold( int threshold )
    {
        if ( CommonProxy.SetGCWeightThresholdFun != null )
        {
            CommonProxy.SetGCWeightThresholdFun( threshold );
        }
    }

    public static TypeDoubleNull SetGCDelayTimeFun = null;

    public static TypeSetObjectAndChildrenLayer SetObjectAndChildrenLayerFun = null;
    /// <summary>
    /// Does nothing when the hook is unset, leaving the layers as they were.
    /// </summary>
    public static void SetObjectAndChildrenLayer( GameObject gObj, int layer )
    {
        if (CommonProxy.SetObjectAndChildrenLayerFun != null)
        {
            CommonProxy.SetObjectAndChildrenLayerFun(gObj, layer);
        }
    }

    public static TypeBoolNull DoUnloadUnusedAssetsFun = null;
    public static void DoUnloadUnusedAssets( bool OnlyDoGcCollect = false )
    {
        if ( CommonProxy.DoUnloadUnusedAssetsFun != null )
        {
            CommonProxy.DoUnloadUnusedAssetsFun( OnlyDoGcCollect );
        }
    }

    //-----------------------------------------------

    public static TypeNullNull ResetFun = null;
    public static void Reset()
    {
        if ( CommonProxy.ResetFun != null )
        {
            CommonProxy.ResetFun();
        }
    }

    public static TypeStringString GetFilePathWithVersionFun = null;
    /// <summary>
    /// A null or empty path returns null before the hook is consulted, so the hook never sees such
    /// input.
    /// </summary>
    public static string GetFilePathWithVersion(string path)
    {
        if ( string.IsNullOrEmpty( path ) )
        {
            return null;
        }

        if ( CommonProxy.GetFilePathWithVersionFun != null )
        {
            return CommonProxy.GetFilePathWithVersionFun( path );
        }
        return null;
    }

    public static TypeStringString GetAssetPathFun = null;
    public static string GetAssetPath(string resName)
    {
        if ( CommonProxy.GetAssetPathFun != null )
        {
            return CommonProxy.GetAssetPathFun( resName );
        }
        return null;
    }

    public static TypeStringString GetWritablePathFun = null;
    public static string GetWritablePath(string url)
    {
        if ( CommonProxy.GetWritablePathFun != null )
        {
            return CommonProxy.GetWritablePathFun( url );
        }
        return null;
    }

    public static TypeNullBool IsIos512MFun = null;
    public static bool IsIos512M()
    {
        if ( CommonProxy.IsIos512MFun != null )
        {
            return CommonProxy.IsIos512MFun();
        }
        return false;
    }

    public static TypeStringStringBoolean GetReadOnlyPathFun = null;
    public static string GetReadOnlyPath( string url, bool encrypt)
    {
        if ( CommonProxy.GetReadOnlyPathFun != null )
        {
            return CommonProxy.GetReadOnlyPathFun( url, encrypt );
        }
        return null;
    }

    public static TypeStringString GetReadOnlyPathForLoadFromFileFun = null;
    public static string GetReadOnlyPathForLoadFromFile(string url)
    {
        if (CommonProxy.GetReadOnlyPathForLoadFromFileFun != null)
        {
            return CommonProxy.GetReadOnlyPathForLoadFromFileFun(url);
        }
        return null;
    }

    public static TypeStringString GetReadablePathForLoadFromFileFun = null;
    public static string GetReadAblePathForLoadFromFile( string url )
    {
        if (CommonProxy.GetReadablePathForLoadFromFileFun != null)
        {
            return CommonProxy.GetReadablePathForLoadFromFileFun(url);
        }
        return null;
    }

    public static float GetDeviceScreenSize()
    {
        // The pixel diagonal divided by DPI gives an approximate diagonal in inches, and 100 DPI
        // is assumed when Screen.dpi reports 0. Example: 1920×1080 has a diagonal of about 2203
        // px, which gives 5.0 at 440 DPI or 22.0 with the fallback.
        float screenSize = (float)Math.Sqrt(Screen.width * Screen.width + Screen.height * Screen.height);
        screenSize = screenSize / (Screen.dpi != 0 ? Screen.dpi : 100f);

        return screenSize;
    }

    public static TypeGetHTTPDownloadPath GetHTTPDownloadPathFun = null;
    /// <summary>
    /// useBakUrl defaults to false; url, version and the flag go to the hook unchanged.
    /// </summary>
    public static string GetHTTPDownloadPath( string url, int version, bool useBakUrl = false)
    {
        if ( CommonProxy.GetHTTPDownloadPathFun != null )
        {
            return CommonProxy.GetHTTPDownloadPathFun( url, version, useBakUrl );
        }
        return null;
    }

    /// <summary>
    /// Logs through QLog only when flag is true, passing content and args along together.
    /// </summary>
    public static void Iflog(bool flag, string content, params object[] args)
    {
        if (flag)
        {
            QLog.Log(content, args);
        }
    }

    /// <summary>
    /// Adds a leading slash if one is missing, then replaces each non-overlapping "//" in a single
    /// pass: "a//b" becomes "/a/b", but "a///b" becomes "/a//b".
    /// </summary>
    public static string NormalizePath(string path)
    {
        if (!path.CustomStartsWith("/"))
        {
            path = "/" + path;
        }
        return path.Replace("//", "/");
    }

    public static TypeStringStringBoolean GetReadablePathFun = null;
    /// <summary>
    /// Always passes true as the second argument of the shared two-argument hook type.
    /// </summary>
    public static string GetReadablePath( string url )
    {
        if ( CommonProxy.GetReadablePathFun != null )
        {
            return CommonProxy.GetReadablePathFun( url, true );
        }
        return null;
    }

    public static TypeStringString GetDownStreamPathFun = null;
    public static string GetDownStreamPath( string url )
    {
        if ( CommonProxy.GetDownStreamPathFun != null )
        {
            return CommonProxy.GetDownStreamPathFun( url );
        }
        return null;
    }

    public static TypeStringString GetDownWritablePathFun = null;
    public static string GetDownWritablePath( string url )
    {
        if ( CommonProxy.GetDownWritablePathFun != null )
        {
            return CommonProxy.GetDownWritablePathFun( url );
        }
        return null;
    }

    public static TypeStringString GetDownReadOnlyPathFun = null;
    public static string GetDownReadOnlyPath( string url )
    {
        if ( CommonProxy.GetDownReadOnlyPathFun != null )
        {
            return CommonProxy.GetDownReadOnlyPathFun( url );
        }
        return null;
    }

    /// <summary>
    /// One builder is shared by all three MD5 helpers and emptied at the start of each; the hex
    /// text is copied out with ToString before returning.
    /// </summary>
    private static System.Text.StringBuilder sbmd5file = new System.Text.StringBuilder( 32 );
    /// <summary>
    /// Hashes the file's full contents and returns 32 lowercase hex characters, two per byte of the
    /// 16-byte digest via "x2". Any failure, including a missing file, is rethrown as a plain
    /// Exception that carries only the original message.
    /// </summary>
    public static string Md5file(string file)
    {
        try
        {
            System.IO.FileStream fs = new System.IO.FileStream(file, System.IO.FileMode.Open);
            byte[] retVal = new System.Security.Cryptography.MD5CryptoServiceProvider().ComputeHash(fs);
            fs.Close();

            sbmd5file.Length = 0;
            for (int i = 0; i < retVal.Length; i++)
            {
                sbmd5file.Append(retVal[i].ToString("x2"));
            }

            return sbmd5file.ToString();
        }
        catch (Exception ex)
        {
			throw new Exception("md5file() fail, error:" + ex.Message);
        }
    }

    /// <summary>
    /// Same output format as Md5file; the buffer is taken by ref but never reassigned.
    /// </summary>
    public static string MD5Buffer(ref byte[] buffer)
    {
        try
        {
            byte[] retVal = new System.Security.Cryptography.MD5CryptoServiceProvider().ComputeHash(buffer);

            sbmd5file.Length = 0;
            for (int i = 0; i < retVal.Length; i++)
            {
                sbmd5file.Append(retVal[i].ToString("x2"));
            }

            return sbmd5file.ToString();
        }
        catch (Exception ex)
        {
			throw new Exception("MD5Buffer() fail, error:" + ex.Message);
        }
    }

    /// <summary>
    /// Hashes from the stream's current position to its end; the stream is not closed here.
    /// </summary>
    public static string MD5Stream(ref System.IO.Stream stream)
    {
        try
        {
            byte[] retVal = new System.Security.Cryptography.MD5CryptoServiceProvider().ComputeHash(stream);

            sbmd5file.Length = 0;
            for (int i = 0; i < retVal.Length; i++)
            {
                sbmd5file.Append(retVal[i].ToString("x2"));
            }

            return sbmd5file.ToString();
        }
        catch (Exception ex)
        {
			throw new Exception("MD5Stream() fail, error:" + ex.Message);
        }
    }




    public static TypeStringBytes ReadFileWithVersionFun = null;
    /// <summary>
    /// Returns null both when the hook is unset and when the hook itself returns null, so callers
    /// cannot tell these apart.
    /// </summary>
    public static byte[] ReadFileWithVersion(string path)
    {
        if ( CommonProxy.ReadFileWithVersionFun != null )
        {
            return CommonProxy.ReadFileWithVersionFun( path );
        }
        return null;
    }

    public static TypeStringBytes readBytesFromAssetsFun = null;
    public static byte[] readBytesFromAssets(string path)
    {
        if (CommonProxy.readBytesFromAssetsFun != null)
        {
            return CommonProxy.readBytesFromAssetsFun(path);
        }

        return null;
    }

    public static TypeBoolNull SetIsFullPackageFun = null;
    public static void SetIsFullPackage( bool flag )
    {
        if ( CommonProxy.SetIsFullPackageFun != null )
        {
            CommonProxy.SetIsFullPackageFun( flag );
        }
    }

    public static TypeBoolNull SetbSceneResDownloadFun = null;
    public static void SetbSceneResDownload(bool flag)
    {
        if (CommonProxy.SetbSceneResDownloadFun != null)
        {
            CommonProxy.SetbSceneResDownloadFun(flag);
        }
    }

    public static TypeBoolNull SetbPlayResDownloadFun = null;
    public static void SetbPlayResDownload(bool flag)
    {
        if (CommonProxy.SetbPlayResDownloadFun != null)
        {
            CommonProxy.SetbPlayResDownloadFun(flag);
        }
    }

    public static TypeNullInt getNumberOfCPUCoresFun = null;
    /// <summary>
    /// Falls back to 1 core when no hook is set; getCPUMaxFreqKHz below likewise falls back to 1.
    /// </summary>
    public static int getNumberOfCPUCores()
    {
        if (CommonProxy.getNumberOfCPUCoresFun != null)
        {
            return CommonProxy.getNumberOfCPUCoresFun();
        }
        return 1;
    }

    public static TypeNullInt getCPUMaxFreqKHzFun = null;
    public static int getCPUMaxFreqKHz()
    {
        if (CommonProxy.getCPUMaxFreqKHzFun != null)
        {
            return CommonProxy.getCPUMaxFreqKHzFun();
        }
        return 1;
    }

    public static TypeAddBatchDownload AddBatchDownloadFun = null;
    public static void AddBatchDownload(string[] downloadList, int size, DownloadManager.DownloadAllComplete allCallback, FileType fileType = FileType.NormalFile)
    {
        if (CommonProxy.AddBatchDownloadFun != null)
        {
            CommonProxy.AddBatchDownloadFun(downloadList, size, allCallback, fileType);
        }
    }

    public static TypeNullFloat GetMemoryVailFun = null;
    /// <summary>
    /// Returns 0 without a hook, as do GetUsedMemory and getNativeHeapAllocateSize.
    /// </summary>
    public static float get_memory_vail()
    {
        if (CommonProxy.GetMemoryVailFun != null)
        {
            return CommonProxy.GetMemoryVailFun();
        }
        return 0;
    }

    public static TypeNullInt GetUsedMemoryFun = null;
    public static int GetUsedMemory()
    {
        if (CommonProxy.GetUsedMemoryFun != null)
        {
            return CommonProxy.GetUsedMemoryFun();
        }
        return 0;
    }

    public static TypeNullString getDeviceModelFun = null;
    public static string getDeviceModel()
    {
        if (CommonProxy.getDeviceModelFun != null)
        {
            return CommonProxy.getDeviceModelFun();
        }
        return null;
    }

    public static TypeNullNull ClearLuaPakFun = null;
    public static void ClearLuaPak()
    {
        if (CommonProxy.ClearLuaPakFun != null)
        {
            CommonProxy.ClearLuaPakFun();
        }
    }

    public static TypeNullInt GetLuaPakCountFun = null;
    public static int GetLuaPakCount()
    {
        if (CommonProxy.GetLuaPakCountFun != null)
        {
            return CommonProxy.GetLuaPakCountFun();
        }
        return 0;
    }

    /// <summary>
    /// Hands the Lua callback to the hook as is; without a hook the callback is neither stored nor
    /// disposed here.
    /// </summary>
    public static TypeLuaFunctionNull SetHttpCallBackFun = null;
    public static void SetHttpCallBack(LuaInterface.LuaFunction callBack)
    {
        if (CommonProxy.SetHttpCallBackFun != null)
        {
            CommonProxy.SetHttpCallBackFun(callBack);
        }
    }

    /// <summary>
    /// Removes one leading slash, then applies the same single-pass "//" collapse as NormalizePath,
    /// so "/res//a" becomes "res/a".
    /// </summary>
    public static string StripFirstSplash(string path)
    {
        if (path.CustomStartsWith("/"))
        {
            path = path.Substring(1);
        }
        return path.Replace("//", "/");
    }

    /// <summary>
    /// Backing fields for the change-forwarding properties above; all start at false or 0.
    /// </summary>
    private static bool _bSceneResDownload = false;
    private static bool _bPlayResDownload = false;
    private static bool _IsFullPackage = false;
    private static int _ResLevel = 0;


    public static TypeIntNull SetResLevelFun = null;
    public static void SetResLevel( int num )
    {
        if ( CommonProxy.SetResLevelFun != null )
        {
            CommonProxy.SetResLevelFun( num );
        }
    }

    public static TypeStringRefStringNull ReadLoadingModuleStringFun = null;
    /// <summary>
    /// Without a hook, str keeps whatever value the caller passed in.
    /// </summary>
    public static void ReadLoadingModuleString(string key, ref string str)
    {
        if (CommonProxy.ReadLoadingModuleStringFun != null)
        {
            CommonProxy.ReadLoadingModuleStringFun(key, ref str);
        }
    }

    public static TypeAddBatchDownload2 AddBatchDownload2Fun = null;
    /// <summary>
    /// This overload takes a DiffFileList and goes through its own hook, AddBatchDownload2Fun,
    /// separate from the string-array version.
    /// </summary>
    public static void AddBatchDownload(DiffFileList downloadList, DownloadManager.DownloadAllComplete allCallback, FileType fileType = FileType.NormalFile)
    {
        if (CommonProxy.AddBatchDownload2Fun != null)
        {
            CommonProxy.AddBatchDownload2Fun(downloadList, allCallback, fileType);
        }
    }

    public static string error_url = "";

    public static TypeGetChild GetChildFun = null;
    /// <summary>
    /// includeSelf defaults to false and is passed through; without a hook the lookup yields null
    /// even if the child exists.
    /// </summary>
    public static GameObject GetChild(GameObject go, string name, bool includeSelf = false)
    {
        if (CommonProxy.GetChildFun != null)
        {
            return CommonProxy.GetChildFun(go, name, includeSelf);
        }
        return null;
    }


    public static TypeNullFloat getNativeHeapAllocateSizeFun = null;
    public static float getNativeHeapAllocateSize()
    {
        if (CommonProxy.getNativeHeapAllocateSizeFun != null)
        {
            return CommonProxy.getNativeHeapAllocateSizeFun();
        }
        return 0.0f;
    }

    /// <summary>
    /// On any non-empty platform other than "windows", gathers the materials found under gameObject
    /// and gives each one the shader that Shader.Find returns for its current shader name. On
    /// Windows, or while the platform is unset, it does nothing.
    /// </summary>
    public static void HandleMobileResourceShader(GameObject gameObject)
    {
        if (gameObject == null)
            return;

        // The comparison is ordinal and case-sensitive, so a value such as "Windows" is not
        // treated as "windows" here.
        if (!m_Platform.Equals("windows", StringComparison.Ordinal) && !string.IsNullOrEmpty(m_Platform))
        {
            var comps = gameObject.GetComponentsInChildren<Component>();
            List<Material> materials_to_check = new List<Material>();
            for (int i = 0; i < comps.Length; ++i)
            {
                var comp = comps[i];
                // A particle system's materials come from the Renderer on its own GameObject. That
                // renderer is also a Renderer component in comps, so its materials can be listed
                // twice, and looking the shader up by the same name again gives the same result.
                if (comp is ParticleSystem)
                {
                    //特效特殊处理, 获取它的所有材质
                    var render = (comp as ParticleSystem).gameObject.GetComponent<Renderer>();
                    if(render != null)
                        materials_to_check.AddRange(render.sharedMaterials);
                }
                else if(comp is Renderer)
                {
                    var render = comp as Renderer;
                    // For any other Renderer, including mesh, trail and skinned renderers, the
                    // shared materials are taken, so no per-renderer copies are created.
                    if(render.sharedMaterials != null )
                        materials_to_check.AddRange(render.sharedMaterials);
                }
                else if (comp is MeshRenderer)
                {
                    var render = comp as MeshRenderer;
                    try
                    {
                        if(render.materials != null)
                            materials_to_check.AddRange(render.materials);
                    }
                    catch (System.Exception ex)
                    {
                        QLog.LogWarning(string.Format("{0} prefab object Error :  {1}", gameObject.name, ex));

                        if (render.sharedMaterials != null)
                            materials_to_check.AddRange(render.sharedMaterials);
                    }
                    
                }
                else if (comp is TrailRenderer)
                {
                    var render = comp as TrailRenderer;
                    if(render.materials != null)
                        materials_to_check.AddRange(render.materials);
                }
                else if(comp is SkinnedMeshRenderer)
                {
                    var render = comp as SkinnedMeshRenderer;
                    if(render.sharedMaterials != null)
                        materials_to_check.AddRange(render.sharedMaterials);
                }
            }

            // Null materials and materials without a shader are skipped.
            foreach (var mat in materials_to_check)
            {
                if (mat != null && mat.shader != null)
                {
                    // Assigning the shader changes the shared material asset itself, so every
                    // object that uses it is affected.
                    mat.shader = Shader.Find(mat.shader.name);
                }
            }
        }
    }
}
