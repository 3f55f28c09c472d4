/*
 * Drives a boss enemy each physics step. It refreshes its targets about once a second and prefers
 * the nearest "People"-tagged object over the nearest "Player"-tagged one. It turns toward the
 * chosen target and runs at it until it is in range, then switches to the Attack state.
 * CoroutineRun keeps the current state name in _str, so a state's entry work happens once per
 * change rather than every step. Player projectiles and bombs subtract randomized damage and flash
 * the renderer. At zero HP, Die removes the boss from PlayerManager's list, adds the kill and
 * score to UISetting and destroys the object.
 */
using UnityEngine;
using System.Collections;

public class BossAI : MonoBehaviour {

	public int _id;
	public float walkSpeed = 6.0f;
	/// <summary>
	/// Scales the per-step Slerp fraction. With a 0.02 s fixed step, 8 gives 0.16, so each step
	/// covers 16% of the remaining angle.
	/// </summary>
	private float TurnSpeed = 8.0f;
	public HP _hp;
	public Renderer _object;

	public Transform _player;
	/// <summary>
	/// Distance at which the boss stops running at a player and switches to Attack. People use a
	/// fixed 1 unit instead.
	/// </summary>
	public float _playerDistance;
	public float _playerAwayDistance;

	public Transform _firstPosition;
	
	public GameObject _defenceObject;

	public Transform _people;
	public Transform _attackPoint;

	private Rigidbody _rigidbody;
	
	/// <summary>
	/// The player chase branch runs only while this is true; Start sets it.
	/// </summary>
	public bool _check;
	/// <summary>
	/// One-shot request: FixedUpdate clears it and enters SpecialAttack on the next step.
	/// </summary>
	public bool _specialCheck;
	private bool _dieCheck;
	/// <summary>
	/// Seconds since the last target search. It is reset after each search, so FindTarget and
	/// FindPeople run about once per second rather than every step.
	/// </summary>
	private float _refindTime;

	/// <summary>
	/// Name of the current state; CoroutineRun ignores a request for the same name.
	/// </summary>
	public string _str;

	//--------------------
	// 타겟 측정
	//--------------------
	public GameObject[] playerobj;						// 플레이어 단위
	public ApproachId[] player;
	
	public GameObject[] peopleobj;
	public ApproachId[] people;


	void Awake(){
		_rigidbody = GetComponent<Rigidbody>();
	}

	void Start() {
		_check = true;
		// Fetched here, so the HP component on this object replaces whatever the inspector held.
		_hp = GetComponent<HP>();
	}
	


	void FixedUpdate() {

		// Keeps HP within 0 to _maxHP every step, so overheal or overkill from elsewhere never
		// leaves it out of range.
		_hp._hp = Mathf.Clamp (_hp._hp, 0, _hp._maxHP);

		// In these states the boss only enters Idle and skips all movement and targeting.
		if (GameManager.Instance._gameState == GameState.Ready || GameManager.Instance._gameState == GameState.VictoryEnd || GameManager.Instance._gameState == GameState.FailEnd) {
			CoroutineRun("Idle");
			return;
		}
		
		if (GameManager.Instance._gameState != GameState.Play)
			GetComponent<Energy>().enabled = false;



		_refindTime += Time.deltaTime;
		if (_refindTime > 1f) {
			_refindTime = 0;
			_player = FindTarget();
			_people = FindPeople();
		}

		// The branch order sets priority: dead, then a pending special attack, then people, then a
		// missing player, then chasing the player. While any person exists, players are ignored.
		if(_hp._hp <= 0) { // 사망
			return;
		} else if (_specialCheck) { // 특수 스킬 사용 중일 땐 아무 행동 못함
			_specialCheck = false;
			CoroutineRun("SpecialAttack");
			return;
		} else if (_people) { // 사람을 찾으면 
			//바라보는 방향 셋팅
			Vector3 direction = Vector3.zero;
			Vector3 target = Vector3.zero;
			
			Vector3 targetVector = Vector3.zero;
			
			
			target = _people.position;
			targetVector = target - transform.position;
			
			direction  = targetVector.normalized;
			
			// A zero direction means the boss stands on the target. LookRotation needs a nonzero
			// vector, so turning is skipped.
			if(direction != Vector3.zero)
			{
				Quaternion rotation = Quaternion.LookRotation(direction);
				_rigidbody.rotation = Quaternion.Slerp (_rigidbody.rotation, rotation, Time.deltaTime * TurnSpeed);
			}


			//공격 범위안에 들어갔으면 Do Attack
			if(targetVector.magnitude > 1f)
			{
				GetComponent<Animation> ().Play ("Run");
				// Moves in world space at walkSpeed per second: at 6 and a 0.02 s step, that is
				// 0.12 units per step.
				transform.Translate(direction * walkSpeed * Time.deltaTime, Space.World);
			}
			//	닿으면 멈춰서 일정 시간마다 때리기
			else{
				// Entering Attack calls OnAttack once. While the boss stays in range, repeated
				// calls are ignored until another state is entered.
				CoroutineRun("Attack");
			}
		} else if (!_player || !_player.gameObject.activeSelf) { // 플레이어가 없을 때
			// Searches again at once instead of waiting for the one-second refresh.
			CoroutineRun("Idle");
			_player = FindTarget ();
		} else if (_player && _check) { // 플레이어를 찾으면 바라보고 공격 사거리까지 다가가서 공격
			//바라보는 방향 셋팅
			Vector3 direction = Vector3.zero;
			Vector3 target = Vector3.zero;

			Vector3 targetVector = Vector3.zero;


			target = _player.position;
			targetVector = target - transform.position;

			direction  = targetVector.normalized;

			if(direction != Vector3.zero)
			{
				Quaternion rotation = Quaternion.LookRotation(direction);
				_rigidbody.rotation = Quaternion.Slerp (_rigidbody.rotation, rotation, Time.deltaTime * TurnSpeed);
			}
			
			//공격 범위안에 들어갔으면 Do Attack
			if(targetVector.magnitude > _playerDistance)
			{
				GetComponent<Animation> ().Play ("Run");
				transform.Translate(direction * walkSpeed * Time.deltaTime, Space.World);
			}
			//	닿으면 멈춰서 일정 시간마다 때리기
			else{			
				CoroutineRun("Attack");
			}

			// Dropping the reference sends the next step into the Idle branch, which searches
			// again.
			if (_player.GetComponent<HP>()._hp <= 0) { // 플레이어가 죽으면 타겟 잃어버림
				_player = null;
			}
				
		}
	}



	void OnTriggerEnter(Collider other) { // 총 맞았을 때 Hp처리
		if (other.tag == "PlayerProjectile") {
			StartCoroutine(GotHit());
			// Projectiles are destroyed after their hit here, while bombs are left in place.
			int passion = DamageNumber(other.GetComponent<Projectile>()._damage);
			_hp._hp -= passion;
			if(GetComponent<ColliderDisplayDamage>()){
				GetComponent<ColliderDisplayDamage>().DamageHUDText(passion);
			}
			Destroy(other.gameObject);
		} else if (other.tag == "PlayerBomb") {
			StartCoroutine(GotHit());
			int passion = DamageNumber(other.GetComponent<BombEffect>()._damage);
			_hp._hp -= passion;
			if(GetComponent<ColliderDisplayDamage>()){
				GetComponent<ColliderDisplayDamage>().DamageHUDText(passion);
			}
		}
		
		
		// Checked after either hit type; Die guards against running twice.
		if (_hp._hp <= 0) {
			Die ();
		}
		
		
		if (_defenceObject != this.isActiveAndEnabled) {
			_defenceObject = null;
		}
				
	}
	
	int DamageNumber(int damage) { // 데미지 숫자 처리
		int damage1 = 0;
		// Random.Range with ints excludes the maximum, so the spread is -2 to +2 and a 10 damage
		// hit deals 8 to 12. Results below 1 become 1, so every hit costs at least 1 HP.
		int passion = Random.Range(-2, 3);
		damage1 = damage + passion;
		if ( damage1 <= 0) {
			damage1 = 1; 
		}
		return damage1;
	}


	protected virtual void OnAttack() { // 기본 공격 (타입별로 다름)
	}

	IEnumerator GotHit() {
		// The effect is parented to FxManager rather than the boss, so destroying the boss does
		// not remove it before its 2 s lifetime ends.
		GameObject damageFX = SingletonDontDestroy<Util>.Instance.LoadPrefabInstance("Effects/3D_Hit_01");
		damageFX.transform.parent = FxManager.Instance.transform;
		damageFX.transform.position = transform.position + Vector3.up * 0.6f;
		Destroy(damageFX, 2f);
		SoundManager.Instance.PlaySound("Game/SFX_Hit_01");
		
		CoroutineRun("Hit");
		// Reading .material gives this renderer its own material instance, so only this boss turns
		// red for 0.4 s.
		_object.material.color = Color.red;					
		yield return new WaitForSeconds (0.4f);
		_object.material.color = Color.white;
	}

	void Die() {		
		// Several triggers can arrive before Destroy takes effect at the end of the frame. The
		// flag keeps the effect, sound, kill count and score from repeating.
		if(!_dieCheck){
			//사망시 처리
			_dieCheck = true;


			GameObject dieFX = SingletonDontDestroy<Util>.Instance.LoadPrefabInstance("Effects/3D_Dead_02");
			dieFX.transform.parent = FxManager.Instance.transform;
			dieFX.transform.position = transform.position + Vector3.up;
			SoundManager.Instance.PlaySound("Game/SFX_Dead_01");
			
			// When the last boss in the list is removed, the background music changes.
			PlayerManager.Instance._bossUnit.Remove(gameObject);
			if(PlayerManager.Instance._bossUnit.Count == 0 ) {
				SoundManager.Instance.PlayBGM("BGM/057233931-epic-battle-looping-game-music");
			}
			
			UISetting.Instance.BossKillCount ();
			// The score reads the Zombie table row at _id + 1, so that key must exist.
			UISetting.Instance.PointCount(TBL.DataTable.Zombie.map[_id + 1].BossDiePoint,false);
			Destroy (dieFX, 5f);
			Destroy (gameObject);
		}
	}
	
	void CoroutineRun(string str)
	{
		// Repeated requests for the current state return here, so OnAttack runs only on a change
		// into Attack.
		if(str == _str)
			return;
		if (str == "Attack")
		{
			OnAttack();
		}
		_str = str;
	}

	//--------------------
	// 타겟 측정
	//--------------------
	public Transform FindTarget()
	{
		
		// Ranks each Player by distance. Each starts at rank 1 and gains 1
		// per strictly closer object, so the nearest has rank 1. Distances 3, 5, 3 give ranks 1,
		// 3, 1; ties share rank 1 and the last one in the array wins. Returns null when none
		// exist, and every tagged object needs ApproachId.
		playerobj = GameObject.FindGameObjectsWithTag("Player");
		player = new ApproachId[playerobj.Length];
		
		Transform target = null;
		
		for (int i = 0; i < playerobj.Length; i++ )
		{
			player[i] = playerobj[i].GetComponent<ApproachId>();
			
			if(!player[i].gameObject.activeSelf)
			{
				_player = FindTarget ();				
				Debug.LogWarning ("Missing object");
				return null;
			}
			
			// The distance is stored on each target's ApproachId, where the ranking loops read it.
			player[i]._approach = Vector3.Distance (playerobj[i].transform.position, transform.position);
		}
		
		for (int i = 0; i < player.Length; i++)
		{
			// Ranks stay on the components between calls, so they are reset before each ranking.
			player[i]._id = 1;
		}
		
		for (int i = 0; i < player.Length - 1; i++) {
			for (int j = i + 1; j < player.Length; j++) {
				if (player [i]._approach > player [j]._approach) {
					player [i]._id += 1;
				} else if (player [i]._approach < player [j]._approach) {
					player [j]._id += 1;
				}
			}		
		}
		
		for (int i = 0; i < player.Length; i++)
		{
			if (player [i]._id == 1) {
				target = player[i].transform;
			}
		}
		
		return target;
	}

	
	//--------------------
	// 타겟 측정
	//--------------------
	public Transform FindPeople()
	{
		
		// Uses the same ranking as FindTarget over "People"-tagged objects. It returns the nearest
		// object (the last one among ties), or null when there are none.
		peopleobj = GameObject.FindGameObjectsWithTag("People");
		people = new ApproachId[peopleobj.Length];
		
		Transform target = null;
		
		for (int i = 0; i < peopleobj.Length; i++ )
		{
			people[i] = peopleobj[i].GetComponent<ApproachId>();
			
			if(!people[i].gameObject.activeSelf)
			{
				_people = FindPeople ();				
				Debug.LogWarning ("Missing object");
				return null;
			}
			
			people[i]._approach = Vector3.Distance (peopleobj[i].transform.position, transform.position);
		}
		
		for (int i = 0; i < people.Length; i++)
		{
			people[i]._id = 1;
		}
		
		for (int i = 0; i < people.Length - 1; i++) {
			for (int j = i + 1; j < people.Length; j++) {
				if (people [i]._approach > people [j]._approach) {
					people [i]._id += 1;
				} else if (people [i]._approach < people [j]._approach) {
					people [j]._id += 1;
				}
			}		
		}
		
		for (int i = 0; i < people.Length; i++)
		{
			if (people[i]._id == 1) {
				target = people[i].transform;
			}
		}
		
		return target;
	}
}
