/*
 * Shows this object only when the character is unlocked, or only when it is locked if reverse is
 * set.
 */
using UnityEngine;

public class UICharacterUnLockShow : UpcheckBase
{
    public bool reverse;
    public override void Refresh(UIupgrade1 p)
    {
        bool unlock = p.characterdata.unlocked;
        bool isactive = reverse ? !unlock : unlock;
        base.gameObject.SetActive(isactive);
    }
}
