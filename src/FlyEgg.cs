/*
 * Moves the object straight up every frame at speed units per second.
 */
using UnityEngine;

/// <summary>
/// 带着蛋飞的火箭，一直向上飞
/// </summary>
public class FlyEgg : MonoBehaviour
{
    public float speed = 20f;

    void Update()
    {
        Vector3 pos = transform.position;
        pos.y += speed * Time.deltaTime;
        transform.position = pos;
    }
}
