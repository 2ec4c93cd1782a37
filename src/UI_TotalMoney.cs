/*
 * Each frame shows the player's gold on the label, taken from this object's UILabel when none is
 * assigned; moneyType values other than 0 leave it unchanged.
 */
using UnityEngine;

public class UI_TotalMoney : MonoBehaviour {
	public UILabel label;

    [Tooltip("0代表金币")]
    public int moneyType;
    float lastSetTime;
	// Use this for initialization
	void Start () {
        if (label == null)
        {
            label = GetComponent<UILabel>();
        }
	}

    // Update is called once per frame
    void Update()
    {
        if (label != null)
        {

            if (moneyType == 0)
            {
                label.text = PlayerSystem.Instance.moneySys.Gold.ToString();
            }
        }
    }
}
