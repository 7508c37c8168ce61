/*
 * Transform counterparts of the UIObjUtil helpers. They rename or toggle only when the value
 * differs, reparent while keeping local values, and set world or local position, local Euler
 * rotation and local scale.
 */
using UnityEngine;

namespace UI
{
    public static class UITfUtil
    {
        public static void SetName(Transform tf, string name)
        {
            if (tf.name != name)
            {
                tf.name = name;
            }
        }

        public static void SetActive(Transform tf, bool flag)
        {
            if (flag != tf.gameObject.activeSelf)
            {
                tf.gameObject.SetActive(flag);
            }
        }

        public static GameObject FindObject(Transform tf, string path)
        {
            // Throws if the path does not resolve, because Find then returns null.
            return tf.Find(path).gameObject;
        }

        public static void SetParent(Transform tf, GameObject parent)
        {
            // Passing false keeps the local position, rotation and scale rather than the world
            // ones.
            tf.SetParent(parent.transform, false);
        }

        public static void SetPos(Transform tf, float x, float y)
        {
            // The two-value overloads set z to 0.
            tf.position = new Vector3(x, y);
        }

        public static void SetPosV3(Transform tf, float x, float y, float z)
        {
            tf.position = new Vector3(x, y, z);
        }

        public static void SetLocalPos(Transform tf, float x, float y)
        {
            tf.localPosition = new Vector3(x, y);
        }

        public static void SetLocalPosV3(Transform tf, float x, float y, float z)
        {
            tf.localPosition = new Vector3(x, y, z);
        }

        public static void SetRotation(Transform tf, float x, float y, float z)
        {
            tf.localEulerAngles = new Vector3(x, y, z);
        }

        public static void SetScale(Transform tf, float x, float y, float z)
        {
            tf.localScale = new Vector3(x, y, z);
        }
    }
}
