/*
 * Scrolls this renderer's texture vertically at a fixed amount per physics step.
 */
using UnityEngine;

public class UVmove : MonoBehaviour
{
    public float speed;

    private float sp;

    private Material material;

    private bool i;

    private void FixedUpdate()
    {
        // The amount is added once per FixedUpdate, so with the default 0.02 s step a speed of
        // 0.01 moves the offset 0.5 per second.
        this.sp += this.speed;
        this.material.mainTextureOffset = new Vector2(this.material.mainTextureOffset.x, this.sp);
    }

    private void Start()
    {
        this.material = base.GetComponent<Renderer>().material;
    }
}
