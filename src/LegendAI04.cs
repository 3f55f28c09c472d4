/*
 * Casts a thunder attack from _fxPosition rather than _attackPoint: 0.6 s into Attack1 it spawns a
 * Legend4 projectile with _hp._attack damage and a thunder effect there, plays a sound, then
 * idles.
 */
using UnityEngine;
using System.Collections;

public class LegendAI04 : CharacterAI
{
	public Transform _fxPosition;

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

		GameObject projectile = Util.Instance.LoadPrefabInstance("Projectiles/PlayerProjectile_Legend4");
		projectile.GetComponent<Projectile>()._damage = _hp._attack;
		projectile.transform.parent = FxManager.Instance.transform;
		// No rotation is assigned to the projectile here; it keeps the one it was created with.
		projectile.transform.position = _fxPosition.position;
		Destroy(projectile, 5f);

		GameObject fx = Util.Instance.LoadPrefabInstance("Effects/3D_ThunderMagic_02");
		fx.transform.parent = FxManager.Instance.transform;
		fx.transform.localRotation = Quaternion.Euler(-90, 0, 0);
		fx.transform.position = _fxPosition.position;
		Destroy(fx, 5f);

		SoundManager.Instance.PlaySound("Game/SFX_WindMagic_02");

		yield return new WaitForSeconds(0.2f);

		GetComponent<Animation>().Play("Idle");
		yield return new WaitForSeconds(1.033f);

		// Reached 1.833 s after the start: 0.6 + 0.2 + 1.033.
		_str = string.Empty;
		_check = true;
	}
}
