/*
 * Thunder attack placed at _fxPosition, not _attackPoint. 0.6 seconds into Attack1 it spawns the
 * Legend4 projectile and a thunder effect there, removes each after 5 seconds and plays a sound.
 * _check stays false for 1.833 seconds.
 */
using UnityEngine;
using System.Collections;

public class ZombieLegendAI04 : ZombieAI
{
	/// <summary>
	/// Spawn point for both the projectile and the effect. Only its position is read, never its
	/// rotation.
	/// </summary>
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

		GameObject projectile = SingletonDontDestroy<Util>.Instance.LoadPrefabInstance("Projectiles/ZombieProjectile_Legend4");
		projectile.GetComponent<Projectile>()._damage = _hp._attack;
		projectile.transform.parent = FxManager.Instance.transform;	

		projectile.transform.position = _fxPosition.position;
		Destroy(projectile, 5.0f);

		GameObject fx = SingletonDontDestroy<Util>.Instance.LoadPrefabInstance("Effects/3D_ThunderMagic_02");
		fx.transform.parent = FxManager.Instance.transform;	

		// Relative to FxManager's transform, since the effect was just parented there.
		fx.transform.localRotation = Quaternion.Euler(new Vector3(-90.0f, 0.0f, 0.0f));
		fx.transform.position = _fxPosition.position;
		Destroy(fx, 5.0f);

		SoundManager.Instance.PlaySound("Game/SFX_WindMagic_02");		

		yield return new WaitForSeconds(0.2f);
		GetComponent<Animation>().Play("Idle");

		yield return new WaitForSeconds(1.033f);

		_check = true;
		_str = string.Empty;
	}
}
