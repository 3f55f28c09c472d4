/*
 * Ground-explosion attack. Attack first waits 1.0 second, then plays Attack1. 0.6 seconds later it
 * fires a projectile from _attackPoint, spawns an explosion at _fxobj and plays a sound. The whole
 * sequence lasts 1.0 + 0.6 + 0.4 + 1.033 = 3.033 seconds.
 */
using UnityEngine;
using System.Collections;

public class ZombieRareAI01 : ZombieAI
{
	/// <summary>
	/// Supplies both position and rotation for the explosion effect.
	/// </summary>
	public Transform _fxobj;
	protected override void OnAttack()
	{
		StartCoroutine(Attack());	
		
		base.OnAttack();
	}
	public IEnumerator Attack()
	{
		// _check is untouched during this first second, so it keeps its previous value while
		// base.OnAttack runs and until the wait ends.
		yield return new WaitForSeconds(1.0f);

		_check = false;
		GetComponent<Animation>().Play("Attack1");

		yield return new WaitForSeconds(0.6f);

		GameObject projectile = SingletonDontDestroy<Util>.Instance.LoadPrefabInstance("Projectiles/ZombieProjectile");
		projectile.transform.parent = FxManager.Instance.transform;
		projectile.GetComponent<Projectile>()._damage = _hp._attack;
		
		projectile.transform.rotation = _attackPoint.rotation;
		projectile.transform.position = _attackPoint.position;
		
    	GameObject gunFX = SingletonDontDestroy<Util>.Instance.LoadPrefabInstance("Effects/3D_GroundExplode_05");
		gunFX.transform.parent = FxManager.Instance.transform;	
				
		gunFX.transform.rotation = _fxobj.rotation;
		gunFX.transform.position = _fxobj.position;

		Destroy(gunFX, 2.0f);

		SoundManager.Instance.PlaySound("Game/SFX_Explode_05");
    		
		yield return new WaitForSeconds(0.4f);
		GetComponent<Animation>().Play("Idle");
		yield return new WaitForSeconds(1.033f);
		
		_check = true;
		_str = string.Empty;
	}
}
