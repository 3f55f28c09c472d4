/*
 * Water attack. 0.6 seconds into Attack1 it spawns the Legend1 projectile at _attackPoint,
 * attaches a water effect there and plays its sound. _check stays false for 0.6 + 0.2 + 1.033 =
 * 1.833 seconds.
 */
using UnityEngine;
using System.Collections;

public class ZombieLegendAI01 : ZombieAI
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

		GameObject projectile = SingletonDontDestroy<Util>.Instance.LoadPrefabInstance("Projectiles/ZombieProjectile_Legend1");
		projectile.GetComponent<Projectile>()._damage = _hp._attack;
		projectile.transform.parent = FxManager.Instance.transform;	

		projectile.transform.rotation = _attackPoint.rotation;
		projectile.transform.position = _attackPoint.position;	

		// Caps the projectile's life at 5 seconds.
		Destroy(projectile, 5.0f);

		GameObject gunFX = SingletonDontDestroy<Util>.Instance.LoadPrefabInstance("Effects/3D_WaterMagic_03");
		// Parented to _attackPoint, so the effect follows it. The world rotation set next gives it
		// a fixed -90 degree tilt about X, whatever way the attack point faces.
		gunFX.transform.parent = _attackPoint;	
				
		gunFX.transform.rotation = Quaternion.Euler(new Vector3(-90.0f, 0.0f, 0.0f));
		gunFX.transform.position = _attackPoint.position;

		Destroy(gunFX, 1.5f);

		SoundManager.Instance.PlaySound("Game/SFX_WaterMagic_03");	

		yield return new WaitForSeconds(0.2f);
		GetComponent<Animation>().Play("Idle");	

		yield return new WaitForSeconds(1.033f);

		_check = true;
		_str = string.Empty;
	}
}
