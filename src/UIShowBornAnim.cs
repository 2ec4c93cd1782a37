/*
 * Offers an unlock animation for the character card centred in a scrolling list. Update watches
 * UICenterOnChild and shows the born object when the newly centred character is locked but can be
 * unlocked. Clicking the collider inside that object unlocks the character, refreshes the card and
 * plays the "born" clip. Two seconds later the object is hidden and the use-character button is
 * refreshed.
 */
using UnityEngine;

public class UIShowBornAnim : MonoBehaviour
{
    public UICenterOnChild centerOnChild;

    public GameObject bornAnim;

    GameObject lastup;

    /// <summary>
    /// Missing references disable the component, so neither Update nor the click handler runs
    /// without them.
    /// </summary>
    void Start()
    {
        if (bornAnim != null)
        {
            bornAnim.SetActive(false);

            // Inactive children are included because bornAnim was just switched off.
            Collider2D coll = bornAnim.GetComponentInChildren<Collider2D>(true);
            if (coll != null)
            {
                UIEventListener.Get(coll.gameObject).onClick += UnLockCharacter;
            }
        }
        else
        {
            Debug.LogError(gameObject.name + " no bornAnim");

            this.enabled = false;
            return;
        }
        if (centerOnChild == null)
        {
            Debug.LogError(gameObject.name + " no centerOnChild");
            this.enabled = false;
            return;
        }
    }

    void Update()
    {
        if (centerOnChild == null)
        {
            return;
        }
        if (bornAnim == null)
        {
            return;
        }

        // Reacts only when the centred object changes. The born object is switched on here but is
        // hidden only by Start and SetBornAnimDisactive.
        if (lastup != centerOnChild.centeredObject)
        {
            lastup = centerOnChild.centeredObject;
            var uiscript = lastup.GetComponent<UIupgrade1>();
            if (uiscript != null)
            {
                var data = uiscript.characterdata;

                if (data.unlocked == false && data.CanUnlock())
                {
                    bornAnim.SetActive(true);
                }
            }
        }
    }

    void UnLockCharacter(GameObject go)
    {
        if (lastup == null)
        {
            return;
        }
        var uiscript = lastup.GetComponent<UIupgrade1>();

        if (uiscript != null)
        {
            var data = uiscript.characterdata;

            // The unlock condition is checked again at click time, since it may have changed after
            // Update showed the object.
            if (data.unlocked == false && data.CanUnlock())
            {
                data.UnlockCharacter();

                uiscript.Refreshui();


                Animation anim = bornAnim.GetComponent<Animation>();
                anim.Play("born");

                // The two-second delay lets the born clip play before the object is hidden.
                Invoke("SetBornAnimDisactive", 2f);
            }
        }

    }

    void SetBornAnimDisactive()
    {
        if (bornAnim != null)
        {
            bornAnim.SetActive(false);
        }

        var useChar = GameObject.FindObjectOfType<UIUseCharacterBtn>();

        if (useChar != null)
        {
            useChar.RefreshUI();
        }
    }
}
