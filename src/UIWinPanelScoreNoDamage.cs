/*
 * Acts as the score widget for the health conditions. It shows remaining over maximum health, and
 * it fills the circle fully when Data_RecordLevel counts no hits and leaves it empty otherwise.
 */
using UnityEngine;

public class UIWinPanelScoreNoDamage : UIWinPanel_Update
{
    public UISprite sprite_heart;
    public UISprite sprite_circle;
    public UILabel label_num;

    public override void UpdateUI(UIWInPanel p)
    {
        if (label_num == null)
        {
            // Falls back to the first UILabel on this object or its children when label_num is not
            // assigned.
            label_num = GetComponentInChildren<UILabel>();
        }
        if (label_num != null)
        {
            // Example: 3 blood left of a character with 5 hp shows "3/5".
            label_num.text = GameCenter.instance.nowBlood + "/" + PlayerSystem.Instance.curCharacter.hp;
        }

        if (LevelManager.Instance != null)
        {
            var issuccess = Data_RecordLevel.Instance.curGetHurtTime == 0;

            if (sprite_heart != null)
            {
                sprite_heart.spriteName = issuccess ? "heart003" : "heart003";
            }
            else
            {
                Debug.LogError(gameObject.name + ".sprite_heart is null");
            }

            if(sprite_circle != null)
            {
                // A single recorded hit makes the target 0; only a hit count of zero gives 1.
                var val = issuccess ? 1 : 0;
                var tween = sprite_circle.gameObject.AddComponent<UITweenSpriteFillAmount>();
                tween.target = val;
                tween.StartPlay();
            }
            else
            {
                Debug.LogError(gameObject.name + ".sprite_circle is null");
            }
        }

    }
}
