/*
 * Tints the child label "upg" every frame with one of two RGBA colours, chosen by CanBuy, which
 * UIUpgradbtn_rider sets on each rider refresh.
 */
using UnityEngine;


public class UIRiderBuyButton : MonoBehaviour
{
    public bool CanBuy = false;

    public UISprite button;
    public UILabel text;

    Color canBuyColor;
    Color cannotBuyColor;

    void Start()
    {
        button = GetComponent<UISprite>();

        var upLabTr = transform.Find("upg");
        if (upLabTr)
        {
            text = upLabTr.GetComponent<UILabel>();
        }


        canBuyColor = NGUIMath.HexToColor(0xafd500ff);
        cannotBuyColor = NGUIMath.HexToColor(0x8a8a8aff);
    }

    /// <summary>
    /// Because CanBuy is read every frame, setting the flag is enough and no refresh call is
    /// needed.
    /// </summary>
    void Update()
    {
        if (text != null)
        {
            text.color = CanBuy ? canBuyColor : cannotBuyColor;
        }
    }
}
