using UnityEngine;

/// <summary>
/// Adds a Rigidbody automatically, so the GetComponent call in Awake always finds one.
/// </summary>
[RequireComponent(typeof(Rigidbody))]
public class GravityBody : MonoBehaviour
{

    GravityAttractor planet;
    Rigidbody _rigidbody;

    void Awake()
    {
        // Needs an object tagged Planet that holds a GravityAttractor, or this throws before the
        // rigidbody is set up.
        planet = GameObject.FindGameObjectWithTag("Planet").GetComponent<GravityAttractor>();
        _rigidbody = GetComponent<Rigidbody>();
        // Disable rigidbody gravity and rotation as this is simulated in GravityAttractor script
        _rigidbody.useGravity = false;
        // Freezing all rotation stops physics from spinning the body; the attractor still sets
        // rotation directly.
        _rigidbody.constraints = RigidbodyConstraints.FreezeRotationX | RigidbodyConstraints.FreezeRotationZ | RigidbodyConstraints.FreezeRotationY;
    }

    /// <summary>
    /// Runs in FixedUpdate so the force is applied once per physics step.
    /// </summary>
    void FixedUpdate()
    {
        // Allow this body to be influenced by planet's gravity
        planet.Attract(_rigidbody);
    }
}
