/*
 * Runs a tap-to-hatch egg sequence for one character. UpdateUI picks the name object and sprite
 * and stores a callback, and Start routes clicks on the child collider to ClickEgg. Taps play
 * animations until the count passes needTapCount; then the character is unlocked, the callback
 * runs and this object is destroyed.
 */
using System;
using UnityEngine;

public class UICharacterUnlockTip : MonoBehaviour
{
    private Action nextDo_;
    public UISprite sprite_character;
    public GameObject[] names;
    public int needTapCount;
    private Data_Character data_;
    private Animation anim_;
    private int clickcount;
    private float lastClickTime;

    private void Start()
    {
        Collider2D colider = gameObject.GetComponentInChildren<Collider2D>();
        if (colider != null)
        {
            UIEventListener.Get(colider.gameObject).onClick += ClickEgg;
        }
        anim_ = gameObject.GetComponentInChildren<Animation>();
    }

    public void UpdateUI(int characterid, Action nextGo)
    {
        for (int i = 0; i < names.Length; i++)
        {
            if (names[i])
            {
                // Character IDs are treated as 1-based, so id 1 activates names[0]. The sprite
                // name pads the id to two digits, giving "bl07" for id 7.
                names[i].SetActive(i + 1 == characterid);
            }
        }
        data_ = Data_Util.GetCharacter(characterid.ToString());
        if (sprite_character != null)
        {
            sprite_character.spriteName = "bl" + (characterid.ToString("D2"));
        }

        nextDo_ = nextGo;
    }

    private void ClickEgg(GameObject go)
    {
        // Taps less than 0.2 s apart are ignored. With needTapCount 3: taps 1–2 play tapEgg, tap 3
        // plays born, taps within 3 s after it are ignored, and the next tap unlocks and finishes.
        if (Time.time - lastClickTime < 0.2f || clickcount > needTapCount + 1)
        {
            return;
        }
        if (clickcount == needTapCount && (Time.time - lastClickTime < 3f))//三秒钟后再继续接下来的动画
        {
            return;
        }
        lastClickTime = Time.time;
        ++clickcount;

        if (clickcount < needTapCount)
        {
            anim_.Play("tapEgg");
        }
        else if (clickcount == needTapCount)
        {
            anim_.Play("born");
        }
        else if (clickcount > needTapCount)
        {
            //Egg Broken
            if (data_ != null)
            {
                data_.UnlockCharacter();
            }
            DoNext();
        }
    }

    private void DoNext()
    {
        if (nextDo_ != null)
        {
            nextDo_();
        }
        Destroy(this.gameObject);
    }
}
