/*
 * Plays a dissolve effect on a model by swapping in dissolve materials and stepping a shader value
 * each frame until it passes an end value, then runs an optional Lua callback once. SetArg builds
 * one material per copy material from a template loaded from a bundle, keeps each main texture,
 * and installs the new materials on the model. Update writes the stepped value into every current
 * material. Disabling or destroying the component clears the model and callback references.
 */
using UnityEngine;

using LuaInterface;

public class DynamicDisslove : MonoBehaviour
{
    ModelObject modelData;
    private LuaFunction luaCallback;
    private bool bigEndFlag;

    private float dissloveSpeed;
    private float curDisslove;
    private float endDisslove;
    public void Update()
    {
        if ( this.modelData != null )
        {
            // The value moves by dissloveSpeed per frame, not per second. Example: start 0, end 1
            // and speed 0.25 write 0.25, 0.5, 0.75 and 1.0, and the effect finishes on the fifth
            // frame at 1.25, because IsFinished needs the end value to be passed strictly.
            this.curDisslove += this.dissloveSpeed;
            if ( this.IsFinished() )
            {
                if ( this.luaCallback != null )
                {
                    this.luaCallback.Call();
                    // The callback may disable this component, and Clear in OnDisable then nulls
                    // the field, hence the second check.
                    if ( this.luaCallback != null )
                    {
                        this.luaCallback.Dispose();
                        this.luaCallback = null;
                    }
                }
                this.enabled = false;
            }
            else
            {
                Material[] mats = this.modelData.GetCurrentMaterials();
                int matNum = mats.Length;
                for ( int index = 0; index < matNum; ++index )
                {
                    if ( mats[index] != null )
                    {
                        mats[index].SetFloat(ShaderManager.DissloveId, this.curDisslove);
                    }
                }
            }
        }
    }

    public void SetArg( ModelObject model, float speed, float startValue, float endValue, Vector4 zeroPos, string matBundlePath, LuaFunction callBack )
    {
        this.modelData = model;
        this.dissloveSpeed = speed;
        this.curDisslove = startValue;
        this.endDisslove = endValue;
        this.luaCallback = callBack;
        // The sign of speed fixes the direction: a positive speed finishes above endValue, while
        // zero or a negative speed finishes below it.
        if ( speed > 0 )
        {
            bigEndFlag = true;
        }
        else
        {
            bigEndFlag = false;
        }
        Material matTemp = SyncResLoader.LoadMaterialFromBundle( matBundlePath );
        if ( matTemp != null )
        {
            Material[] mats = this.modelData.GetCopyMaterials();
            int matNum = mats.Length;
            Material[] newMats = new Material[matNum];
            for ( int index = 0; index < matNum; ++index )
            {
                newMats[index] = new Material( matTemp );
                newMats[index].mainTexture = mats[index].mainTexture;
                newMats[index].SetFloat( ShaderManager.DissloveId, this.curDisslove );
                newMats[index].SetVector(ShaderManager.ZeroPosId, zeroPos);
            }
            this.modelData.SetCurrentMaterials( newMats );
            this.enabled = true;
        }
        else
        {
            this.enabled = false;
        }
    }

    bool IsFinished()
    {
        if ( bigEndFlag )
        {
            return this.curDisslove > this.endDisslove;
        }
        else
        {
            return this.curDisslove < this.endDisslove;
        }
    }

    public void Clear()
    {
        this.modelData = null;
        this.luaCallback = null;
    }

    void OnDisable()
    {
        this.Clear();
    }

    void OnDestroy()
    {
        this.Clear();
    }
}
