/*
 * Runs a one-shot gun attack: after 0.6 seconds it fires a PlayerProjectile_Common03 carrying
 * _hp._attack damage, shows a muzzle flash at _attackPoint and plays a gun sound, then idles.
 * After 1.833 seconds in total it clears _str and sets _check so the next attack can start.
 */
using System.Collections;
using UnityEngine;

public class CommonAI03 : CharacterAI
{
    protected override void OnAttack()
    {
        StartCoroutine(Attack());

        base.OnAttack();
    }

    public IEnumerator Attack()
    {
        // Keeps the chase branch from moving the unit during the cycle.
        _check = false;
        GetComponent<Animation>().Play("Attack1");

        yield return new WaitForSeconds(0.6f);

        /*---------------------------------------*/

        // 총알.
        GameObject projectile = SingletonDontDestroy<Util>.Instance.LoadPrefabInstance("Projectiles/PlayerProjectile_Common03");
        projectile.GetComponent<Projectile>()._damage = _hp._attack;
        projectile.transform.parent = FxManager.Instance.transform;
        projectile.transform.rotation = _attackPoint.rotation;
        projectile.transform.position = _attackPoint.position;

        // 총구.
        GameObject gunFX = SingletonDontDestroy<Util>.Instance.LoadPrefabInstance("Effects/Gun_Flash");
        gunFX.transform.parent = FxManager.Instance.transform;
        gunFX.transform.rotation = _attackPoint.rotation;
        gunFX.transform.position = _attackPoint.position;
        // The flash is parented to FxManager and removed after 1.5 seconds, whatever happens to
        // the unit.
        Destroy(gunFX, 1.5f);
        
        SoundManager.Instance.PlaySound("Game/PL_GUN1");

        /*---------------------------------------*/

        yield return new WaitForSeconds(0.2f);
        GetComponent<Animation>().Play("Idle");

        yield return new WaitForSeconds(1.033f);

        // 0.6 + 0.2 + 1.033 = 1.833 seconds; clearing _str lets CoroutineRun accept "Attack"
        // again.
        _str = string.Empty;
        _check = true;
    }
}
