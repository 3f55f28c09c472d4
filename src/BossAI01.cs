/*
 * Runs one boss attack: plays the attack animation, after 0.6 seconds spawns a projectile and a
 * smoke effect at the attack point, then returns to idle; _check stays false for the 2.033 seconds
 * (0.6 + 0.4 + 1.033) this takes.
 */
using UnityEngine;
using System.Collections;

public class BossAI01 : BossAI 
{
	protected override void OnAttack()
	{
		// Attack runs up to its first yield immediately, so _check is already false before
		// base.OnAttack runs.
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
		_check = true;
		
	}
}
