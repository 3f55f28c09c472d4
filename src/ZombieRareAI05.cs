/*
 * Fires one projectile per attack from _attackPoint, with damage copied from _hp._attack at spawn.
 * _check stays false for 0.6 + 0.4 + 1.033 = 2.033 seconds, then _str is cleared and _check set
 * true.
 */
using UnityEngine;
using System.Collections;

public class ZombieRareAI05 : ZombieAI
{
	protected override void OnAttack()
	{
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

		projectile.transform.rotation = _attackPoint.rotation;
		projectile.transform.position = _attackPoint.position;

		yield return new WaitForSeconds(0.4f);
		GetComponent<Animation>().Play("Idle");
		yield return new WaitForSeconds(1.033f);

		_str = string.Empty;
		_check = true;
	}
}
