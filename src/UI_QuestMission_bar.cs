/*
 * Shows a mission's progress as a slider and a "cur/max" label. After game over with notNew set,
 * Update animates both from the previous count to the current one over one second from the
 * UpdateUI call.
 */
using UnityEngine;

public class UI_QuestMission_bar : MonoBehaviour {
    public UISlider slider;
    public UILabel label_tip;

    int lastcur_;
    int cur_;
    int max_;
    bool notnew_;
    float showValue_;
    float startTime_;

    void Reset()
    {
        slider = GetComponentInChildren<UISlider>();
        label_tip = GetComponentInChildren<UILabel>();
    }
    public void UpdateUI(int cur, int max,int lastcur=0,bool notNew=false)
    {
        // A zero max gives 0 instead of dividing; cur 3 and max 10 give 0.3.
        float val = max!= 0 ? (float)cur / max : 0;
        if (slider != null)
        {
            slider.value = val;
        }

        if (label_tip != null)
        {
            label_tip.text = cur + "/" + max;
        }

        // Animation targets are stored only in the game-over state, while notnew_ and the start
        // time are always updated.
        if (LevelManager.Instance != null && LevelManager.Instance.gameState == GameState.Gameover && notNew)
        {
            showValue_ = lastcur;
            lastcur_ = lastcur;
            cur_ = cur;
            max_ = max;
        }
        notnew_ = notNew;
        startTime_ = Time.time;
    }
    // Update is called once per frame
    void Update()
    {
        if (LevelManager.Instance != null  && LevelManager.Instance.gameState == GameState.Gameover && notnew_)
        {
            // Lerp clamps its time to 0–1: from 40 to 60, half a second in shows 50.
            showValue_ = Mathf.Lerp(lastcur_, cur_, Time.time - startTime_);
            if (label_tip != null)
            {
                label_tip.text = showValue_.ToString("F0") + "/" + max_;
            }
            if (slider != null)
            {
                slider.value = max_ != 0 ? showValue_ / max_ : 0;
            }
        }
    }
}
