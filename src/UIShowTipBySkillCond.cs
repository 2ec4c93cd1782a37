/*
 * Shows or hides its own object as an upgrade hint. It picks health or skill level depending on
 * which point bar sits above it. It then stays visible only while the level is below the cap and
 * the player holds enough of the currency named in the cost string.
 */
using UnityEngine;

public class UIShowTipBySkillCond : UpcheckBase
{

    public override void Refresh(UIupgrade1 p)
    {

        UIHPPointBar bar=GetComponentInParent<UIHPPointBar>();

        UISkillPointBar skillBar=GetComponentInParent<UISkillPointBar>();

        int barType = 0;

        // Health is the default; skill is chosen only when a skill bar, and no health bar, is
        // found among the parents.
        if (bar == null && skillBar != null)
        {
            barType = 1;
        }


        bool able = true;

        int curlv = 0;
        int max = 0;

        string needmoney = string.Empty;
        if (barType == 0)
        {
            curlv = p.characterdata.curHPLevel;
            max = p.characterdata.maxHPLevel;
            needmoney = p.characterdata.GetHPLvUpCost();

        }
        else if (barType == 1)
        {
            curlv = p.characterdata.curSkillLevel;
            max = p.characterdata.maxSkillLevel;
            needmoney = p.characterdata.GetSkillLvUpCost();
        }
        else
        {
            Debug.LogError("没有做相应的解析：" + barType);
        }



        if (curlv >= max)
        {
            able = false;
        }
        else
        {
           
            // These start values are passed by ref to GetPayTypeInt along with the cost string.
            // payType is then cast to MoneySystem.MoneyType for the balance lookup.
            int payType = 1;
            int price = 0;
            GameUlti.GetPayTypeInt(needmoney, ref payType, ref price);

            if (PlayerSystem.Instance.moneySys.GetMoney((MoneySystem.MoneyType)payType) < price)
            {
                able = false;
            }
        }

        if (!able)
        {
            // UIupgrade1 collects its checks including inactive ones, so a hidden hint still
            // receives Refresh and can show itself again.
            base.gameObject.SetActive(false);
        }
        else
        {
            base.gameObject.SetActive(true);
        }
    }
}
