/*
 * Two components animate the "_Amount" float on the material of the first child
 * SkinnedMeshRenderer. DissolveTime_Birth counts it down from 1 to 0, and DissolveTime_Decease
 * counts it up from 0 to 1. Each component removes itself once it reaches the end value. If no
 * renderer is found, the component disables itself, so Update never touches an unset material.
 */
using UnityEngine;

public class DissolveTime_Birth : MonoBehaviour
{
    float m_fDestruktionSpeed = 1.0f;
    private float m_fTime = 1.0f;
    private Material m_Mat;

    void Start()
    {
        SkinnedMeshRenderer renderer = transform.GetComponentInChildren<SkinnedMeshRenderer>();
        if (renderer != null)
        {
            m_Mat = renderer.material;
            m_Mat.SetFloat("_Amount", m_fTime);
        }
        else this.enabled = false;
    }

    void Update()
    {
        // With speed 1 and the 0.5 factor, the value falls from 1 to 0 in two seconds.
        m_fTime -= Time.deltaTime * m_fDestruktionSpeed * 0.5f;
        // Destroy(this) removes only this component, not the GameObject, and takes effect after
        // the frame, so the SetFloat below still writes the clamped value.
        if (m_fTime <= 0f) { m_fTime = 0f; Object.Destroy(this); }
        m_Mat.SetFloat("_Amount", m_fTime);
    }
}

public class DissolveTime_Decease : MonoBehaviour
{
    float m_fDestruktionSpeed = 1f;
    private float m_fTime;
    private Material m_Mat;

    void Start()
    {
        SkinnedMeshRenderer renderer = transform.GetComponentInChildren<SkinnedMeshRenderer>();
        if (renderer != null)
        {
            m_Mat = renderer.material;
        }
        else this.enabled = false;
    }

    void Update()
    {
        // With speed 1 and the 0.75 factor, the value rises from 0 to 1 in about 1.33 seconds.
        m_fTime += Time.deltaTime * m_fDestruktionSpeed* 0.75f;
        if (m_fTime >= 1.0f) { m_fTime = 1.0f; Object.Destroy(this); }
        m_Mat.SetFloat("_Amount", m_fTime);
    }
}
