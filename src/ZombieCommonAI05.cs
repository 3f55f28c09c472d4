/*
 * Fires one projectile from _attackPoint 0.6 seconds into Attack1. _check stays false for 0.6 +
 * 0.2 + 1.033 = 1.833 seconds, after which it is set true and _str is emptied.
 */
using UnityEngine;
using System.Collections;

public class ZombieCommonAI05 : ZombieAI
{
	protected override void OnAttack()
	{
		// Attack runs up to its first yield immediately, so _check is false before base.OnAttack
		// runs.
		StartCoroutine(Attack());	
		
		base.OnAttack();
	}
	public IEnumerator Attack()
	{
		_check = false;
		GetComponent<Animation>().Play("Attack1");

		yield return new WaitForSeconds(0.6f);

		GameObject projectile = SingletonDontDestroy<Util>.Instance.LoadPrefabInstance("Projectiles/ZombieProjectile");
		projectile.GetComponent<Projectile>()._damage = _hp._attack;
		projectile.transform.parent = FxManager.Instance.transform;

		projectile.transform.rotation = _attackPoint.rotation;
		projectile.transform.position = _attackPoint.position;		
		
		yield return new WaitForSeconds(0.2f);
		GetComponent<Animation>().Play("Idle");
		yield return new WaitForSeconds(1.033f);

		_check = true;
		_str = string.Empty;
	}
}
