/*
 * Captures the player on its first touch. The guard takes the "Me" tag, the player's Me script and
 * collider are disabled, and the player's body is made kinematic. The player is then moved to the
 * guard's position and parented to it, while the guard's body turns dynamic. Dead plays the exit
 * animation and hit effect when hurtEff is set. After 0.3 s, Dead01 restores the player's
 * components, unparents it and destroys the guard.
 */
using UnityEngine;

public class Guard001 : MonoBehaviour {
	
	public Transform meFollow;
	public Transform hurtEff;
	public float LRForce;
	private bool i;
	private float y;
	private bool Gurading;
	private GameObject meInThis;
	private Me meCalss;
	private Rigidbody2D meR2D;
	private CircleCollider2D meC2D;
	private Rigidbody2D thisR2D;
	
	// Use this for initialization
	void Start () {
		i = true;
		Gurading = false;
		thisR2D = transform.GetComponent<Rigidbody2D>();
	}
	void FixedUpdate () {
		if(Gurading){
			moveMe();
		}
	}
	
	 void OnCollisionEnter2D(Collision2D col) {

		// Only the first contact captures; Gurading stays true afterward.
		if(!Gurading && col.gameObject.tag == "Me")
		{
			this.gameObject.tag = "Me";
			Gurading = true;

			meInThis = col.gameObject;
			meCalss = meInThis.GetComponent<Me>();
			meR2D = meInThis.GetComponent<Rigidbody2D>();
			meC2D = meInThis.GetComponent<CircleCollider2D>();

			meCalss.enabled = false;
			meR2D.isKinematic = true;
			meC2D.enabled = false;
			this.gameObject.GetComponent<Animation>().Play("In01");
			thisR2D.isKinematic = false;
			meInThis.transform.position = transform.position;
			meInThis.transform.parent = transform.transform;
            
		}
	}
	void moveMe () {
	}
	void FastLittle () {
		// Below speed 5, it pushes along the current velocity: velocity (1, 2) gives force (50,
		// 120).
		if(GetComponent<Rigidbody2D>().velocity.magnitude < 5)
		{
		GetComponent<Rigidbody2D>().AddForce (new Vector2 (GetComponent<Rigidbody2D>().velocity.x * 50,GetComponent<Rigidbody2D>().velocity.y * 60));
		}
		
	}
	void Dead () {
		if (hurtEff) {
			this.gameObject.GetComponent<Animation>().Play("Out02");
			Instantiate (hurtEff, transform.position, Quaternion.identity);
		}
		// Runs whether or not hurtEff is set.
		Invoke ("Dead01", 0.3f);
	}
	void Dead01 () {
			meCalss.enabled = true;
			meR2D.isKinematic = false;
			meC2D.enabled = true;
			meInThis.transform.parent = null;
			thisR2D.isKinematic = true;
			Destroy(this.gameObject);
	}
}
