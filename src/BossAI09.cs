/*
 * Fires a volley after a 0.75-second wind-up, visiting each transform in _attackPositionz in turn.
 * Each entry gets one projectile, one effect and one sound, 0.08 seconds apart. With 3 positions,
 * _check stays false for 0.75 + 0.24 + 0.25 + 1.033, about 2.27 seconds, before _str is emptied.
 */
using UnityEngine;
using System.Collections;

public class BossAI09 : BossAI {

    /// <summary>
    /// Spawn points for the volley, visited in array order. An empty array leaves only the
    /// animations and the waits.
    /// </summary>
    public Transform[] _attackPositionz;
	protected override void OnAttack() {
		StartCoroutine(Attack());
		base.OnAttack();
	}

    public IEnumerator Attack() {
        _check = false;
        GetComponent<Animation>().Play("Attack1");
        yield return new WaitForSeconds(0.75f);
        for (int i = 0; i < _attackPositionz.Length; i++) {
            GameObject projectile = SingletonDontDestroy<Util>.Instance.LoadPrefabInstance("Projectiles/ZombieBossProjectile09");
            projectile.transform.parent = FxManager.Instance.transform;
            projectile.GetComponent<BossProjectile>()._damage = _hp._attack;
            // Every projectile takes _attackPoint's rotation, so all shots fly parallel while
            // starting from different positions.
            projectile.transform.rotation = _attackPoint.rotation;
            projectile.transform.position = _attackPositionz[i].position;

            GameObject gunFX = SingletonDontDestroy<Util>.Instance.LoadPrefabInstance("Effects/3D_FireMagic_04_1");
            gunFX.transform.parent = _attackPositionz[i];
            gunFX.transform.localRotation = Quaternion.Euler(-90, 0, 0);
            gunFX.transform.position = _attackPositionz[i].position;

            Destroy(gunFX, 2);
            SoundManager.Instance.PlaySound("Game/SFX_FireMagic_01");
            yield return new WaitForSeconds(0.08f);
        }
        yield return new WaitForSeconds(0.25f);
        GetComponent<Animation>().Play("Idle");
        yield return new WaitForSeconds(1.033f);
        _str = string.Empty;
        _check = true;
    }
}
