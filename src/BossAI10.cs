/*
 * Runs one boss attack as a timed coroutine. It plays the attack animation, spawns a projectile
 * and an explosion effect at _attackPoint after 0.6 seconds, then returns to idle. _check stays
 * false for about 2.03 seconds (0.6 + 0.4 + 1.033) before _str is emptied.
 */
using UnityEngine;
using System.Collections;

public class BossAI10 : BossAI {

	protected override void OnAttack() {
		StartCoroutine(Attack());
		base.OnAttack();
	}

    public IEnumerator Attack() {
        _check = false;
        GetComponent<Animation>().Play("Attack1");
        yield return new WaitForSeconds(0.6f);
        GameObject projectile = SingletonDontDestroy<Util>.Instance.LoadPrefabInstance("Projectiles/ZombieBossProjectile01");
        projectile.transform.parent = FxManager.Instance.transform;
        projectile.GetComponent<BossProjectile>()._damage = _hp._attack;
        projectile.transform.rotation = _attackPoint.rotation;
        projectile.transform.position = _attackPoint.position;

        GameObject gunFX = SingletonDontDestroy<Util>.Instance.LoadPrefabInstance("Effects/3D_GroundExplode_05");
        gunFX.transform.parent = FxManager.Instance.transform;
        // The effect takes the attack point's rotation and is parented to FxManager, so it stays
        // where it spawned for its 2 seconds.
        gunFX.transform.rotation = _attackPoint.rotation;
        gunFX.transform.position = _attackPoint.position;

        Destroy(gunFX, 2);
        SoundManager.Instance.PlaySound("Game/SFX_Explode_05");
        yield return new WaitForSeconds(0.4f);

        GetComponent<Animation>().Play("Idle");
        yield return new WaitForSeconds(1.033f);
        _str = string.Empty;
        _check = true;
    }
}
