/*
 * Store panel that registers itself as Instance on Awake. Each product button sends a purchase
 * request through SDKMessage, using the button's GameObject name as the product id. Show opens the
 * panel and fills each button's price child from PlayerSystem's iap price map, keyed by those same
 * names.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 商店：商品按钮的名字就是商品id，子物体 price 显示价格
/// </summary>
public class UIStore : MonoBehaviour
{
    public static UIStore Instance { get; private set; }

    [Tooltip("商店界面，Show 的时候打开")]
    public GameObject panel;
    [Tooltip("商品按钮")]
    public GameObject[] productBtns;
    public GameObject btn_close;

    void Awake()
    {
        Instance = this;
        for (int i = 0; i < productBtns.Length; i++)
        {
            UIEventListener.Get(productBtns[i]).onClick += ClickProduct;
        }
        UIEventListener.Get(btn_close).onClick += ClickClose;
    }

    void OnDestroy()
    {
        if (Instance == this)
        {
            Instance = null;
        }
    }

    public void Show()
    {
        panel.SetActive(true);
        RefreshMoney();
    }

    /// <summary>
    /// 显示商店里的价格
    /// </summary>
    public void RefreshMoney()
    {
        // Without PlayerSystem or its iap object, every label keeps its current text.
        if (PlayerSystem.Instance == null || PlayerSystem.Instance.iap == null)
        {
            return;
        }
        Dictionary<string, string> prices = PlayerSystem.Instance.iap.jiageMap;
        for (int i = 0; i < productBtns.Length; i++)
        {
            var btn = productBtns[i];
            var price = btn.transform.Find("price");
            string text;
            // A button with no price child or no map entry is skipped and keeps its text.
            if (price != null && prices.TryGetValue(btn.name, out text))
            {
                price.GetComponent<UILabel>().text = text;
            }
        }
    }

    void ClickProduct(GameObject go)
    {
        SDKMessage.GetOrCreateInstance().Buy(go.name);
    }

    void ClickClose(GameObject go)
    {
        panel.SetActive(false);
    }
}
