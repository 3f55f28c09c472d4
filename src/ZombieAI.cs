/*
 * Drives a zombie every physics step: it picks a target, turns toward it with Slerp, walks up to
 * it and requests an attack once close enough, and it also handles hits, damage and death. Targets
 * go by priority: a set _defenceObject first, then the nearest "People" object, then the nearest
 * "Player". When the player is beyond _playerAwayDistance, the zombie follows the waypoints in
 * _warkPosition instead. Animation and attack requests go through CoroutineRun, which ignores a
 * request equal to the last one in _str. A subclass such as ZombieCommonAI01 overrides OnAttack to
 * start an attack coroutine, which clears _str and sets _check again when done.
 */
using UnityEngine;
using System.Collections;

public class ZombieAI : MonoBehaviour {
    public CharacterKind kind;
    public int _id;
    public float walkSpeed = 6;
	/// <summary>
	/// Slerp factor per second: each step moves Time.deltaTime * 8 of the remaining angle toward
	/// the target rotation.
	/// </summary>
	float TurnSpeed  = 8f;
    public HP _hp;
    public Renderer _object;
    public Transform _player; 
    /// <summary>
    /// _playerDistance is the stop-and-attack range for the player. _playerAwayDistance is the
    /// range beyond which the zombie follows waypoints instead of the player.
    /// </summary>
    public float _playerDistance;
    public float _playerAwayDistance;
    
    /// <summary>
    /// Waypoints are consumed from the front: index 0 is the current goal and is removed once the
    /// zombie is within 2 units of it.
    /// </summary>
    public System.Collections.Generic.List<Transform> _warkPosition;
    public Transform _firstPosition;

    public GameObject _defenceObject;

    public Transform _people;

    public Transform _attackPoint;
    Rigidbody _rigidbody;

    /// <summary>
    /// _check gates the player-attack branch and is cleared by attack coroutines while they run.
    /// _waitCheck turns true 1 second after Start, and _str holds the last state passed to
    /// CoroutineRun.
    /// </summary>
    public bool _check;
    public bool _specialCheck;
    public bool _waitCheck;
    bool _dieCheck;
    float _refindTime;
    public string _str;

    public GameObject[] playerobj;
    public ApproachId[] player; 
    public GameObject[] peopleobj;
    public ApproachId[] people;
    void Awake() {
        
        _rigidbody = GetComponent<Rigidbody>();
    }

	void Start () {
        _check = true;
        _hp = GetComponent<HP>();
        StartCoroutine(WaitCheck());
	}

    IEnumerator WaitCheck() {
        yield return new WaitForSeconds(1f);
        _waitCheck = true;
    }

	void FixedUpdate () {
        // Keeps _hp._hp within 0 to _hp._maxHP every step, whatever changed it.
        _hp._hp = Mathf.Clamp(_hp._hp, 0 , _hp._maxHP);

        if (GameManager.Instance._gameState == GameState.Select || GameManager.Instance._gameState == GameState.VictoryEnd || GameManager.Instance._gameState == GameState.FailEnd) {
            CoroutineRun("Idle");
            return;
        }
        // In any other non-Play state, the Energy component is switched off but the movement code
        // below still runs.
        if (GameManager.Instance._gameState != GameState.Play) {
            GetComponent<Energy>().enabled = false;
        }

        
        // Target search scans every tagged object, so it runs about once per second rather than
        // every step.
        _refindTime += Time.deltaTime;
        if (_refindTime > 1f) {
            _refindTime = 0f;
            _player = FindTarget();
            _people = FindPeople();
        }

        // Movement and attacks start only after WaitCheck's 1-second delay; the target search
        // above runs regardless.
        if (!_waitCheck) {
            return;
        }

        

        if (_hp._hp <= 0) {
            return;
        }

        if (_specialCheck) {
            _specialCheck = false;
            CoroutineRun("SpecialAttack");
        }

        // 방어 오브젝트 존재 시
        if (_defenceObject) {
            Vector3 _direction = Vector3.zero;
            Vector3 end = Vector3.zero;
            Vector3 _trans = Vector3.zero;
            end = _defenceObject.transform.position;
            _trans = end - transform.position;
            _direction = _trans.normalized;
            // Skipped when standing exactly on the target, because LookRotation needs a non-zero
            // direction.
            if (_direction != Vector3.zero) {
                Quaternion targetRotation = Quaternion.LookRotation(_direction);
                _rigidbody.rotation = Quaternion.Slerp(_rigidbody.rotation, targetRotation, Time.deltaTime * TurnSpeed);
            }
            // Within 1 unit the zombie stops and requests Attack every step. This branch and the
            // people branch don't check _check, so only the _str guard in CoroutineRun keeps the
            // attack from restarting.
            if (_trans.magnitude > 1f) {
                GetComponent<Animation>().Play("Run");
                transform.Translate(_direction * walkSpeed * Time.deltaTime, Space.World);
            }
            else {
                CoroutineRun("Attack");
            }
            return;
        }
        // 사람을 먼저 공격
        else if (_people) {
            Vector3 _direction = Vector3.zero;
            Vector3 end = Vector3.zero;
            Vector3 _trans = Vector3.zero;
            // Same approach-and-attack as for the defence object, aimed at the nearest person that
            // FindPeople returned.
            end = _people.position;
            _trans = end - transform.position;
            _direction = _trans.normalized;
            if (_direction != Vector3.zero) {
                Quaternion targetRotation = Quaternion.LookRotation(_direction);
                _rigidbody.rotation = Quaternion.Slerp(_rigidbody.rotation, targetRotation, Time.deltaTime * TurnSpeed);
            }
            if (_trans.magnitude > 1f) {
                GetComponent<Animation>().Play("Run");
                transform.Translate(_direction * walkSpeed * Time.deltaTime, Space.World);
            }
            else {
                CoroutineRun("Attack");
            }
            return;
        }
        
        // Reached only when no defence object or person is set. A missing or inactive player puts
        // the zombie into idle and triggers an immediate new search.
        if (!_player || !_player.gameObject.activeSelf) {
            CoroutineRun("Idle");
            _player = FindTarget();
            return;
        }
        // 플레이어에게 갈수 있으면
        if (_player) {
            // 플레이어 멀어짐. 다시 이동.
            if (Vector3.Distance(_player.position, transform.position) > _playerAwayDistance) {
                if (_warkPosition.Count > 0) {
                    Vector3 _direction = Vector3.zero;
                    Vector3 end = Vector3.zero;
                    Vector3 _trans = Vector3.zero;
                    end = _warkPosition[0].position;
                    _trans = end - transform.position;
                    _direction = _trans.normalized;
                    if (_direction != Vector3.zero) {
                        Quaternion targetRotation = Quaternion.LookRotation(_direction);
                        _rigidbody.rotation = Quaternion.Slerp(_rigidbody.rotation, targetRotation, Time.deltaTime * TurnSpeed);
                    }
                    // Waypoints use a 2-unit arrival radius. When the list is empty, this branch
                    // does nothing.
                    if (_trans.magnitude > 2f) {
                        GetComponent<Animation>().Play("Run");
                        transform.Translate(_direction * walkSpeed * Time.deltaTime, Space.World);
                    }
                    else {
                        _warkPosition.RemoveAt(0);
                    }
                }
            }
            // 멀지 않을 시 플레이어 공격하러 가기.
            else if (_check) {
                Vector3 _direction = Vector3.zero;
                Vector3 end = Vector3.zero;
                Vector3 _trans = Vector3.zero;
                end = _player.position;
                _trans = end - transform.position;
                _direction = _trans.normalized;
                if (_direction != Vector3.zero) {
                    Quaternion targetRotation = Quaternion.LookRotation(_direction);
                    _rigidbody.rotation = Quaternion.Slerp(_rigidbody.rotation, targetRotation, Time.deltaTime * TurnSpeed);
                }
                // Unlike the other branches, the stop distance here is _playerDistance rather than
                // 1 unit.
                if (_trans.magnitude > _playerDistance) {
                    GetComponent<Animation>().Play("Run");
                    transform.Translate(_direction * walkSpeed * Time.deltaTime, Space.World);
                }
                else {
                    CoroutineRun("Attack");
                }
                // Dropping a dead player sends the next step down the idle-and-search path above.
                if (_player.GetComponent<HP>()._hp <= 0) {
                    _player = null;
                }
            }
        }
	}

	protected virtual void OnAttack() {}

	/// <summary>
	/// "PlayerProjectile" objects are destroyed on contact, while "PlayerBomb" objects are left in
	/// place.
	/// </summary>
	void OnTriggerEnter(Collider other) {
		if (other.tag == "PlayerProjectile") {
			StartCoroutine(GotHit());
			int _damage = DamageNumber(other.GetComponent<Projectile>()._damage);
			_hp._hp -= _damage;
			if (GetComponent<ColliderDisplayDamage>()) {
				GetComponent<ColliderDisplayDamage>().DamageHUDText(_damage);
			}
			Destroy(other.gameObject);
		}
		else if (other.tag == "PlayerBomb") {
			StartCoroutine(GotHit());
			int _damage = DamageNumber(other.GetComponent<BombEffect>()._damage);
			_hp._hp -= _damage;
			if (GetComponent<ColliderDisplayDamage>()) {
				GetComponent<ColliderDisplayDamage>().DamageHUDText(_damage);
			}
		}
		// _dieCheck makes Die run once when several hits land before the destroy at frame end.
		if (_hp._hp <= 0 && !_dieCheck) {
			_dieCheck = true;
			Die();
		}
        if (_defenceObject != isActiveAndEnabled) {
            _defenceObject = null;
        }
	}

	/// <summary>
	/// Random.Range with ints excludes the upper bound, so the offset is -2 to 2 and 10 damage
	/// becomes 8 to 12. The result is never below 1.
	/// </summary>
	int DamageNumber(int damage) {
		int _damageNum = 0;
		int _randomNum = Random.Range(-2, 3);
		_damageNum = damage + _randomNum;
		if (_damageNum <= 0) {
			_damageNum = 1;
		}
		return _damageNum;
	}

	/// <summary>
	/// Shows a hit effect and sound, plays Hit through CoroutineRun, and tints the renderer red for
	/// 0.4 seconds. Overlapping hits each start their own coroutine, and the first one to finish
	/// turns the renderer white.
	/// </summary>
	IEnumerator GotHit() {
		GameObject damageFX = SingletonDontDestroy<Util>.Instance.LoadPrefabInstance("Effects/3D_Hit_01");
		damageFX.transform.parent = FxManager.Instance.transform;
		damageFX.transform.position = transform.position + Vector3.up * 0.6f;
		Destroy(damageFX, 2);
		SoundManager.Instance.PlaySound("Game/SFX_Hit_01");
		// Setting _str to "Hit" means the next Attack request no longer counts as a repeat, so it
		// calls OnAttack again.
		CoroutineRun("Hit");
		_object.material.color = Color.red;
		yield return new WaitForSeconds(0.4f);
		_object.material.color = Color.white;
	}

	/// <summary>
	/// Unity defers Destroy(gameObject) to the end of the frame, so the kill count and points below
	/// are still awarded. Points come from the Zombie table at key _id + 1, in the column that
	/// matches kind; any other kind adds only the kill count.
	/// </summary>
	void Die() {
		GameObject dieFX = SingletonDontDestroy<Util>.Instance.LoadPrefabInstance("Effects/3D_Dead_02");
		dieFX.transform.parent = FxManager.Instance.transform;
		dieFX.transform.position = transform.position + Vector3.up;
		SoundManager.Instance.PlaySound("Game/SFX_Dead_01");
		Destroy(dieFX, 5);
		Destroy(gameObject);        
        UISetting.Instance.KillCount();
        if (kind == CharacterKind.Common) {
            UISetting.Instance.PointCount(TBL.DataTable.Zombie.map[ _id + 1 ].CommonDiePoint, false);
        }
        else if (kind == CharacterKind.Rare) {
            UISetting.Instance.PointCount(TBL.DataTable.Zombie.map[_id + 1].RareDiePoint, false);
        }
        else if (kind == CharacterKind.Legend) {
            UISetting.Instance.PointCount(TBL.DataTable.Zombie.map[_id + 1].LegendDiePoint, false);
        }
    }

    /// <summary>
    /// Single entry point for state changes: a request equal to _str is ignored, so calling it
    /// every step starts an attack only once. The guard compares only with the last request, and
    /// Attack becomes available again when the attack coroutine empties _str. A name with no branch
    /// here is simply recorded in _str.
    /// </summary>
    private void CoroutineRun(string str) {
        if (str == _str) {
            return;
        }
        if (str == "Attack") {
            OnAttack();
        }
        else if (str == "Idle") {
            GetComponent<Animation>().Play("Idle");
        }
        else if (str == "Hit") {
            GetComponent<Animation>().Play("Hit");
        }
        _str = str;
    }

    /// <summary>
    /// Returns the nearest "Player" by ranking. Every entry starts at _id 1, and for each pair the
    /// farther one gains 1, so _id ends up as 1 plus the count of strictly closer players. For
    /// distances 5, 3 and 8 the ids become 2, 1 and 3, so index 1 is returned. Tied entries share a
    /// rank, so the last tied nearest in array order wins, and no players means null. _approach and
    /// _id are written on the ApproachId components themselves, so each zombie's search overwrites
    /// them.
    /// </summary>
    public Transform FindTarget() {
        playerobj = GameObject.FindGameObjectsWithTag("Player");
        player = new ApproachId[playerobj.Length];

        // This local hides Component.transform, which is why the zombie's own position below is
        // read through this.transform.
        Transform transform = null;

        for (int i = 0; i < playerobj.Length; i++) {
            player[i] = playerobj[i].GetComponent<ApproachId>();
            if(!player[i].gameObject.activeSelf) {
                _player = FindTarget();
                Debug.LogWarning("Missing object");
                return null;
            }

            player[i]._approach = Vector3.Distance(playerobj[i].transform.position, this.transform.position);

        }
        
        for (int i = 0; i < player.Length; i++) {
            player[i]._id = 1;
        }
        for (int i = 0; i < player.Length - 1; i++) {
            for (int j = i + 1; j < player.Length; j++) {
                if (player[i]._approach > player[j]._approach) {
                    player[i]._id += 1;
                    continue;
                }
                if (player[i]._approach < player[j]._approach) {
                    player[j]._id += 1;
                    continue;
                }
            }
        }
        for (int i = 0; i < player.Length; i++) {
            if (player[i]._id == 1) {
                transform = player[i].transform;
            }
        }
        return transform;
    }

    /// <summary>
    /// Same ranking as FindTarget, over objects tagged "People"; returns the nearest one, or null
    /// when none exist.
    /// </summary>
    public Transform FindPeople() {
        peopleobj = GameObject.FindGameObjectsWithTag("People");
        people = new ApproachId[peopleobj.Length];

        Transform transform = null;

        for (int i = 0; i < peopleobj.Length; i++) {
            people[i] = peopleobj[i].GetComponent<ApproachId>();
            if (!people[i].gameObject.activeSelf) {
                _people = FindPeople();
                Debug.LogWarning("Missing object");
                return null;
            }
            people[i]._approach = Vector3.Distance(peopleobj[i].transform.position, this.transform.position);

        }

        for (int i = 0; i < people.Length; i++) {
            people[i]._id = 1;
        }
        for (int i = 0; i < people.Length - 1; i++) {
            for (int j = i + 1; j < people.Length; j++) {
                if (people[i]._approach > people[j]._approach) {
                    people[i]._id += 1;
                    continue;
                }
                if (people[i]._approach < people[j]._approach) {
                    people[j]._id += 1;
                    continue;
                }
            }
        }
        for (int i = 0; i < people.Length; i++) {
            if (people[i]._id == 1) {
                transform = people[i].transform;
            }
        }
        return transform;
    }
}
