/*
 * A CharacterAI variant whose attack waits 1 s, plays Attack1, and 0.6 s later fires a
 * PlayerProjectile carrying _hp._attack from _attackPoint. At the same moment it adds a
 * ground-explosion effect and sound at _fxobj. It returns to Idle and becomes ready again about 1
 * + 0.6 + 0.4 + 1.033 ≈ 3.03 s after the attack starts.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class RareAI01 : CharacterAI
{
    /// <summary>
    /// The effect spawn point, kept separate from the projectile's _attackPoint.
    /// </summary>
    public Transform _fxobj;

    protected override void OnAttack()
    {
        StartCoroutine(Attack());

        base.OnAttack();
    }

    public IEnumerator Attack()
    {
        yield return new WaitForSeconds(1.0f);

        // Because of the 1 s wait, _check stays true for the first second of the attack.
        _check = false;

        GetComponent<Animation>().Play("Attack1");

        yield return new WaitForSeconds(0.6f);

        GameObject projectile = SingletonDontDestroy<Util>.Instance.LoadPrefabInstance("Projectiles/PlayerProjectile");
        projectile.transform.parent = FxManager.Instance.transform;
        projectile.GetComponent<Projectile>()._damage = _hp._attack;

        projectile.transform.rotation = _attackPoint.transform.rotation;
        projectile.transform.position = _attackPoint.transform.position;

        GameObject gunFX = SingletonDontDestroy<Util>.Instance.LoadPrefabInstance("Effects/3D_GroundExplode_05");
        gunFX.transform.parent = FxManager.Instance.transform;

        gunFX.transform.rotation = _fxobj.transform.rotation;
        gunFX.transform.position = _fxobj.transform.position;

        Destroy(gunFX, 2.0f);

        SoundManager.Instance.PlaySound("Game/SFX_Explode_05");

        yield return new WaitForSeconds(0.4f);

        GetComponent<Animation>().Play("Idle");

        yield return new WaitForSeconds(1.033f);

        // Clearing _str together with setting _check back to true marks the attack as finished.
        _str = string.Empty;
        _check = true;
    }
}
