/*
 * Registers for the CameraShake notification while this object lives. The handler restarts the
 * attached TweenPosition from its beginning and does nothing if none is attached.
 */
using UnityEngine;

public class UI_CameraShake : MonoBehaviour
{
    void Start()
    {
        NotificationCenter.Instance.AddObserver(this, "CameraShake");
    }
    private void OnDestroy()
    {
        NotificationCenter.Instance.RemoveObserver(this, "CameraShake");

    }

    void CameraShake()
    {
        TweenPosition tp = GetComponent<TweenPosition>();
        if (tp != null)
        {
            tp.enabled = true;
            tp.PlayForward();
            tp.ResetToBeginning();
            tp.enabled = true;
        }
    }
}
