/*
 * Single prompt, created under UIRoot, that charges dimCost of MoneyType.Dim through PlayerSystem
 * and passes ifPayThenDo as the success action. If the player cannot afford it, ClickPay opens the
 * store when one exists and the prompt stays open. Otherwise the prompt closes after the request.
 */
using System;
using UnityEngine;

/// <summary>
/// 精灵不够扭蛋：可以用钻石代替，钻石不够就打开商店
/// </summary>
public class UI_NoEnoughSprit : MonoBehaviour
{
    public static UI_NoEnoughSprit Instance { get; private set; }

    public static void CreateInstance()
    {
        if (Instance == null)
        {
            var prefab = Resources.Load<GameObject>("UI/noEnoughSprit");
            var root = FindObjectOfType<UIRoot>();
            Instance = NGUITools.AddChild(root.gameObject, prefab).GetComponent<UI_NoEnoughSprit>();
        }
    }

    /// <summary>
    /// 付了钻石以后做的事
    /// </summary>
    public Action ifPayThenDo;

    [Tooltip("代替精灵要付的钻石")]
    public int dimCost = 10;
    public UILabel label_cost;
    public GameObject btn_pay;
    public GameObject btn_close;

    void Awake()
    {
        // The label is set only on Awake, so later changes to dimCost do not update it.
        label_cost.text = dimCost.ToString();
        UIEventListener.Get(btn_pay).onClick += ClickPay;
        UIEventListener.Get(btn_close).onClick += ClickClose;
    }

    void OnDestroy()
    {
        if (Instance == this)
        {
            Instance = null;
        }
    }

    void ClickPay(GameObject go)
    {
        int dim = (int)MoneySystem.MoneyType.Dim;
        if (!PlayerSystem.Instance.EnoughMoney(dim, dimCost))
        {
            if (UIStore.Instance != null)
            {
                UIStore.Instance.Show();
            }
            return;
        }
        // ifPayThenDo is read at click time, so it must be assigned before the player pays.
        PlayerSystem.Instance.PayMoney(dim, dimCost, ifPayThenDo, null);
        ClickClose(go);
    }

    void ClickClose(GameObject go)
    {
        Destroy(gameObject);
        Instance = null;
    }
}
