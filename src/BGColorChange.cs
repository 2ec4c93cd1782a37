/*
 * Keeps one reachable background object. Each RefreshColor call moves to the next entry of colors,
 * wrapping to the first, and sets it as the renderer material's "_Color". The first call shows
 * colors[1], because the index starts at 0.
 */
using UnityEngine;

/// <summary>
/// 背景颜色，撞蛋时换下一个颜色
/// </summary>
public class BGColorChange : MonoBehaviour
{
    public static BGColorChange Instance { get; private set; }

    public Color[] colors;

    int colorIndex;

    void Awake()
    {
        Instance = this;
    }

    void OnDestroy()
    {
        if (Instance == this)
        {
            Instance = null;
        }
    }

    public void RefreshColor()
    {
        colorIndex = (colorIndex + 1) % colors.Length;
        GetComponent<Renderer>().material.SetColor("_Color", colors[colorIndex]);
    }
}
