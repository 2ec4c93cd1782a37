/*
 * Each frame writes the level's run distance, truncated to a whole number, into the label fetched
 * on Start.
 */
using UnityEngine;

public class UI_RunMeter : MonoBehaviour {
    UILabel lable_;

    void Start()
    {
        lable_ = GetComponent<UILabel>();
    }

    void Update()
    {
        Data_RecordLevel data = Data_RecordLevel.Instance;
        if (data != null && lable_ != null)
        {
            lable_.text = ((int)data.runMeter).ToString();
        }
    }
}
