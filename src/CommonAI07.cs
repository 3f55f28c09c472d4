/*
 * Runs one timed ranged attack for this unit: Attack1 plays, a projectile carrying _hp._attack
 * appears at _attackPoint 0.6 s in, and Idle follows.
 */
using UnityEngine;
using System.Collections;
using TBL.DataTable;

public class CommonAI07 : CharacterAI
{
    protected override void OnAttack()
    {
        // The coroutine runs up to its first wait before base.OnAttack is called.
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

        // _check stays false for 0.6 + 0.2 + 1.033 = 1.833 s before this reset.
        _str = string.Empty;
        _check = true;
    }
}
