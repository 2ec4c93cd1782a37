/*
 * Runs a single tip panel. CreateInstance builds it from a prefab under the UIRoot only when no
 * instance exists. It reapplies the position and scale on every call. RefreshUI sets the text, and
 * ClickOk destroys the panel and clears Instance so that the next CreateInstance builds a fresh
 * one.
 */
using UnityEngine;

/// <summary>
/// 序章的提示
/// </summary>
public class UITishi : MonoBehaviour
{

    #region 静态单件
    public static void CreateInstance()
    {
        if (Instance == null)
        {
            GameObject prefab = Resources.Load<GameObject>("UI/tiShi");

            var go = GameObject.Instantiate(prefab);
            var root = GameObject.FindObjectOfType<UIRoot>();
            go.transform.parent = root.transform;
            Instance = go.GetComponent<UITishi>();

        }
        var tr = Instance.transform;
        // Runs on every call, so a panel that already exists is moved back to the same place and
        // scale.
        tr.localPosition = new Vector3(6.9f, 120f, 73.15f);
        tr.localScale = new Vector3(0.6f, 0.6f, 1);
    }

    public static UITishi Instance { get; private set; }
    #endregion

    #region unity面板引用

    public UILabel label_txt;

    #endregion

    #region 外部接口

    public void RefreshUI(string info)
    {
        if (label_txt != null)
        {
            label_txt.text = info;
        }
    }

    #endregion

    #region 按钮事件
    public void ClickOk()
    {
        Destroy(gameObject);
        Instance = null;
    }
    #endregion
}
