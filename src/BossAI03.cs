/*
 * Coroutine-driven boss attack: _check goes false, the attack animation plays, and 0.6 seconds
 * later a projectile and a smoke effect spawn under FxManager at the attack point.
 */
using UnityEngine;
using System.Collections;

public class BossAI03 : BossAI 
{
	protected override void OnAttack()
	{
		// The coroutine's first step runs synchronously, so the animation starts before
		// base.OnAttack.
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
		projectile.GetComponent<BossProjectile>()._damage = _hp._attack;
		projectile.transform.rotation = _attackPoint.rotation;
		projectile.transform.position = _attackPoint.position;
		
		GameObject gunFX = SingletonDontDestroy<Util>.Instance.LoadPrefabInstance("Effects/3D_SmokeBomb_01");
		gunFX.transform.parent = FxManager.Instance.transform;
		gunFX.transform.rotation = Quaternion.Euler(-90,0,0);
		gunFX.transform.position = _attackPoint.position;
		Destroy(gunFX, 2);
		SoundManager.Instance.PlaySound("Game/SFX_Explode_05");
		
		yield return new WaitForSeconds(0.4f);
		GetComponent<Animation>().Play("Idle");
		yield return new WaitForSeconds(1.033f);
		_str = string.Empty;
		// Set only after the full 2.033 seconds (0.6 + 0.4 + 1.033) and after _str is emptied.
		_check = true;
		
	}
}
