/*
 * Acts as the score widget for the sprite collection condition. It shows collected over spawned
 * sprites from Data_RecordLevel as a fraction and tweens sprite_circle's fill to their ratio.
 */
using UnityEngine;

public class UIWinPanelScoreSprites : UIWinPanel_Update
{
    public UILabel label_rate;
    public UISprite sprite_circle;

    public override void UpdateUI(UIWInPanel p)
    {
        if (LevelManager.Instance != null)
        {
            var curSum = Data_RecordLevel.Instance.curGetSpriteNum;
            var sum = Data_RecordLevel.Instance.curBornSpriteNum;
            var rate = (float)curSum / (float)sum;

            if (label_rate != null)
            {
                // Example: 3 of 4 gives "3 / 4" and a fill target of 0.75.
                label_rate.text = curSum + " / " + sum;
            }
            else
            {
                Debug.LogError(gameObject.name + ".label_rate is null");
            }

            if (sprite_circle != null)
            {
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
