/*
 * Upgrade button on a character card for either health or skill, chosen by isHP. Refresh keeps the
 * card and passes the chosen level, cap, cost string and level-up method to the private UpdateUI.
 * UpdateUI shows the currency icon, price and can-afford tip, or hides the button at the cap or
 * when there is no cost. A click stores the time in PressTime, runs the stored level-up method and
 * refreshes the whole card, which calls back into Refresh.
 */
using UnityEngine;

public class UIUpgradbtn : UpcheckBase
{
    /// <summary>
    /// 使用的金钱的图片
    /// </summary>
    [Tooltip("使用的货币的图片")]
    public UISprite moneyIcon;

    /// <summary>
    /// 升级需要的钱
    /// </summary>
    [Tooltip("升级需要的货币数量")]
    public UILabel label_money;

    /// <summary>
    /// 有升级的显示提示
    /// </summary>
    [Tooltip("可以升级的提示")]
    public UnityEngine.GameObject canUpgradTip;


    /// <summary>
    /// Child references are resolved once, on the first UpdateUI call.
    /// </summary>
    bool isGetRef = false;

    public bool isHP = true;


    int curlv;
    int maxlv;

    Data_LockCond_Money upgradCond;

    System.Action lvup;



    void Start()
    {
        UIEventListener.Get(this.gameObject).onClick += ClickThis;
    }

    /// <summary>
    /// Fills only the fields left empty in the inspector, from the children "num/GShow", "num" and
    /// "!".
    /// </summary>
    void GetRef()
    {
        if (moneyIcon == null)
        {
            var tr = transform.Find("num/GShow");
            if (tr != null)
            {
                moneyIcon = tr.GetComponent<UISprite>();
            }
        }
        if (label_money == null)
        {
            var tr = transform.Find("num");
            if (tr != null)
            {
                label_money = tr.GetComponent<UILabel>();
            }
        }
        if (canUpgradTip == null)
        {
            var tr = transform.Find("!");
            if (tr != null)
            {
                canUpgradTip = tr.gameObject;
            }
        }
    }
    void UpdateUI(string paycost, int lv,int maxlv, System.Action lvup)
    {
        bool canLvup = true;

        if (!isGetRef)
        {
            GetRef();
            isGetRef = true;
        }

        curlv = lv;
        this.maxlv = maxlv;

        // A null or empty cost string is treated the same as reaching the cap.
        if (lv == maxlv || string.IsNullOrEmpty(paycost))
        {
            canLvup = false;
        }
        if (canLvup)
        {
            // These defaults are passed by ref to GetPayTypeInt, which reads the cost string.
            int payType = 1;
            int price = 0;
            GameUlti.GetPayTypeInt(paycost, ref payType, ref price);


            if (moneyIcon != null)
            {
                string imgName = string.Empty;

                // Pay type 1 uses the "cions" sprite; every other type uses "sjs".
                if (payType == 1)
                {
                    imgName = "cions";
                }
                else
                {
                    imgName = "sjs";
                }

                moneyIcon.spriteName = imgName;
            }
            if (canUpgradTip != null)
            {
                // The tip compares the player's balance in that currency with the price.
                canUpgradTip.SetActive(lv != maxlv &&
                  PlayerSystem.Instance.moneySys.GetMoney((MoneySystem.MoneyType)payType) >= price);
            }
            if (label_money != null)
            {
                label_money.text = price.ToString();
            }

            // The level-up method is stored only when an upgrade is possible, so ClickThis runs
            // the method from the last refresh that allowed one.
            this.lvup = lvup;
        }
        else
        {
            base.gameObject.SetActive(false);
        }


    }

    UIupgrade1 p_;

    public override void Refresh(UIupgrade1 p)
    {
        p_ = p;
        // UpdateUI reads p_, so it must be set first; Refresh is the only place that sets it.
        UpdateUI();
    }


    void UpdateUI()
    {
        UIupgrade1  p = p_;

        if (isHP)
        {
            int lv = p.characterdata.curHPLevel;
            int maxLv = p.characterdata.maxHPLevel;
            string paycost = p.characterdata.GetHPLvUpCost();
            //显示钱的
            UpdateUI(paycost, lv,maxLv, p.characterdata.LvupHP);
        }
        else
        {
            int lv = p.characterdata.curSkillLevel;
            int maxLv = p.characterdata.maxSkillLevel;
            string paycost = p.characterdata.GetSkillLvUpCost();

            UpdateUI(paycost, lv,maxLv, p.characterdata.LvupSkill);
        }
    }

    void ClickThis(GameObject go)
    {
        PressTime = Time.time;

        // Compares the levels stored at the last refresh rather than rereading the data.
        if (curlv < maxlv)
        {
            if (lvup != null)
            {

                lvup();
                // Refreshes every UpcheckBase on the card, including this button, so price and
                // level redraw after the upgrade.
                p_.Refreshui();
            }
        }
        else
        {
            base.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Shared by all instances; -1 means there has been no click yet.
    /// </summary>
    public static float PressTime = -1;
}
