/*
 * Gun-style attack. 0.6 seconds into Attack1 it spawns a projectile, a Gun_Flash effect and a gun
 * sound at _attackPoint. _check stays false for 0.6 + 0.4 + 1.033 = 2.033 seconds, then _str is
 * cleared and _check restored.
 */
using UnityEngine;
using System.Collections;

public class ZombieRareAI04 : ZombieAI
{
	protected override void OnAttack()
	{
		// Attack runs up to its first yield immediately, so _check is false before base.OnAttack
		// runs.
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

		GameObject gunFX = SingletonDontDestroy<Util>.Instance.LoadPrefabInstance("Effects/Gun_Flash");
		gunFX.transform.parent = FxManager.Instance.transform;	
				
		gunFX.transform.rotation = _attackPoint.rotation;
		gunFX.transform.position = _attackPoint.position;

		// The flash is removed 1.5 seconds after it spawns.
		Destroy(gunFX, 1.5f);

		SoundManager.Instance.PlaySound("Game/PL_GUN1");	

		yield return new WaitForSeconds(0.4f);
		GetComponent<Animation>().Play("Idle");
		yield return new WaitForSeconds(1.033f);

		_str = string.Empty;
		_check = true;
	}
}
