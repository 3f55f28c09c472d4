/*
 * A destructible hut that player projectiles and bombs can damage. Each hit makes it flash red and
 * shake, and once its HP reaches zero it is replaced by a broken model and releases people at set
 * points. Start takes the HP component from the same object and shows a "Help!!!" text every 5 s,
 * starting after 3 s. OnTriggerEnter subtracts a randomized damage value. When HP is at or below
 * zero, _check lets the break sequence run only once, and SavePeople spawns the people and then
 * destroys the hut.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class MudHutAI : MonoBehaviour
{
    public HP _hp;
    public MeshRenderer[] _object;
    public Transform _fxPosition;
    public Transform _mudHutRoot;
    public Transform[] _peoplePosition;

    /// <summary>
    /// Cleared the first time HP reaches zero, so triggers that arrive while SavePeople is still
    /// waiting don't spawn a second break effect or a second set of people.
    /// </summary>
    private bool _check = true;

    void Start()
    {
        // Overwrites any HP assigned in the inspector, so HP must sit on this same GameObject.
        _hp = GetComponent<HP>();
        // The method is invoked by its string name, so renaming HelpHanel would stop the calls
        // without any compile error.
        InvokeRepeating("HelpHanel", 3.0f, 5.0f);
    }

    void HelpHanel()
    {
        GetComponent<ColliderDisplayDamage>().DamageHUDText("Help!!!");
    }

    void OnTriggerEnter(Collider other)
    {
        if (other.tag == "PlayerProjectile")
        {
            StartCoroutine(GotHit());

            iTween.ShakePosition(gameObject, new Vector3(0.1f, 0.1f, 0.0f), 1.0f);

            int damage = DamageNumber(other.GetComponent<Projectile>()._damage);

            _hp._hp -= damage;

            GetComponent<ColliderDisplayDamage>().DamageHUDText(damage);

            // Only the projectile is destroyed on contact; the bomb branch below leaves its object
            // alone.
            Destroy(other.gameObject);
        }
        else if (other.tag == "PlayerBomb")
        {
            StartCoroutine(GotHit());

            iTween.ShakePosition(gameObject, new Vector3(0.1f, 0.1f, 0.0f), 1.0f);

            int damage = DamageNumber(other.GetComponent<BombEffect>()._damage);

            _hp._hp -= damage;

            GetComponent<ColliderDisplayDamage>().DamageHUDText(damage);
        }

        if (_hp._hp <= 0)
        {
            if (_check == true)
            {
                _check = false;

                GameObject hutBreakFX = SingletonDontDestroy<Util>.Instance.LoadPrefabInstance("Effects/3D_GroundAttack_02");

                hutBreakFX.transform.parent = _mudHutRoot;
                // These are the hut's local values, so they reproduce its pose under _mudHutRoot
                // only when the hut is itself a child of _mudHutRoot.
                hutBreakFX.transform.localPosition = transform.localPosition;
                hutBreakFX.transform.localScale = transform.localScale;
                hutBreakFX.transform.localRotation = transform.localRotation;
                Destroy(hutBreakFX, 2.0f);

                SoundManager.Instance.PlaySound("Game/SFX_Explode_08");

                // The broken model is not destroyed here and outlives the hut.
                GameObject hutBreak = SingletonDontDestroy<Util>.Instance.LoadPrefabInstance("Game/MudHut_Break");

                hutBreak.transform.parent = _mudHutRoot;
                hutBreak.transform.localPosition = transform.localPosition;
                hutBreak.transform.localScale = transform.localScale;
                hutBreak.transform.localRotation = transform.localRotation;

                StartCoroutine(SavePeople());
            }
        }
    }
    
    /// <summary>
    /// Random.Range with ints excludes the upper bound, so the offset is -2 to +2; base 10 gives 8
    /// to 12, and base 1 gives 1 because the result is floored at 1.
    /// </summary>
    int DamageNumber(int damage)
    {
        int Damage = 0;
        int Value = Random.Range(-2, 3);
        Damage = damage + Value;
        if (Damage <= 0)
        {
            Damage = 1;
        }
        return Damage;
    }

    /// <summary>
    /// Tints every renderer in _object red for 0.4 s, then sets them to white rather than to the
    /// colour they had before.
    /// </summary>
    IEnumerator GotHit()
    {
        GameObject damageFX = SingletonDontDestroy<Util>.Instance.LoadPrefabInstance("Effects/3D_Hit_01");
        damageFX.transform.parent = FxManager.Instance.transform;
        damageFX.transform.position = _fxPosition.position;
        Destroy(damageFX, 2.0f);

        SoundManager.Instance.PlaySound("Game/SFX_Hit_01");

        for (int i = 0; i < _object.Length; i++)
        {
            _object[i].material.color = Color.red;
        }

        yield return new WaitForSeconds(0.4f);

        for (int i = 0; i < _object.Length; i++)
        {
            _object[i].material.color = Color.white;
        }
    }

    /// <summary>
    /// With 4 people points the timing is 0.2 + 4 × 0.05 + 0.1 = 0.5 s before the hut is removed.
    /// </summary>
    IEnumerator SavePeople()
    {
        yield return new WaitForSeconds(0.2f);

        for (int i = 0; i < _peoplePosition.Length; i++)
        {
            yield return new WaitForSeconds(0.05f);

            GameObject people = SingletonDontDestroy<Util>.Instance.LoadPrefabInstance("People/People");

            people.transform.parent = UnitManager.Instance.transform;
            people.transform.position = _peoplePosition[i].position;
        }

        yield return new WaitForSeconds(0.1f);


        // Destroying this object also stops its coroutines, so this has to stay the last step.
        Destroy(this.gameObject);
    }
}
