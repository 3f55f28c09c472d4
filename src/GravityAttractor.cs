using UnityEngine;

/// <summary>
/// Pulls a body toward this object's position. A negative gravity points the force inward along the
/// body-to-centre direction.
/// </summary>
public class GravityAttractor : MonoBehaviour {

    public float gravity = -9.8f;

    public void Attract(Rigidbody body)
    {
        // Zero length when the body sits exactly at the centre, giving no force and no turn.
        Vector3 gravityUp = (body.position - transform.position).normalized;
        Vector3 localUp = body.transform.up;

        // Apply downwards gravity to body
        body.AddForce(gravityUp * gravity);
        // Allign bodies up axis with the centre of planet
        body.rotation = Quaternion.FromToRotation(localUp, gravityUp) * body.rotation;
    }
}
