/*
 * Runs a two-shot attack cycle for a unit. OnAttack starts a coroutine that turns _check off,
 * fires a PlayerProjectile after 0.6 seconds and a second one 0.8 seconds later, each carrying
 * _hp._attack damage, then plays Idle. After 3.0 seconds in total it clears _str and sets _check,
 * so CharacterAI can start the next attack.
 */
using System.Collections;
using UnityEngine;

public class CommonAI01 : CharacterAI
{
    protected override void OnAttack()
    {
        StartCoroutine(Attack());
        // The base OnAttack has no body, so this call adds nothing.
        base.OnAttack();
    }

    public IEnumerator Attack()
    {
        // Stops the chase branch from turning or moving the unit during the attack.
        _check = false;
        GetComponent<Animation>().Play("Attack1");

        yield return new WaitForSeconds(0.6f);

        GameObject projectile = SingletonDontDestroy<Util>.Instance.LoadPrefabInstance("Projectiles/PlayerProjectile");
        // Damage is read when the shot fires, so a change in _hp._attack mid-cycle affects the
        // later shot.
        projectile.GetComponent<Projectile>()._damage = _hp._attack;
        projectile.transform.parent = FxManager.Instance.transform;
        // Aim comes from _attackPoint, not from the current target.
        projectile.transform.rotation = _attackPoint.rotation;
        projectile.transform.position = _attackPoint.position;

        yield return new WaitForSeconds(0.2f);
        
        GetComponent<Animation>().Play("Attack2");

        yield return new WaitForSeconds(0.6f);

        GameObject projectile1 = SingletonDontDestroy<Util>.Instance.LoadPrefabInstance("Projectiles/PlayerProjectile");
        projectile1.GetComponent<Projectile>()._damage = _hp._attack;
        projectile1.transform.parent = FxManager.Instance.transform;
        projectile1.transform.rotation = _attackPoint.rotation;
        projectile1.transform.position = _attackPoint.position;

        yield return new WaitForSeconds(0.567f);

        GetComponent<Animation>().Play("Idle");

        yield return new WaitForSeconds(1.033f);        
        
        // 0.6 + 0.2 + 0.6 + 0.567 + 1.033 = 3.0 seconds; clearing _str lets CoroutineRun accept
        // "Attack" again.
        _str = string.Empty;
        _check = true;
    }
}
