/*
 * Wind attack with a wind-up. Attack holds Idle for 1.0 second and then plays Attack1. 0.6 seconds
 * later it spawns the Legend3 projectile and a wind effect at _attackPoint, and each is removed
 * after 5 seconds. _check stays false for 1.0 + 0.6 + 0.4 + 1.0 = 3.0 seconds.
 */
using UnityEngine;
using System.Collections;

public class ZombieLegendAI03 : ZombieAI
{
	protected override void OnAttack()
	{
		// _check turns false at once, because the coroutine runs to its first yield before
		// base.OnAttack.
		StartCoroutine(Attack());	
		
		base.OnAttack();
	}
	public IEnumerator Attack()
	{
		_check = false;
		GetComponent<Animation>().Play("Idle");

		yield return new WaitForSeconds(1.0f);

		GetComponent<Animation>().Play("Attack1");

		yield return new WaitForSeconds(0.6f);

		GameObject projectile = SingletonDontDestroy<Util>.Instance.LoadPrefabInstance("Projectiles/ZombieProjectile_Legend3");
		projectile.GetComponent<Projectile>()._damage = _hp._attack;
		projectile.transform.parent = FxManager.Instance.transform;	

		projectile.transform.rotation = _attackPoint.rotation;
		projectile.transform.position = _attackPoint.position;	

		Destroy(projectile, 5.0f);

		GameObject projectile1 = SingletonDontDestroy<Util>.Instance.LoadPrefabInstance("Effects/3D_WindMagic_01");
		projectile1.transform.parent = FxManager.Instance.transform;	

		projectile1.transform.rotation = _attackPoint.rotation;
		projectile1.transform.position = _attackPoint.position;

		Destroy(projectile1, 5.0f);

		SoundManager.Instance.PlaySound("Game/SFX_WindMagic_03");	

		yield return new WaitForSeconds(0.4f);
		GetComponent<Animation>().Play("Idle");	

		yield return new WaitForSeconds(1.0f);

		_check = true;
		_str = string.Empty;
	}
}
