/*
 * Fires a Common06 projectile whose child named PlayerProjectile is switched off partway through
 * its life. OnAttack starts Attack, and the sequence lasts 0.6 + 0.4 + 0.267 + 1.033 = 2.3
 * seconds. _check stays false throughout, then it is restored and _str is cleared.
 */
using UnityEngine;
using System.Collections;

public class ZombieCommonAI06 : ZombieAI
{
	protected override void OnAttack()
	{
		// Attack runs until its first yield here, so _check is false before base.OnAttack runs.
		StartCoroutine(Attack());	
		
		base.OnAttack();
	}
	public IEnumerator Attack()
	{
		_check = false;
		GetComponent<Animation>().Play("Attack1");

		yield return new WaitForSeconds(0.6f);

		GameObject projectile = SingletonDontDestroy<Util>.Instance.LoadPrefabInstance("Projectiles/ZombieProjectile_Common06");
		projectile.GetComponent<Projectile>()._damage = _hp._attack;
		projectile.transform.parent = FxManager.Instance.transform;

		projectile.transform.rotation = _attackPoint.rotation;
		projectile.transform.position = _attackPoint.position;		

		yield return new WaitForSeconds(0.4f);
		GetComponent<Animation>().Play("Idle");
		yield return new WaitForSeconds(0.267f);

		// About 0.667 seconds after spawning, the child named "PlayerProjectile" is switched off,
		// unless a hit has already destroyed the projectile.
		if (projectile)
			projectile.transform.FindChild("PlayerProjectile").gameObject.SetActive(false);
		yield return new WaitForSeconds(1.033f);

		_check = true;
		_str = string.Empty;
	}
}
