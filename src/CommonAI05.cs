/*
 * Runs a one-shot attack cycle: it turns _check off, fires one PlayerProjectile with _hp._attack
 * damage after 0.6 seconds, plays Idle, and after 1.833 seconds in total clears _str and sets
 * _check.
 */
using System.Collections;
using UnityEngine;

public class CommonAI05 : CharacterAI
{
    protected override void OnAttack()
    {
        StartCoroutine(Attack());

        base.OnAttack();
    }

    public IEnumerator Attack()
    {
        // Stops the chase branch from moving the unit until the cycle ends.
        _check = false;
        GetComponent<Animation>().Play("Attack1");

        yield return new WaitForSeconds(0.6f);

        /*---------------------------------------*/

        // 총알.
        GameObject projectile = SingletonDontDestroy<Util>.Instance.LoadPrefabInstance("Projectiles/PlayerProjectile");
        projectile.GetComponent<Projectile>()._damage = _hp._attack;
        projectile.transform.parent = FxManager.Instance.transform;
        projectile.transform.rotation = _attackPoint.rotation;
        // The shot spawns at _attackPoint with its rotation, so it flies the way the unit faces.
        projectile.transform.position = _attackPoint.position;

        /*---------------------------------------*/

        yield return new WaitForSeconds(0.2f);
        GetComponent<Animation>().Play("Idle");

        yield return new WaitForSeconds(1.033f);

        // 0.6 + 0.2 + 1.033 = 1.833 seconds; clearing _str lets CoroutineRun start the next
        // attack.
        _str = string.Empty;
        _check = true;
    }
}
