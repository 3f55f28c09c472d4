/*
 * Gun-style attack. 0.6 seconds into Attack1 it spawns the Common03 projectile, a Gun_Flash effect
 * and a gun sound, all at _attackPoint. _check stays false for 0.6 + 0.2 + 1.033 = 1.833 seconds,
 * then it is restored and _str is cleared.
 */
using UnityEngine;
using System.Collections;

public class ZombieCommonAI09 : ZombieAI
{
	protected override void OnAttack()
	{
		// Attack runs up to its first yield at once, so _check is false before base.OnAttack runs.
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

		// The flash is removed 1.5 seconds after it spawns, apart from the coroutine's own timing.
		Destroy(gunFX, 1.5f);

		SoundManager.Instance.PlaySound("Game/PL_GUN1");	

		yield return new WaitForSeconds(0.2f);
		GetComponent<Animation>().Play("Idle");	

		yield return new WaitForSeconds(1.033f);

		_check = true;
		_str = string.Empty;
	}
}
