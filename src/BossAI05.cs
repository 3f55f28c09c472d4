/*
 * Boss attack with no muzzle effect: the animation plays, 0.6 seconds later a projectile spawns at
 * the attack point with the explode sound, and _check is re-enabled 1.433 seconds after that.
 */
using UnityEngine;
using System.Collections;

public class BossAI05 : BossAI 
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
		GameObject projectile = SingletonDontDestroy<Util>.Instance.LoadPrefabInstance("Projectiles/ZombieBossProjectile01");
		projectile.transform.parent = FxManager.Instance.transform;
		// Damage is read from _hp._attack when the projectile is fired.
		projectile.GetComponent<BossProjectile>()._damage = _hp._attack;
		projectile.transform.rotation = _attackPoint.rotation;
		projectile.transform.position = _attackPoint.position;
		SoundManager.Instance.PlaySound("Game/SFX_Explode_05");

		yield return new WaitForSeconds(0.4f);
		GetComponent<Animation>().Play("Idle");
		yield return new WaitForSeconds(1.033f);
		_str = string.Empty;
		_check = true;

	}
}
