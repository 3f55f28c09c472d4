/*
 * Runs one ranged boss attack as a timed coroutine. OnAttack starts Attack, which plays the attack
 * animation and, after 1 second, fires a projectile and a ground effect from _attackPoint before
 * returning to idle. _check stays false for about 2.37 seconds (1 + 0.333 + 1.033), after which
 * _str is emptied.
 */
using UnityEngine;
using System.Collections;

public class BossAI07 : BossAI {

	protected override void OnAttack() {
		StartCoroutine(Attack());
		base.OnAttack();
	}

    public IEnumerator Attack() {
        _check = false;
        GetComponent<Animation>().Play("Attack1");
        yield return new WaitForSeconds(1f);
        // Parenting to FxManager instead of the boss keeps the projectile apart from the boss's
        // later turns. Its damage is copied from _hp._attack at the moment it is fired.
        GameObject projectile = SingletonDontDestroy<Util>.Instance.LoadPrefabInstance("Projectiles/ZombieBossProjectile07");
        projectile.transform.parent = FxManager.Instance.transform;
        projectile.GetComponent<BossProjectile>()._damage = _hp._attack;
        projectile.transform.rotation = _attackPoint.rotation;
        projectile.transform.position = _attackPoint.position;

        GameObject gunFX = SingletonDontDestroy<Util>.Instance.LoadPrefabInstance("Effects/3D_GroundAttack_02_1");
        gunFX.transform.parent = FxManager.Instance.transform;
        gunFX.transform.rotation = Quaternion.Euler(-90, 0, 0);
        gunFX.transform.position = _attackPoint.position;
        
        Destroy(gunFX, 2);
        SoundManager.Instance.PlaySound("Game/SFX_Explode_05");
        yield return new WaitForSeconds(0.333f);

        GetComponent<Animation>().Play("Idle");
        yield return new WaitForSeconds(1.033f);
        _str = string.Empty;
        _check = true;
    }
}
