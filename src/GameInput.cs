/*
 * Maps mouse-style queries onto the first touch, so callers can poll press, hold, release and
 * pointer position the same way on a touch screen. Each query looks only at Input.touches[0].
 */
using UnityEngine;

public static class  GameInput
{
    static Vector2 _mousepos;
    public static Vector2 mousePosition
    {
        get
        {
            // With no touch, the last cached position is returned, so the pointer stays where the
            // finger lifted; before any touch it is (0,0).
            if (Input.touchCount>0)
            {
                _mousepos = Input.touches[0].position;
            }
            return _mousepos;
        }
    }
    public static bool GetMouseButtonDown(int id)
    {
        if (Input.touchCount == 0)
        {
            return false;
        }
        return Input.touches[0].phase == TouchPhase.Began;
    }

    public static bool GetMouseButtonUp(int id)
    {
        if (Input.touchCount == 0)
        {
            return false;
        }
        return Input.touches[0].phase == TouchPhase.Ended || Input.touches[0].phase == TouchPhase.Canceled;
    }

    public static bool GetMouseButton(int id)
    {
        if (Input.touchCount == 0)
        {
            return false;
        }
        return Input.touches[0].phase == TouchPhase.Moved || Input.touches[0].phase == TouchPhase.Stationary;
    }
}
