// Stand-in for FXMaker (IGSoft "Nc" effect components) as this project modified them: curve animations and delayed prefab attachments.
using System.Collections.Generic;
using UnityEngine;

public class NcEffectBehaviour : MonoBehaviour
{
}

// Animates its object along named curves; here it keeps the curves and answers which one has a name.
public class NcCurveAnimation : NcEffectBehaviour
{
    [System.Serializable]
    public class NcInfoCurve
    {
        public bool m_bEnabled = true;
        public string m_CurveName = "";
        public AnimationCurve m_AniCurve = new AnimationCurve();
        public float m_fValueScale = 1f;
    }

    public float m_fDelayTime;
    public float m_fDurationTime = 0.6f;
    public List<NcInfoCurve> m_CurveInfoList = new List<NcInfoCurve>();

    public NcInfoCurve GetCurveInfo(int nIndex)
    {
        return nIndex >= 0 && nIndex < m_CurveInfoList.Count ? m_CurveInfoList[nIndex] : null;
    }

    public NcInfoCurve GetCurveInfo(string curveName)
    {
        foreach (NcInfoCurve info in m_CurveInfoList)
        {
            if (info != null && info.m_CurveName == curveName)
                return info;
        }
        return null;
    }
}

// Creates a copy of m_AttachPrefab under its object after m_fDelayTime seconds (and again every m_fRepeatTime, m_nRepeatCount times).
public class NcAttachPrefab : NcEffectBehaviour
{
    public enum FxHideStrategy
    {
        NotHide,
        HideHighLevel,
        HideMiddleLevel
    }

    public GameObject m_AttachPrefab;
    public float m_fDelayTime;
    public float m_fRepeatTime;
    public int m_nRepeatCount;
    public bool m_bDetachParent;
    public Vector3 m_AddStartPos = Vector3.zero;
    // Name endings of the high and middle quality parts of an effect, hidden by the hide modes.
    public string m_HighLevelPostfix = "_gj";
    public string m_MiddleLevelPostfix = "_zj";

    FxHideStrategy m_HideMode = FxHideStrategy.NotHide;
    float m_StartTime = -1f;
    int m_CreatedCount;
    readonly List<GameObject> m_Created = new List<GameObject>();

    public FxHideStrategy HideMode { get { return m_HideMode; } }
    public List<GameObject> CreatedInstances { get { return m_Created; } }

    // True while the attachment is still waiting for its delay.
    public bool IsDealyCreate()
    {
        return m_fDelayTime > 0f && m_CreatedCount == 0;
    }

    public void SetHideMode(FxHideStrategy mode)
    {
        m_HideMode = mode;
        foreach (GameObject go in m_Created)
        {
            if (go != null)
                ApplyHideMode(go);
        }
    }

    // True when the attached prefab holds the object named animName (its animation is played by the attachment).
    public bool IsPlayAnimationByAttach(string animName)
    {
        if (m_AttachPrefab == null || string.IsNullOrEmpty(animName))
            return false;
        foreach (Transform t in m_AttachPrefab.GetComponentsInChildren<Transform>(true))
        {
            if (t.name == animName)
                return true;
        }
        return false;
    }

    void OnEnable()
    {
        m_StartTime = Time.time;
        m_CreatedCount = 0;
    }

    void Update()
    {
        if (m_AttachPrefab == null || m_StartTime < 0f)
            return;
        int total = m_fRepeatTime > 0f ? Mathf.Max(1, m_nRepeatCount) : 1;
        if (m_CreatedCount >= total)
            return;
        float due = m_StartTime + m_fDelayTime + m_CreatedCount * m_fRepeatTime;
        if (Time.time < due)
            return;
        CreateAttach();
    }

    void CreateAttach()
    {
        m_CreatedCount++;
        GameObject go = (GameObject)Instantiate(m_AttachPrefab);
        go.transform.parent = transform;
        go.transform.localPosition = m_AttachPrefab.transform.localPosition + m_AddStartPos;
        go.transform.localRotation = m_AttachPrefab.transform.localRotation;
        go.transform.localScale = m_AttachPrefab.transform.localScale;
        if (m_bDetachParent)
            go.transform.parent = null;
        ApplyHideMode(go);
        m_Created.Add(go);
    }

    void ApplyHideMode(GameObject go)
    {
        if (m_HideMode == FxHideStrategy.NotHide)
            return;
        foreach (Transform t in go.GetComponentsInChildren<Transform>(true))
        {
            string n = t.name;
            bool high = !string.IsNullOrEmpty(m_HighLevelPostfix) && n.EndsWith(m_HighLevelPostfix);
            bool middle = !string.IsNullOrEmpty(m_MiddleLevelPostfix) && n.EndsWith(m_MiddleLevelPostfix);
            if (high || (middle && m_HideMode == FxHideStrategy.HideMiddleLevel))
                t.gameObject.SetActive(false);
        }
    }
}
