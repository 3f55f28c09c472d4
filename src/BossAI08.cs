/*
 * Runs one boss attack as a timed coroutine. It plays the attack animation, fires a projectile
 * with a muzzle effect from _attackPoint after 0.2 seconds, then returns to idle. _check stays
 * false for about 2.03 seconds (0.2 + 0.8 + 1.033) before _str is emptied.
 */
using UnityEngine;
using System.Collections;

public class BossAI08 : BossAI {

	protected override void OnAttack() {
		StartCoroutine(Attack());
		base.OnAttack();
	}

    public IEnumerator Attack() {
        _check = false;
        GetComponent<Animation>().Play("Attack1");
        yield return new WaitForSeconds(0.2f);
        GameObject projectile = SingletonDontDestroy<Util>.Instance.LoadPrefabInstance("Projectiles/ZombieBossProjectile08");
        projectile.transform.parent = FxManager.Instance.transform;
        projectile.GetComponent<BossProjectile>()._damage = _hp._attack;
        projectile.transform.rotation = _attackPoint.rotation;
        projectile.transform.position = _attackPoint.position;
        
        GameObject gunFX = SingletonDontDestroy<Util>.Instance.LoadPrefabInstance("Effects/3D_GroundAttack_02_2");
        // Unlike the projectile, the effect is parented to _attackPoint, so it follows the boss
        // for its 2-second life. Its rotation is set relative to that point.
        gunFX.transform.parent = _attackPoint;
        gunFX.transform.localRotation = Quaternion.Euler(-90, 0, 0);
        gunFX.transform.position = _attackPoint.position;
        
        Destroy(gunFX, 2);
        SoundManager.Instance.PlaySound("Game/SFX_Explode_05");
        yield return new WaitForSeconds(0.8f);

        GetComponent<Animation>().Play("Idle");
        yield return new WaitForSeconds(1.033f);
        _str = string.Empty;
        _check = true;
    }
}
