/*
 * Drives the select button of a character carousel. Update polls UICenterOnChild for the centered
 * child; when it changes, Update caches that child's UIupgrade1 and refreshes the button. Clicking
 * the button makes the cached character current in PlayerSystem and refreshes again, which hides
 * the button.
 */
using UnityEngine;

public class UICharacters : MonoBehaviour
{
    public GameObject btn_selectcharacter;
    private UICenterOnChild _centerchild;
    private GameObject lastchild;
    private UIupgrade1 lastupgrade;

    private void Awake()
    {
        if (btn_selectcharacter != null)
        {
            UIEventListener.Get(btn_selectcharacter).onClick += SelectCharacter;
        }

        _centerchild = GetComponent<UICenterOnChild>();
        if (_centerchild == null)
        {
            Debug.LogError("no UICenterOnChild on :" + gameObject.name);
        }
    }

    public void SelectCharacter(GameObject go)
    {
        if (lastupgrade != null)
        {
            PlayerSystem.Instance.curCharacterID = lastupgrade.characterid;
        }
        RefreshBtnUI();
    }

    private void Update()
    {
        if (lastchild != _centerchild.centeredObject)
        {
            lastchild = _centerchild.centeredObject;
            // When nothing is centered, lastupgrade keeps the previous character and the button is
            // not refreshed.
            if (lastchild == null)
            {
                return;
            }
            lastupgrade = lastchild.GetComponent<UIupgrade1>();
            RefreshBtnUI();
        }
    }

    /// <summary>
    /// The button is shown only for an unlocked character that is not already the current one.
    /// </summary>
    private void RefreshBtnUI()
    {
        if (lastupgrade == null)
        {
            btn_selectcharacter.SetActive(false);
        }
        else
        {
            if (lastupgrade.characterdata.unlocked)
            {
                if (PlayerSystem.Instance.curCharacterID == lastupgrade.characterid)
                {
                    btn_selectcharacter.SetActive(false);
                }
                else
                {
                    btn_selectcharacter.SetActive(true);
                }
            }
            else
            {
                btn_selectcharacter.SetActive(false);
            }
        }
    }
}
