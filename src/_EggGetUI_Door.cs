using UnityEngine;

public class _EggGetUI_Door : MonoBehaviour {
    public EggGetUI ui;

	private void OnTriggerExit2D(Collider2D other)
	{
        var dn = other.transform.GetComponent<UINiudan>();
        if (dn != null)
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
        var dn = other.transform.GetComponent<UINiudan>();
        if (dn != null)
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
            var aa = ui.anim_door.GetComponent<UIPlayAnimation>();
            if(aa!=null)
            {
                aa.PlayReverse();
            }
        }
    }
}
