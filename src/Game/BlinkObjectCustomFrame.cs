/*
 * Steps a model's material intensity through a keyframe table shared by every instance.
 * SetCustomeFrameList checks and stores frame numbers with target intensities, SetArg binds a
 * model and aims at the first keyframe, and each OnUpdate call advances one frame. Between
 * keyframes intensity moves in equal steps; at each keyframe the exact value is written, and after
 * the last one SetEnable(false) writes 1.0 back and resets the counters.
 */
using UnityEngine;
using LuaInterface;

public class BlinkObjectCustomFrame : MonoBehaviour {

    [DoNotToLua]
    public void OnUpdate()
    {
        if (this.modelData != null)
        {
            Material[] matList = modelData.GetCopyMaterials();
            if (matList != null)
            {
                curFrame = curFrame + 1;              //  1 has ++ when enter update function
                // Writing the keyframe value exactly keeps rounding from the per-frame steps from
                // carrying into the next segment.
                if (curFrame >= nextFrame)
                {
                    for (int i = 0; i < matList.Length; ++i)
                    {
                        if (matList[i] != null)
                        {
                            matList[i].SetFloat(ShaderManager.IntensityId, nextIntensity);
                        }
                    }

                    curIndex = curIndex + 1;
                    if (curIndex >= frameCount)
                    {
                        //End
                        this.SetEnable(false);
                    }
                    else
                    {
                        //move to next Index
                        MoveToNextIndex();
                    }
                }
                else
                {
                    // (0 ~ d)
                    curIntensity += curDeltaIntensity;                 
                    for (int i = 0; i < matList.Length; ++i)
                    {
                        if (matList[i] != null)
                        {
                            matList[i].SetFloat(ShaderManager.IntensityId, curIntensity);
                        }
                    }
                }
            }
            else
            {
                // A model with no materials ends the effect at once.
                SetEnable(false);
            }
        }
    }


    /// <summary>
    /// Starts the next segment from the previous keyframe value. Example: from keyframe (10, 3) to
    /// (20, 1) the step is (1 - 3) / (20 - 10) = -0.2 per frame.
    /// </summary>
    private void MoveToNextIndex()
    {
        int prevFrame = nextFrame;
        float prevIntensity = nextIntensity;
        curIntensity = nextIntensity;
        nextFrame = frameList[curIndex];
        nextIntensity = frameToIntensityList[curIndex];
        curDeltaIntensity = (nextIntensity - prevIntensity) / (nextFrame - prevFrame);

    }

    /// <summary>
    /// Turning on requires a stored table and a first material with the intensity property; turning
    /// off resets counters and writes 1.0 only while a model is set.
    /// </summary>
    [DoNotToLua]
    public void SetEnable(bool flag)
    {
        if (flag)
        {
            if (!hasInit)
            {
                QLog.LogWarning("Set custom frame list before use BlinkObjectCustomFrame effect !!!");
                this.enabled = false;
                return;
            }

            if (this.modelData != null)
            {
                Material[] matList = modelData.GetCopyMaterials();
                if (matList == null || matList.Length <= 0 || !matList[0].HasProperty(ShaderManager.IntensityId))
                {
                    this.enabled = false;
                    return;
                }
                this.enabled = true;
            }
        }
        else
        {
            if (this.modelData != null)
            {
                Material[] matList = modelData.GetCopyMaterials();
                curIndex = 0;
                curFrame = 0;
                this.enabled = false;
                if (matList != null)
                {
                    for (int i = 0; i < matList.Length; ++i)
                    {
                        if (matList[i] != null)
                        {
                            matList[i].SetFloat(ShaderManager.IntensityId, 1.0f);
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// SetCustomeFrameList must have succeeded first, since MoveToNextIndex reads the first table
    /// entry; counters restart so the first segment runs from frame 0.
    /// </summary>
    [DoNotToLua]
    public void SetArg(ModelObject model)
    {
        this.modelData = model;

        curIndex = 0;
        curFrame = 0;
        nextFrame = 0;
        curIntensity = 1.0f;
        MoveToNextIndex();
    }

    /// <summary>
    /// Lengths must match, frames must not decrease and the first must be zero or more, and
    /// intensities must be zero or more; any failure logs a warning and keeps the earlier table.
    /// The arrays are stored by reference, so later changes by the caller reach every instance.
    /// </summary>
    public static void SetCustomeFrameList(int[] frameList, float[] intensityList)
    {
        if (frameList == null || intensityList == null)
        {
            return;
        }

        //check valid
        if (frameList.Length != intensityList.Length)
        {
            QLog.LogWarning("SetCustomeFrameList: frameList count must equal intensityList count, frameList count = {0}, intensityList count = {1} !!!", frameList.Length, intensityList.Length);
            return;               
        }

        int count = frameList.Length;
        int prevFrame = 0;
        for (int i = 0; i < count; ++i )
        {
            if (frameList[i] < prevFrame)
            {
                QLog.LogWarning("SetCustomeFrameList: frameList must increase progressively and all element must big or equal than zero!!!");     
                return;
            }

            if (intensityList[i] < 0.0f)
            {
                QLog.LogWarning("SetCustomeFrameList: intensityList element must big or equal than zero!!!");
                return;
            }

            prevFrame = frameList[i];
        }

        BlinkObjectCustomFrame.frameList = frameList;
        BlinkObjectCustomFrame.frameToIntensityList = intensityList;
        BlinkObjectCustomFrame.frameCount = count;

        BlinkObjectCustomFrame.hasInit = true;

        return;
    }

    

    /// <summary>
    /// Leaves the material values as they are.
    /// </summary>
    [DoNotToLua]
    public void Clear()
    {
        this.enabled = false;
        this.modelData = null;
    }

    /// <summary>
    /// Static, so one keyframe table drives every instance.
    /// </summary>
    private static int[]     frameList;
    private static float[]   frameToIntensityList;
    private static int       frameCount;
    private static bool      hasInit = false;

    /// <summary>
    /// Per-instance playback position and current segment.
    /// </summary>
    int curFrame;
    int curIndex;
    int nextFrame;
    float nextIntensity;
    float curDeltaIntensity;
    float curIntensity;

    ModelObject modelData;

}
