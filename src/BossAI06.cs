/*
 * Boss attack that fires a burst: after 0.15 seconds it spawns damageNumber projectiles 0.1
 * seconds apart, then a fire effect and sound, then idles before re-enabling _check.
 */
using UnityEngine;
using System.Collections;

public class BossAI06 : BossAI 
{
	/// <summary>
	/// Burst size; zero or negative means no projectiles, though the effect and sound still play.
	/// </summary>
	public int damageNumber;
	protected override void OnAttack()
	{
		StartCoroutine(Attack());
		
		base.OnAttack();
	}
	public IEnumerator Attack()
	{
		_check = false;
		GetComponent<Animation>().Play("Attack1");
		yield return new WaitForSeconds(0.15f);
		
		int i = 0;
		// Example: damageNumber 3 spawns projectiles at 0.25, 0.35 and 0.45 seconds, and _check
		// returns at 0.45 + 0.4 + 1.033 = 1.883 seconds.
		while (i < damageNumber) 
		{
			yield return new WaitForSeconds(0.1f);
			GameObject projectile = SingletonDontDestroy<Util>.Instance.LoadPrefabInstance("Projectiles/ZombieProjectile");
			projectile.transform.parent = FxManager.Instance.transform;
			projectile.GetComponent<Projectile>()._damage = _hp._attack;
			projectile.transform.rotation = _attackPoint.rotation;
			projectile.transform.position = _attackPoint.position;
			i++;
		}
		GameObject gunFX = SingletonDontDestroy<Util>.Instance.LoadPrefabInstance("Effects/3D_FireMagic_04");
		gunFX.transform.parent = FxManager.Instance.transform;
		gunFX.transform.rotation = _attackPoint.rotation;
		gunFX.transform.position = _attackPoint.position;
		Destroy(gunFX, 2);
		SoundManager.Instance.PlaySound("Game/SFX_FireMagic_01");
		yield return new WaitForSeconds(0.4f);
		GetComponent<Animation>().Play("Idle");
		yield return new WaitForSeconds(1.033f);
		_str = string.Empty;
		_check = true;
		
	}
}
