/*
 * In Awake, hides its own mesh and scatters copies of thisObj at random points inside the
 * rectangle its world scale spans around its position, with z fixed at 0.
 */
using UnityEngine;

public class LifeBorn : MonoBehaviour
{
    public int num;
    int numIn;
    public bool SuiJi;
    public GameObject thisObj;
    float Dx;
    float Dy;

    void Awake()
    {
        gameObject.GetComponent<MeshRenderer>().enabled = false;
        if (SuiJi)
        {
            // The integer overload excludes num, so a random count runs from 0 to num - 1.
            numIn = Random.Range(0, num);
        }
        else
        {
            numIn = num;
        }
        for (int i = 0; i < numIn; i++)
        {
            // A world x scale of 4 gives offsets from -2 to 2.
            Dx = Random.Range(-gameObject.transform.lossyScale.x * 0.5f, gameObject.transform.lossyScale.x * 0.5f);
            Dy = Random.Range(-gameObject.transform.lossyScale.y * 0.5f, gameObject.transform.lossyScale.y * 0.5f);
            Instantiate(thisObj, new Vector3(gameObject.transform.position.x + Dx, gameObject.transform.position.y + Dy, 0), Quaternion.identity);
        }
    }
}
