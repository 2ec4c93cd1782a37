/*
 * Adds a 2D explosion push to Rigidbody2D, scaled by distance from the blast, and an overload that
 * also adds an upward force.
 */
using UnityEngine;

public static class Rigidbody2DExtension
{
    public static void AddExplosionForce(this Rigidbody2D body, float explosionForce, Vector3 explosionPosition, float explosionRadius)
    {
        Vector3 offset = body.transform.position - explosionPosition;
        // d is 1 at the center, 0.5 at half the radius, 0 at the radius and negative beyond, which
        // reverses the push.
        float d = 1f - offset.magnitude / explosionRadius;
        body.AddForce(offset.normalized * explosionForce * d);
    }

    public static void AddExplosionForce(this Rigidbody2D body, float explosionForce, Vector3 explosionPosition, float explosionRadius, float upliftModifier)
    {
        Vector3 offset = body.transform.position - explosionPosition;
        float d = 1f - offset.magnitude / explosionRadius;
        body.AddForce(offset.normalized * explosionForce * d);
        // The upward part ignores the body's distance and depends only on upliftModifier against
        // the radius.
        float d2 = 1f - upliftModifier / explosionRadius;
        body.AddForce(Vector2.up * explosionForce * d2);
    }
}
