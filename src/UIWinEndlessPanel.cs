/*
 * Fills the endless-mode result panel each time it is enabled. It shows pickup counts from
 * Data_RecordLevel, the run distance and best distance, a new-record marker and the player's
 * portrait. Each unassigned label is logged and skipped. If Data_RecordLevel is missing, nothing
 * is shown.
 */
using UnityEngine;

public class UIWinEndlessPanel : MonoBehaviour
{
    public UILabel lable_goldFly;
    public UILabel label_nitKill;
    public UILabel label_spriteSave;
    public UILabel label_enegryBall;

    public UILabel label_distance;
    public UILabel label_maxDistance;
    public GameObject distanceNew;

    public UISprite sprite_me;

    public void OnEnable()
    {
        // 获取数据
        var data = Data_RecordLevel.Instance;

        if (data == null)
        {
            Debug.Log("data is null");
            return;
        }

        // 同步显示
        if (lable_goldFly == null)
        {
            Debug.Log("label_goldFly is null");
        }
        else
        {
            lable_goldFly.text = data.curGetGoldNum.ToString();
        }

        if (label_nitKill == null)
        {
            Debug.Log("label_nitKill is null");
        }
        else
        {
            label_nitKill.text = data.curGetNitNum.ToString();
        }

        if (label_spriteSave == null)
        {
            Debug.Log("label_spriteSave is null");
        }
        else
        {
            label_spriteSave.text = data.curGetSpriteNum.ToString();
        }

        if (label_enegryBall == null)
        {
            Debug.Log("label_enegryBall is null");
        }
        else
        {
            label_enegryBall.text = data.curGetEnergyNum.ToString();
        }

        if (label_distance == null)
        {
            Debug.Log("label_distance is null");
        }
        else
        {
            // F0 rounds to a whole number; for example, 1234.6 shows as "1235".
            label_distance.text = LevelManager.Instance.runMeter.ToString("F0");
        }

        if (label_maxDistance == null)
        {
            Debug.Log("label_maxDistance is null");
        }
        else
        {
            // The best distance comes from Data_record's BestRunMeterClassic rather than from the
            // level data.
            label_maxDistance.text = Data_record.Instance.BestRunMeterClassic.ToString("F0");
        }

        if (distanceNew != null)
        {
            distanceNew.SetActive(LevelManager.Instance.IsNewRunMeter);
        }

        // 头像显示
        if (sprite_me != null)
        {
            // The sprite name is "bl0" followed by the character ID; for example, ID 3 gives
            // "bl03".
            sprite_me.spriteName = "bl0" + PlayerSystem.Instance.curCharacterID;
        }
    }
}
