/*
 * Moves a damaging projectile by direction per second in world space and destroys it after
 * _destroyTime seconds; a zero direction leaves it in place.
 */
using UnityEngine;

public class BossProjectile : MonoBehaviour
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
        if (direction != Vector3.zero)
        {
            transform.Translate(direction * Time.deltaTime, Space.World);
        }
    }
}
