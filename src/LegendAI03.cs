/*
 * Runs a delayed wind attack: Idle holds for 1 s, then Attack1 plays and after 0.6 s a Legend3
 * projectile with _hp._attack damage, a wind effect and a sound appear at _attackPoint.
 */
using UnityEngine;
using System.Collections;

public class LegendAI03 : CharacterAI
{
	protected override void OnAttack()
	{
		StartCoroutine(Attack());
		base.OnAttack();
	}

	public IEnumerator Attack()
	{
		_check = false;

		GetComponent<Animation>().Play("Idle");
		yield return new WaitForSeconds(1f);

		GetComponent<Animation>().Play("Attack1");

		yield return new WaitForSeconds(0.6f);

		GameObject projectile = Util.Instance.LoadPrefabInstance("Projectiles/PlayerProjectile_Legend3");
		projectile.GetComponent<Projectile>()._damage = _hp._attack;
		projectile.transform.parent = FxManager.Instance.transform;
		projectile.transform.rotation = _attackPoint.rotation;
		projectile.transform.position = _attackPoint.position;
		// Both projectile and effect live 5 s.
		Destroy(projectile, 5f);

		GameObject gunFX = Util.Instance.LoadPrefabInstance("Effects/3D_WindMagic_01");
		gunFX.transform.parent = FxManager.Instance.transform;
		gunFX.transform.rotation = _attackPoint.rotation;
		gunFX.transform.position = _attackPoint.position;
		Destroy(gunFX, 5f);

		SoundManager.Instance.PlaySound("Game/SFX_WindMagic_03");

		yield return new WaitForSeconds(0.4f);

		GetComponent<Animation>().Play("Idle");
		yield return new WaitForSeconds(1f);

		// Reached 3.0 s after the start (1 + 0.6 + 0.4 + 1), so _check is false that whole time.
		_str = string.Empty;
		_check = true;
	}
}
