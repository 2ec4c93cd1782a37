/*
 * Shows a "use" button for the character card centred in a scrolling list, and selects that
 * character when the button is clicked. Update refreshes whenever the centred card changes or the
 * list object's active state flips. RefreshUI shows the button only for an unlocked character that
 * is not the current one while the list is visible, replaying the button's tween when it appears.
 * UIShowBornAnim also calls RefreshUI after an unlock.
 */
using UnityEngine;

public class UIUseCharacterBtn : MonoBehaviour
{
    public UICenterOnChild centeronchild;

    public GameObject useBtn;

    GameObject lastcenter;

    float lastRefreshTime;

    GameObject characterGO;

    /// <summary>
    /// Stores the list object's last active state as 1 or 0.
    /// </summary>
    int isLastCharGOActive;

    void Awake()
    {
        if (centeronchild == null)
        {
            Debug.LogError(gameObject.name + "上的centeronchild，需要手动拖上去");
        }
        else
        {
            // The list object watched for visibility is the one holding UICenterOnChild.
            characterGO = centeronchild.gameObject;
        }

        if (useBtn != null)
        {
            UIEventListener.Get(useBtn).onClick += UseCharacter;
        }
    }

    void Start()
    {
        RefreshUI();
    }

    void UseCharacter(GameObject go)
    {
        if (lastcenter == null)
        {
            Debug.LogError("last cente is null");
            return;
        }
        var uiscript = lastcenter.GetComponent<UIupgrade1>();
        if (uiscript == null)
        {
            Debug.LogError("lastcenter no UIupgrade1");
            return;
        }

        string charid = uiscript.characterid;

        PlayerSystem.Instance.SelectCharacter(charid);

        // The chosen character is now the current one, so the following RefreshUI hides the
        // button.
        uiscript.Refreshui();

        RefreshUI();
    }

    void Update()
    {
        if (centeronchild == null)
        {
            return;
        }

        var centerChanged = centeronchild.centeredObject != lastcenter;
        // Parsed as (isLastCharGOActive == 1) == activeSelf. For example, a stored 0 with the list
        // now active gives false == true, which is false, so uiactiveChange is true.
        bool uiactiveChange = (isLastCharGOActive == 1 == characterGO.activeSelf) == false;
        isLastCharGOActive = characterGO.activeSelf ? 1 : 0;

        if (centerChanged || uiactiveChange)
        {
            lastcenter = centeronchild.centeredObject;

            RefreshUI();
        }
    }
    public void RefreshUI()
    {
        if (lastcenter == null)
        {
            return;
        }
        var uiScript = lastcenter.GetComponent<UIupgrade1>();
        if (uiScript == null)
        {
            return;
        }
        var data = uiScript.characterdata;
        if (data == null)
        {
            return;
        }

        lastRefreshTime = Time.time;

        if (useBtn != null)
        {
            bool shouldshow = (data.unlocked && data.id != PlayerSystem.Instance.curCharacterID && characterGO.activeSelf);
            UITweener tw = useBtn.GetComponent<UITweener>();

            // The tween runs only when the button goes from hidden to shown, not on every refresh.
            if (shouldshow)
            {
                if (useBtn.activeSelf == false)
                {
                    useBtn.SetActive(shouldshow);

                    if (tw != null)
                    {
                        // The tween is started and then rewound to its first frame.
                        tw.PlayForward();
                        tw.ResetToBeginning();

                    }
                }
            }
            else
            {
                if (useBtn.activeSelf)
                {
                    useBtn.SetActive(false);
                }
            }
        }
    }

    void SetUseBtnDisactive()
    {

        if (useBtn != null)
        {
            useBtn.SetActive(false);
        }
    }
}
