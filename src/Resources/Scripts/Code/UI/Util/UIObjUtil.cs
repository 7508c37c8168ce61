/*
 * Helpers that change a GameObject's name, active flag, parent, transform values or lifetime. Name
 * and active writes are skipped when the value already matches.
 */
using UnityEngine;

namespace UI
{
    public static class UIObjUtil
    {
        public static void SetName(GameObject go, string name)
        {
            if (go.name != name)
            {
                go.name = name;
            }
        }

        public static void SetActive(GameObject go, bool flag)
        {
            // activeSelf is the object's own flag, so an object under an inactive parent still
            // counts as active here.
            if (flag != go.activeSelf)
            {
                go.SetActive(flag);
            }
        }

        public static GameObject FindObject(GameObject go, string path)
        {
            // Returns null when the path does not resolve, unlike the Transform-based FindObject
            // helpers, which throw.
            if (go.transform.Find(path) == null)
            {
                return null;
            }
            return go.transform.Find(path).gameObject;
        }

        public static void SetParent(GameObject go, GameObject parent)
        {
            // worldPositionStays is false, so local position, rotation and scale are kept and the
            // world placement follows the new parent.
            go.transform.SetParent(parent.transform, false);
        }

        public static void SetPos(GameObject go, float x, float y)
        {
            // The two-argument Vector3 sets z to 0.
            go.transform.position = new Vector3(x, y);
        }

        public static void SetPosV3(GameObject go, float x, float y, float z)
        {
            go.transform.position = new Vector3(x, y, z);
        }

        public static void SetLocalPos(GameObject go, float x, float y)
        {
            go.transform.localPosition = new Vector3(x, y);
        }

        public static void SetLocalPosV3(GameObject go, float x, float y, float z)
        {
            go.transform.localPosition = new Vector3(x, y, z);
        }

        public static void SetRotation(GameObject go, float x, float y, float z)
        {
            go.transform.localEulerAngles = new Vector3(x, y, z);
        }

        public static void SetScale(GameObject go, float x, float y, float z)
        {
            go.transform.localScale = new Vector3(x, y, z);
        }

        public static void Destroy(GameObject go)
        {
            // Unity defers Destroy to the end of the current frame, so the object still exists for
            // the rest of this frame.
            Object.Destroy(go);
        }

        public static void DestroyComponent(Component component)
        {
            Object.Destroy(component);
        }

        public static void DestroyComponentImmediate(Component component)
        {
            // Removes the component during this call rather than at frame end.
            Object.DestroyImmediate(component);
        }
    }
}
