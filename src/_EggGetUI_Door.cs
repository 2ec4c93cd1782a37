/*
 * Closes the egg door once a UINiudan has passed below it. While OnStop has made the door collider
 * a trigger, an egg that leaves the collider below the door's y, or stays in it more than 0.1
 * below, turns the collider solid again. It then plays the door animation in reverse, so only the
 * first egg through closes it.
 */
using UnityEngine;

public class _EggGetUI_Door : MonoBehaviour {
    public EggGetUI ui;

	private void OnTriggerExit2D(Collider2D other)
	{
        var niudan = other.transform.GetComponent<UINiudan>();
        if (niudan != null)
        {
            if (other.transform.position.y < transform.position.y)
            {
                var col2D = GetComponent<Collider2D>();
                if (col2D != null && col2D.isTrigger)
                {
                    col2D.isTrigger = false;
                    CloseDoorAnim();
                }
            }
        }
    }
	private void OnTriggerStay2D(Collider2D other)
    {
        var niudan = other.transform.GetComponent<UINiudan>();
        if (niudan != null)
        {
            if (other.transform.position.y < transform.position.y - 0.1f)
            {
                var col2D = GetComponent<Collider2D>();
                if (col2D != null && col2D.isTrigger)
                {
                    col2D.isTrigger = false;
                    CloseDoorAnim();
                }
            }
        }
    }
    void CloseDoorAnim()
    {
        if (ui != null && ui.anim_door != null)
        {
            var playAnim = ui.anim_door.GetComponent<UIPlayAnimation>();
            if(playAnim!=null)
            {
                playAnim.PlayReverse();
            }
        }
    }
}
