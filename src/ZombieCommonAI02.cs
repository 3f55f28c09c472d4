/*
 * Fires one projectile per attack. OnAttack starts the Attack coroutine, which keeps _check false
 * for 0.6 + 0.2 + 1.033 = 1.833 seconds, then sets it back to true and clears _str.
 */
using UnityEngine;
using System.Collections;

public class ZombieCommonAI02 : ZombieAI
{
	protected override void OnAttack()
	{
		// StartCoroutine runs Attack up to its first yield at once, so _check is already false and
		// Attack1 is playing when base.OnAttack runs.
		StartCoroutine(Attack());	
		
		base.OnAttack();
	}
	public IEnumerator Attack()
	{
		_check = false;
		GetComponent<Animation>().Play("Attack1");

		yield return new WaitForSeconds(0.6f);

		GameObject projectile = SingletonDontDestroy<Util>.Instance.LoadPrefabInstance("Projectiles/ZombieProjectile");
		projectile.transform.parent = FxManager.Instance.transform;
		projectile.GetComponent<Projectile>()._damage = _hp._attack;

		projectile.transform.rotation = _attackPoint.rotation;
		projectile.transform.position = _attackPoint.position;		

		yield return new WaitForSeconds(0.2f);
		GetComponent<Animation>().Play("Idle");
		yield return new WaitForSeconds(1.033f);

		_check = true;
		_str = string.Empty;
	}
}
