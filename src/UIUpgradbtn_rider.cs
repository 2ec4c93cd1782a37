/*
 * Upgrade panel for a rider, driven by UIupgrade_rider through Refresh. The first refresh finds
 * the buy button, adds a UIRiderBuyButton to it, hooks its click, and collects three icon,
 * owned-amount and needed-amount widgets. Each later refresh hides the panel at the level cap, or
 * fills the three cost slots and tells the buy button whether the cost is met. A click records
 * PressTime, which UIRiderSkillBar reads to play its level-up effect, and asks the rider data to
 * level up.
 */
using System.Collections.Generic;
using UnityEngine;


public class UIUpgradbtn_rider : UpcheckBase_rider
{
    /// <summary>
    /// Static and shared by all instances. It stays -1 until the first click, so readers can test
    /// for a positive value.
    /// </summary>
    public static float PressTime = -1;

    [Tooltip("使用的货币的图片")]
    public UISprite[] moneyIcons;

    [Tooltip("拥有的货币数量")]
    public UILabel[] label_haveMoneys;

    [UnityEngine.TooltipAttribute("升级需要的货币数量")]
    public UILabel[] label_needMoneys;

    UIRiderBuyButton buyButtonui;

    bool isGetRef = false;

    void Start()
    {
    }

    /// <summary>
    /// Runs only once, guarded by isGetRef; a second run would add another click handler and
    /// another UIRiderBuyButton component.
    /// </summary>
    void GetRef()
    {
        var buyButtonTr = transform.Find("BuyButton");
        if (buyButtonTr)
        {
            UIEventListener.Get(buyButtonTr.gameObject).onClick += ClickThis;
            buyButtonui = buyButtonTr.gameObject.AddComponent<UIRiderBuyButton>();
        }

        // Replaces any inspector values with three fresh slots each; a missing child leaves its
        // slot null and logs an error.
        moneyIcons = new UISprite[3];

        var moneyIcon1 = transform.Find("Fnum/GShow");
        if (moneyIcon1)
        {
            moneyIcons[0] = moneyIcon1.GetComponent<UISprite>();
        }
        else
        {
            Debug.LogError("没找到");
        }

        var moneyIcon2 = transform.Find("Fnum (1)/GShow");
        if (moneyIcon2)
        {
            moneyIcons[1] = moneyIcon2.GetComponent<UISprite>();
        }
        else
        {
            Debug.LogError("没找到");
        }

        var moneyIcon3 = transform.Find("Fnum (2)/GShow");
        if (moneyIcon3)
        {
            moneyIcons[2] = moneyIcon3.GetComponent<UISprite>();
        }
        else
        {
            Debug.LogError("没找到");
        }

        label_needMoneys = new UILabel[3];

        //上面是图片,下面是xxNum需要的数量
        var numNeed1 = transform.Find("Fnum/NeedNum");
        if (numNeed1)
        {
            label_needMoneys[0] = numNeed1.GetComponent<UILabel>();
        }
        else
        {
            Debug.LogError("没找到");
        }

        var numNeed2 = transform.Find("Fnum (1)/NeedNum");
        if (numNeed2)
        {
            label_needMoneys[1] = numNeed2.GetComponent<UILabel>();
        }
        else
        {
            Debug.LogError("没找到");
        }

        var numNeed3 = transform.Find("Fnum (2)/NeedNum");
        if (numNeed3)
        {
            label_needMoneys[2] = numNeed3.GetComponent<UILabel>();
        }
        else
        {
            Debug.LogError("没找到");
        }
        label_haveMoneys = new UILabel[3];
        //这里推猜测是玩家已有的num
        var haveNum1 = transform.Find("Fnum/NowNum");
        if (haveNum1)
        {
            label_haveMoneys[0] = haveNum1.GetComponent<UILabel>();
        }
        else
        {
            Debug.LogError("没找到");
        }

        var haveNum2 = transform.Find("Fnum (1)/NowNum");
        if (haveNum2)
        {
            label_haveMoneys[1] = haveNum2.GetComponent<UILabel>();
        }
        else
        {
            Debug.LogError("没找到");
        }

        var haveNum3 = transform.Find("Fnum (2)/NowNum");
        if (haveNum3)
        {
            label_haveMoneys[2] = haveNum3.GetComponent<UILabel>();
        }
        else
        {
            Debug.LogError("没找到");
        }
    }

    /// <summary>
    /// Both levels read 0 when there is no rider or rider data, so a click then counts as being at
    /// the cap.
    /// </summary>
    int curlv
    {
        get
        {
            if (riderUI != null && riderUI.rideData != null)
            {
                return riderUI.rideData.curLv;
            }

            return 0;
        }
    }

    int maxlv
    {
        get
        {
            if (riderUI != null && riderUI.rideData != null)
            {
                return riderUI.rideData.maxLv;
            }

            return 0;
        }
    }

    void UpdateUI()
    {
        // The buy button's click is hooked only from here, so the button does nothing until the
        // first Refresh.
        if (!isGetRef)
        {
            GetRef();
            isGetRef = true;
        }

        bool moneyEnough = false;

        bool islvmax = curlv == maxlv;
        // Both values are read before the cap check and without a null check on riderUI, so
        // Refresh must have set riderUI first.
        string paycost = riderUI.rideData.GetLevelUpCost();
        bool costEnough = riderUI.rideData.CostEnough();
        
        if (islvmax)
        {
            base.gameObject.SetActive(false);
            return;
        }

        List<string> iconName = new List<string>();


        // Equals costEnough here, since the cap case has already returned.
        moneyEnough = (!islvmax) && costEnough;

        if (buyButtonui != null)
        {
            buyButtonui.CanBuy = moneyEnough;
        }

        // Each cost list must hold at least three entries, one per slot, and each cost type must
        // index GameConfig.CostIcon.
        if (!string.IsNullOrEmpty(paycost))
        {
            List<int> costTypes = riderUI.rideData.GetLevelUpCostType();
            List<int> costNums = riderUI.rideData.GetLevelUpCostNum();

            for (int i = 0; i < 3; i++)
            {
                moneyIcons[i].spriteName = GameConfig.CostIcon[costTypes[i]];

                int haveNum = PlayerSystem.Instance.moneySys.GetMoney(costTypes[i]);
                int needNum = costNums[i];

                // For example, owning 40 against a need of 50 shows "40" in red followed by "/
                // 50"; owning 50 or more turns the number white.
                label_needMoneys[i].text = "/ " + needNum.ToString();
                label_haveMoneys[i].text = haveNum.ToString();
                label_haveMoneys[i].color = haveNum >= needNum ? Color.white : Color.red;
            }
        }
    }

    UIupgrade_rider riderUI;

    public override void Refresh(UIupgrade_rider p)
    {

        riderUI = p;

        UpdateUI();
    }


    //购买升级按钮
    void ClickThis(GameObject go)
    {
        PressTime = Time.time;

        if (curlv < maxlv)
        {
            if (riderUI != null && riderUI.rideData != null)
            {
                // Passes the rider view's RefreshUI as the callback so the display is redrawn
                // after levelling.
                riderUI.rideData.LevelUp(riderUI.RefreshUI);
            }
        }
        else
        {
            base.gameObject.SetActive(false);
        }
    }
}
