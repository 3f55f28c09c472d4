/*
 * Spawns one projectile at _attackPoint 0.6 seconds into Attack1. _check is false for 0.6 + 0.4 +
 * 1.033 = 2.033 seconds. After that _str is emptied and _check is restored.
 */
using UnityEngine;
using System.Collections;

public class ZombieRareAI06 : ZombieAI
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
