/*
 * When an object tagged "Me" collides with this one, sets Me.DeadEffectIndex to 0 and applies -100
 * HP through the level's Me component.
 */
using UnityEngine;

public class Caw : MonoBehaviour
{

    void OnCollisionEnter2D(Collision2D col)
    {
        if (col.gameObject.tag == "Me")
        {
            Me.DeadEffectIndex = 0;
            GameUlti.GetMeInLevel().GetComponent<Me>().AddHP(-100, 5);
        }
    }
}
