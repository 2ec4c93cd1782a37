/*
 * Every 15 frames it shows the Sprit count and sets particle emission from it. Mathf.Lerp maps 0
 * to 200 onto 1 to 20 and clamps beyond that, so 100 gives 10.5 and 300 gives 20; zero stops
 * emission.
 */
using UnityEngine;

/// <summary>
/// Class\Main_Level_Sprits.cs
/// </summary>
public class Main_Level_Sprits : MonoBehaviour
{
    public UILabel label_spritNum;
    public ParticleSystem ps;
    public int testnum = 100;
	
	// Update is called once per frame
	void Update ()
    {
        if(Time.frameCount%15==0)
        {
            var 剩余精灵数量 = PlayerSystem.Instance.moneySys.GetMoney(MoneySystem.MoneyType.Sprit);
            if(label_spritNum!=null)
            {
                label_spritNum.text = 剩余精灵数量.ToString();
            }

            if(ps!=null)
            {
                if (剩余精灵数量 != 0)
                {
                    var rate = Mathf.Lerp(1, 20, (float)剩余精灵数量 / 200);
                    ps.emissionRate = rate;
                }
                else
                {
                    ps.emissionRate = 0;
                }
            }
        }
	}

}
