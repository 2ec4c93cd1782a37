using UnityEngine;

public class UVmove : MonoBehaviour
{
    public float speed;

    private float sp;

    private Material m;

    private bool i;

    private void FixedUpdate()
    {
        this.sp += this.speed;
        this.m.mainTextureOffset = new Vector2(this.m.mainTextureOffset.x, this.sp);
    }

    private void Start()
    {
        this.m = base.GetComponent<Renderer>().material;
    }
}
