/*
 * Each frame copies the current Gold and Dim balances from the money system into their labels,
 * skipping any label that is not assigned.
 */
using UnityEngine;

/// <summary>
/// 货币栏
/// </summary>
public class UI_MoneyBar : MonoBehaviour
{

    public UILabel label_gold;
    public UILabel label_dim;
    void Update()
    {
        if (label_gold != null)
        {
            label_gold.text = PlayerSystem.Instance.moneySys.GetMoney(MoneySystem.MoneyType.Gold).ToString();
        }
        if (label_dim != null)
        {
            label_dim.text = PlayerSystem.Instance.moneySys.GetMoney(MoneySystem.MoneyType.Dim).ToString();
        }
    }
}
