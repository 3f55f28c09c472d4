/*
 * Moves by direction units per second in world space every frame and destroys itself after
 * _destroyTime seconds.
 */
using UnityEngine;

public class Projectile : MonoBehaviour
{
    public int _damage;
    public Vector3 direction;
    public float _destroyTime = 1f;

    void Start()
    {
        Destroy(gameObject, _destroyTime);
    }

    void Update()
    {
        transform.Translate(direction * Time.deltaTime, Space.World);
    }
}
