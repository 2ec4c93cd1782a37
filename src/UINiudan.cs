/// <summary>
/// 扭蛋
/// </summary>
using UnityEngine;
using UnityEngine.UI;


public class UINiudan : MonoBehaviour
{
    [Tooltip("扭蛋数量")]
    public UILabel label_num;

    public string id { get; private set; }
    public void Init(string id)
    {
        this.id = id;

        var item = Data_Util.GetNiudan(id);
        int num = item.num;

        if (label_num != null)
        {
            label_num.text = num.ToString();
            // The count is hidden only when num is exactly 1.
            label_num.enabled = (num != 1);
        }
    }
}
