using UnityEngine;

public static class Rigidbody2DExtension
{
    public static void AddExplosionForce(this Rigidbody2D body, float explosionForce, Vector3 explosionPosition, float explosionRadius)
    {
        Vector3 a = body.transform.position - explosionPosition;
        float d = 1f - a.magnitude / explosionRadius;
        body.AddForce(a.normalized * explosionForce * d);
    }

    public static void AddExplosionForce(this Rigidbody2D body, float explosionForce, Vector3 explosionPosition, float explosionRadius, float upliftModifier)
    {
        Vector3 vector = body.transform.position - explosionPosition;
        float d = 1f - vector.magnitude / explosionRadius;
        Vector3 vector2 = vector.normalized * explosionForce * d;
        body.AddForce(vector2);
        float d2 = 1f - upliftModifier / explosionRadius;
        Vector3 vector3 = Vector2.up * explosionForce * d2;
        body.AddForce(vector3);
    }
}
