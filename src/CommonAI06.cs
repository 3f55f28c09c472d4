/*
 * Runs a laser attack cycle: after 0.6 seconds it spawns a PlayerProjectile_Common06 carrying
 * _hp._attack damage, then plays Idle. It hides the laser's "PlayerProjectile" child 0.667 seconds
 * after the spawn, and after 2.3 seconds in total clears _str and sets _check so the next attack
 * can start.
 */
using System.Collections;
using UnityEngine;

public class CommonAI06 : CharacterAI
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

        // 레이저.
        GameObject projectile = SingletonDontDestroy<Util>.Instance.LoadPrefabInstance("Projectiles/PlayerProjectile_Common06");
        projectile.GetComponent<Projectile>()._damage = _hp._attack;
        projectile.transform.parent = FxManager.Instance.transform;
        projectile.transform.rotation = _attackPoint.rotation;
        projectile.transform.position = _attackPoint.position;

        /*---------------------------------------*/

        yield return new WaitForSeconds(0.4f);
        
        GetComponent<Animation>().Play("Idle");
        
        // The laser stays visible 0.4 + 0.267 = 0.667 seconds; only its child is hidden below, and
        // that step is skipped if the projectile object is already gone.
        yield return new WaitForSeconds(0.267f);

        // 레이저 사라지기.
        if (projectile)
            projectile.transform.FindChild("PlayerProjectile").gameObject.SetActive(false);

        yield return new WaitForSeconds(1.033f);

        // 0.6 + 0.4 + 0.267 + 1.033 = 2.3 seconds; clearing _str lets CoroutineRun accept "Attack"
        // again.
        _str = string.Empty;
        _check = true;
    }
}
