/*
 * Each time the object is enabled, the label shows CLASSIC or OUTLAST, following the static
 * isClasical flag shared by all instances.
 */
using UnityEngine;

public class UIQuest : MonoBehaviour {

    public static bool isClasical = true;//是否经典模式


    public UILabel label_clasical;//经典文字变化
    private void OnEnable()
    {
        if (label_clasical != null)
        {
            label_clasical.text = isClasical ? "CLASSIC":"OUTLAST" ;
        }
        else
        {
            Debug.LogError(gameObject.name + ".label_clasical is null");
        }
    }

}
