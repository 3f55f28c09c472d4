/*
 * Drives one player-side unit on every physics step. It clamps health and re-picks the nearest
 * "Zombie"-tagged object once a second. It then walks to the PlayerManager rally position, guards
 * the nearest "MudHut", or chases and attacks its target, and last it raycasts down to set
 * grounded. Trigger callbacks apply zombie damage, start a once-per-second infection countdown,
 * and run repeating heal and cure ticks inside Healing and Infection zones. When health or the
 * infection counter reaches zero, Die removes the unit from its PlayerManager list, destroys it
 * and spawns a matching zombie. Actions pass through CoroutineRun, which ignores a repeat of the
 * action stored in _str, so subclasses must clear _str and restore _check when their attack ends.
 */
using System.Collections;
using UnityEngine;

public class CharacterAI : MonoBehaviour
{
    //======================================================================
    #region 캐릭터 수치

    public CharacterKind _kind;         // 캐릭터 종류.
    /// <summary>
    /// Die maps only the values 0 through 9 to a zombie prefab of the same kind, and the stat
    /// lookups read the VerifyManager lists at _id and the speed table at _id + 1.
    /// </summary>
    public int _id;                     // 캐릭터 번호.
    /// <summary>
    /// Fetched from this GameObject in Awake; its _hp, _maxHP, _infection, _attack and _level
    /// fields are all read or written by this class and its subclasses.
    /// </summary>
    public HP _hp;                      // 캐릭터 체력.
    /// <summary>
    /// GotHit tints this renderer's material red for 0.4 seconds on each hit, then sets it back to
    /// white.
    /// </summary>
    public Renderer _object;            // 캐릭터 모습.
    /// <summary>
    /// Distance per second; each movement step multiplies it by Time.deltaTime before translating.
    /// </summary>
    public float walkSpeed;             // 캐릭터 속도.
    public float jumpForce = 220f;      // 캐릭터 점프 힘.
    /// <summary>
    /// Used as a Slerp factor per second: with a 0.02 s physics step each step turns 0.02 × 8 =
    /// 0.16 of the remaining angle toward the target.
    /// </summary>
    private float TurnSpeed = 8f;       // 캐릭터 회전 속도.

    #endregion
    //======================================================================

    //======================================================================
    #region 필요한 정보

    public LayerMask groundedMask;      // 레이어로 뛰어넘을 수 있는 범위 정하기.
    /// <summary>
    /// Refreshed by FindTarget once a second and whenever it is missing or inactive; it is null
    /// when no zombie is found.
    /// </summary>
    public Transform _enemy;            // 캐릭터가 향하고 싶은 몬스터.
    /// <summary>
    /// Stop distance: farther than this the unit runs toward its goal, and within it the unit calls
    /// the attack.
    /// </summary>
    public float _enemyDistance;
    /// <summary>
    /// Only used in guard mode: a target closer than this pulls the unit away from its hut;
    /// otherwise it walks back to the hut.
    /// </summary>
    public float _enemyAwayDistance;
    /// <summary>
    /// Set once in Start and not refreshed in FixedUpdate; while it is non-null the unit stays in
    /// guard mode, and once the hut is destroyed Unity's null check sends the unit to the chase
    /// branches.
    /// </summary>
    public Transform _defence;
    /// <summary>
    /// Subclasses spawn projectiles and effects at this transform's position and rotation.
    /// </summary>
    public Transform _attackPoint;
    /// <summary>
    /// Written at the end of every Play step by the downward raycast.
    /// </summary>
    public bool grounded;
    private Rigidbody _rigidbody;
    /// <summary>
    /// Subclass attack coroutines set this false for their whole duration; the chase branch only
    /// turns, moves or attacks while it is true, but the guard branch does not check it.
    /// </summary>
    public bool _check;
    /// <summary>
    /// While true, walking to the PlayerManager rally position overrides every other behaviour; it
    /// is cleared on arrival within 1 unit.
    /// </summary>
    public bool _positionCheck;

    ///<summary>
    ///감염 체크.
    ///</summary>
    private bool _infection;
    /// <summary>
    /// Keeps OnTriggerStay, which runs every physics step, from starting a second Healing repeat
    /// while the unit stays in the zone.
    /// </summary>
    private bool _healing;
    private bool _dieCheck;             // Die ran already; the destroy waits for the frame end.
    #endregion
    //======================================================================

    //======================================================================
    #region 주변 캐릭터 찾기

    // 주어진 시간마다 가까운 주변 몹 찾기.
    private float _refindTime;

    #endregion
    //======================================================================

    //======================================================================

    ///<summary>
    ///힐링.
    ///</summary>
    private Healing heal;

    ///<summary>
    ///감염 치료.
    ///</summary>
    private Infection infection;

    // 좀비.
    private GameObject zombie;

    ///<summary>
    ///시간이 너무 빨리 흘러 가끔씩 공격이 씹히기 때문에 OnAttack을 StartCoroutine으로 돌려서 중복 호출을 막는다.
    ///</summary>
    public string _str;

    /*-------------------*/
    // 주변에 적 찾기.
    public GameObject[] enemyobj;   // 주변 적 오브젝트들.
    /// <summary>
    /// Holds the ApproachId components of enemyobj; FindTarget writes each one's distance and rank
    /// into it.
    /// </summary>
    public ApproachId[] enemy;      // 적에게 갈 있는 상세 정보.
    /*-------------------*/
    // 제일 가까운 방어구 찾기.
    public GameObject[] defenceobj;     // 주변 방어구 오브젝트들..
    /// <summary>
    /// Holds the ApproachId components of defenceobj; FindDefence writes each one's distance and
    /// rank into it.
    /// </summary>
    public ApproachId[] defence;        // 방어구에게 갈 있는 상세 정보.
    /*-------------------*/

    private void Awake()
    {
        _infection = false;
        // Both components must be on the same GameObject; the rest of the class uses them without
        // null checks.
        _hp = GetComponent<HP>();
        _rigidbody = GetComponent<Rigidbody>();
    }

    // Use this for initialization.
    private void Start()
    {
        // Lets the chase branch act from the first step, before any attack has run.
        _check = true;
        // Picked once here; with no "MudHut" in the scene this is null and the unit never enters
        // guard mode.
        _defence = FindDefence();
    }
    
    /// <summary>
    /// Branch order each step: dead does nothing, then rally point, then guard the hut, then idle
    /// and retarget when there is no active target, then chase and attack; with a hut and no target
    /// the guard branch does nothing, so the unit stays put.
    /// </summary>
    private void FixedUpdate()
    {
        // Caps overheal and negative values once per step, so a unit at 95 of 100 healed by 10
        // reads 105 until this step sets it to 100.
        _hp._hp = Mathf.Clamp(_hp._hp, 0, _hp._maxHP);

        // Outside the Play state the Energy component is disabled and no movement, targeting or
        // grounding runs; nothing here enables it again.
        if (GameManager.Instance._gameState != GameState.Play)
        {
            GetComponent<Energy>().enabled = false;
        }
        else
        {
            // Time.deltaTime inside FixedUpdate is the fixed step, so this counts physics time.
            _refindTime += Time.deltaTime;

            /*-----------------------------------------------------*/
            // 주어진 시간마다 가까운 주변 몹 찾기.
            if (_refindTime > 1.0f)
            {
                // Resets to zero instead of subtracting 1, so each interval is slightly longer
                // than one second.
                _refindTime = 0;
                _enemy = FindTarget();
            }

            // A dead unit skips all movement branches but still runs the ground raycast below.
            if (_hp._hp <= 0)
            {
                // 죽은 상태에서는 움직이지 않는다.
            }

            /*-----------------------------------------------------*/
            // 포지션.
            else if (_positionCheck)
            {
                Vector3 dir = Vector3.zero;
                Vector3 position = Vector3.zero;
                Vector3 length = Vector3.zero;

                // The rally target is read on every step, so moving that object redirects the unit
                // at once.
                position = PlayerManager.Instance._position.transform.position;
                length = position - transform.position;

                dir = length.normalized;

                // LookRotation needs a non-zero direction, which is only missing when the unit
                // stands exactly on the target.
                if (dir != Vector3.zero)
                {
                    Quaternion lookRotation = Quaternion.LookRotation(dir);
                    _rigidbody.rotation = Quaternion.Slerp(_rigidbody.rotation, lookRotation, Time.deltaTime * TurnSpeed);
                }

                // Arrival threshold is a fixed 1 unit here, not _enemyDistance; after arrival the
                // next step falls through to the other branches.
                if (length.magnitude > 1.0f)
                {
                    GetComponent<Animation>().Play("Run");
                    // Moves the transform directly in world space instead of through the Rigidbody
                    // velocity.
                    transform.Translate(dir * walkSpeed * Time.deltaTime, Space.World);
                }
                else
                {
                    _positionCheck = false;
                }
            }

            // 방어구가 존재하면.
            else if (_defence)
            {
                // 적이 존재하면.
                if (_enemy)
                {
                    // 방어구가 존재하는 적 주변이면.
                    if (Vector3.Distance(_enemy.position, transform.position) < _enemyAwayDistance)
                    {
                        // The target is within _enemyAwayDistance, so the unit leaves the hut to
                        // chase and attack it.
                        Vector3 dir = Vector3.zero;
                        Vector3 position = Vector3.zero;
                        Vector3 length = Vector3.zero;

                        position = _enemy.position;
                        length = position - transform.position;

                        dir = length.normalized;

                        if (dir != Vector3.zero)
                        {
                            Quaternion lookRotation = Quaternion.LookRotation(dir);
                            _rigidbody.rotation = Quaternion.Slerp(_rigidbody.rotation, lookRotation, Time.deltaTime * TurnSpeed);
                        }

                        if (length.magnitude > _enemyDistance)
                        {
                            GetComponent<Animation>().Play("Run");
                            transform.Translate(dir * walkSpeed * Time.deltaTime, Space.World);
                        }
                        else
                        {
                            // Called every step while in range, but CoroutineRun ignores it until
                            // the subclass clears _str.
                            CoroutineRun("Attack");
                        }
                    }
                    // 방어구가 존재하는 적 주변이 아니면.
                    else
                    {
                        // The target is too far away, so the unit heads back to the hut, using
                        // _enemyDistance as its stop radius.
                        Vector3 dir = Vector3.zero;
                        Vector3 position = Vector3.zero;
                        Vector3 length = Vector3.zero;

                        position = _defence.transform.position;
                        length = position - transform.position;

                        dir = length.normalized;

                        if (dir != Vector3.zero)
                        {
                            Quaternion lookRotation = Quaternion.LookRotation(dir);
                            _rigidbody.rotation = Quaternion.Slerp(_rigidbody.rotation, lookRotation, Time.deltaTime * TurnSpeed);
                        }

                        if (length.magnitude > _enemyDistance)
                        {
                            GetComponent<Animation>().Play("Run");
                            transform.Translate(dir * walkSpeed * Time.deltaTime, Space.World);
                        }
                        else
                        {
                            // On reaching the hut the unit also calls the attack, even though the
                            // target is out of range.
                            CoroutineRun("Attack");
                        }
                    }
                }
            }
            // 방어구가 존재하지 않고 적이 존재하지 않으면.
            else if (!_enemy || !_enemy.gameObject.activeSelf)
            {
                // Going through CoroutineRun starts the Idle animation only once rather than
                // restarting it on every step.
                CoroutineRun("Idle");

                // Retargets at once instead of waiting for the one-second timer.
                _enemy = FindTarget();
            }
            else if (_enemy && _check)
            {
                // Runs only while _check is true, so the unit neither turns nor moves during an
                // attack.
                Vector3 dir = Vector3.zero;
                Vector3 position = Vector3.zero;
                Vector3 length = Vector3.zero;

                position = _enemy.position;
                length = position - transform.position;

                dir = length.normalized;

                if (dir != Vector3.zero)
                {
                    Quaternion lookRotation = Quaternion.LookRotation(dir);
                    _rigidbody.rotation = Quaternion.Slerp(_rigidbody.rotation, lookRotation, Time.deltaTime * TurnSpeed);
                }

                if (length.magnitude > _enemyDistance)
                {                    
                    GetComponent<Animation>().Play("Run");
                    transform.Translate(dir * walkSpeed * Time.deltaTime, Space.World);
                }
                else
                {
                    // The attack starts once per cycle; the subclass coroutine clears _str and
                    // restores _check when it ends.
                    CoroutineRun("Attack");
                }
            }

            /*-----------------------------------------------------*/

            // 환경.
            //지면에 제대로 닿았는지 확인하는 코드
            Ray ray = new Ray(transform.position, -transform.up);
            RaycastHit hit;

            // Casts 1.1 units down from the pivot and hits only layers in groundedMask.
            if (Physics.Raycast(ray, out hit, 1.1f, groundedMask))
            {                
                grounded = true;                
            }
            else
            {
                grounded = false;                
            }
        }
    }

    // 감염 시작.
    public void InfectionRun()
    {
        // Setting the flag first keeps later hits from stacking a second repeating countdown.
        _infection = true;
        // The first tick runs at once and then every second.
        InvokeRepeating("Infection", 0.0f, 1.0f);
    }

    // 감염.
    private void Infection()
    {
        // Each tick takes 1 from the counter: a counter of 5 reaches 0 on the fifth tick, 4
        // seconds after the start, because the first tick is immediate.
        _hp._infection--;

        if (_hp._infection <= 0)
        {
            // Can be reached again by later ticks before the end-of-frame destroy; the _dieCheck
            // flag turns those calls into no-ops.
            Die();
        }        
    }

    // 감염 취소.
    public void InfectionCancel()
    {
        // Stops the countdown only; the caller in OnTriggerStay clears _infection itself.
        CancelInvoke("Infection");
    }    
    
    // 오브젝트에 닿이면 충돌.
    void OnTriggerEnter(Collider other)
    {        
        // 좀비 발사체가 닿으면.
        if (other.tag == "ZombieProjectile")
        {
            // Assumes the tagged object carries a Projectile component; the damage is read before
            // the object is destroyed below.
            var damage = other.GetComponent<Projectile>()._damage;

            StartCoroutine(GotHit());

            // Any hit from a zombie source starts the infection countdown if it is not already
            // running.
            if (!_infection)
            { InfectionRun(); }

            // Health can go below zero here; the check at the end of this method handles death and
            // FixedUpdate clamps the value.
            _hp._hp -= damage;

            /*-----------------------------------------------------*/

            if (GetComponent<ColliderDisplayDamage>())
            {
                // The damage number is shown only when the component exists.
                GetComponent<ColliderDisplayDamage>().DamageHUDText(damage);
            }            

            /*-----------------------------------------------------*/

            Destroy(other.gameObject);
        }
        
        // 좀비 폭탄이 닿으면.
        if (other.tag == "ZombieBomb")
        {
            // Unlike projectiles, the bomb object is not destroyed on contact.
            var damage = other.GetComponent<BombEffect>()._damage;

            StartCoroutine(GotHit());

            if (!_infection)
            { InfectionRun(); }

            _hp._hp -= damage;

            /*-----------------------------------------------------*/

            if (GetComponent<ColliderDisplayDamage>())
            {
                GetComponent<ColliderDisplayDamage>().DamageHUDText(damage);
            }
        }

        // 좀비 보스 폭탄이 닿으면.
        if (other.tag == "ZombieBossBomb")
        {
            // Same handling as the bomb, with the effect started after the infection check; the
            // result is the same.
            var damage = other.GetComponent<BossProjectile>()._damage;

            if (!_infection)
            { InfectionRun(); }

            StartCoroutine(GotHit());

            _hp._hp -= damage;

            /*-----------------------------------------------------*/

            if (GetComponent<ColliderDisplayDamage>())
            {
                GetComponent<ColliderDisplayDamage>().DamageHUDText(damage);
            }
        }

        // One check covers all three hit kinds and runs for a trigger of any tag.
        if (_hp._hp <= 0)
        {
            Die();
        }
    }

    void OnTriggerStay(Collider other)
    {
        // Runs every physics step inside the zone; the flag makes only the first zone seen start a
        // heal repeat.
        if (other.tag == "Healing" && !_healing)
        {
            _healing = true;
                        
            heal = other.GetComponent<Healing>();            
            InvokeRepeating("Healing", 0.0f, 1.0f);
        }

        // Acts only while infected and clears _infection, so it runs once per infection until a
        // new hit sets the flag again.
        if (other.tag == "Infection" && _infection)
        {
            _infection = false;

            // Stored so InfectionCure can stop itself once this zone object is destroyed.
            infection = other.GetComponent<Infection>();
            // A hit inside the zone lands here again; the running cure is replaced, not doubled.
            CancelInvoke("InfectionCure");
            InvokeRepeating("InfectionCure", 0.0f, 1.0f);
            
            // Ends the countdown, so from now on the counter only grows while the unit stays in
            // the zone.
            InfectionCancel();
        }
    }

    void OnTriggerExit(Collider other)
    {
        if (other.tag == "Healing")
        {            
            // Clearing the flag lets the next Healing zone start a new repeat.
            _healing = false;
            CancelInvoke("Healing");
        }
        
        if (other.tag == "Infection")
        {
            // Stops the cure; the countdown is not restarted, so the counter stays where it is
            // until the next hit.
            CancelInvoke("InfectionCure");
        }
    }

    // 힐 주기.
    private void Healing()
    {
        // A destroyed zone fails Unity's null check, so the repeat stops itself and the flag is
        // reset.
        if (heal)
        {
            // Heals only while below max; the overshoot is clamped in FixedUpdate, for example 95
            // + 10 = 105 becomes 100.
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

    // 감염 치료.
    private void InfectionCure()
    {
        if (infection)
        {
            // Adds to the infection counter every second with no cap here.
            _hp._infection += infection._plusInfection;

            GetComponent<ColliderDisplayDamage>().InfectionHUDText(infection._plusInfection);
        }
        else
        {
            // The zone is gone, so the cure stops.
            CancelInvoke("InfectionCure");
        }
    }

	//======================================================================
    /// <summary>
    /// IENumeration
    /// GotHit
    /// </summary>
    /// <returns>The hit.</returns>
    IEnumerator GotHit()
    {
        // The effect is parented to FxManager, so it outlives this unit; it spawns 0.6 above the
        // pivot and is destroyed after 2 seconds.
        GameObject damageFX = SingletonDontDestroy<Util>.Instance.LoadPrefabInstance("Effects/3D_Hit_01");
        damageFX.transform.parent = FxManager.Instance.transform;
        damageFX.transform.position = transform.position + Vector3.up * 0.6f;
        Destroy(damageFX, 2.0f);

        SoundManager.Instance.PlaySound("Game/SFX_Hit_01");

        // With overlapping hits, the first coroutine to finish sets the colour back to white while
        // later ones are still waiting.
        _object.material.color = Color.red;

        yield return new WaitForSeconds(0.4f);
        _object.material.color = Color.white;
    }

    #region 캐릭터 죽음
    // 캐릭터 죽음.
    void Die()
    {        
        // Both the infection tick and the trigger callbacks can call Die before the destroy takes
        // effect, so only the first call proceeds.
        if (_dieCheck) { return; }
        _dieCheck = true;

        // Parenting to FxManager keeps the death effect alive after this object is destroyed; it
        // is removed after 5 seconds.
        GameObject dieFX = SingletonDontDestroy<Util>.Instance.LoadPrefabInstance("Effects/3D_Dead_02");
        dieFX.transform.parent = FxManager.Instance.transform;
        dieFX.transform.position = transform.position + Vector3.up;

        SoundManager.Instance.PlaySound("Game/SFX_Dead_01");

        Destroy(dieFX, 5.0f);

        /*---------------------------------------*/

        // 상대 캐릭터 리스트에서 죽은 캐릭터 삭제.
        if (_kind == CharacterKind.Common)
        {
            // Only the list that matches _kind is touched.
            PlayerManager.Instance._commonUnit.Remove(gameObject);
        }
        else if (_kind == CharacterKind.Rare)
        {
            PlayerManager.Instance._rareUnit.Remove(gameObject);
        }
        else if (_kind == CharacterKind.Legend)
        {
            PlayerManager.Instance._legendUnit.Remove(gameObject);
        }

        // 캐릭터 삭제.
        Destroy(gameObject);

        /*---------------------------------------*/

        // 캐릭터가 죽으면 좀비로 변한다.

       #region 캐릭터 좀비 생성
        
        // 공통 캐릭터.
        if (_kind == CharacterKind.Common)
        {
            // Destroy is deferred to the end of the frame, so transform and _hp are still readable
            // here; _id maps to the prefab number plus one, for example _id 3 loads
            // "CommonZombie04".
            if (_id == 0)
            {
                zombie = SingletonDontDestroy<Util>.Instance.LoadPrefabInstance("Zombie/Common/CommonZombie01");
            }
            else if (_id == 1)
            {
                zombie = SingletonDontDestroy<Util>.Instance.LoadPrefabInstance("Zombie/Common/CommonZombie02");
            }
            else if (_id == 2)
            {
                zombie = SingletonDontDestroy<Util>.Instance.LoadPrefabInstance("Zombie/Common/CommonZombie03");
            }
            else if (_id == 3)
            {
                zombie = SingletonDontDestroy<Util>.Instance.LoadPrefabInstance("Zombie/Common/CommonZombie04");
            }
            else if (_id == 4)
            {
                zombie = SingletonDontDestroy<Util>.Instance.LoadPrefabInstance("Zombie/Common/CommonZombie05");
            }
            else if (_id == 5)
            {
                zombie = SingletonDontDestroy<Util>.Instance.LoadPrefabInstance("Zombie/Common/CommonZombie06");
            }
            else if (_id == 6)
            {
                zombie = SingletonDontDestroy<Util>.Instance.LoadPrefabInstance("Zombie/Common/CommonZombie07");
            }
            else if (_id == 7)
            {
                zombie = SingletonDontDestroy<Util>.Instance.LoadPrefabInstance("Zombie/Common/CommonZombie08");
            }
            else if (_id == 8)
            {
                zombie = SingletonDontDestroy<Util>.Instance.LoadPrefabInstance("Zombie/Common/CommonZombie09");
            }
            else if (_id == 9)
            {
                zombie = SingletonDontDestroy<Util>.Instance.LoadPrefabInstance("Zombie/Common/CommonZombie10");
            }
        }

        // 레어 캐릭터.
        else if (_kind == CharacterKind.Rare)
        {
            // Same mapping as Common: _id 0 to 9 loads RareZombie01 to RareZombie10.
            if (_id == 0)
            {
                zombie = SingletonDontDestroy<Util>.Instance.LoadPrefabInstance("Zombie/Rare/RareZombie01");
            }
            else if (_id == 1)
            {
                zombie = SingletonDontDestroy<Util>.Instance.LoadPrefabInstance("Zombie/Rare/RareZombie02");
            }
            else if (_id == 2)
            {
                zombie = SingletonDontDestroy<Util>.Instance.LoadPrefabInstance("Zombie/Rare/RareZombie03");
            }
            else if (_id == 3)
            {
                zombie = SingletonDontDestroy<Util>.Instance.LoadPrefabInstance("Zombie/Rare/RareZombie04");
            }
            else if (_id == 4)
            {
                zombie = SingletonDontDestroy<Util>.Instance.LoadPrefabInstance("Zombie/Rare/RareZombie05");
            }
            else if (_id == 5)
            {
                zombie = SingletonDontDestroy<Util>.Instance.LoadPrefabInstance("Zombie/Rare/RareZombie06");
            }
            else if (_id == 6)
            {
                zombie = SingletonDontDestroy<Util>.Instance.LoadPrefabInstance("Zombie/Rare/RareZombie07");
            }
            else if (_id == 7)
            {
                zombie = SingletonDontDestroy<Util>.Instance.LoadPrefabInstance("Zombie/Rare/RareZombie08");
            }
            else if (_id == 8)
            {
                zombie = SingletonDontDestroy<Util>.Instance.LoadPrefabInstance("Zombie/Rare/RareZombie09");
            }
            else if (_id == 9)
            {
                zombie = SingletonDontDestroy<Util>.Instance.LoadPrefabInstance("Zombie/Rare/RareZombie10");
            }
        }

        // 레전드 캐릭터.
        else if (_kind == CharacterKind.Legend)
        {
            // Same mapping: _id 0 to 9 loads LegendZombie01 to LegendZombie10.
            if (_id == 0)
            {
                zombie = SingletonDontDestroy<Util>.Instance.LoadPrefabInstance("Zombie/Legend/LegendZombie01");
            }
            else if (_id == 1)
            {
                zombie = SingletonDontDestroy<Util>.Instance.LoadPrefabInstance("Zombie/Legend/LegendZombie02");
            }
            else if (_id == 2)
            {
                zombie = SingletonDontDestroy<Util>.Instance.LoadPrefabInstance("Zombie/Legend/LegendZombie03");
            }
            else if (_id == 3)
            {
                zombie = SingletonDontDestroy<Util>.Instance.LoadPrefabInstance("Zombie/Legend/LegendZombie04");
            }
            else if (_id == 4)
            {
                zombie = SingletonDontDestroy<Util>.Instance.LoadPrefabInstance("Zombie/Legend/LegendZombie05");
            }
            else if (_id == 5)
            {
                zombie = SingletonDontDestroy<Util>.Instance.LoadPrefabInstance("Zombie/Legend/LegendZombie06");
            }
            else if (_id == 6)
            {
                zombie = SingletonDontDestroy<Util>.Instance.LoadPrefabInstance("Zombie/Legend/LegendZombie07");
            }
            else if (_id == 7)
            {
                zombie = SingletonDontDestroy<Util>.Instance.LoadPrefabInstance("Zombie/Legend/LegendZombie08");
            }
            else if (_id == 8)
            {
                zombie = SingletonDontDestroy<Util>.Instance.LoadPrefabInstance("Zombie/Legend/LegendZombie09");
            }
            else if (_id == 9)
            {
                zombie = SingletonDontDestroy<Util>.Instance.LoadPrefabInstance("Zombie/Legend/LegendZombie10");
            }
        }

        // 좀비 생성.
        zombie.transform.parent = UnitManager.Instance.transform;
        // The zombie appears 0.6 above the dead unit's pivot, parented under UnitManager.
        zombie.transform.position = transform.position + Vector3.up * 0.6f;

        // Carries over the same id and kind so the zombie's stats come from the same table rows.
        zombie.GetComponent<ZombieAI>()._id         = _id;
        zombie.GetComponent<ZombieAI>().kind        = _kind;
        //캐릭터 어그로 범위 넓히기(좀비Ai에 범위).
        zombie.GetComponent<ZombieAI>()._playerAwayDistance = 100;
        // Copies the dead unit's level to the zombie.
        zombie.GetComponent<HP>()._level            = _hp._level;

        // 좀비 스텟.
        if (zombie.GetComponent<ZombieAI>().kind == CharacterKind.Common)
        {
            //원래 데이터 테이블값에 플레이어캐릭터 레벨 업까지의 숙련도 비율을 나누어줌.
            zombie.GetComponent<ZombieAI>().walkSpeed = TBL.DataTable.Characters.map[_id + 1].CommonSpeed;
            // The table value for this id at the VerifyManager level is divided by _zmobiePower
            // and converted with Convert.ToInt32; for example HP 250 and power 2 give 125, and
            // _maxHP and _hp get the same value. The speed row is _id + 1, so _id 0 reads row 1.
            zombie.GetComponent<HP>()._maxHP = System.Convert.ToInt32(DataTableManager.Instance.HP(CharacterKind.Common, _id, SingletonDontDestroy<VerifyManager>.Instance._commonCharacter[_id].level) / UISetting.Instance._zmobiePower);
            zombie.GetComponent<HP>()._hp = System.Convert.ToInt32(DataTableManager.Instance.HP(CharacterKind.Common, _id, SingletonDontDestroy<VerifyManager>.Instance._commonCharacter[_id].level) / UISetting.Instance._zmobiePower);
            zombie.GetComponent<HP>()._attack = System.Convert.ToInt32(DataTableManager.Instance.Attack(CharacterKind.Common, _id, SingletonDontDestroy<VerifyManager>.Instance._commonCharacter[_id].level) / UISetting.Instance._zmobiePower);
        }

        else if (zombie.GetComponent<ZombieAI>().kind == CharacterKind.Rare)
        {
            // Same scaling as Common, using the Rare speed column and the Rare level list.
            zombie.GetComponent<ZombieAI>().walkSpeed   = TBL.DataTable.Characters.map[_id + 1].RareSpeed;
            zombie.GetComponent<HP>()._maxHP            = System.Convert.ToInt32(DataTableManager.Instance.HP(CharacterKind.Rare, _id, SingletonDontDestroy<VerifyManager>.Instance._rareCharacter[_id].level) / UISetting.Instance._zmobiePower);
            zombie.GetComponent<HP>()._hp               = System.Convert.ToInt32(DataTableManager.Instance.HP(CharacterKind.Rare, _id, SingletonDontDestroy<VerifyManager>.Instance._rareCharacter[_id].level) / UISetting.Instance._zmobiePower);
            zombie.GetComponent<HP>()._attack           = System.Convert.ToInt32(DataTableManager.Instance.Attack(CharacterKind.Rare, _id, SingletonDontDestroy<VerifyManager>.Instance._rareCharacter[_id].level) / UISetting.Instance._zmobiePower);
        }

        else if (zombie.GetComponent<ZombieAI>().kind == CharacterKind.Legend)
        {
            // Same scaling as Common, using the Legend speed column and the Legend level list.
            zombie.GetComponent<ZombieAI>().walkSpeed   = TBL.DataTable.Characters.map[_id + 1].LegendSpeed;
            zombie.GetComponent<HP>()._maxHP            = System.Convert.ToInt32(DataTableManager.Instance.HP(CharacterKind.Legend, _id, SingletonDontDestroy<VerifyManager>.Instance._legendCharacter[_id].level) / UISetting.Instance._zmobiePower);
            zombie.GetComponent<HP>()._hp               = System.Convert.ToInt32(DataTableManager.Instance.HP(CharacterKind.Legend, _id, SingletonDontDestroy<VerifyManager>.Instance._legendCharacter[_id].level) / UISetting.Instance._zmobiePower);
            zombie.GetComponent<HP>()._attack           = System.Convert.ToInt32(DataTableManager.Instance.Attack(CharacterKind.Legend, _id, SingletonDontDestroy<VerifyManager>.Instance._legendCharacter[_id].level) / UISetting.Instance._zmobiePower);
        }

        #endregion
    }
    #endregion

    #region 코루틴 동작    
    /// <summary>
    /// "Attack" requested on every in-range step fires OnAttack once, because later calls match
    /// _str; "Idle" followed by "Attack" is accepted because the string changes.
    /// </summary>
    void CoroutineRun(string str)
    {
        if (str == _str) { return; }

        if (str == "Attack")        { OnAttack(); }        
        else if (str == "GotHit")   { StartCoroutine(GotHit()); }        
        else if (str == "Idle")     { GetComponent<Animation>().Play("Idle"); }

        // Recorded after the dispatch, so a subclass that clears _str stays in sync.
        _str = str;
    }

    /// <summary>
    /// The base does nothing; each subclass starts its own attack coroutine here.
    /// </summary>
    protected virtual void OnAttack() { }
    #endregion

    #region 가장 가까운 적 찾기
    //======================================================================
    /// <summary>
    /// FindTarget
    /// 주변에 있는 몹들 중에 가장 가까운 몹을 Transform 형태로 리턴해준다.
    /// </summary>
    /// <returns>The target.</returns>

    public Transform FindTarget()
    {
        // 모든 몹을 obj에 저장하고 저장된 몹 개수만큼 enemy 배열 생성.
        enemyobj = GameObject.FindGameObjectsWithTag("Zombie");
        // Both arrays are rebuilt on every call and sized to the objects FindGameObjectsWithTag
        // returned.
        enemy = new ApproachId[enemyobj.Length];
        
        
        // 가장 가까운 몹을 찾기 위해 gameObject를 Transform 으로 바꿔줄 targetObj
        Transform targetObj = null;

        /*-----------------------------------------------------*/

        // 주변 몹 갯수만큼 반복 = 저장된 몹 개수만큼.
        for (int i = 0; i < enemyobj.Length; i++)
        {
            // Enemies의 i번째 배열에 enemy 정보를 가지고 있는 Approach ID 정보를 담기.
            enemy[i] = enemyobj[i].GetComponent<ApproachId>();

            // 만약 enemy가 없으면
            if (!enemy[i].gameObject.activeSelf)
            {
                // 타겟을 새로 찾는다.
                _enemy = FindTarget();
                
                // Enemies의 i번째 배열에 있는 현재 게임 오브젝트가 존재하지 않으면 다시 찾아준다.
                Debug.LogWarning("Missing object");
                
                return null;
            }

            /*-----------------------------------------------------*/

            // e번째 me의 위치와 자신의 위치를 비교해서 거리를 _ap에 각각 넣어준다.
            enemy[i]._approach = Vector3.Distance(enemyobj[i].transform.position, transform.position);
        }

        /*-----------------------------------------------------*/

        // 저장된 Enemy._id를 1로 초기화 시켜준다.
        for (int i = 0; i < enemy.Length; i++)
        {
            // Ranks are reset because the ApproachId components live on the zombies and keep
            // values from earlier calls.
            enemy[i]._id = 1;
        }
        
        // 버블정렬?? 방식으로 Enemy 배열을 비교하고 _ap값을 확인해서 더 적게 나온 배열 방식을 사용한다.
        for (int i = 0; i < enemy.Length - 1; i++)
        {
            for (int j = i + 1; j < enemy.Length; j++)
            {
                // i번째 _ap가 j 번째 _ap보다 크다면 i배열 Enemy의 id 값을 1 늘려준다.
                if (enemy[i]._approach > enemy[j]._approach)
                {
                    // Each element's rank ends as 1 plus the number of elements strictly closer:
                    // distances 3, 5, 2 give ranks 2, 3, 1.
                    enemy[i]._id++;
                }
                // i번째 _ap가 j번째 _ap보다 작다면 j배열 Enemy의 id 값을 1 늘려준다. == i번째 _ap가 j번째 _ap보다 크면 j배열 Enemy의 id 값을 늘려준다.
                else if (enemy[i]._approach < enemy[j]._approach)
                {
                    // Equal distances raise neither rank, so two zombies tied for nearest both
                    // keep rank 1.
                    enemy[j]._id++;
                }
            }
        }

        // 만약 id 값이 1인 배열이 존재하면 targetObj에 해당 배섧의 위치를 정보로 넣어준다.
        // id 값이 1인 배열이 존재하려면 각 배열에 있는 정보의 _ap값이 다 달라아다.
        for (int i = 0; i < enemy.Length; i++)
        {
            if (enemy[i]._id == 1)
            {
                // The last rank-1 element wins a tie; an empty array leaves targetObj null.
                targetObj = enemy[i].transform;
            }
        }

        // 가장 가까운 적의 정보를 targetObj에 담아 리턴해준다.
        return targetObj;
    }
    #endregion

    #region 가장 가까운 방어구 찾기
    // FindDefence
    // 주변에 있는 방어구중에 가장 가까운 방어구를 Transform 형태로 리턴해준다.
    public Transform FindDefence()
    {        
        // Ranks huts the same way FindTarget ranks zombies, using the "MudHut" tag.
        defenceobj = GameObject.FindGameObjectsWithTag("MudHut");
        defence = new ApproachId[defenceobj.Length];

        Transform targetObj = null;

        for (int i = 0; i < defenceobj.Length; i++)
        {
            defence[i] = defenceobj[i].GetComponent<ApproachId>();

            // 만약 defence가 없으면.
            if (!defence[i].gameObject)
            {
                // 타겟을 새로 찾는다.
                _defence = FindDefence();

                // Enemies의 i번째 배열에 있는 현재 게임 오브젝트가 존재하지 않으면 다시 찾아준다.
                Debug.LogWarning("Missing object");

                return null;
            }

            /*-----------------------------------------------------*/

            // e번째 me의 위치와 자신의 위치를 비교해서 거리를 _ap에 각각 넣어준다.
            defence[i]._approach = Vector3.Distance(defenceobj[i].transform.position, transform.position);
        }

        /*-----------------------------------------------------*/

        // 저장된 Enemy._id를 1로 초기화 시켜준다.
        for (int i = 0; i < defence.Length; i++)
        {
            // Resets ranks that are left over on the shared components from earlier calls.
            defence[i]._id = 1;
        }

        // 버블정렬?? 방식으로 Enemy 배열을 비교하고 _ap값을 확인해서 더 적게 나온 배열 방식을 사용한다.
        for (int i = 0; i < defence.Length - 1; i++)
        {
            for (int j = i + 1; j < defence.Length; j++)
            {
                // i번째 _ap가 j 번째 _ap보다 크다면 i배열 Enemy의 id 값을 1 늘려준다.
                if (defence[i]._approach > defence[j]._approach)
                {
                    // Rank is 1 plus the number of strictly closer huts; ties for nearest all keep
                    // rank 1.
                    defence[i]._id++;
                }
                // i번째 _ap가 j번째 _ap보다 작다면 j배열 Enemy의 id 값을 1 늘려준다. == i번째 _ap가 j번째 _ap보다 크면 j배열 Enemy의 id 값을 늘려준다.
                else if (defence[i]._approach < defence[j]._approach)
                {
                    defence[j]._id++;
                }
            }
        }

        // 만약 id 값이 1인 배열이 존재하면 targetObj에 해당 배섧의 위치를 정보로 넣어준다.
        // id 값이 1인 배열이 존재하려면 각 배열에 있는 정보의 _ap값이 다 달라아다.
        for (int i = 0; i < defence.Length; i++)
        {
            if (defence[i]._id == 1)
            {
                // The last rank-1 hut wins; with no huts this returns null.
                targetObj = defence[i].transform;
            }
        }

        // 가장 가까운 적의 정보를 targetObj에 담아 리턴해준다.
        return targetObj;
    }
    #endregion
}
