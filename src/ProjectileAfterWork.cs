/*
 * After 0.4 seconds, spawns one ground explosion at each _position transform, copying damage from
 * the Projectile on this object into each explosion's BombEffect; each explosion is parented under
 * FxManager and removed after 2 seconds.
 */
using UnityEngine;
using System.Collections;

public class ProjectileAfterWork : MonoBehaviour
{
    private GameObject[] _fx;
    public bool _player;
    public Transform[] _position;

    IEnumerator Start()
    {
        _fx = new GameObject[_position.Length];
        yield return new WaitForSeconds(0.4f);
        for (int i = 0; i < _position.Length; i++)
        {
            _fx[i] = SingletonDontDestroy<Util>.Instance.LoadPrefabInstance("Effects/3D_GroundExplode_01");
            // Requires a Projectile component on this object and a child named 3D_GroundExplode_01
            // in the prefab.
            _fx[i].transform.FindChild("3D_GroundExplode_01").GetComponent<BombEffect>()._damage = GetComponent<Projectile>()._damage;
            // Non-player explosions are retagged ZombieBomb; player ones keep the prefab's tag.
            if (!_player)
            {
                _fx[i].transform.FindChild("3D_GroundExplode_01").tag = "ZombieBomb";
            }
            _fx[i].transform.parent = FxManager.Instance.transform;
            _fx[i].transform.position = _position[i].position;
            _fx[i].transform.rotation = _position[i].rotation;
            Destroy(_fx[i], 2f);
        }
    }
}
