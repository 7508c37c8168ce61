/*
 * Scans the effect asset bundles on disk, creates each effect one at a time, and records which
 * effects contain a renderer with a missing material, an error shader or an absent main texture,
 * and which contain an object whose own active flag is off. checkMissEffect fills file_list and
 * arms mIsCreateSucc. Each OnUpdate call then starts the next effect only after FXCreateSuccess
 * has re-armed that flag, so effects are created and checked strictly one after another.
 * FXCreateSuccess walks the new effect with process, which fills the two static result lists. When
 * file_list is empty, OnUpdate writes both lists to log files under effect_check_file.
 */
using System.Collections.Generic;
using System.IO;
using System.Text;
using UnityEngine;

/**************************************************
*  特效工具类  目前主要功能为检测所有特效中丢失材质和active为false的部件
**************************************************/

public class EffectCheckTest : Singleton<EffectCheckTest>
{
    /// <summary>
    /// Root names of effects with a missing material, an error shader or a missing main texture,
    /// each at most once; any effect left alive in the scene has its name in this list.
    /// </summary>
    public static List<string> miss_mat_prefab_list = new List<string>();
    /// <summary>
    /// Root names of effects in which at least one object in the hierarchy has activeSelf false,
    /// without duplicates.
    /// </summary>
    public static List<string> active_prefab_list = new List<string>();
    /// <summary>
    /// Effect names still waiting to be created, as paths relative to the effect folder without the
    /// bundle extension; OnUpdate takes them from the front.
    /// </summary>
    public static List<string> file_list = new List<string>();
    public static bool mIsUpdate = false;
    public SceneFx.mSuccessCallBack mSuccCallBack;
    /// <summary>
    /// Gate for OnUpdate: true means the previous effect has been checked (or the run has just
    /// started) and the next step may run; OnUpdate clears it at once, so only one effect is in
    /// flight at a time.
    /// </summary>
    bool mIsCreateSucc = false;
    /// <summary>
    /// Parent object for every effect created in this run, so effects kept for missing materials
    /// stay grouped under it.
    /// </summary>
    public GameObject obj;

    /// <summary>
    /// 每一帧 update  效果：文件会被一个一个创建 特效一个个检查
    /// </summary>
    public void checkMissEffect()
    {
        // Selects the bundle sub-folder to scan; only bundles under this platform folder are
        // checked.
        string platform = "windows";

        QLog.Log("checkMissEffect  正在检查中...");

        //丢失材质或贴图的
        miss_mat_prefab_list.Clear();
        //active为false的
        active_prefab_list.Clear();

        file_list.Clear();
        // The path is relative to the current working directory and all sub-folders are searched.
        string[] m_Files = Directory.GetFiles("StreamingAssets/assetbundle/" + platform + "/effect/", "*.prefab.unity3d", SearchOption.AllDirectories);
        obj = new GameObject("Alvar");

        mIsCreateSucc = true;

        for (int i = 0; i < m_Files.Length; ++i)
        {
            // Directory.GetFiles can return backslash separators on Windows, so they are
            // normalised first, otherwise the forward-slash prefix below would not match;
            // StreamingAssets/assetbundle/windows/effect/fire/hit.prefab.unity3d becomes fire/hit.
            string path = m_Files[i].Replace("\\", "/");
            path = path.Replace("StreamingAssets/assetbundle/" + platform + "/effect/", "");
            path = path.Replace(".prefab.unity3d", "");

            // Duplicate names are dropped so each effect is created and checked once.
            if (file_list.Contains(path) == false)
            {
                file_list.Add(path);
            }
        }
        mIsUpdate = true;
    }

    public void OnUpdate()
    {
        // Runs only when armed; if no callback re-arms mIsCreateSucc, processing simply waits.
        if (mIsCreateSucc)
        {
            // Cleared first so this step is not repeated next frame; it stays false after the logs
            // are written, which ends the run, and also after a failed folder creation.
            mIsCreateSucc = false;

            //创建完了
            if (file_list.Count == 0)
            {
                //创建文件
                if (!CreateTargetFolder())
                    return;

                // FileMode.Create overwrites the log of a previous run. This branch is also
                // reached at once when the scan found no files, which produces empty logs.
                FileStream file = new FileStream("effect_check_file/playing_miss_mat_prefab.log", FileMode.Create);
                StreamWriter writer = new StreamWriter(file, Encoding.UTF8);
                foreach (string name in miss_mat_prefab_list)
                {
                    //如果有空格 则取空格之前的字符串
                    if (name.Contains(" "))
                    {
                        // Only the text before the first space is written, so a name such as
                        // "fire_01 extra" is logged as "fire_01".
                        writer.Write(name.Substring(0, name.IndexOf(" ")) + "   丢失了材质或贴图" + "\n");
                    }
                    else
                    {
                        writer.Write(name + "   丢失了材质或贴图" + "\n");
                    }
                }

                writer.Close();
                file.Close();

                QLog.Log("检测成功，文件生成在effect_check_file/playing_miss_mat_prefab.log！！！");

                // The second log lists effects with an inactive object, in the same line format as
                // the first.
                file = new FileStream("effect_check_file/playing_active_prefab.log", FileMode.Create);
                writer = new StreamWriter(file, Encoding.UTF8);
                foreach (string name in active_prefab_list)
                {
                    //如果有空格 则取空格之前的字符串
                    if (name.Contains(" "))
                    {
                        writer.Write(name.Substring(0, name.IndexOf(" ")) + "   存在active为false" + "\n");
                    }
                    else
                    {
                        writer.Write(name + "   存在active为false" + "\n");
                    }
                }

                writer.Close();
                file.Close();

                QLog.Log("检测成功，文件生成在effect_check_file/playing_active_prefab.log！！！");
                return;
            }
            else
            {
                // Takes the first element of the list and removes it, so effects are created in
                // scan order.
                string key = string.Empty;
                foreach (var iter in file_list)
                {
                    key = iter;
                    break;
                }
                file_list.Remove(key);

                QLog.Log(key);

                //创建下一个
                SceneFx fx = CSceneFxManager.GetInstance().CreateSceneFx();
                // The build info is a single static object shared by all SceneFx creations, so it
                // is reset before filling to keep fields from the previous effect from carrying
                // over.
                SceneFx.mSceneBuildInfo.Reset();
                SceneFx.mSceneBuildInfo.fxName = key;
                // The success callback continues the chain: it checks this effect and re-arms
                // mIsCreateSucc for the next OnUpdate.
                SceneFx.mSceneBuildInfo.mSuccessCallBack = FXCreateSuccess;
                fx.Create(SceneFx.mSceneBuildInfo);
                // Keeps every created effect under obj.
                fx.GetGameObject().transform.parent = obj.transform;
            }
        }
    }

    public void FXCreateSuccess(SceneFx fx)
    {
        // Passing the effect root as both arguments makes every finding anywhere in the hierarchy
        // be recorded under the root's name.
        process(fx.GetGameObject(), fx.GetGameObject());

        // Effects with missing materials are left alive under obj for inspection; all others,
        // including those listed only for inactive parts, are destroyed.
        if (miss_mat_prefab_list.Contains(fx.GetGameObject().name) == false)
        {
            fx.Destroy();
            fx = null;
        }

        // Re-arms OnUpdate to create the next effect or, when none remain, to write the logs.
        mIsCreateSucc = true;
    }

    /// <summary>
    /// Checks one object, then recurses into its children with the same root. Each renderer kind is
    /// flagged when its shared material is null, when its shader name contains InternalErrorShader,
    /// or when the material has a _MainTex property whose texture is null; shaders whose name
    /// contains T1/Particles/TransparentRim are exempt from the texture test only.
    /// </summary>
    void process(Object obj, Object root)
    {
        GameObject gobj = obj as GameObject;
        GameObject groot = root as GameObject;
        string root_name = groot.name;
        ParticleSystem particle = gobj.GetComponent<ParticleSystem>();
        MeshRenderer render = gobj.GetComponent<MeshRenderer>();
        LineRenderer LR = gobj.GetComponent<LineRenderer>();
        TrailRenderer TR = gobj.GetComponent<TrailRenderer>();

        // activeSelf reads only this object's own flag, so children under an inactive parent are
        // not flagged for that reason; the parent itself already is.
        if (gobj.activeSelf == false)
        {
            if (active_prefab_list.Contains(root_name) == false)
            {
                active_prefab_list.Add(root_name);
            }
        }

        //mesh
        if (render != null)
        {
            if (render.sharedMaterial == null)
            {
                if (miss_mat_prefab_list.Contains(root_name) == false)
                {
                    miss_mat_prefab_list.Add(root_name);
                }
            }
            else if (render.sharedMaterial.shader.name.Contains("InternalErrorShader"))
            {
                if (miss_mat_prefab_list.Contains(root_name) == false)
                {
                    miss_mat_prefab_list.Add(root_name);
                }
            }
            else if (render.sharedMaterial.shader.name.Contains("InternalErrorShader") == false && render.GetComponent<Renderer>().sharedMaterial.shader.name.Contains("T1/Particles/TransparentRim") == false && render.GetComponent<Renderer>().sharedMaterial.HasProperty("_MainTex"))
            {
                if (render.sharedMaterial.mainTexture == null)
                {
                    if (miss_mat_prefab_list.Contains(root_name) == false)
                    {
                        miss_mat_prefab_list.Add(root_name);
                    }
                }
            }
        }

        //lineReander
        if (LR != null)
        {
            if (LR.sharedMaterial == null)
            {
                if (miss_mat_prefab_list.Contains(root_name) == false)
                {
                    miss_mat_prefab_list.Add(root_name);
                }
            }
            else if (LR.sharedMaterial.shader.name.Contains("InternalErrorShader"))
            {
                if (miss_mat_prefab_list.Contains(root_name) == false)
                {
                    miss_mat_prefab_list.Add(root_name);
                }
            }
            else if (LR.sharedMaterial.shader.name.Contains("InternalErrorShader") == false && LR.GetComponent<Renderer>().sharedMaterial.shader.name.Contains("T1/Particles/TransparentRim") == false && LR.GetComponent<Renderer>().sharedMaterial.HasProperty("_MainTex"))
            {
                if (LR.sharedMaterial.mainTexture == null)
                {
                    if (miss_mat_prefab_list.Contains(root_name) == false)
                    {
                        miss_mat_prefab_list.Add(root_name);
                    }
                }
            }
        }

        //TrailRender
        if (TR != null)
        {
            if (TR.sharedMaterial == null)
            {
                if (miss_mat_prefab_list.Contains(root_name) == false)
                {
                    miss_mat_prefab_list.Add(root_name);
                }
            }
            else if (TR.sharedMaterial.shader.name.Contains("InternalErrorShader"))
            {
                if (miss_mat_prefab_list.Contains(root_name) == false)
                {
                    miss_mat_prefab_list.Add(root_name);
                }
            }
            else if (TR.sharedMaterial.shader.name.Contains("InternalErrorShader") == false && TR.GetComponent<Renderer>().sharedMaterial.shader.name.Contains("T1/Particles/TransparentRim") == false && TR.GetComponent<Renderer>().sharedMaterial.HasProperty("_MainTex"))
            {
                if (TR.sharedMaterial.mainTexture == null)
                {
                    if (miss_mat_prefab_list.Contains(root_name) == false)
                    {
                        miss_mat_prefab_list.Add(root_name);
                    }
                }
            }
        }

        //particle
        if (particle != null && particle.GetComponent<Renderer>().enabled)
        {
            // Particle systems are only checked when their renderer is enabled, so a disabled
            // particle renderer without a material is not reported.
            if (particle.GetComponent<Renderer>().sharedMaterial == null)
            {
                if (miss_mat_prefab_list.Contains(root_name) == false)
                {
                    miss_mat_prefab_list.Add(root_name);
                }
            }
            else if (particle.GetComponent<Renderer>().sharedMaterial.shader.name.Contains("InternalErrorShader"))
            {
                if (miss_mat_prefab_list.Contains(root_name) == false)
                {
                    miss_mat_prefab_list.Add(root_name);
                }
            }
            else if (particle.GetComponent<Renderer>().sharedMaterial.shader.name.Contains("InternalErrorShader") == false && particle.GetComponent<Renderer>().sharedMaterial.shader.name.Contains("T1/Particles/TransparentRim") == false && particle.GetComponent<Renderer>().sharedMaterial.HasProperty("_MainTex"))
            {
                if (particle.GetComponent<Renderer>().sharedMaterial.mainTexture == null)
                {
                    if (miss_mat_prefab_list.Contains(root_name) == false)
                    {
                        miss_mat_prefab_list.Add(root_name);
                        QLog.Log("Alvar ----------");
                    }
                }
            }
        }

        // groot is passed on unchanged so nested findings are attributed to the effect root.
        if (gobj.transform.childCount != 0)
        {
            for (int i = 0; i < gobj.transform.childCount; i++)
            {
                process(gobj.transform.GetChild(i).gameObject, groot);
            }
        }
    }


    /// <summary>
    /// 创建文件夹
    /// </summary>
    /// <returns><c>true</c>, if target folder was created, <c>false</c> otherwise.</returns>
    bool CreateTargetFolder()
    {
        // Directory.CreateDirectory does nothing when the folder already exists, so only a real
        // failure returns false, and the logs are then not written.
        try
        {
            Directory.CreateDirectory("effect_check_file");
        }
        catch
        {
            return false;
        }

        return true;
    }

}
