/*
 * Casts a fire attack in two beats: 0.6 s into Attack1 a flash appears at _eyeFire, and 0.1 s
 * later a Legend2 projectile with _hp._attack damage and a fire effect appear at _attackPoint;
 * Idle follows and _check is restored after 2.033 s.
 */
using UnityEngine;
using System.Collections;

public class LegendAI02 : CharacterAI
{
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

		GameObject eyeFire = Util.Instance.LoadPrefabInstance("Effects/Gun_Flash");
		eyeFire.transform.parent = FxManager.Instance.transform;
		// localRotation is relative to the FxManager parent just assigned.
		eyeFire.transform.localRotation = Quaternion.Euler(-90, 0, 0);
		eyeFire.transform.position = _eyeFire.position;
		Destroy(eyeFire, 2f);

		yield return new WaitForSeconds(0.1f);

		GameObject projectile = Util.Instance.LoadPrefabInstance("Projectiles/PlayerProjectile_Legend2");
		projectile.GetComponent<Projectile>()._damage = _hp._attack;
		projectile.transform.parent = FxManager.Instance.transform;
		// Only position is set, so the projectile keeps the rotation it was created with.
		projectile.transform.position = _attackPoint.position;
		Destroy(projectile, 2.5f);

		GameObject gunFX = Util.Instance.LoadPrefabInstance("Effects/3D_FireMagic_02");
		gunFX.transform.parent = _attackPoint;
		gunFX.transform.localRotation = Quaternion.Euler(-90, 0, 0);
		gunFX.transform.position = _attackPoint.position;
		Destroy(gunFX, 3f);

		SoundManager.Instance.PlaySound("Game/SFX_FireMagic_02");

		yield return new WaitForSeconds(0.3f);

		GetComponent<Animation>().Play("Idle");
		yield return new WaitForSeconds(1.033f);

		_str = string.Empty;
		_check = true;
	}
}
