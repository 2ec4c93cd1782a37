/*
 * Acts as the score widget for the energy condition. UpdateUI divides collected energy by spawned
 * energy from Data_RecordLevel, prints the result as a percentage and animates sprite_circle's
 * fill toward that ratio.
 */
using UnityEngine;

public class UIWinPanelScoreEnergy : UIWinPanel_Update
{
    public UILabel label_rate;
    public UISprite sprite_circle;

    public override void UpdateUI(UIWInPanel p)
    {
        if (LevelManager.Instance != null)
        {
            var cursum = Data_RecordLevel.Instance.curGetEnergyNum;
            var sum = Data_RecordLevel.Instance.curBornEnergyNum;
            // Example: 7 collected of 10 spawned gives 0.7, shown as "70".
            var rate = (float)cursum / (float)sum;

            if (label_rate != null)
            {
                label_rate.text = (rate * 100).ToString("F0");
            }
            else
            {
                Debug.LogError(gameObject.name + ".label_rate is null");
            }

            if (sprite_circle != null)
            {
                // A new fill tween component is added on every call and targets the ratio.
                var tween = sprite_circle.gameObject.AddComponent<UITweenSpriteFillAmount>();
                tween.target = rate;
                tween.StartPlay();
            }
            else
            {
                Debug.LogError(gameObject.name + ".sprite_circle is null");
            }
        }
    }
}
