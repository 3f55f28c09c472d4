/*
 * Fires one projectile per attack, placed at _attackPoint and parented under FxManager. _check
 * stays false for 0.6 + 0.2 + 1.033 = 1.833 seconds before it is restored and _str is cleared.
 */
using UnityEngine;
using System.Collections;

public class ZombieCommonAI07 : ZombieAI
{
	protected override void OnAttack()
	{
		// StartCoroutine runs Attack to its first yield at once, so _check is false when
		// base.OnAttack runs.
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
