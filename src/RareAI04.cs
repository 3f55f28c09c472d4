using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Plays Attack1 and, 0.6 s later, fires a PlayerProjectile carrying _hp._attack from _attackPoint,
/// along with a muzzle flash and a gun sound. It goes back to Idle at 1 s and is ready again at
/// about 2.03 s.
/// </summary>
public class RareAI04 : CharacterAI
{
    protected override void OnAttack()
    {
        StartCoroutine(Attack());

        base.OnAttack();
    }

    public IEnumerator Attack()
    {
        // This runs before base.OnAttack, because StartCoroutine executes up to the first yield at
        // once.
        _check = false;

        GetComponent<Animation>().Play("Attack1");

        yield return new WaitForSeconds(0.6f);

        GameObject projectile = SingletonDontDestroy<Util>.Instance.LoadPrefabInstance("Projectiles/PlayerProjectile");
        projectile.GetComponent<Projectile>()._damage = _hp._attack;

        projectile.transform.rotation = _attackPoint.transform.rotation;
        projectile.transform.position = _attackPoint.transform.position;

        GameObject gunFX = SingletonDontDestroy<Util>.Instance.LoadPrefabInstance("Effects/Gun_Flash");
        gunFX.transform.parent = FxManager.Instance.transform;

        gunFX.transform.rotation = _attackPoint.transform.rotation;
        gunFX.transform.position = _attackPoint.transform.position;

        // The flash is removed after 1.5 s, which is before the attack cycle ends.
        Destroy(gunFX, 1.5f);

        SoundManager.Instance.PlaySound("Game/PL_GUN1");

        yield return new WaitForSeconds(0.4f);

        GetComponent<Animation>().Play("Idle");

        yield return new WaitForSeconds(1.033f);

        _str = string.Empty;
        _check = true;
    }
}
