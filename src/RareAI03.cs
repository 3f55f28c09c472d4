using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Plays Attack1 and fires a PlayerProjectile carrying _hp._attack from _attackPoint 0.6 s later.
/// It goes back to Idle at 1 s and is ready again at exactly 2 s.
/// </summary>
public class RareAI03 : CharacterAI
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

        yield return new WaitForSeconds(0.4f);

        GetComponent<Animation>().Play("Idle");

        yield return new WaitForSeconds(1f);

        _str = string.Empty;
        _check = true;
    }
}
