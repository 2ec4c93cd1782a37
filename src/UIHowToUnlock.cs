/*
 * Single panel, created under UIRoot by CreateInstance. UpdateUI fills it from Data_Util character
 * data: a portrait sprite, the localized name, and one localized line per lock condition, ticked
 * when CanLock returns true. The close button destroys the panel and clears Instance.
 */
using UnityEngine;

/// <summary>
/// 怎么解锁角色：显示角色和它的解锁条件（达成的打勾）
/// </summary>
public class UIHowToUnlock : MonoBehaviour
{
    public static UIHowToUnlock Instance { get; private set; }

    public static void CreateInstance()
    {
        if (Instance == null)
        {
            var prefab = Resources.Load<GameObject>("UI/howToUnlock");
            var root = FindObjectOfType<UIRoot>();
            Instance = NGUITools.AddChild(root.gameObject, prefab).GetComponent<UIHowToUnlock>();
        }
    }

    public UISprite sprite_character;
    public UILabel label_name;
    [Tooltip("解锁条件，一行一个")]
    public UILabel label_cond;
    public GameObject btn_close;

    void Awake()
    {
        UIEventListener.Get(btn_close).onClick += ClickClose;
    }

    void OnDestroy()
    {
        if (Instance == this)
        {
            Instance = null;
        }
    }

    public void UpdateUI(string characterID)
    {
        var data = Data_Util.GetCharacter(characterID);
        if (data == null)
        {
            Debug.LogError("没有角色:" + characterID);
            return;
        }
        // The sprite name is bl plus the id padded to two digits: 7 gives bl07 and 12 gives bl12.
        // A non-numeric id makes int.Parse throw.
        sprite_character.spriteName = "bl" + int.Parse(characterID).ToString("D2");
        label_name.text = Localization.Get(data.name);
        string text = "";
        for (int i = 0; i < data.lockConds.Count; i++)
        {
            var cond = data.lockConds[i];
            text += Localization.Get(cond.des) + (cond.CanLock() ? " √" : "") + "\n";
        }
        // Removes the newline after the last line, so no conditions leaves an empty label.
        label_cond.text = text.TrimEnd('\n');
    }

    void ClickClose(GameObject go)
    {
        Destroy(gameObject);
        Instance = null;
    }
}
