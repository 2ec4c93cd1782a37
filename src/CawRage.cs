/*
 * When the player enters this trigger, sends TouchCawRage unless the player is in its shell. It
 * also sets GameSpeed.otherTimeScale to 0.8 and applies -1 HP.
 */
using UnityEngine;

public class CawRage : MonoBehaviour
{
    void OnTriggerEnter2D(Collider2D coll)
    {

        if (coll.tag == "Me")
        {
            if (!coll.gameObject.GetComponent<Me>().inShell)
                coll.gameObject.SendMessage("TouchCawRage", SendMessageOptions.DontRequireReceiver);   //警报震动
            GameSpeed.otherTimeScale = 0.8f;
            GameUlti.GetMeInLevel().GetComponent<Me>().AddHP(-1, 5);
        }
    }    //触发警报
}
