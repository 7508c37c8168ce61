// Fades a model out from top to bottom over a duration by lowering the reveal amount of its materials, then calls back Lua once.
using UnityEngine;
using LuaInterface;

public class WaveFadeObject : MonoBehaviour
{
    private static readonly int RevealAmountId = Shader.PropertyToID("_RevealAmount");
    private static readonly int WavePowerId = Shader.PropertyToID("_WavePower");
    private static readonly int WaveFreqId = Shader.PropertyToID("_WaveFreq");

    private ModelObject mModel;
    private float mWavePower;
    private float mWaveFreq;
    private float mDuration;
    private float mCurDuration;
    private LuaFunction mCallBack;

    public void SetArg(ModelObject model, float wavePower, float waveFreq, float duration, LuaFunction callBack)
    {
        // Any callback still pending from an earlier fade is disposed here and is never called.
        ClearCallBack();
        mModel = model;
        mWavePower = wavePower;
        mWaveFreq = waveFreq;
        mDuration = duration;
        mCurDuration = 0f;
        mCallBack = callBack;
        enabled = true;
        // The model is shown fully at once, before the first Update runs.
        ApplyReveal(1f);
    }

    public void Update()
    {
        if (mModel == null)
        {
            // With no model the fade stops without calling back; a pending callback waits until
            // the next SetArg or OnDestroy.
            enabled = false;
            return;
        }

        mCurDuration += Time.deltaTime;
        if (mCurDuration < mDuration)
        {
            // The reveal amount falls linearly: with a duration of 2 s, after 0.5 s it is 0.75; a
            // duration of 0 or less skips this step and finishes on the first Update.
            ApplyReveal(1f - mCurDuration / mDuration);
            return;
        }

        ApplyReveal(0f);
        enabled = false;
        if (mCallBack != null)
        {
            // The field is cleared before the call, so the callback runs only once, and a SetArg
            // made from inside it keeps its own new callback.
            LuaFunction callBack = mCallBack;
            mCallBack = null;
            callBack.Call();
            callBack.Dispose();
        }
    }

    private void ApplyReveal(float revealAmount)
    {
        // The model's current materials are fetched again on every call, and each one gets the
        // reveal amount along with the wave settings.
        Material[] mats = mModel != null ? mModel.GetCurrentMaterials() : null;
        if (mats == null)
        {
            return;
        }
        for (int i = 0; i < mats.Length; i++)
        {
            if (mats[i] != null)
            {
                mats[i].SetFloat(RevealAmountId, revealAmount);
                mats[i].SetFloat(WavePowerId, mWavePower);
                mats[i].SetFloat(WaveFreqId, mWaveFreq);
            }
        }
    }

    private void ClearCallBack()
    {
        if (mCallBack != null)
        {
            mCallBack.Dispose();
            mCallBack = null;
        }
    }

    void OnDestroy()
    {
        ClearCallBack();
        mModel = null;
    }
}
