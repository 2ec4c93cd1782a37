/*
 * Shows a hit count at a world position. The position goes through the game camera to screen space
 * and then through the UI camera back to world space, and the tween restarts from its beginning.
 */
using UnityEngine;

/// <summary>
/// 连击/打击的飘字，显示在主角位置
/// </summary>
public class ComboUI : MonoBehaviour
{
    public UILabel label;

    public void UpdateUI(Vector3 pos, int num)
    {
        if (label != null)
        {
            // A count of zero or less clears the text rather than showing "0".
            label.text = num > 0 ? num.ToString() : string.Empty;
        }

        Camera gameCam = FindCamera("MainCamGroup/Cam/CamShake/MainCamera/");
        Camera uiCam = FindCamera("UI Root/Camera/");
        if (gameCam != null && uiCam != null)
        {
            Vector3 screenPos = gameCam.WorldToScreenPoint(pos);
            Vector3 uiPos = uiCam.ScreenToWorldPoint(screenPos);
            uiPos.z = 0;
            transform.position = uiPos;
        }

        UITweener tw = GetComponent<UITweener>();
        if (tw != null)
        {
            tw.ResetToBeginning();
            tw.PlayForward();
        }
    }

    /// <summary>
    /// Returns null when nothing exists at the path or it has no Camera; the caller then skips
    /// repositioning.
    /// </summary>
    static Camera FindCamera(string path)
    {
        GameObject go = GameObject.Find(path);
        return go != null ? go.GetComponent<Camera>() : null;
    }
}
