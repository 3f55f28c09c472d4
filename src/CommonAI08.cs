/*
 * Fires a single projectile attack: Attack1 animation, a projectile with _hp._attack as damage
 * spawned at _attackPoint after 0.6 s, then Idle.
 */
using UnityEngine;
using System.Collections;
using TBL.DataTable;

public class CommonAI08 : CharacterAI
{
    protected override void OnAttack()
    {
        // Started first, so Attack1 and _check = false take effect before base.OnAttack runs.
        StartCoroutine(Attack());
        base.OnAttack();
    }

    public IEnumerator Attack()
    {
        _check = false;
        GetComponent<Animation>().Play("Attack1");

        yield return new WaitForSeconds(0.6f);
        GameObject projectile = Util.Instance.LoadPrefabInstance("Projectiles/PlayerProjectile");
        projectile.GetComponent<Projectile>()._damage = _hp._attack;
        projectile.transform.parent = FxManager.Instance.transform;

        projectile.transform.rotation = _attackPoint.rotation;
        projectile.transform.position = _attackPoint.position;

        yield return new WaitForSeconds(0.2f);
        GetComponent<Animation>().Play("Idle");
        yield return new WaitForSeconds(1.033f);

        // The cycle lasts 0.6 + 0.2 + 1.033 = 1.833 s before _check is true again.
        _str = string.Empty;
        _check = true;
    }
}
