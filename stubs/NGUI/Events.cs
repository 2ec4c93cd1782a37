// Stand-in for NGUI's input side: UICamera, UIEventListener (delegates called by the host or by SendMessage("OnClick")), UIPlayAnimation/UIPlaySound.
using UnityEngine;
using AnimationOrTween;

namespace AnimationOrTween
{
    public enum Direction { Reverse = -1, Toggle = 0, Forward = 1 }
    public enum EnableCondition { DoNothing = 0, EnableThenPlay }
}

public class UICamera : MonoBehaviour
{
    public enum EventType { UI_3D, World_2D, UI_2D, None }

    public EventType eventType = EventType.UI_3D;

    // The camera that handles the layer: here, the first enabled UICamera on an object of that layer.
    public static UICamera FindCameraForLayer(int layer)
    {
        foreach (UICamera cam in Object.FindObjectsOfType<UICamera>())
        {
            if (cam.enabled && cam.gameObject.layer == layer) return cam;
        }
        return null;
    }
}

public class UIEventListener : MonoBehaviour
{
    public delegate void VoidDelegate(GameObject go);
    public delegate void BoolDelegate(GameObject go, bool state);

    public VoidDelegate onClick;
    public BoolDelegate onPress;

    public void OnClick() { if (onClick != null) onClick(gameObject); }
    public void OnPress(bool isPressed) { if (onPress != null) onPress(gameObject, isPressed); }

    public static UIEventListener Get(GameObject go)
    {
        UIEventListener listener = go.GetComponent<UIEventListener>();
        if (listener == null) listener = go.AddComponent<UIEventListener>();
        return listener;
    }
}

// Plays no clip: it holds the direction last played (Toggle until the first play).
public class UIPlayAnimation : MonoBehaviour
{
    public bool resetOnPlay;
    public Direction playDirection = Direction.Forward;
    public EnableCondition ifDisabledOnPlay = EnableCondition.DoNothing;

    public Direction playedDirection { get; private set; }

    public void Play(bool forward, bool onlyIfDifferent)
    {
        Direction dir = forward ? playDirection : (Direction)(-(int)playDirection);
        if (dir == Direction.Toggle) dir = playedDirection == Direction.Forward ? Direction.Reverse : Direction.Forward;
        if (onlyIfDifferent && dir == playedDirection) return;
        playedDirection = dir;
    }

    public void PlayForward() { Play(true, false); }
    public void PlayReverse() { Play(false, false); }
}

// Sound is not played here.
public class UIPlaySound : MonoBehaviour
{
    public void Play()
    {
    }
}
