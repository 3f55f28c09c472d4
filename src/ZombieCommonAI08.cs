/*
 * Fires one projectile 0.6 seconds into Attack1, with damage taken from _hp._attack at that
 * moment. _check stays false for 0.6 + 0.2 + 1.033 = 1.833 seconds, then it turns true and _str is
 * cleared.
 */
using UnityEngine;
using System.Collections;

public class ZombieCommonAI08 : ZombieAI
{
	protected override void OnAttack()
	{
		// _check is already false here, since the coroutine runs up to its first yield before
		// base.OnAttack.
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
