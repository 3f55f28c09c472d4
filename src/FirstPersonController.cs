/*
 * Drives an allied unit against zombies, picking one behaviour per physics step by priority: no
 * movement at zero health, then a pending special request, then a run to the player's marker, then
 * waypoint patrol while the nearest zombie is beyond _enemyAwayDistance, otherwise a chase ending
 * in a two-shot attack. Zombie projectiles deal randomised damage and start a one-per-second
 * infection countdown; Healing and Infection trigger zones restore health or infection each
 * second. Zero health or zero infection calls Die, which swaps the unit for a zombie. CoroutineRun
 * and Attack share _str, so a repeated request is ignored until the attack resets it.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using TBL.DataTable;

public class FirstPersonController : MonoBehaviour
{
    /// <summary>
    /// Picks the Attack01 to Attack10 column of the Common table, 0 to 9; any other value gives 0
    /// damage.
    /// </summary>
    public int _id;
    HP _hp;
    public Renderer _object;

    public float walkSpeed = 6f;
    public float jumpForce = 220f;

    private float TurnSpeed = 8f; // 회전 속도.

    public LayerMask groundedMask;
    /// <summary>
    /// Waypoints consumed front to back; Awake appends RocketPlace's list to whatever is already
    /// here.
    /// </summary>
    public List<Transform> _warkPosition;
    public Transform _enemy;
    public Transform _zombieHQ;
    /// <summary>
    /// Arrival radius: inside it the unit stops running and either pops a waypoint, ends the player
    /// run or attacks.
    /// </summary>
    public float _enemyDistance;

    /// <summary>
    /// While the target is farther than this, the unit follows waypoints instead of chasing it.
    /// </summary>
    public float _enemyAwayDistance;
    public Transform _attackPoint; 

    public bool grounded;
    Rigidbody _rigidbody;

    /// <summary>
    /// True when an attack may start; Attack clears it for its whole cycle and sets it back at the
    /// end.
    /// </summary>
    public bool _check;
    public bool specialAttack;

    /// <summary>
    /// One-shot request that FixedUpdate consumes; _positionCheck keeps the unit running to the
    /// player marker until it arrives.
    /// </summary>
    public bool _specialCheck;
    public bool _positionCheck;

    bool _infection;
    bool _healing;
    bool _dieCheck;

    private float _refindTime;

    private Healing heal;
    private Infection infection;
    /// <summary>
    /// Last request name given to CoroutineRun; the same name again is ignored until it changes or
    /// Attack clears it.
    /// </summary>
    private string _str;

    private void Awake()
    {
        _warkPosition.AddRange(RocketPlace.Instance.warkPosition);
        _infection = false;
        _hp = GetComponent<HP>();
        _rigidbody = GetComponent<Rigidbody>();
    }

    private void Start()
    {
        _check = true;
        _enemy = FindTarget();
    }


    public GameObject[] enemyobj;
    public ApproachId[] enemy;

    void FixedUpdate()
    {
        // Heals can push _hp over the maximum and hits below zero; with max 100, hp 95 plus a heal
        // of 10 is cut back to 100 here.
        _hp._hp = Mathf.Clamp(_hp._hp, 0, _hp._maxHP);

        // At zero health all movement is skipped, but the jump and ground check below still run.
        if (_hp._hp <= 0)
        {
        }
        else if (_specialCheck == true)
        {
            _specialCheck = false;
            CoroutineRun("SpecialAttack");
        }
        else if (_positionCheck == true)
        {
            Vector3 forward = Vector3.zero;
            Vector3 v = Vector3.zero;
            Vector3 diff = Vector3.zero;

            v = PlayerManager.Instance._position.transform.position;
            diff = v - transform.position;
            forward = diff.normalized;

            // A zero direction means the unit stands on the target; LookRotation would have
            // nothing to face, so turning is skipped.
            if (forward != Vector3.zero)
            {
                Quaternion rot = Quaternion.LookRotation(forward);
                // Slerp covers deltaTime times TurnSpeed of the remaining angle each step: with a
                // 0.02 s step and 8 that is 16 percent.
                _rigidbody.rotation = Quaternion.Slerp(_rigidbody.rotation, rot, Time.deltaTime * TurnSpeed);
            }

            if (diff.magnitude > _enemyDistance)
            {
                GetComponent<Animation>().Play("Run");
                transform.Translate(forward* walkSpeed * Time.deltaTime, Space.World);
            }
            else
            {
                _positionCheck = false;
            }
        }
        else
        {
            // Refresh the target once a second so a closer zombie can take over.
            _refindTime += Time.deltaTime;
            if (_refindTime > 1f)
            {
                _refindTime = 0;
                _enemy = FindTarget();
            }

            // A destroyed target compares equal to null; either way the unit idles and searches
            // again right away.
            if (_enemy == null || _enemy.gameObject.activeSelf == false)
            {
                CoroutineRun("Idle");
                _enemy = FindTarget();
            }

            else if (_enemy)
            {
                float _distance = Vector3.Distance(_enemy.position, transform.position);
            
                // 적타겟과의 거리
                if (_distance > _enemyAwayDistance)
                {
                    // workPosition의 배열 개수
                    if (_warkPosition.Count > 0)
                    {
                        Vector3 forward = Vector3.zero;
                        Vector3 v = Vector3.zero;
                        Vector3 diff = Vector3.zero;

                        // Always head for the front waypoint; when the list is empty and the
                        // target is still far, the unit does nothing here.
                        v = _warkPosition[0].position;
                        diff = v - transform.position;
                        forward = diff.normalized;

                        if (forward != Vector3.zero)
                        {
                            Quaternion rot = Quaternion.LookRotation(forward);
                            _rigidbody.rotation = Quaternion.Slerp(_rigidbody.rotation, rot, Time.deltaTime * TurnSpeed);
                        }

                        if (diff.magnitude > _enemyDistance)
                        {
                            GetComponent<Animation>().Play("Run");
                            transform.Translate(forward* walkSpeed * Time.deltaTime, Space.World);
                        }
                        else
                        {
                            _warkPosition.RemoveAt(0);
                        }
                    }
                }

                else if (_check)
                {
                    // Reached only when close enough and no attack is running; the same
                    // face-and-run steps then target the zombie.
                    Vector3 forward = Vector3.zero;
                    Vector3 v = Vector3.zero;
                    Vector3 diff = Vector3.zero;

                    v = _enemy.position;
                    diff = v - transform.position;
                    forward = diff.normalized;

                    if (forward != Vector3.zero)
                    {
                        Quaternion rot = Quaternion.LookRotation(forward);
                        _rigidbody.rotation = Quaternion.Slerp(_rigidbody.rotation, rot, Time.deltaTime * TurnSpeed);
                    }
                

                    if (diff.magnitude > _enemyDistance)
                    {
                        GetComponent<Animation>().Play("Run");
                        transform.Translate(forward* walkSpeed * Time.deltaTime, Space.World);
                    }
                    else

                    {
                        // Repeated each step in range, but CoroutineRun ignores it while _str
                        // still holds Attack.
                        CoroutineRun("Attack");
                    }
                }
            }
        }

        if (Input.GetButtonDown("Jump") && grounded)         
        {
            _rigidbody.AddForce(transform.up * jumpForce);
        }

        // A 1.1 unit ray straight down against groundedMask sets grounded for the next step.
        Ray ray = new Ray(transform.position, -transform.up);
        RaycastHit hit = new RaycastHit();
        if (Physics.Raycast(ray, out hit, 1.1f, groundedMask))
        {
            grounded = true;
        }
        else
        {
            grounded = false;
        }
    }

    public void InfectionRun()
    {
        _infection = true;
        // First tick runs at once, then every second; with _infection at 10 the unit dies on the
        // tick at 9 seconds.
        InvokeRepeating("Infection", 0, 1f);
    }

    void Infection()
    {
        _hp._infection--;

        if (_hp._infection <= 0)
        {
            Die();
        }
    }

    public void InfectionCancel()
    {
        // Stops the countdown but leaves the _infection flag as it is.
        CancelInvoke("Infection");
    }

    void OnTriggerEnter(Collider other)
    {
        // Tag compare on the entering collider; other triggers skip straight to the health check.
        if (other.tag == "ZombieProjectile")
        {
            StartCoroutine(GotHit());
            
            // Starting only when not already infected keeps a second repeating countdown from
            // stacking onto the first.
            if (_infection == false)
            {
                InfectionRun();
            }

            // Damage is the projectile damage plus a random amount from -2 to 2, never below 1.
            int damage = DamageNumber(other.GetComponent<Projectile>()._damage);
            _hp._hp -= damage;
            GetComponent<ColliderDisplayDamage>().DamageHUDText((int)damage);
            Destroy(other.gameObject);
        }

        if (_hp._hp <= 0)
        {
            Die();
        }
    }
    
    void OnTriggerStay(Collider other)
    {
        // _healing keeps one repeating heal per stay; it runs at once and then every second.
        if (other.tag == "Healing" && _healing == false)
        {
            _healing = true;
            heal = other.GetComponent<Healing>();
            InvokeRepeating("Healing", 0, 1f);
        }

        // Only an infected unit is cured; clearing _infection lets a later hit start a new
        // countdown.
        if (other.tag == "Infection" && _infection == true)
        {
            _infection = false;
            infection = other.GetComponent<Infection>();
            // A hit inside the zone lands here again; the running cure is replaced, not doubled.
            CancelInvoke("InfectionCure");
            InvokeRepeating("InfectionCure", 0, 1f);
            InfectionCancel();
        }
    }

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

    void Healing()
    {
        if (heal)
        {
            if (_hp._hp < _hp._maxHP)
            {
                _hp._hp += heal._plusHeal;
                GetComponent<ColliderDisplayDamage>().HealingHUDText((int)heal._plusHeal);
            }   
        }

        else
        {
            _healing = false;
            CancelInvoke("Healing");
        }
    }

    void InfectionCure()
    {
        if (infection)
        {
            _hp._infection += infection._plusInfection;
            GetComponent<ColliderDisplayDamage>().InfectionHUDText((int)infection._plusInfection);
        }

        else
        {
            CancelInvoke("InfectionCure");
        }
    }


    int DamageNumber(int damage)
    {
        int _value = 0;
        // The integer Random.Range does not include its maximum, so the result is -2 to 2. For
        // example, damage 5 gives 3 to 7.
        int _damage = Random.Range(-2, 3);
        _value = damage + _damage;

        // Floor at 1: damage 1 with a roll of -2 gives -1, raised to 1.
        if (_value <= 0)
        {
            _value = 1;
        }

        return _value;
    }

    IEnumerator GotHit()
    {
        GameObject damageFX = Util.Instance.LoadPrefabInstance("Effects/3D_Hit_01");
        damageFX.transform.parent = FxManager.Instance.transform;
        damageFX.transform.position = transform.position + Vector3.up * 0.6f;
        Destroy(damageFX, 2f); 

        SoundManager.Instance.PlaySound("Game/SFX_Hit_01");

        // Tints the renderer red for 0.4 s; overlapping hits each set white when their own wait
        // ends.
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

		GameObject deadFX = Util.Instance.LoadPrefabInstance("Effects/3D_Dead_02");
		deadFX.transform.parent = FxManager.Instance.transform;
		deadFX.transform.position = transform.position + Vector3.up;

        SoundManager.Instance.PlaySound("Game/SFX_Dead_01");

		Destroy(deadFX, 5f);

		// Destroy is deferred to the end of the frame, so the list cleanup and zombie spawn below
		// still run.
		Destroy(gameObject);

        // Goes backwards so RemoveAt does not skip entries; drops destroyed units and this one.
        for (int i = PlayerManager.Instance._commonUnit.Count - 1; i > -1; i--)
        {
            if ((bool)PlayerManager.Instance._commonUnit[i] != isActiveAndEnabled || PlayerManager.Instance._commonUnit[i] == gameObject)
            {
                PlayerManager.Instance._commonUnit.RemoveAt(i);
            }
        }


        // A zombie takes the unit's place, 0.6 above its position.
        GameObject enemy = Util.Instance.LoadPrefabInstance("Zombie/Zombie");
        enemy.transform.parent = UnitManager.Instance.transform;
        enemy.transform.position = transform.position + Vector3.up * 0.6f;
    }


    void CoroutineRun(string str)
    {
        // A repeat of the last request is dropped; for example Idle asked every step plays only
        // once.
        if (str == _str)
        {
            return;
        }

        if (str == "SpecialAttack")
        {
            // SpecialAttack only sets the specialAttack flag; a second request while it is set
            // just logs.
            if (specialAttack == true)
            {
                Debug.Log("2방스패셜연속패스!!!");
            }
            else
            {
                specialAttack = true;
            }
        }
        else if (str == "Attack")
        {
            StartCoroutine(Attack());
        }   
        else if (str == "GotHit")
        {
            StartCoroutine(GotHit());
        }   
        else if (str == "Idle")
        {
            GetComponent<Animation>().Play("Idle");
        }

        // Recorded after dispatch; Attack clears it when done, Idle stays until another name
        // arrives.
        _str = str;
    }

    IEnumerator Attack()
    {
        // Two shots: first at 0.6 s, Attack2 at 0.8 s, second at 1.4 s, Idle at 1.967 s, rearmed
        // at 3.0 s.
        _check = false;
        GetComponent<Animation>().Play("Attack1");

        yield return new WaitForSeconds(0.6f);
        GameObject projectile = Util.Instance.LoadPrefabInstance("Projectiles/PlayerProjectile");
        // Damage comes from the Common table by _id and level, not from _hp._attack.
        projectile.GetComponent<Projectile>()._damage = Attack(_id, _hp._level);
        projectile.transform.rotation = _attackPoint.rotation;
        projectile.transform.position = _attackPoint.position;

        yield return new WaitForSeconds(0.2f);
        GetComponent<Animation>().Play("Attack2");

        yield return new WaitForSeconds(0.6f);
        GameObject projectile1 = Util.Instance.LoadPrefabInstance("Projectiles/PlayerProjectile");
        projectile1.GetComponent<Projectile>()._damage = Attack(_id, _hp._level);
        projectile1.transform.rotation = _attackPoint.rotation;
        projectile1.transform.position = _attackPoint.position;

        yield return new WaitForSeconds(0.567f);
        GetComponent<Animation>().Play("Idle");
        yield return new WaitForSeconds(1.033f);

        _str = string.Empty;
        _check = true;
    }

    int Attack(int _id, int level)
    {
        int _num = 0;

        // Linear scan matching row ID to level; the last matching row wins and no match leaves 0,
        // e.g. _id 2 at level 5 reads Attack03 of the row with ID 5.
        foreach (KeyValuePair<int, Common.Values> item in Common.map)
        {
            if (item.Value.ID == level)
            {
                if (_id == 0)
                {
                    _num = item.Value.Attack01;
                }
                else if (_id == 1)
                {
                    _num = item.Value.Attack02;
                }
                else if (_id == 2)
                {
                    _num = item.Value.Attack03;
                }
                else if (_id == 3)
                {
                    _num = item.Value.Attack04;
                }
                else if (_id == 4)
                {
                    _num = item.Value.Attack05;
                }
                else if (_id == 5)
                {
                    _num = item.Value.Attack06;
                }
                else if (_id == 6)
                {
                    _num = item.Value.Attack07;
                }
                else if (_id == 7)
                {
                    _num = item.Value.Attack08;
                }
                else if (_id == 8)
                {
                    _num = item.Value.Attack09;
                }
                else if (_id == 9)
                {
                    _num = item.Value.Attack10;
                }
            }
        }

        return _num;
    }


    /// <summary>
    /// Ranks zombies by distance; the one with no closer rival keeps _id 1 and is returned.
    /// </summary>
    public Transform FindTarget()
    {
        enemyobj = GameObject.FindGameObjectsWithTag("Zombie");
        enemy = new ApproachId[enemyobj.Length];

        Transform myTarget = null;

        for (int i = 0; i < enemyobj.Length; i++)
        {
            enemy[i] = (ApproachId)enemyobj[i].GetComponent<ApproachId>();

            if (enemy[i].gameObject.activeSelf == false)
            {
                _enemy = FindTarget();
                Debug.LogWarning("Missing object");
                return null;
            }

            enemy[i]._approach = Vector3.Distance(enemyobj[i].transform.position, transform.position);
        }

        for (int ii = 0; ii < enemy.Length; ii++)
        {
            enemy[ii]._id = 1;
        }

        // Pairwise pass: the farther of each pair gets one more, ties get none, so rank is 1 plus
        // closer rivals; distances 3, 7, 5 give 1, 3, 2.
        for (int iii = 0; iii < enemy.Length - 1; iii++)
        {
            for (int iv = iii + 1; iv < enemy.Length; iv++)
            {
                if (enemy[iii]._approach > enemy[iv]._approach)
                {
                    enemy[iii]._id += 1;
                }
                else if (enemy[iii]._approach < enemy[iv]._approach)
                {
                    enemy[iv]._id += 1;
                }
            }
        }

        // With several tied for closest the last one wins; no zombies returns null.
        for (int v = 0; v < enemy.Length; v++)
        {
            if (enemy[v]._id == 1)
            {
                myTarget = enemy[v].transform;
            }
        }

        return myTarget;
    }
}
