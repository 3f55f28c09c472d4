/*
 * Fires one projectile from _attackPoint 0.6 seconds into Attack1. _check stays false for 0.6 +
 * 0.4 + 1 = 2.0 seconds. _str is emptied just before _check turns true again.
 */
using UnityEngine;
using System.Collections;

public class ZombieRareAI03 : ZombieAI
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
		yield return new WaitForSeconds(1f);

		_str = string.Empty;
		_check = true;
	}
}
