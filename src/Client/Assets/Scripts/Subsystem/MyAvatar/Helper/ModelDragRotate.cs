/*
 * Rotates the object while the mouse drags over it: horizontal mouse motion turns it about the
 * vertical axis, and vertical motion tilts it about X when isRotateYAxis is set.
 */
using UnityEngine;

/// <summary>
/// 模型拖拽旋转
/// </summary>
public class ModelDragRotate : MonoBehaviour
{
    /// <summary>
    /// Multiplies the per-frame mouse axis value into degrees of rotation.
    /// </summary>
    public float rotationSpeed = 3f;
    public bool isRotateYAxis = false;

    void OnMouseDrag()
    {
        float x = Input.GetAxis("Mouse X") * rotationSpeed;
        transform.Rotate(Vector3.down, x);
        if (isRotateYAxis)
        {
            float y = Input.GetAxis("Mouse Y") * rotationSpeed;
            transform.Rotate(Vector3.right, y);
        }
    }
}
