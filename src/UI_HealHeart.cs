/*
 * Switches two alpha tweens on the Healing and HealingOK notifications. Healing enables the
 * healing tween and turns off the ok tween, and HealingOK does the reverse and replays the ok
 * tween from its start. It subscribes in Start and unsubscribes in OnDestroy.
 */
using UnityEngine;

public class UI_HealHeart : MonoBehaviour {

    public TweenAlpha healing;
    public TweenAlpha healingok;

    void Start()
    {
        NotificationCenter.Instance.AddObserver(this, "Healing");
        NotificationCenter.Instance.AddObserver(this, "HealingOK");
    }

    void OnDestroy()
    {
        NotificationCenter.Instance.RemoveObserver(this, "Healing");
        NotificationCenter.Instance.RemoveObserver(this, "HealingOK");
    }

    void Healing()
    {
        if (healing != null)
        {
            healing.enabled = true;
        }
        if (healingok != null)
        {
            healingok.enabled = false;
        }
    }

    void HealingOK()
    {
        if (healing != null)
        {
            healing.enabled = false;
        }
        if (healingok != null)
        {
            healingok.enabled = true;
            healingok.PlayForward();
            healingok.ResetToBeginning();
        }
    }
}
