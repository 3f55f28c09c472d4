/*
 * Gun-style attack. Attack plays Attack1, and 0.6 seconds later it spawns the Common03 projectile,
 * a Gun_Flash effect and a gun sound at _attackPoint. _check stays false until 1.833 seconds in,
 * then it is restored and _str is cleared.
 */
using UnityEngine;
using System.Collections;

public class ZombieCommonAI03 : ZombieAI
{
	protected override void OnAttack()
	{
		// Attack runs up to its first yield here, so _check is already false when base.OnAttack
		// runs.
		StartCoroutine(Attack());		
		base.OnAttack();
	}
	public IEnumerator Attack()
	{
		_check = false;
		GetComponent<Animation>().Play("Attack1");

		yield return new WaitForSeconds(0.6f);	

		GameObject projectile = SingletonDontDestroy<Util>.Instance.LoadPrefabInstance("Projectiles/ZombieProjectile_Common03");
		projectile.GetComponent<Projectile>()._damage = _hp._attack;
		projectile.transform.parent = FxManager.Instance.transform;	

		projectile.transform.rotation = _attackPoint.rotation;
		projectile.transform.position = _attackPoint.position;	

		GameObject gunFX = SingletonDontDestroy<Util>.Instance.LoadPrefabInstance("Effects/Gun_Flash");
		gunFX.transform.parent = FxManager.Instance.transform;	
				
		gunFX.transform.rotation = _attackPoint.rotation;
		gunFX.transform.position = _attackPoint.position;

		// The flash is removed 1.5 seconds after it spawns, whatever the coroutine's remaining
		// waits are.
		Destroy(gunFX, 1.5f);

		SoundManager.Instance.PlaySound("Game/PL_GUN1");	

		yield return new WaitForSeconds(0.2f);
		GetComponent<Animation>().Play("Idle");	

		yield return new WaitForSeconds(1.033f);
	
		_check = true;
		_str = string.Empty;
	}
}
