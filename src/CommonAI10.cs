/*
 * Plays Attack1, spawns a projectile at _attackPoint 0.6 s later with _hp._attack as its damage,
 * then switches to Idle.
 */
using UnityEngine;
using System.Collections;
using TBL.DataTable;

public class CommonAI10 : CharacterAI
{
    protected override void OnAttack()
    {
        // The coroutine's first section, up to the 0.6 s wait, runs before base.OnAttack.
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

        // Reached 1.833 s after the start: 0.6 + 0.2 + 1.033.
        _str = string.Empty;
        _check = true;
    }
}
