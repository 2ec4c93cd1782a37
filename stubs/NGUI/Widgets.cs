// Stand-in for NGUI's widgets and containers: labels, sprites, bars and panels hold their state (text, sprite, fill, colour, value).
using UnityEngine;

public abstract class UIRect : MonoBehaviour
{
    public abstract float alpha { get; set; }
}

public class UIWidget : UIRect
{
    Color mColor = Color.white;
    public Color color { get { return mColor; } set { mColor = value; } }
    public int depth { get; set; }
    public override float alpha
    {
        get { return mColor.a; }
        set { Color c = mColor; c.a = value; mColor = c; }
    }
}

public class UILabel : UIWidget
{
    string mText = "";
    public string text { get { return mText; } set { mText = value ?? ""; } }
}

public class UISprite : UIWidget
{
    float mFill = 1f;
    public float fillAmount { get { return mFill; } set { mFill = Mathf.Clamp01(value); } }
    public string spriteName { get; set; }
}

public class UI2DSprite : UIWidget
{
    public Sprite sprite2D { get; set; }
}

public class UIPanel : UIRect
{
    float mAlpha = 1f;
    public override float alpha { get { return mAlpha; } set { mAlpha = Mathf.Clamp01(value); } }
}

public class UIRoot : MonoBehaviour
{
}

// Lays its active children out in a row (NGUI's default cell width) on the next Update after repositionNow is set.
public class UIGrid : MonoBehaviour
{
    const float CellWidth = 200f;
    public bool repositionNow { get; set; }

    void Update()
    {
        if (!repositionNow) return;
        repositionNow = false;
        int n = 0;
        for (int i = 0; i < transform.childCount; i++)
        {
            Transform t = transform.GetChild(i);
            if (t.gameObject.activeSelf) t.localPosition = new Vector3(CellWidth * n++, 0f, 0f);
        }
    }
}

public class UISlider : MonoBehaviour
{
    float mValue = 1f;
    public float value { get { return mValue; } set { mValue = Mathf.Clamp01(value); } }
}

// The centred child: the one the host/test set, else the active child nearest the centre of the panel (or parent).
public class UICenterOnChild : MonoBehaviour
{
    GameObject mCentered;

    public GameObject centeredObject
    {
        get
        {
            if (mCentered != null) return mCentered;
            UIPanel panel = NGUITools.FindInParents<UIPanel>(gameObject);
            Transform c = panel != null ? panel.transform : (transform.parent != null ? transform.parent : transform);
            GameObject best = null;
            float bestDist = float.MaxValue;
            for (int i = 0; i < transform.childCount; i++)
            {
                Transform t = transform.GetChild(i);
                if (!t.gameObject.activeSelf) continue;
                float d = (t.position - c.position).sqrMagnitude;
                if (d < bestDist) { bestDist = d; best = t.gameObject; }
            }
            return best;
        }
        set { mCentered = value; }
    }
}
