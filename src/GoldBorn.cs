/*
 * Scatters num copies of a gold prefab at random points over this object's area after half a
 * second, then hides its own mesh; the prefab falls back to a Resources load when unset.
 */
using UnityEngine;
using System.Collections;

public class GoldBorn : MonoBehaviour
{
    public int num;
    public GameObject oneGold;

    float Dx;
    float Dy;

	// Use this for initialization
	IEnumerator Start () {

        if (oneGold == null)
        {
            oneGold = Resources.Load("3_Borner/glod") as GameObject;
        }

        yield return new WaitForSeconds(0.5f);
        // Half of each local scale bounds the offsets along the object's own right and up axes;
        // with localScale.x = 4, rx falls in [-2, 2].
        float yscale = transform.localScale.y*0.5f;
        float xscale = transform.localScale.x * 0.5f;
        GetComponent <MeshRenderer>().enabled = false;
        for (int i = 0; i < num; i++)
        {
           float rx= Random.Range(-xscale, xscale);
            float ry = Random.Range(-yscale, yscale);

            Instantiate(oneGold, transform.position+transform.up*ry+transform.right*rx, Quaternion.identity);

            
        }
    }
	
	
}
