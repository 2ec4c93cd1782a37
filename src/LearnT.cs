/*
 * Once its x scale reaches 0.9, a press of button 0 destroys this object's parent.
 */
using UnityEngine;

public class LearnT : MonoBehaviour
{

    void Start()
    {

    }
    void Update()
    {
        if (transform.localScale.x >= 0.9f)
        {
            if (GameInput.GetMouseButtonDown(0))
            {
                Destroy(transform.parent.gameObject);
            }
        }
    }
}
