/*
 * Spawns zombies from a headquarters object on a repeating timer and takes damage from player
 * projectiles and bombs until it breaks. Start fills three parallel lists (id, kind, level) from
 * DataTableManager through Sequence, then picks a patrol route from RocketPlace by _wayPoint.
 * SpawnStart begins the timed HQSpawn calls. Each spawn reads the entry at _count, sets up the new
 * zombie's AI and stats, and advances _count with wrap-around. OnTriggerEnter applies randomized
 * damage and starts the GotHit flash; at zero HP it stops spawning, places a broken model and an
 * explosion effect, unregisters from GameManager and destroys itself.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
public class ZombieHQ : MonoBehaviour {
	public HP _hp;
	public MeshRenderer[] _object;
	public Transform _spawnPosition;            //ゾンビのスポーンポジション
	public Transform _fxPosition;
	public Transform _unit;
	public GameObject[] _zombies;               //スポーンしてるゾンビ
	/// <summary>
	/// A spawn is skipped only when more than limit objects tagged Zombie exist, so the scene can
	/// reach limit + 1; with limit 5 and five present, a sixth still spawns.
	/// </summary>
	public int limit;                           //スポーンしてるゾンビの数
	/// <summary>
	/// _id, _kind and _level are parallel lists: index i describes the i-th zombie of the spawn
	/// cycle, and HQSpawn reads all three at _count.
	/// </summary>
	public List<int> _id = new List<int>();
	public List<CharacterKind> _kind = new List<CharacterKind>();
	public List<int> _level = new List<int>();
	/// <summary>
	/// Index of the next entry to spawn; it returns to 0 after the last _id entry.
	/// </summary>
	public int _count;
	/// <summary>
	/// Seconds between spawn attempts; the first attempt comes after half of it, so 10 gives
	/// attempts at 5, 15, 25 seconds.
	/// </summary>
	public float _repeatRate;

	public int _wayPoint;	//ゾンビの巡回位置
	public Transform[] workPosition;

	public Transform _zombieHQRoot;
	private GameObject _breakZombieHQ;
	/// <summary>
	/// Set on the first time HP reaches zero, so the break sequence runs once even if more triggers
	/// arrive before destruction.
	/// </summary>
	private bool _breakCheck;
	/// <summary>
	/// Holds whichever HQ ran Awake last when several exist.
	/// </summary>
	public static ZombieHQ Instance;

	void Awake () {
		Instance = this;
		// Cached so OnTriggerEnter can subtract damage from this object's HP component.
		_hp = GetComponent<HP> ();
	}
	void Start () {
		// Fills the spawn table that HQSpawn indexes.
		Sequence();

	
		// Values of _wayPoint outside 0–4 leave workPosition as it was assigned in the inspector.
		if(_wayPoint == 0){
			workPosition = RocketPlace.Instance.zombieWarkPosition;
		}else if(_wayPoint == 1){
			workPosition = RocketPlace.Instance.zombieWarkPosition1;
		}else if(_wayPoint == 2){
			workPosition = RocketPlace.Instance.zombieWarkPosition2;
		}else if(_wayPoint == 3){
			workPosition = RocketPlace.Instance.zombieWarkPosition3;
		}else if(_wayPoint == 4){
			workPosition = RocketPlace.Instance.zombieWarkPosition4;
		}
	}
	public void SpawnStart(){
		// Calls HQSpawn by name first after _repeatRate/2 seconds, then every _repeatRate seconds,
		// until cancelled.
		InvokeRepeating("HQSpawn",_repeatRate/2,_repeatRate);
	}
	public void CancelInvokeSpawn(){
		// Stops only the repeated HQSpawn calls; other invokes keep running.
		CancelInvoke("HQSpawn");
	}

	private GameObject zombie;
	private void HQSpawn (){
		// Counts every object tagged Zombie in the scene, including those from other spawners.
		_zombies = GameObject.FindGameObjectsWithTag ("Zombie");
		if (_zombies.Length > limit) {
			return;
		}
		// Kind picks the prefab folder and id 0–9 picks the numbered prefab 01–10; for example,
		// Rare with id 2 loads the third Rare prefab.
		if (_kind [_count] == CharacterKind.Common) {  
			if (_id [_count] == 0) {
				zombie = Util.Instance.LoadPrefabInstance ("Zombie/Common/CommonZombie01");
			} else if (_id [_count] == 1) {
				zombie = Util.Instance.LoadPrefabInstance ("Zombie/Common/CommonZombie02");
			} else if (_id [_count] == 2) {
				zombie = Util.Instance.LoadPrefabInstance ("Zombie/Common/CommonZombie03");
			} else if (_id [_count] == 3) {
				zombie = Util.Instance.LoadPrefabInstance ("Zombie/Common/CommonZombie04");
			} else if (_id [_count] == 4) {
				zombie = Util.Instance.LoadPrefabInstance ("Zombie/Common/CommonZombie05");
			} else if (_id [_count] == 5) {
				zombie = Util.Instance.LoadPrefabInstance ("Zombie/Common/CommonZombie06");
			} else if (_id [_count] == 6) {
				zombie = Util.Instance.LoadPrefabInstance ("Zombie/Common/CommonZombie07");
			} else if (_id [_count] == 7) {
				zombie = Util.Instance.LoadPrefabInstance ("Zombie/Common/CommonZombie08");
			} else if (_id [_count] == 8) {
				zombie = Util.Instance.LoadPrefabInstance ("Zombie/Common/CommonZombie09");
			} else if (_id [_count] == 9) {
				zombie = Util.Instance.LoadPrefabInstance ("Zombie/Common/CommonZombie10");
			}
		}else if (_kind [_count] == CharacterKind.Rare) {   
			if (_id [_count] == 0) {
				zombie = Util.Instance.LoadPrefabInstance ("Zombie/Rare/RareZombie01");
			} else if (_id [_count] == 1) {
				zombie = Util.Instance.LoadPrefabInstance ("Zombie/Rare/RareZombie02");
			} else if (_id [_count] == 2) {
				zombie = Util.Instance.LoadPrefabInstance ("Zombie/Rare/RareZombie03");
			} else if (_id [_count] == 3) {
				zombie = Util.Instance.LoadPrefabInstance ("Zombie/Rare/RareZombie04");
			} else if (_id [_count] == 4) {
				zombie = Util.Instance.LoadPrefabInstance ("Zombie/Rare/RareZombie05");
			} else if (_id [_count] == 5) {
				zombie = Util.Instance.LoadPrefabInstance ("Zombie/Rare/RareZombie06");
			} else if (_id [_count] == 6) {
				zombie = Util.Instance.LoadPrefabInstance ("Zombie/Rare/RareZombie07");
			} else if (_id [_count] == 7) {
				zombie = Util.Instance.LoadPrefabInstance ("Zombie/Rare/RareZombie08");
			} else if (_id [_count] == 8) {
				zombie = Util.Instance.LoadPrefabInstance ("Zombie/Rare/RareZombie09");
			} else if (_id [_count] == 9) {
				zombie = Util.Instance.LoadPrefabInstance ("Zombie/Rare/RareZombie10");
			}
		}else if (_kind [_count] == CharacterKind.Legend) {   
			if (_id [_count] == 0) {
				zombie = Util.Instance.LoadPrefabInstance ("Zombie/Legend/LegendZombie01");
			} else if (_id [_count] == 1) {
				zombie = Util.Instance.LoadPrefabInstance ("Zombie/Legend/LegendZombie02");
			} else if (_id [_count] == 2) {
				zombie = Util.Instance.LoadPrefabInstance ("Zombie/Legend/LegendZombie03");
			} else if (_id [_count] == 3) {
				zombie = Util.Instance.LoadPrefabInstance ("Zombie/Legend/LegendZombie04");
			} else if (_id [_count] == 4) {
				zombie = Util.Instance.LoadPrefabInstance ("Zombie/Legend/LegendZombie05");
			} else if (_id [_count] == 5) {
				zombie = Util.Instance.LoadPrefabInstance ("Zombie/Legend/LegendZombie06");
			} else if (_id [_count] == 6) {
				zombie = Util.Instance.LoadPrefabInstance ("Zombie/Legend/LegendZombie07");
			} else if (_id [_count] == 7) {
				zombie = Util.Instance.LoadPrefabInstance ("Zombie/Legend/LegendZombie08");
			} else if (_id [_count] == 8) {
				zombie = Util.Instance.LoadPrefabInstance ("Zombie/Legend/LegendZombie09");
			} else if (_id [_count] == 9) {
				zombie = Util.Instance.LoadPrefabInstance ("Zombie/Legend/LegendZombie10");
			}
		}
		// The new zombie appears at the spawn point and is parented under _unit.
		zombie.transform.position = _spawnPosition.position;
		zombie.transform.parent = _unit;
		zombie.GetComponent<ZombieAI> ()._id = _id [_count];
		zombie.GetComponent<ZombieAI> ().kind = _kind [_count];
		zombie.GetComponent<HP> ()._level = _level [_count];

		// Appends the patrol route to the zombie's own list, after any points it already had.
		zombie.GetComponent<ZombieAI> ()._warkPosition.AddRange (workPosition);
		zombie.GetComponent<ZombieAI> ()._playerAwayDistance = 8.0f;


		if (zombie.GetComponent<ZombieAI> ().kind == CharacterKind.Common) {  
			// Stats are the table value for this kind, id and level divided by the zombie power
			// setting; a table HP of 120 with power 2 gives 60. _maxHP and _hp get the same value,
			// so the zombie starts at full health.
			zombie.GetComponent<HP> ()._maxHP = System.Convert.ToInt32( DataTableManager.Instance.HP (CharacterKind.Common, _id [_count], _level [_count]) / UISetting.Instance._zmobiePower);
			zombie.GetComponent<HP> ()._hp = System.Convert.ToInt32( DataTableManager.Instance.HP (CharacterKind.Common, _id [_count], _level [_count]) / UISetting.Instance._zmobiePower);
			zombie.GetComponent<HP> ()._attack = System.Convert.ToInt32( DataTableManager.Instance.Attack (CharacterKind.Common, _id [_count], _level [_count]) / UISetting.Instance._zmobiePower);
		} else if (zombie.GetComponent<ZombieAI> ().kind == CharacterKind.Rare) {   
			zombie.GetComponent<HP> ()._maxHP = System.Convert.ToInt32( DataTableManager.Instance.HP (CharacterKind.Rare, _id [_count], _level [_count]) / UISetting.Instance._zmobiePower);
			zombie.GetComponent<HP> ()._hp = System.Convert.ToInt32( DataTableManager.Instance.HP (CharacterKind.Rare, _id [_count], _level [_count]) / UISetting.Instance._zmobiePower);
			zombie.GetComponent<HP> ()._attack = System.Convert.ToInt32( DataTableManager.Instance.Attack (CharacterKind.Rare, _id [_count], _level [_count]) / UISetting.Instance._zmobiePower);
		} else if (zombie.GetComponent<ZombieAI> ().kind == CharacterKind.Legend) {   
			zombie.GetComponent<HP> ()._maxHP = System.Convert.ToInt32( DataTableManager.Instance.HP (CharacterKind.Legend, _id [_count], _level [_count]) / UISetting.Instance._zmobiePower);
			zombie.GetComponent<HP> ()._hp = System.Convert.ToInt32( DataTableManager.Instance.HP (CharacterKind.Legend, _id [_count], _level [_count]) / UISetting.Instance._zmobiePower);
			zombie.GetComponent<HP> ()._attack = System.Convert.ToInt32( DataTableManager.Instance.Attack (CharacterKind.Legend, _id [_count], _level [_count]) / UISetting.Instance._zmobiePower);
		}

		// Wraps the cycle: with three entries, _count runs 0, 1, 2, 0, 1 and so on.
		if (_count == _id.Count - 1) {										
			_count = 0;
		} else {
			_count++;
		}
	}

	private void Sequence(){
		// Ids and levels are copied directly, while kinds come from their text names below.
		_id.AddRange(DataTableManager.Instance.ZombieCountID ());
		for (int i = 0; i < DataTableManager.Instance.ZombieCountKind ().Count; i++) {
			// Only the texts Common, Rare and Legend add a kind; any other text adds nothing to
			// _kind.
			if(DataTableManager.Instance.ZombieCountKind ()[i] == "Common"){
				_kind.Add (CharacterKind.Common);
			}else if(DataTableManager.Instance.ZombieCountKind ()[i] == "Rare"){
				_kind.Add (CharacterKind.Rare);
			}else if(DataTableManager.Instance.ZombieCountKind ()[i] == "Legend"){
				_kind.Add (CharacterKind.Legend);
			}
		}

		_level.AddRange(DataTableManager.Instance.ZombieCountLevel ());
	}



	void OnTriggerEnter(Collider other) {
		// A projectile is destroyed on contact, while a bomb object below is left in place after
		// dealing its damage.
		if (other.tag == "PlayerProjectile") {
			StartCoroutine (GotHit ());
			iTween.ShakePosition (this.gameObject, new Vector3 (0.1f, 0.1f, 0), 1f);
			int hpNumber = DamageNumber (other.GetComponent<Projectile> ()._damage);
			_hp._hp -= hpNumber;
			GetComponent<ColliderDisplayDamage> ().DamageHUDText (hpNumber);
			Destroy (other.gameObject);
		}			
		if (other.tag == "PlayerBomb") {
			StartCoroutine (GotHit ());
			iTween.ShakePosition (this.gameObject, new Vector3 (0.1f, 0.1f, 0), 1f);
			int hpNumber = DamageNumber (other.GetComponent<BombEffect> ()._damage);
			_hp._hp -= hpNumber;
			GetComponent<ColliderDisplayDamage> ().DamageHUDText (hpNumber);
		}
		// Checked after every trigger of any tag. The flag and the tag change keep later hits from
		// repeating the break.
		if (_hp._hp <= 0 && !_breakCheck) {
			_breakCheck = true;	
			this.gameObject.tag = "Untagged";	
			CancelInvokeSpawn ();					
			// The explosion effect copies this HQ's local position, scale and rotation under
			// _zombieHQRoot and is destroyed after 2 seconds.
			GameObject breakHQ = Util.Instance.LoadPrefabInstance ("Effects/3D_GroundAttack_02");
			breakHQ.transform.parent = _zombieHQRoot;
			breakHQ.transform.localPosition = transform.localPosition;
			breakHQ.transform.localScale = transform.localScale;
			breakHQ.transform.localRotation = transform.localRotation;
			Destroy (breakHQ, 2f);
			SoundManager.Instance.PlaySound ("Game/SFX_Explode_08", 0.0f, default(Vector3), false);
			// The broken model is placed the same way but is not scheduled for destruction, so it
			// stays in the scene.
			GameObject _breakZombieHQ = Util.Instance.LoadPrefabInstance ("Game/ZombieHQ_Break");
			_breakZombieHQ.transform.parent = _zombieHQRoot;
			_breakZombieHQ.transform.localPosition = transform.localPosition;
			_breakZombieHQ.transform.localScale = transform.localScale;
			_breakZombieHQ.transform.localRotation = transform.localRotation;
			// Unregisters from GameManager's HQ list before the object is destroyed.
			GameManager.Instance._zombieHQ.Remove (this);
			Destroy (this.gameObject);
		}

			
	}
	//ダメージの計算
	private int DamageNumber(int damage){
		int hpNumber = 0;
		// The integer overload of Random.Range excludes its maximum, so r is -2 to 2; damage 5
		// gives 3 to 7, and damage 1 can give -1, which is raised to 1.
		int r = UnityEngine.Random.Range (-2, 3);
		hpNumber = damage + r;
		// Every hit costs at least 1 HP.
		if(hpNumber<=0){
			hpNumber = 1;
		}
		return hpNumber;
	}
	/// <summary>
	/// Each hit starts its own coroutine, so when hits overlap the first one to finish sets the
	/// colors back to white.
	/// </summary>
	private IEnumerator GotHit() {


		// spawn damage fx at the position given
		GameObject damageFX 			= Util.Instance.LoadPrefabInstance("Effects/3D_Hit_01");
		damageFX.transform.parent = FxManager.Instance.transform;
		damageFX.transform.position	= _fxPosition.position;
		Destroy(damageFX, 2f);
		SoundManager.Instance.PlaySound ("Game/SFX_Hit_01", 0.0f, default(Vector3), false);

		// change render color to red and back to white after 0.4 seconds
		for (int i = 0; i < _object.Length; i++) {
			// Reading .material gives each renderer its own material instance, so the color change
			// affects only this HQ's renderers.
			_object [i].material.color = Color.red;
		}
		yield return new WaitForSeconds(0.4f);
		for (int i = 0; i < _object.Length; i++) {
			_object [i].material.color = Color.white;
		}
	}
}
