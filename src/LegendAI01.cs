/*
 * Casts a water attack: 0.6 s into Attack1 it spawns a Legend1 projectile with _hp._attack damage
 * that is destroyed after 5 s, plus a 1.5 s effect and a sound at _attackPoint, then idles; _check
 * stays false for 1.833 s.
 */
using UnityEngine;
using System.Collections;

public class LegendAI01 : CharacterAI
{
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

        GameObject projectile = Util.Instance.LoadPrefabInstance("Projectiles/PlayerProjectile_Legend1");
        projectile.GetComponent<Projectile>()._damage = _hp._attack;
        projectile.transform.parent = FxManager.Instance.transform;
        projectile.transform.rotation = _attackPoint.rotation;
        projectile.transform.position = _attackPoint.position;
        Destroy(projectile, 5f);

        GameObject gunFX = Util.Instance.LoadPrefabInstance("Effects/3D_WaterMagic_03");
        // Parented to _attackPoint so the effect moves with it; the rotation below is set in world
        // space, not relative to it.
        gunFX.transform.parent = _attackPoint;
        gunFX.transform.rotation = Quaternion.Euler(-90, 0, 0);
        gunFX.transform.position = _attackPoint.position;
        Destroy(gunFX, 1.5f);

        SoundManager.Instance.PlaySound("Game/SFX_WaterMagic_03");

        yield return new WaitForSeconds(0.2f);

        GetComponent<Animation>().Play("Idle");
        yield return new WaitForSeconds(1.033f);

        _str = string.Empty;
        _check = true;
    }
}
