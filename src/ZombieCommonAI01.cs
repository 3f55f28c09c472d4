/*
 * Gives the common zombie its attack. OnAttack starts a coroutine that plays Attack1, fires a
 * projectile from _attackPoint after 0.6 seconds and returns to Idle. After 2.033 seconds in all,
 * it sets _check back to true and empties _str so ZombieAI can request the next attack.
 */
using UnityEngine;
using System.Collections;

public class ZombieCommonAI01 : ZombieAI {

	protected override void OnAttack() {
		StartCoroutine(Attack());
		base.OnAttack();
	}

	public IEnumerator Attack() {
        _check = false;
        GetComponent<Animation>().Play("Attack1");
        yield return new WaitForSeconds(0.6f);
        GameObject projectile = SingletonDontDestroy<Util>.Instance.LoadPrefabInstance("Projectiles/ZombieProjectile");
        projectile.GetComponent<Projectile>()._damage = _hp._attack;
        projectile.transform.parent = FxManager.Instance.transform;
        projectile.transform.rotation = _attackPoint.rotation;
        projectile.transform.position = _attackPoint.position;
        yield return new WaitForSeconds(0.4f);
        GetComponent<Animation>().Play("Idle");
        yield return new WaitForSeconds(1.033f);
        _check = true;
        _str = string.Empty;
    }
}
