/*
 * Fire attack in two steps. 0.6 seconds into Attack1 a flash appears at _eyeFire. 0.1 seconds
 * later the Legend2 projectile spawns at _attackPoint, a fire effect is attached there and a sound
 * plays. _check stays false for 0.6 + 0.1 + 0.3 + 1.033 = 2.033 seconds.
 */
using UnityEngine;
using System.Collections;

public class ZombieLegendAI02 : ZombieAI
{
	/// <summary>
	/// Only this transform's position is used, to place the eye flash. It must be assigned, or
	/// Attack throws when it reaches the flash.
	/// </summary>
	public Transform _eyeFire;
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

		GameObject eyeFire = SingletonDontDestroy<Util>.Instance.LoadPrefabInstance("Effects/Gun_Flash");
		eyeFire.transform.parent = FxManager.Instance.transform;	
				
		// localRotation is relative to FxManager's transform, because the flash was just parented
		// there.
		eyeFire.transform.localRotation = Quaternion.Euler(new Vector3(-90.0f, 0.0f, 0.0f));
		eyeFire.transform.position = _eyeFire.position;

		Destroy(eyeFire, 2.0f);

		yield return new WaitForSeconds(0.1f);	

		GameObject projectile = SingletonDontDestroy<Util>.Instance.LoadPrefabInstance("Projectiles/ZombieProjectile_Legend2");
		projectile.GetComponent<Projectile>()._damage = _hp._attack;
		projectile.transform.parent = FxManager.Instance.transform;
		projectile.transform.position = _attackPoint.position;	

		Destroy(projectile, 2.5f);

		GameObject gunFX = SingletonDontDestroy<Util>.Instance.LoadPrefabInstance("Effects/3D_FireMagic_02");
		gunFX.transform.parent = _attackPoint;	
				
		// Relative to _attackPoint, so the effect tilts with the attack point and follows it.
		gunFX.transform.localRotation = Quaternion.Euler(new Vector3(-90.0f, 0.0f, 0.0f));
		gunFX.transform.position = _attackPoint.position;

		Destroy(gunFX, 3.0f);

		SoundManager.Instance.PlaySound("Game/SFX_FireMagic_02");	

		yield return new WaitForSeconds(0.3f);
		GetComponent<Animation>().Play("Idle");	

		yield return new WaitForSeconds(1.033f);

		_check = true;
		_str = string.Empty;
	}
}
