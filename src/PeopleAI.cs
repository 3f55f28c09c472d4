/*
 * A villager that idles for one second, then runs toward the player's rocket on each physics step,
 * and is removed and counted as saved when it touches a collider whose parent is the rocket.
 * Zombie hits lower its HP and start a countdown that takes 1 from _hp._infection each second. HP
 * or infection reaching zero calls Die, which puts a level-1 common zombie in its place. Standing
 * in a healing zone adds HP once per second. Standing in an infection zone stops the countdown and
 * raises the infection value each second.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class PeopleAI : MonoBehaviour
{
    public HP _hp;
    public Renderer _object;
    public float walkSpeed = 2.0f;

    private Rigidbody _rigidbody;

    /// <summary>
    /// True while the Infection countdown is running. Hits check it so InfectionRun isn't started a
    /// second time, which would stack a second repeat and count down twice as fast.
    /// </summary>
    private bool _infection;
    private bool _healing;
    private bool _dieCheck;
    /// <summary>
    /// Set 1 s after Start; until then FixedUpdate doesn't move the villager.
    /// </summary>
    public bool _rocheckIn;

    private Healing heal;
    private Infection infection;

    /// <summary>
    /// Used as a Slerp factor. With a 0.02 s step, each step turns 8 × 0.02 = 0.16 of the remaining
    /// angle toward the rocket.
    /// </summary>
    private float TurnSpeed = 8;
    
    void Awake()
    {
        _hp = GetComponent<HP>();
        _rigidbody = GetComponent<Rigidbody>();
    }

    IEnumerator Start()
    {
        this.GetComponent<Animation>().Play("Idle");

        yield return new WaitForSeconds(1.0f);

        _rocheckIn = true;
    }

    void FixedUpdate()
    {
        // Healing can overshoot, and this caps it. With max 10 and HP 9, a heal of +3 gives 12,
        // which is cut back to 10 on the next step.
        _hp._hp = Mathf.Clamp(_hp._hp, 0, _hp._maxHP);

        if (_hp._hp <= 0)
        {
        }
        else if (_rocheckIn == true)
        {
            // A destroyed or missing rocket tests false here, and the villager then stands still.
            if (PlayerManager.Instance._rocket)
            {
                Vector3 MoveDir = Vector3.zero;
                Vector3 _target = Vector3.zero;
                Vector3 dir = Vector3.zero;

                _target = PlayerManager.Instance._rocket.transform.position;
                dir = _target - transform.position;

                MoveDir = dir.normalized;

                // The direction is zero when the villager is exactly at the target; LookRotation
                // is skipped in that case.
                if (MoveDir != Vector3.zero)
                {
                    Quaternion targetRotation = Quaternion.LookRotation(MoveDir);
                    _rigidbody.rotation = Quaternion.Slerp(_rigidbody.rotation, targetRotation, Time.deltaTime * TurnSpeed);
                }

                if (dir.magnitude > 0.0f)
                {
                    this.GetComponent<Animation>().Play("Run");
                    // Moves the transform directly, not through the Rigidbody, at walkSpeed units
                    // per second.
                    transform.Translate(MoveDir * walkSpeed * Time.deltaTime, Space.World);
                }
            }
        }
    }

    public void InfectionRun()
    {
        _infection = true;
        // The first tick runs at once. Starting from _infection 3, the value reaches 0 on the
        // third tick, about 2 s in, and Die is called.
        InvokeRepeating("Infection", 0.0f, 1.0f);
    }

    void Infection()
    {
        _hp._infection -= 1;

        if (_hp._infection <= 0)
        {
            Die();
        }
    }
    
    /// <summary>
    /// Stops only the countdown and leaves the _infection flag as it is; the infection zone clears
    /// the flag itself.
    /// </summary>
    public void InfectionCancel()
    {
        CancelInvoke("Infection");
    }

    void OnTriggerEnter(Collider other)
    {
        if (other.tag == "ZombieProjectile")
        {
            int damage = other.GetComponent<Projectile>()._damage;

            if (_infection == false)
            {
                InfectionRun();
            }

            StartCoroutine(GotHit());

            _hp._hp -= damage;

            Destroy(other.gameObject);
        }
        if (other.transform.parent == PlayerManager.Instance._rocket)
        {
            UISetting.Instance.SaveHuman();
            // Destroy takes effect at the end of the frame, so the checks below still run in this
            // call.
            Destroy(gameObject);
        }
        if (other.tag == "ZombieBomb")
        {
            int damage = other.GetComponent<BombEffect>()._damage;

            if (_infection == false)
            {
                InfectionRun();
            }

            StartCoroutine(GotHit());

            _hp._hp -= damage;
        }
        if (other.tag == "ZombieBossBomb")
        {
            int damage = other.GetComponent<BossProjectile>()._damage;

            if (_infection == false)
            {
                InfectionRun();
            }

            StartCoroutine(GotHit());

            _hp._hp -= damage;
        }

        if (_hp._hp <= 0)
        {
            Die();
        }
    }

    /// <summary>
    /// Called on every physics step while overlapping. The flags make each zone start its repeating
    /// call only once.
    /// </summary>
    void OnTriggerStay(Collider other)
    {
        if (other.tag == "Healing")
        {
            if (_healing == false)
            {
                _healing = true;

                // Cached so Healing can tell when the zone is gone, at which point it stops
                // itself.
                heal = other.GetComponent<Healing>();

                InvokeRepeating("Healing", 0.0f, 1.0f);
            }
        }

        if (other.tag == "Infection")
        {
            if (_infection == true)
            {
                // Cleared so that a later zombie hit can start the countdown again through
                // InfectionRun.
                _infection = false;

                infection = other.GetComponent<Infection>();

                // A hit inside the zone lands here again; the running cure is replaced, not doubled.
                CancelInvoke("InfectionCure");
                InvokeRepeating("InfectionCure", 0.0f, 1.0f);

                InfectionCancel();
            }
        }
    }

    /// <summary>
    /// Leaving the infection zone stops the cure, but the countdown does not resume until the next
    /// zombie hit.
    /// </summary>
    void OnTriggerExit(Collider other)
    {
        if (other.tag == "Healing")
        {
            _healing = false;

            CancelInvoke("Healing");
        }
        if (other.tag == "Infection")
        {
            CancelInvoke("InfectionCure");
        }
    }

    /// <summary>
    /// Adds HP only while it is below max; any excess is clamped in FixedUpdate.
    /// </summary>
    void Healing()
    {
        if (heal)
        {
            if (_hp._hp < _hp._maxHP)
            {
                _hp._hp += heal._plusHeal;

                GetComponent<ColliderDisplayDamage>().HealingHUDText(heal._plusHeal);
            }
        }
        else
        {
            _healing = false;

            CancelInvoke("Healing");
        }
    }

    /// <summary>
    /// If the zone's component has been destroyed, the repeat cancels itself.
    /// </summary>
    void InfectionCure()
    {
        if (infection)
        {
            _hp._infection += infection._plusInfection;

            GetComponent<ColliderDisplayDamage>().InfectionHUDText(infection._plusInfection);
        }
        else
        {
            CancelInvoke("InfectionCure");
        }
    }

    IEnumerator GotHit()
    {
        GameObject damageFX = SingletonDontDestroy<Util>.Instance.LoadPrefabInstance("Effects/3D_Hit_01");
        damageFX.transform.parent = FxManager.Instance.transform;

        // The effect and the zombie spawned in Die both appear 0.6 units above the villager's
        // origin.
        damageFX.transform.position = this.transform.position + Vector3.up * 0.6f;

        Destroy(damageFX, 2.0f);

        SoundManager.Instance.PlaySound("Game/SFX_Hit_01");

        _object.material.color = Color.red;

        yield return new WaitForSeconds(0.4f);

        _object.material.color = Color.white;
    }

    void Die()
    {
        // Two hits in one step, or a hit and the infection, both reach here before the destroy.
        if (_dieCheck)
        {
            return;
        }
        _dieCheck = true;

        GameObject zombie = SingletonDontDestroy<Util>.Instance.LoadPrefabInstance("Zombie/Common/CommonZombie01");
        zombie.transform.parent = UnitManager.Instance.transform;

        zombie.transform.position = this.transform.position + Vector3.up * 0.6f;

        zombie.GetComponent<ZombieAI>()._id = 0;
        zombie.GetComponent<ZombieAI>().kind = CharacterKind.Common;

        zombie.GetComponent<HP>()._level = 1;
        // Max and current HP come from the same lookup, so the new zombie starts at full health.
        zombie.GetComponent<HP>()._maxHP = DataTableManager.Instance.ZombieHP(CharacterKind.Common, 1);
        zombie.GetComponent<HP>()._hp = DataTableManager.Instance.ZombieHP(CharacterKind.Common, 1);
        zombie.GetComponent<HP>()._attack = DataTableManager.Instance.ZombieAttack(CharacterKind.Common, 1);

        Destroy(this.gameObject);
    }
}
