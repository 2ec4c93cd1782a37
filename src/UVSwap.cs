/*
 * Scrolls this renderer's texture vertically in step with the camera group's vertical movement,
 * and can also set the tint's alpha from that same movement.
 */
using UnityEngine;

public class UVSwap : MonoBehaviour
{
    public float speed;

    public Transform Maincam;

    public bool changeAlpha;

    private float LastMCamY;

    private float DeltaY;

    private float Uv_y;

    private Material material;

    private Color nowColor;

    private bool i;

    private void FixedUpdate()
    {
        // The offset grows by the camera's movement times speed: a rise of 2 units with speed 0.1
        // adds 0.2.
        this.DeltaY = this.Maincam.transform.position.y - this.LastMCamY;
        this.LastMCamY = Maincam.transform.position.y;
        this.Uv_y += this.DeltaY * this.speed;
        this.material.mainTextureOffset = new Vector2(this.material.mainTextureOffset.x, this.Uv_y);
        if (this.changeAlpha)
        {
            // Alpha follows this step's movement: 0 while the camera is still, larger on faster
            // upward moves and negative on downward ones.
            this.nowColor.a = this.DeltaY * 0.5f;
            this.material.SetColor("_TintColor", this.nowColor);
        }
    }

    private void Start()
    {
        // This replaces any Inspector value with the root object named MainCamGroup.
        this.Maincam = base.transform.Find("/MainCamGroup");
        this.LastMCamY = this.Maincam.transform.position.y;
        // Reading .material gives this renderer its own material instance, so the offset change
        // affects only this object.
        this.material = base.GetComponent<Renderer>().material;
        this.nowColor = Color.gray;
    }
}
