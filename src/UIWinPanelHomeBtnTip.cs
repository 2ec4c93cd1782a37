/*
 * Every two seconds, starting 0.1 s after Start, shows tip while a new character exists or classic
 * mode is open but not yet flagged as tipped.
 */
using UnityEngine;

public class UIWinPanelHomeBtnTip : MonoBehaviour
{
    public GameObject tip;

    void Start()
    {
        InvokeRepeating("Refresh", 0.1f, 2);
    }

    void Refresh()
    {
        var hasNewCharacter = GameUlti.HasNewCharacter();
        var hasNewClassicModel = GameUlti.IsClasicOpen() && !Data_record.Instance.HasTipClassicOpenMainlevel;
        GameUlti.TrySetActive(tip, hasNewCharacter || hasNewClassicModel);
    }
}
