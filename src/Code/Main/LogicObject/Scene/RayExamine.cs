/*
 * Hides scene objects that block the line between this object's transform and a role transform,
 * and restores them once this transform leaves their box. The owner must call SetRoleTransform and
 * SetLayerMask before UpdateRay, which does the work. UpdateRay linecasts against the mask, hides
 * the renderers and children of the first new object hit, and remembers that object in goList.
 */
using System.Collections.Generic;
using UnityEngine;

public class RayExamine : MonoBehaviour
{
    List<GameObject> goList = new List<GameObject>();
    int layerMask;
    GameObject curGO = null;
    private Transform roleTransform = null;

    public void SetRoleTransform(Transform transform)
    {
        roleTransform = transform;
    }

    public void SetLayerMask(int layerMask)
    {
        this.layerMask = layerMask;
    }

    public void ClearGoList()
    {
        QLog.Log("ClearGoList goList.Count:" + goList.Count);
        goList.Clear();
    }

    public void UpdateRay()
    {
        if (roleTransform != null)
        {
            StatHelper.Instance().BeginSample("UpdateRay");
            RaycastHit hitInfo;
            if (Physics.Linecast(transform.position, roleTransform.position, out hitInfo, layerMask))
            {
                // An object already in goList ends the call early, so the restore loop below does
                // not run on that update.
                if (null != goList.Find(delegate (GameObject go)
                {
                    return go.Equals(hitInfo.collider.gameObject);
                })) { StatHelper.Instance().EndSample(); return; }
                SwitchChildsObj(hitInfo.collider.gameObject.transform, false);
                goList.Add(hitInfo.collider.gameObject);
                curGO = hitInfo.collider.gameObject;
            }
            else
            {
                // When nothing is hit, curGO becomes this object, which matches no entry, so every
                // hidden object is tested for restore.
                curGO = gameObject;
            }

            for (int i = 0; i < goList.Count; i++)
            {
                if (curGO != null && goList[i] != null && !curGO.Equals(goList[i]))
                {
                    // Each hit object needs a BoxCollider. It is restored when this transform's
                    // position lies outside that box's world bounds.
                    bool bRemove = !goList[i].GetComponent<BoxCollider>().bounds.Contains(transform.position);

                    if (bRemove)
                    {
                        SwitchChildsObj(goList[i].transform, true);
                        goList.RemoveAt(i);
                    }
                }
            }
            StatHelper.Instance().EndSample();
        }
    }

    /// <summary>
    /// Toggles only the parent's own renderers and the active state of its direct children; deeper
    /// descendants follow their parent's active state.
    /// </summary>
    void SwitchChildsObj(Transform parent, bool isShow)
    {
        MeshRenderer mr = parent.GetComponent<MeshRenderer>();
        if (mr != null)
        {
            mr.enabled = isShow;
        }

        SkinnedMeshRenderer smr = parent.GetComponent<SkinnedMeshRenderer>();
        if( smr != null )
        {
            smr.enabled = isShow;
        }

        for (int i = 0; i < parent.childCount; i++)
        {
            if( parent.GetChild( i ).gameObject != null )
            {
                parent.GetChild( i ).gameObject.SetActive( isShow );
            }            
        }
    }
}
