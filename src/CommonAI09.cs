/*
 * Fires one shot 0.6 s into Attack1 using the Common03 projectile, with a muzzle flash and gun
 * sound at _attackPoint, then returns to Idle.
 */
using UnityEngine;
using System.Collections;

public class CommonAI09 : CharacterAI
{
    protected override void OnAttack()
    {
        // Runs until its first wait before base.OnAttack.
        StartCoroutine(Attack());
        base.OnAttack();
    }

    public IEnumerator Attack()
    {
        _check = false;
        GetComponent<Animation>().Play("Attack1");

        yield return new WaitForSeconds(0.6f);
        GameObject projectile = Util.Instance.LoadPrefabInstance("Projectiles/PlayerProjectile_Common03");
        projectile.GetComponent<Projectile>()._damage = _hp._attack;
        projectile.transform.parent = FxManager.Instance.transform;

        projectile.transform.rotation = _attackPoint.rotation;
        projectile.transform.position = _attackPoint.position;

        // The flash spawns in the same frame as the projectile and is removed after 1.5 s.
        GameObject gunFX = Util.Instance.LoadPrefabInstance("Effects/Gun_Flash");
        gunFX.transform.parent = FxManager.Instance.transform;
        gunFX.transform.rotation = _attackPoint.rotation;
        gunFX.transform.position = _attackPoint.position;
        Destroy(gunFX, 1.5f);

        SoundManager.Instance.PlaySound("Game/PL_GUN1");

        yield return new WaitForSeconds(0.2f);
        GetComponent<Animation>().Play("Idle");
        yield return new WaitForSeconds(1.033f);

        // _check has been false for 0.6 + 0.2 + 1.033 = 1.833 s in all.
        _str = string.Empty;
        _check = true;
    }
}
