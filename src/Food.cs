/*
 * When hit by a collider tagged "Bullet", spawns a copy of scoreEffect at this object's position
 * and rotation, keeps its Rigidbody2D in effectBody, and destroys itself.
 */
using UnityEngine;

public class Food : MonoBehaviour
{
    public Transform scoreEffect;
    Rigidbody2D effectBody;
    void OnCollisionEnter2D(Collision2D coll)
    {
        if (coll.gameObject.tag == "Bullet")
        {
            GameObject effect = Instantiate(scoreEffect.gameObject, transform.position, transform.rotation);
            effectBody = effect.GetComponent<Rigidbody2D>();
            Destroy(gameObject);
        }
    }
}
