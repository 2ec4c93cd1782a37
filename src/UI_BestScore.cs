/*
 * Each frame writes the classic best run to the label with group separators, and turns itself off
 * when no label is set.
 */
using UnityEngine;

public class UI_BestScore : MonoBehaviour
{
    public UILabel label;
    public bool isClassical=true;

    void Update()
    {
        if (label == null)
        {
            enabled = false;
            return;
        }
        if (isClassical)
        {
            label.text = Data_record.Instance.BestRunMeterClassic.ToString("N0");
        }


    }
}
