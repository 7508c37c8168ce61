// The program's own part of an effect that follows the ground: placed distance away at angle, ParticleInstance.ChangeTrans lifts it by the height difference there.
using UnityEngine;

public class EffectChangeTrans : MonoBehaviour
{
    public enum EffectChange
    {
        POSITION
    }

    public EffectChange effectchange = EffectChange.POSITION;
    // How far from the effect's centre this part sits, and at which angle (degrees) from the effect's facing.
    public float distance = 0.0f;
    public float angle = 0.0f;

    bool mHasBaseHeight = false;
    float mBaseHeight = 0.0f;

    // Sets the part's height to its original local height plus heightOffset.
    public void ChangeHeight(float heightOffset)
    {
        Vector3 pos = transform.localPosition;
        if (!mHasBaseHeight)
        {
            mBaseHeight = pos.y;
            mHasBaseHeight = true;
        }
        pos.y = mBaseHeight + heightOffset;
        transform.localPosition = pos;
    }
}
