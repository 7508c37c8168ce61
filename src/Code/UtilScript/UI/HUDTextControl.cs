/*
 * Advances every registered HUDText once per frame from LateUpdate.
 */
using UnityEngine;

public class HUDTextControl : MonoBehaviour
{
    void LateUpdate()
    {
        HUDText.UpdateHudText();
    }
}
