/*
 * A click opens the how-to-unlock panel for characterID; an empty ID logs an error, but the panel
 * still opens.
 */
using UnityEngine;

//角色解锁
public class UITipUnlockCopy : MonoBehaviour {

    public string characterID;

    public void OnClick()
    {
        if (string.IsNullOrEmpty(characterID))
        {
            Debug.LogError("characterID不能为空");
        }

        UIHowToUnlock.CreateInstance();
        var howTo = UIHowToUnlock.Instance;
        howTo.UpdateUI(characterID);

    }
}
