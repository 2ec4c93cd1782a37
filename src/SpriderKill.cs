/*
 * Deals 100 damage with reason 14 to a collider tagged Me and selects death effect 0. The damage
 * still passes through the bug, shell and invulnerability checks in AddHP.
 */
using UnityEngine;

public class SpriderKill : MonoBehaviour {

	public SpriderKill(){}
	
	void OnTriggerEnter2D(Collider2D coll) {
		if (coll.gameObject.tag == "Me") {
			Me.DeadEffectIndex = 0;
			GameUlti.GetMeInLevel().GetComponent<Me>().AddHP(-100, 14);
		}
	}
}
