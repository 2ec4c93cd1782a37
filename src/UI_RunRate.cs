/*
 * Shows run progress as a whole percentage of the vertical distance between the StartGame and End
 * objects.
 */
using UnityEngine;
using System.Collections;

public class UI_RunRate : MonoBehaviour {
    UILabel label_;
    //总路程。
    float total = 300;
	// Use this for initialization
	IEnumerator Start ()
    {
        label_ = GetComponent<UILabel>();
        GameObject gamestart = GameObject.Find("StartGame");
        GameObject end = GameObject.Find("End");
        // Both objects are looked up before the one-frame wait; total stays 300 if either is
        // missing.
        yield return null;
        if (gamestart == null)
        {
            Debug.Log("gamestart == null");
            yield break;
        }

        if (end == null)
        {
            Debug.LogError(".end is null");
            yield break;
        }

        // Scaled by 0.51: a gap of 100 gives total 51, so a runMeter of 25.5 shows 50.
        total = Mathf.Abs(end.transform.position.y - gamestart.transform.position.y) * 0.51F;
    }

    void Update()
    {
        Data_RecordLevel data = Data_RecordLevel.Instance;
        if (data != null && label_ != null)
        {
            label_.text = (data.runMeter / total * 100).ToString("F0");
        }
    }
}
