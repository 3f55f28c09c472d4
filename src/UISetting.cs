/*
 * Runs the HUD and match flow for one stage. Awake builds five anchor prefabs under this object
 * and caches their labels and buttons by path. Start reads the stage's row from the planet table
 * and binds the button handlers. While GameManager is in the Play state, Update counts down two
 * timers that spawn zombie waves at OutAttackManager points and bosses at RocketPlace points, and
 * fills a point meter up to a cap from the Point table. The public GameVictory and GameFail
 * methods award coins, add the match totals to the VerifyManager counters saved in PlayerPrefs,
 * and show the result panel. Pausing works through _timeCheck, which Update turns into
 * Time.timeScale every frame.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using TBL;
using DataTable = TBL.DataTable;

public class UISetting : MonoBehaviour {

	/// <summary>
	/// Set in Awake, so the last UISetting to wake is the one other code reaches through this
	/// static field.
	/// </summary>
	public static UISetting Instance;

	//Point Label
	public UILabel _pointLabel;

	//Top Left UI
	UILabel _planetLabel;

	//Top UI
	UILabel _topKillLabel;
	/// <summary>
	/// Shows the rescued count. Start and SaveHuman write it as the localized prefix, a colon and
	/// GameManager's _saveHuman.
	/// </summary>
	public UILabel _nativeLabel;

	//Bottom Right UI
	UIButton _pauseButton;
	/// <summary>
	/// Panel that holds the lobby and continue buttons. GameButton shows it when pausing and hides
	/// it when resuming.
	/// </summary>
	GameObject _pauseLabel;
	UIButton _gotolobbyButton;
	UIButton _continueButton;
	/// <summary>
	/// Start empties this label and the boss label below it, and Update fills them only when
	/// VerifyManager's debug flag is set. Outside debug mode they stay blank.
	/// </summary>
	UILabel _countLabel;
	UILabel _bossCountLabel;
	GameObject _gameVictory;
	GameObject _gameFail;
	UIButton _victoryButton;
	UIButton _failButton;

	/// <summary>
	/// Shown for the first 3 seconds of each zombie wave or boss wave by OutAttackCheck and
	/// BossAttackCheck.
	/// </summary>
	GameObject _exclamation;

	//GamePlay
	public bool _timeCheck;

	/// <summary>
	/// Seconds left until the next zombie wave. Start overwrites the default of 180 from the planet
	/// table. Update lets it fall below zero and reloads it at half the table time once it passes
	/// -10.
	/// </summary>
	public float _outAttack = 180;
	public float _bossAttack = 180;
	/// <summary>
	/// Guards keep each wave to one spawn while its countdown sits at or below zero. The coroutines
	/// clear them 11 seconds after the wave starts.
	/// </summary>
	bool _outAttackCheck = false;
	bool _bossAttackCheck = false;

	/// <summary>
	/// Elapsed play time. It grows only in the Play state and is scaled by timeScale. GameVictory
	/// awards a star when it is under 120.
	/// </summary>
	public float _time;
	/// <summary>
	/// Zero-based stage index. The planet and point tables are read at _stage+1, while
	/// VerifyManager's star array and the "Star" PlayerPrefs key use _stage itself.
	/// </summary>
	public int _stage = 1;
	/// <summary>
	/// Row ID that PointLevel looks up in the Point table to find the meter cap.
	/// </summary>
	public int pointLevel = 0;
	/// <summary>
	/// Fractional point meter. Update adds to it each frame and clamps it to [0, PointLevel()],
	/// SaveHuman adds 30, and PointCount shifts it either way.
	/// </summary>
	public float pointCount = 0;

	/// <summary>
	/// Class, kind index (0 to 9) and level of the zombies in a wave, all copied from the planet
	/// row in Start.
	/// </summary>
	public CharacterKind _outAttackCharacterClass = CharacterKind.Common;
	public int _outAttackCharacterKind = 0;
	public int _outAttackCharacterLevel = 0;

	/// <summary>
	/// Divisor applied to wave zombie HP and attack. For example, a table HP of 300 with a power of
	/// 1.5 gives 200.
	/// </summary>
	public float _zmobiePower = 0;

	/// <summary>
	/// Holds the zombie spawned most recently. It is reassigned for each spawn point within a wave.
	/// </summary>
	GameObject outAttackZombie;

	//Start Menu UI
	GameObject _startUI;
	/// <summary>
	/// Start menu built under the rocket collider by WaitStart. It stays null until half a second
	/// after Start.
	/// </summary>
	public GameObject _startMenuObject;
	/// <summary>
	/// Transform of RocketPlace's collision object. The start menu and a ColliderDisplayDamage
	/// component are attached there.
	/// </summary>
	Transform _startMenu;

	// Use this for initialization
	void Awake () {
		// Assigned first so that other objects can reach this HUD once their own Awake or Start
		// runs.
		Instance = this;
		// Loads the five screen-anchor prefabs from Resources. Each path must exist, or the
		// AddChild calls below have no prefab to instantiate.
		GameObject topLeftAnchor = Resources.Load("Game/TopLeftAnchor") as GameObject;
		GameObject topAnchor = Resources.Load("Game/TopAnchor") as GameObject;
		GameObject topRightAnchor = Resources.Load("Game/TopRightAnchor") as GameObject;
		GameObject bottomLeftAnchor = Resources.Load("Game/BottomLeftAnchor") as GameObject;
		GameObject bottomRightAnchor = Resources.Load("Game/BottomRightAnchor") as GameObject;
		// NGUITools.AddChild instantiates each prefab under this object, and Unity names clones
		// with a "(Clone)" suffix.
		GameObject o1 = NGUITools.AddChild(this.gameObject, topLeftAnchor);
		GameObject o2 = NGUITools.AddChild(this.gameObject, topAnchor);
		GameObject o3 = NGUITools.AddChild(this.gameObject, topRightAnchor);
		GameObject o4 = NGUITools.AddChild(this.gameObject, bottomLeftAnchor);
		GameObject o5 = NGUITools.AddChild(this.gameObject, bottomRightAnchor);
		// The renames strip the clone suffix so that the FindChild paths below, which start with
		// these anchor names, resolve.
		o1.name = "TopLeftAnchor";
		o2.name = "TopAnchor";
		o3.name = "TopRightAnchor";
		o4.name = "BottomLeftAnchor";
		o5.name = "BottomRightAnchor";

		//Start Menu UI
		_startUI = Resources.Load("Game/StartUI") as GameObject;
		// RocketPlace.Instance must already be set when this Awake runs, because its collision
		// transform becomes the start menu's host.
		_startMenu = RocketPlace.Instance._collision.transform;
		// Adds the component once, then sets its prefab and target through GetComponent. WaitStart
		// later parents the start menu under this component's child.
		_startMenu.gameObject.AddComponent<ColliderDisplayDamage>();
		_startMenu.gameObject.GetComponent<ColliderDisplayDamage>().prefab = Resources.Load("UI/HUDText") as GameObject;
		_startMenu.gameObject.GetComponent<ColliderDisplayDamage>().target = RocketPlace.Instance._collision.transform;

		// Every path here has to match the anchor prefab hierarchy. A missing node makes FindChild
		// return null, and the GetComponent call on it then throws.
		_planetLabel = transform.FindChild("TopLeftAnchor/Panel/PlanetLabel").GetComponent<UILabel>();
		_topKillLabel = transform.FindChild("TopAnchor/Panel/ZombieLabel").GetComponent<UILabel>();
		_nativeLabel = transform.FindChild("TopAnchor/Panel/NativeLabel").GetComponent<UILabel>();
		_pointLabel = transform.FindChild("BottomRightAnchor/Panel/PointLabel").GetComponent<UILabel>();
		_pauseButton = transform.FindChild("TopLeftAnchor/Panel/PauseSprite").GetComponent<UIButton>();
		_pauseLabel = transform.FindChild("TopAnchor/Panel/GamePauseLabel").gameObject;
		_gotolobbyButton = transform.FindChild("TopAnchor/Panel/GamePauseLabel/GotoLobbyButton").GetComponent<UIButton>();
		_continueButton = transform.FindChild("TopAnchor/Panel/GamePauseLabel/ContinueButton").GetComponent<UIButton>();
		_countLabel = transform.FindChild("TopLeftAnchor/Panel/CountLabel").GetComponent<UILabel>();
		_bossCountLabel = transform.FindChild("TopLeftAnchor/Panel/BossLabel").GetComponent<UILabel>();
		_gameVictory = transform.FindChild("TopAnchor/Panel/GameVictory").gameObject;
		_gameFail = transform.FindChild("TopAnchor/Panel/GameFail").gameObject;
		_victoryButton = transform.FindChild("TopAnchor/Panel/GameVictory/Button").GetComponent<UIButton>();
		_failButton = transform.FindChild("TopAnchor/Panel/GameFail/Button").GetComponent<UIButton>();

		_exclamation = transform.FindChild("TopAnchor/Panel/ExclamationSprite").gameObject;

		// The victory and fail buttons share one localized caption, and the pause panel buttons
		// get their own. Texts come from Language by index.
		transform.FindChild("TopAnchor/Panel/GameVictory/Button/Label").GetComponent<UILabel>().text = Language.Instance.StringLocal(49);
		transform.FindChild("TopAnchor/Panel/GameFail/Button/Label").GetComponent<UILabel>().text = Language.Instance.StringLocal(49);

		transform.FindChild("TopAnchor/Panel/GamePauseLabel/GotoLobbyButton/Label").GetComponent<UILabel>().text = Language.Instance.StringLocal(119);
		transform.FindChild("TopAnchor/Panel/GamePauseLabel/ContinueButton/Label").GetComponent<UILabel>().text = Language.Instance.StringLocal(120);
	}

	/// <summary>
	/// Reads planet row _stage+1 once. Later changes to _stage do not reload these timers or the
	/// wave settings, but GameVictory and GameFail do read _stage again.
	/// </summary>
	void Start()
	{
		_outAttack = DataTable.Planet.map[_stage+1].OutAttackTime;
		_bossAttack = DataTable.Planet.map[_stage+1].BossAttackTime;

		// Maps the table's class string to the enum. Any string other than the three listed leaves
		// the previous value, Common by default.
		string s = DataTable.Planet.map[_stage+1].OutAttackClass;
		if(s == "Common"){
			_outAttackCharacterClass = CharacterKind.Common;
		}
		else if(s == "Rare"){
			_outAttackCharacterClass = CharacterKind.Rare;
		}
		else if(s == "Legend"){
			_outAttackCharacterClass = CharacterKind.Legend;
		}
		_outAttackCharacterKind = DataTable.Planet.map[_stage+1].OutAttackKind;
		_outAttackCharacterLevel = DataTable.Planet.map[_stage+1].OutAttackLevel;
		_zmobiePower = DataTable.Planet.map[_stage+1].ZombiePower;
		// The pause button starts bound to GamePause. GameButton later swaps this binding between
		// GamePause and GamePlay.
		_pauseButton.onClick.Add(new EventDelegate(GamePause));

		_planetLabel.text = Language.Instance.PlanetStageName(_stage+1);

		// Both counters are shown as the localized prefix, a colon and the current GameManager
		// total.
		_topKillLabel.text = Language.Instance.StringLocal(7) +": "+GameManager.Instance._killZombie;
		_nativeLabel.text = Language.Instance.StringLocal(8) +": "+GameManager.Instance._saveHuman;

		_countLabel.text = string.Empty;
		_bossCountLabel.text = string.Empty;

		_pauseLabel.SetActive(false);
		_gotolobbyButton.onClick.Add(new EventDelegate(GotoLobby));
		_continueButton.onClick.Add(new EventDelegate(GamePlay));

		_victoryButton.onClick.Add(new EventDelegate(GameVictoryLobby));
		_failButton.onClick.Add(new EventDelegate(GameFailLobby));
		_gameVictory.SetActive(false);
		_gameFail.SetActive(false);

		// Builds the start menu after a short delay instead of directly in Start.
		StartCoroutine(WaitStart());
	}

	/// <summary>
	/// Waits half a second of scaled time, then instantiates the StartUI prefab under the child of
	/// the ColliderDisplayDamage added in Awake and sets its help text.
	/// </summary>
	IEnumerator WaitStart()
	{
		yield return new WaitForSeconds(0.5f);
		_startMenuObject = NGUITools.AddChild(_startMenu.GetComponent<ColliderDisplayDamage>().child, _startUI);
		_startMenuObject.transform.FindChild("PlaceHelp").GetComponent<UILabel>().text = Language.Instance.StringLocal(78);
	}
	
	/// <summary>
	/// Counts one rescued native. It plays a sound, bumps GameManager's total, adds 30 to the point
	/// meter and refreshes the label. Any amount over the cap is trimmed on the next Play-state
	/// Update.
	/// </summary>
	public void SaveHuman()
	{
		SoundManager.Instance.PlaySound("Game/le_eat_food", 0, Vector3.zero);
		GameManager.Instance._saveHuman ++;
		pointCount += 30;
		_nativeLabel.text = Language.Instance.StringLocal(8) +": "+ GameManager.Instance._saveHuman;
	}

	/// <summary>
	/// Runs every frame, whatever the game state.
	/// </summary>
	void Update () 
	{
		// Applies the pause flag on every frame, so writes to _timeCheck take effect on the next
		// frame. Timers and coroutines that wait on scaled time stop while it is true.
		if(_timeCheck)
		{
			Time.timeScale = 0;
		}
		else
		{
			Time.timeScale = 1;
		}

		// Timers, spawns and the point meter advance only in the Play state. In any other state
		// the point label is blanked.
		if(GameManager.Instance._gameState == GameState.Play)
		{
			_time += Time.deltaTime;

			_outAttack -= Time.deltaTime;
			_bossAttack -= Time.deltaTime;
			// The branch stays active every frame until _outAttack passes -10, and _outAttackCheck
			// limits the spawn to the first of those frames. For example, with an OutAttackTime of
			// 180, the reload at -10 sets 90, so the next wave comes about 100 seconds after this
			// one, after the flag has cleared at 11 seconds.
			if(_outAttack <= 0)
			{
				if(VerifyManager.Instance._debug)
					_countLabel.text = Language.Instance.StringLocal(75) +"!!!!";
				if(!_outAttackCheck)
				{
					_outAttackCheck = true;
					StartCoroutine(OutAttackCheck());
					// Spawns one zombie per OutAttackManager spawn position. Kind index 0 to 9
					// selects prefab 01 to 10 in the folder for the wave's class.
					for(int i=0; i < OutAttackManager.Instance._spawnPosition.Length; i++)
					{
						if(_outAttackCharacterClass == CharacterKind.Common)
						{
							if(_outAttackCharacterKind == 0)
								outAttackZombie = Util.Instance.LoadPrefabInstance("Zombie/Common/CommonZombie01");
							else if(_outAttackCharacterKind == 1)
								outAttackZombie = Util.Instance.LoadPrefabInstance("Zombie/Common/CommonZombie02");
							else if(_outAttackCharacterKind == 2)
								outAttackZombie = Util.Instance.LoadPrefabInstance("Zombie/Common/CommonZombie03");
							else if(_outAttackCharacterKind == 3)
								outAttackZombie = Util.Instance.LoadPrefabInstance("Zombie/Common/CommonZombie04");
							else if(_outAttackCharacterKind == 4)
								outAttackZombie = Util.Instance.LoadPrefabInstance("Zombie/Common/CommonZombie05");
							else if(_outAttackCharacterKind == 5)
								outAttackZombie = Util.Instance.LoadPrefabInstance("Zombie/Common/CommonZombie06");
							else if(_outAttackCharacterKind == 6)
								outAttackZombie = Util.Instance.LoadPrefabInstance("Zombie/Common/CommonZombie07");
							else if(_outAttackCharacterKind == 7)
								outAttackZombie = Util.Instance.LoadPrefabInstance("Zombie/Common/CommonZombie08");
							else if(_outAttackCharacterKind == 8)
								outAttackZombie = Util.Instance.LoadPrefabInstance("Zombie/Common/CommonZombie09");
							else if(_outAttackCharacterKind == 9)
								outAttackZombie = Util.Instance.LoadPrefabInstance("Zombie/Common/CommonZombie10");
						}
						else if(_outAttackCharacterClass == CharacterKind.Rare)
						{
							if(_outAttackCharacterKind == 0)
								outAttackZombie = Util.Instance.LoadPrefabInstance("Zombie/Rare/RareZombie01");
							else if(_outAttackCharacterKind == 1)
								outAttackZombie = Util.Instance.LoadPrefabInstance("Zombie/Rare/RareZombie02");
							else if(_outAttackCharacterKind == 2)
								outAttackZombie = Util.Instance.LoadPrefabInstance("Zombie/Rare/RareZombie03");
							else if(_outAttackCharacterKind == 3)
								outAttackZombie = Util.Instance.LoadPrefabInstance("Zombie/Rare/RareZombie04");
							else if(_outAttackCharacterKind == 4)
								outAttackZombie = Util.Instance.LoadPrefabInstance("Zombie/Rare/RareZombie05");
							else if(_outAttackCharacterKind == 5)
								outAttackZombie = Util.Instance.LoadPrefabInstance("Zombie/Rare/RareZombie06");
							else if(_outAttackCharacterKind == 6)
								outAttackZombie = Util.Instance.LoadPrefabInstance("Zombie/Rare/RareZombie07");
							else if(_outAttackCharacterKind == 7)
								outAttackZombie = Util.Instance.LoadPrefabInstance("Zombie/Rare/RareZombie08");
							else if(_outAttackCharacterKind == 8)
								outAttackZombie = Util.Instance.LoadPrefabInstance("Zombie/Rare/RareZombie09");
							else if(_outAttackCharacterKind == 9)
								outAttackZombie = Util.Instance.LoadPrefabInstance("Zombie/Rare/RareZombie10");
						}
						else if(_outAttackCharacterClass == CharacterKind.Legend)
						{
							if(_outAttackCharacterKind == 0)
								outAttackZombie = Util.Instance.LoadPrefabInstance("Zombie/Legend/LegendZombie01");
							else if(_outAttackCharacterKind == 1)
								outAttackZombie = Util.Instance.LoadPrefabInstance("Zombie/Legend/LegendZombie02");
							else if(_outAttackCharacterKind == 2)
								outAttackZombie = Util.Instance.LoadPrefabInstance("Zombie/Legend/LegendZombie03");
							else if(_outAttackCharacterKind == 3)
								outAttackZombie = Util.Instance.LoadPrefabInstance("Zombie/Legend/LegendZombie04");
							else if(_outAttackCharacterKind == 4)
								outAttackZombie = Util.Instance.LoadPrefabInstance("Zombie/Legend/LegendZombie05");
							else if(_outAttackCharacterKind == 5)
								outAttackZombie = Util.Instance.LoadPrefabInstance("Zombie/Legend/LegendZombie06");
							else if(_outAttackCharacterKind == 6)
								outAttackZombie = Util.Instance.LoadPrefabInstance("Zombie/Legend/LegendZombie07");
							else if(_outAttackCharacterKind == 7)
								outAttackZombie = Util.Instance.LoadPrefabInstance("Zombie/Legend/LegendZombie08");
							else if(_outAttackCharacterKind == 8)
								outAttackZombie = Util.Instance.LoadPrefabInstance("Zombie/Legend/LegendZombie09");
							else if(_outAttackCharacterKind == 9)
								outAttackZombie = Util.Instance.LoadPrefabInstance("Zombie/Legend/LegendZombie10");
						}

						// Places the new zombie on its spawn point, parents it under UnitManager
						// and stamps the wave's kind, class and level on its ZombieAI and HP
						// components.
						outAttackZombie.transform.position = OutAttackManager.Instance._spawnPosition[i].position;
						outAttackZombie.transform.parent = UnitManager.Instance.transform;
						outAttackZombie.GetComponent<ZombieAI>()._id = _outAttackCharacterKind;
						outAttackZombie.GetComponent<ZombieAI>().kind = _outAttackCharacterClass;
						outAttackZombie.GetComponent<HP>()._level = _outAttackCharacterLevel;

						// Spawn effect one unit above the zombie, parented to FxManager and
						// destroyed after 3 seconds.
						GameObject fx2 = Util.Instance.LoadPrefabInstance("Effects/3D_Dead_02");
						fx2.transform.parent = FxManager.Instance.transform;
						fx2.transform.position = outAttackZombie.transform.position + Vector3.up;	
						Destroy(fx2, 3);
			
						// Speed comes from Zombie row kind+1, in the column for the class. HP and
						// attack come from DataTableManager divided by _zmobiePower and rounded by
						// Convert.ToInt32 to the nearest integer, with ties going to even. For
						// example, 251 / 2 = 125.5 gives 126. A power of zero makes the quotient
						// infinite, and Convert.ToInt32 throws an OverflowException.
						if(outAttackZombie.GetComponent<ZombieAI>().kind == CharacterKind.Common)
						{
							outAttackZombie.GetComponent<ZombieAI>().walkSpeed = DataTable.Zombie.map[_outAttackCharacterKind+1].CommonSpeed;
							outAttackZombie.GetComponent<HP>()._maxHP = Convert.ToInt32(DataTableManager.Instance.HP(CharacterKind.Common, _outAttackCharacterKind, _outAttackCharacterLevel) / _zmobiePower);
							outAttackZombie.GetComponent<HP>()._hp = Convert.ToInt32(DataTableManager.Instance.HP(CharacterKind.Common, _outAttackCharacterKind, _outAttackCharacterLevel) / _zmobiePower);
							outAttackZombie.GetComponent<HP>()._attack = Convert.ToInt32(DataTableManager.Instance.Attack(CharacterKind.Common, _outAttackCharacterKind, _outAttackCharacterLevel) / _zmobiePower);					
						}
						else if(outAttackZombie.GetComponent<ZombieAI>().kind == CharacterKind.Rare)
						{
							outAttackZombie.GetComponent<ZombieAI>().walkSpeed = DataTable.Zombie.map[_outAttackCharacterKind+1].RareSpeed;
							outAttackZombie.GetComponent<HP>()._maxHP = Convert.ToInt32(DataTableManager.Instance.HP(CharacterKind.Rare, _outAttackCharacterKind, _outAttackCharacterLevel) / _zmobiePower);
							outAttackZombie.GetComponent<HP>()._hp = Convert.ToInt32(DataTableManager.Instance.HP(CharacterKind.Rare, _outAttackCharacterKind, _outAttackCharacterLevel) / _zmobiePower);
							outAttackZombie.GetComponent<HP>()._attack = Convert.ToInt32(DataTableManager.Instance.Attack(CharacterKind.Rare, _outAttackCharacterKind, _outAttackCharacterLevel) / _zmobiePower);					
						}
						else if(outAttackZombie.GetComponent<ZombieAI>().kind == CharacterKind.Legend)
						{
							outAttackZombie.GetComponent<ZombieAI>().walkSpeed = DataTable.Zombie.map[_outAttackCharacterKind+1].LegendSpeed;
							outAttackZombie.GetComponent<HP>()._maxHP = Convert.ToInt32(DataTableManager.Instance.HP(CharacterKind.Legend, _outAttackCharacterKind, _outAttackCharacterLevel) / _zmobiePower);
							outAttackZombie.GetComponent<HP>()._hp = Convert.ToInt32(DataTableManager.Instance.HP(CharacterKind.Legend, _outAttackCharacterKind, _outAttackCharacterLevel) / _zmobiePower);
							outAttackZombie.GetComponent<HP>()._attack = Convert.ToInt32(DataTableManager.Instance.Attack(CharacterKind.Legend, _outAttackCharacterKind, _outAttackCharacterLevel) / _zmobiePower);					
						}						
					}

					// Sets _playerAwayDistance to 100 on every Zombie-tagged object, including the
					// ones just spawned. The GetComponent test skips tagged objects that have no
					// ZombieAI.
					GameObject[] _zombie = GameObject.FindGameObjectsWithTag("Zombie");
					for(int i=0; i<_zombie.Length; i++)
					{
						if(_zombie[i].GetComponent<ZombieAI>())
							_zombie[i].GetComponent<ZombieAI>()._playerAwayDistance = 100;
					}
				}

				// Reloads the countdown at half the table time once it is 10 seconds past zero.
				// This gives the exclamation and the wave guard time to finish first.
				if(_outAttack < -10)
				{
					_outAttack = DataTable.Planet.map[_stage+1].OutAttackTime / 2;
				}
			}

			else
			{
				// In debug mode, shows the time left using TimeCalculate on the rounded countdown.
				if(VerifyManager.Instance._debug)
					_countLabel.text = Language.Instance.StringLocal(75) + TimeCalculate(Mathf.RoundToInt(_outAttack));
			}

			// Boss waves follow the same cycle as zombie waves: one spawn per crossing, guarded by
			// _bossAttackCheck, and a reload to half BossAttackTime after -10.
			if(_bossAttack <= 0)
			{
				if(VerifyManager.Instance._debug)
					_bossCountLabel.text = Language.Instance.StringLocal(78) +"!!!!";
				if(!_bossAttackCheck)
				{
					_bossAttackCheck = true;
					StartCoroutine(BossAttackCheck());

					//bossCount
					int _bossCount = 0;
					//bossLevel
					int _level;

					// The boss level comes from the current stage's planet row and is shared by
					// every boss in this wave.
					_level = DataTable.Planet.map[_stage+1].BossLevel;
			
					// The boss just spawned is the last entry of _bossUnit, even while bosses of an
					// earlier wave are still alive in it.
					for(int i=0; i< RocketPlace.Instance._bossSpawnPosition.Length; i++)
					{
						// Each block of ten stages picks one boss prefab, and _bossCount ends up
						// equal to _stage / 10. For example, stage 23 spawns BossZombie03 with
						// _bossCount 2. A stage outside 0 to 99 adds nothing to the list.
						if(_stage == 0 || _stage == 1 || _stage == 2 || _stage == 3 || _stage == 4 || _stage == 5 || _stage == 6 || _stage == 7 || _stage == 8 || _stage == 9)
						{
							PlayerManager.Instance._bossUnit.Add(Util.Instance.LoadPrefabInstance("Zombie/Boss/BossZombie01"));
							_bossCount = 0;
						}

						else if(_stage == 10 || _stage == 11 || _stage == 12 || _stage == 13 || _stage == 14 || _stage == 15 || _stage == 16 || _stage == 17 || _stage == 18 || _stage == 19)
						{	
							PlayerManager.Instance._bossUnit.Add(Util.Instance.LoadPrefabInstance("Zombie/Boss/BossZombie02"));
							_bossCount = 1;
						}
						else if(_stage == 20 || _stage == 21 || _stage == 22 || _stage == 23 || _stage == 24 || _stage == 25 || _stage == 26 || _stage == 27 || _stage == 28 || _stage == 29)
						{
							PlayerManager.Instance._bossUnit.Add(Util.Instance.LoadPrefabInstance("Zombie/Boss/BossZombie03"));
							_bossCount = 2;
						}

						else if(_stage == 30 || _stage == 31 || _stage == 32 || _stage == 33 || _stage == 34 || _stage == 35 || _stage == 36 || _stage == 37 || _stage == 38 || _stage == 39)
						{
							PlayerManager.Instance._bossUnit.Add(Util.Instance.LoadPrefabInstance("Zombie/Boss/BossZombie04"));
							_bossCount = 3;
						}

						else if(_stage == 40 || _stage == 41 || _stage == 42 || _stage == 43 || _stage == 44 || _stage == 45 || _stage == 46 || _stage == 47 || _stage == 48 || _stage == 49)
						{
							PlayerManager.Instance._bossUnit.Add(Util.Instance.LoadPrefabInstance("Zombie/Boss/BossZombie05"));
							_bossCount = 4;
						}

						else if(_stage == 50 || _stage == 51 || _stage == 52 || _stage == 53 || _stage == 54 || _stage == 55 || _stage == 56 || _stage == 57 || _stage == 58 || _stage == 59)
						{
							PlayerManager.Instance._bossUnit.Add(Util.Instance.LoadPrefabInstance("Zombie/Boss/BossZombie06"));
							_bossCount = 5;
						}

						else if(_stage == 60 || _stage == 61 || _stage == 62 || _stage == 63 || _stage == 64 || _stage == 65 || _stage == 66 || _stage == 67 || _stage == 68 || _stage == 69)
						{
							PlayerManager.Instance._bossUnit.Add(Util.Instance.LoadPrefabInstance("Zombie/Boss/BossZombie07"));
							_bossCount = 6;
						}

						else if(_stage == 70 || _stage == 71 || _stage == 72 || _stage == 73 || _stage == 74 || _stage == 75 || _stage == 76 || _stage == 77 || _stage == 78 || _stage == 79)
						{
							PlayerManager.Instance._bossUnit.Add(Util.Instance.LoadPrefabInstance("Zombie/Boss/BossZombie08"));
							_bossCount = 7;
						}

						else if(_stage == 80 || _stage == 81 || _stage == 82 || _stage == 83 || _stage == 84 || _stage == 85 || _stage == 86 || _stage == 87 || _stage == 88 || _stage == 89)
						{
							PlayerManager.Instance._bossUnit.Add(Util.Instance.LoadPrefabInstance("Zombie/Boss/BossZombie09"));
							_bossCount = 8;
						}
						else if(_stage == 90 || _stage == 91 || _stage == 92 || _stage == 93 || _stage == 94 || _stage == 95 || _stage == 96 || _stage == 97 || _stage == 98 || _stage == 99)
						{
							PlayerManager.Instance._bossUnit.Add(Util.Instance.LoadPrefabInstance("Zombie/Boss/BossZombie10"));
							_bossCount = 9;
						}

						// Sets up the entry just added at this boss spawn point: parent, id,
						// speed, level and HP and attack from DataTableManager.
						PlayerManager.Instance._bossUnit[PlayerManager.Instance._bossUnit.Count-1].transform.position = RocketPlace.Instance._bossSpawnPosition[i].position;
						PlayerManager.Instance._bossUnit[PlayerManager.Instance._bossUnit.Count-1].transform.parent = UnitManager.Instance.transform;
						PlayerManager.Instance._bossUnit[PlayerManager.Instance._bossUnit.Count-1].GetComponent<BossAI>()._id = _bossCount;
						// Speed is read from planet row _bossCount+1, not from the current stage's
						// row. Stage 23, for example, reads row 3.
						PlayerManager.Instance._bossUnit[PlayerManager.Instance._bossUnit.Count-1].GetComponent<BossAI>().walkSpeed = DataTable.Planet.map[_bossCount+1].BossSpeed;
						PlayerManager.Instance._bossUnit[PlayerManager.Instance._bossUnit.Count-1].GetComponent<HP>()._level = _level;
						PlayerManager.Instance._bossUnit[PlayerManager.Instance._bossUnit.Count-1].GetComponent<HP>()._maxHP = DataTableManager.Instance.BossHP(_bossCount, _level);
						PlayerManager.Instance._bossUnit[PlayerManager.Instance._bossUnit.Count-1].GetComponent<HP>()._hp = DataTableManager.Instance.BossHP(_bossCount, _level);
						PlayerManager.Instance._bossUnit[PlayerManager.Instance._bossUnit.Count-1].GetComponent<HP>()._attack = DataTableManager.Instance.BossAttack(_bossCount, _level);

						// Starts one camera shake per boss, so several bosses start overlapping
						// shakes.
						StartCoroutine(CamShake());
						GameObject fx = Util.Instance.LoadPrefabInstance("Effects/3D_Dead_02");
						fx.transform.parent = FxManager.Instance.transform;
						fx.transform.position = PlayerManager.Instance._bossUnit[PlayerManager.Instance._bossUnit.Count-1].transform.position + Vector3.up;
						Destroy(fx, 3);
					}

					// Switches the background music once per boss wave, after all of that wave's
					// bosses have spawned.
					SoundManager.Instance.PlayBGM("BGM/037688850-battle-theme-boss-battle");
				}

				// Reloads the boss countdown at half its table time, 10 seconds after it passed
				// zero.
				if(_bossAttack < -10)
				{
					_bossAttack = DataTable.Planet.map[_stage+1].BossAttackTime /2;
				}
			}

			else
			{
				// In debug mode, shows the boss countdown using the same formatting as the zombie
				// timer.
				if(VerifyManager.Instance._debug)
					_bossCountLabel.text = Language.Instance.StringLocal(76) + TimeCalculate(Mathf.RoundToInt(_bossAttack));
			}

			// The meter fills at PointSpeed per second, read from the Rocket row chosen by
			// VerifyManager's _pointSpeedLevel. For example, a PointSpeed of 5 over a 0.02-second
			// frame adds 0.1. The clamp then keeps it between 0 and the cap, and the label shows
			// the rounded value over the cap.
			pointCount += (Time.deltaTime) * DataTable.Rocket.map[VerifyManager.Instance._pointSpeedLevel].PointSpeed;
			pointCount = Mathf.Clamp(pointCount, 0, PointLevel());	
			_pointLabel.text = Mathf.RoundToInt(pointCount)+"/"+PointLevel();
		}	

		else
		{
			// The point label is hidden whenever the game is not in Play.
			_pointLabel.text = string.Empty;
		}
	}

	/// <summary>
	/// Shakes the main camera for 1 second with iTween and turns off pinch zoom on this object's
	/// ButtonSetting for the same time, then turns it back on.
	/// </summary>
	IEnumerator CamShake()
	{
		iTween.ShakePosition(Camera.main.gameObject, new Vector3(0.1f, 0.1f, 0), 1);
		GetComponent<ButtonSetting>()._pinchZoom.enabled = false;
		yield return new WaitForSeconds(1);
		GetComponent<ButtonSetting>()._pinchZoom.enabled = true;
	}

	/// <summary>
	/// Shows the exclamation for 3 seconds, then re-arms the zombie wave guard 8 seconds later.
	/// Both waits use scaled time, so a pause stretches them.
	/// </summary>
	IEnumerator OutAttackCheck()
	{
		_exclamation.SetActive(true);
		yield return new WaitForSeconds(3);
		_exclamation.SetActive(false);
		yield return new WaitForSeconds(8);
		_outAttackCheck = false;
	}

	/// <summary>
	/// Same timing as OutAttackCheck, but it re-arms the boss wave guard.
	/// </summary>
	IEnumerator BossAttackCheck()
	{
		_exclamation.SetActive(true);
		yield return new WaitForSeconds(3);
		_exclamation.SetActive(false);
		yield return new WaitForSeconds(8);
		_bossAttackCheck = false;
	}

	/// <summary>
	/// Adjusts the meter by the given amount. When plus is true the amount is subtracted, and when
	/// it is false the amount is added. No clamp happens here, so the value is clamped on the next
	/// Play-state Update.
	/// </summary>
	public void PointCount(int _minus, bool plus = false)
	{
		if(plus)
		{
			pointCount -= _minus;
		}
		else
		{
			pointCount += _minus;
		}
	}

	/// <summary>
	/// Order matters in this method. _currentPlanet is advanced after the coin and stage-count
	/// checks, so those comparisons see the stage just won as the furthest unlocked one.
	/// </summary>
	public void GameVictory()
	{
		// Plays the victory music once and locks pinch zoom while the results panel is shown.
		SoundManager.Instance.PlayBGM("BGM/037685998-victory-fanfare-08-synth-brass", false);
		GetComponent<ButtonSetting>()._pinchZoom.enabled = false;
		_gameVictory.transform.FindChild("nameLabel").GetComponent<UILabel>().text = Language.Instance.PlanetStageName(_stage+1);
		_gameVictory.transform.FindChild("killZombieLabel").GetComponent<UILabel>().text = Language.Instance.StringLocal(46) +" "+ GameManager.Instance._killZombie;
		_gameVictory.transform.FindChild("NativeLabel").GetComponent<UILabel>().text = Language.Instance.StringLocal(47) +" "+ GameManager.Instance._saveHuman;

		// Turns off the Energy component on each Player-tagged object. Each of them must have one,
		// or GetComponent returns null and the assignment throws.
		GameObject[] _player = GameObject.FindGameObjectsWithTag("Player");
		for(int i=0; i<_player.Length; i++)
		{
			_player[i].GetComponent<Energy>().enabled = false;
		}

		//Star
		int _cont = 0;
		// Counts stars from three tests: no zombie HQ left in GameManager's list, play time under
		// 120 seconds, and every native rescued. _cont ranges from 0 to 3. At 0, none of the
		// blocks below run, so no coins are given and the star sprites are left as they are.
		if(GameManager.Instance._zombieHQ.Count == 0)
		{
			_cont ++;
		}

		if(_time < 120)
		{
			_cont ++;
		}

		if(GameManager.Instance._people == GameManager.Instance._saveHuman)
		{
			_cont ++;
		}

		// The coin reward depends on the star count and on whether this is the first clear,
		// meaning the stage is VerifyManager's current planet. With a PlanetCoin of 900, a first
		// clear gives 900, 600 or 300 for 3, 2 or 1 stars, and a replay gives 300, 225 or 180.
		if(_cont == 3)
		{
			if(_stage+1 == VerifyManager.Instance._currentPlanet)
			{
				_gameVictory.transform.FindChild("CoinLabel").GetComponent<UILabel>().text = DataTable.Planet.map[_stage+1].PlanetCoin.ToString("N0");
				VerifyManager.Instance._coin += DataTable.Planet.map[_stage+1].PlanetCoin;
				PlayerPrefs.SetInt("Coin", VerifyManager.Instance._coin);
			}
			else
			{
				_gameVictory.transform.FindChild("CoinLabel").GetComponent<UILabel>().text = Convert.ToInt32(DataTable.Planet.map[_stage+1].PlanetCoin/3f).ToString("N0");
				VerifyManager.Instance._coin += Convert.ToInt32(DataTable.Planet.map[_stage+1].PlanetCoin/3f);
				PlayerPrefs.SetInt("Coin", VerifyManager.Instance._coin);
			}
			_gameVictory.transform.FindChild("FullStarSprite01").gameObject.SetActive(true);
			_gameVictory.transform.FindChild("FullStarSprite02").gameObject.SetActive(true);
			_gameVictory.transform.FindChild("FullStarSprite03").gameObject.SetActive(true);
		}
		if(_cont == 2)
		{
			if(_stage+1 == VerifyManager.Instance._currentPlanet)
			{
				// The label formats the float quotient with "N0", while the coins credited go
				// through Convert.ToInt32. Both round to the nearest whole number.
				_gameVictory.transform.FindChild("CoinLabel").GetComponent<UILabel>().text = (DataTable.Planet.map[_stage+1].PlanetCoin/1.5f).ToString("N0");
				VerifyManager.Instance._coin += Convert.ToInt32(DataTable.Planet.map[_stage+1].PlanetCoin/1.5f);
				PlayerPrefs.SetInt("Coin", VerifyManager.Instance._coin);
			}
			else
			{
				_gameVictory.transform.FindChild("CoinLabel").GetComponent<UILabel>().text = (DataTable.Planet.map[_stage+1].PlanetCoin/4f).ToString("N0");
				VerifyManager.Instance._coin += Convert.ToInt32(DataTable.Planet.map[_stage+1].PlanetCoin/4f);
				PlayerPrefs.SetInt("Coin", VerifyManager.Instance._coin);
			}
			_gameVictory.transform.FindChild("FullStarSprite01").gameObject.SetActive(true);
			_gameVictory.transform.FindChild("FullStarSprite02").gameObject.SetActive(true);
			_gameVictory.transform.FindChild("FullStarSprite03").gameObject.SetActive(false);
		}
		if(_cont == 1)
		{
			if(_stage+1 == VerifyManager.Instance._currentPlanet)
			{
				_gameVictory.transform.FindChild("CoinLabel").GetComponent<UILabel>().text = (DataTable.Planet.map[_stage+1].PlanetCoin/3f).ToString("N0");
				VerifyManager.Instance._coin += Convert.ToInt32(DataTable.Planet.map[_stage+1].PlanetCoin/3f);
				PlayerPrefs.SetInt("Coin", VerifyManager.Instance._coin);
			}
			else
			{
				_gameVictory.transform.FindChild("CoinLabel").GetComponent<UILabel>().text = (DataTable.Planet.map[_stage+1].PlanetCoin/5f).ToString("N0");
				VerifyManager.Instance._coin += Convert.ToInt32(DataTable.Planet.map[_stage+1].PlanetCoin/5f);
				PlayerPrefs.SetInt("Coin", VerifyManager.Instance._coin);
			}
			_gameVictory.transform.FindChild("FullStarSprite01").gameObject.SetActive(true);
			_gameVictory.transform.FindChild("FullStarSprite02").gameObject.SetActive(false);
			_gameVictory.transform.FindChild("FullStarSprite03").gameObject.SetActive(false);
		}

		// Adds this match's kills, boss kills and rescues to the lifetime totals, saves each to
		// PlayerPrefs and triggers the matching achievement increment.
		VerifyManager.Instance._zombieKillCount += GameManager.Instance._killZombie;
		PlayerPrefs.SetInt("ZombieKillCount", VerifyManager.Instance._zombieKillCount);
		GoogleConnet.Instance.ZombieKill_IncrementAchievement();
		VerifyManager.Instance._bossAttackCount += GameManager.Instance._bossKill;
		PlayerPrefs.SetInt("BossKillCount", VerifyManager.Instance._bossAttackCount);
		GoogleConnet.Instance.BossAttack_IncrementAchievement();
		VerifyManager.Instance._aboriginalRescueCount += GameManager.Instance._saveHuman;
		PlayerPrefs.SetInt("AboriginalRescue", VerifyManager.Instance._aboriginalRescueCount);
		GoogleConnet.Instance.AboriginalRescue_IncrementAchievement();

		// Credits only the stars gained over the stored best, which works out to max(0, _cont -
		// old). For example, an old value of 1 and a new _cont of 3 adds 2. A stored 3 matches
		// none of the branches, so it adds nothing and skips the star achievement call.
		if(VerifyManager.Instance._star[_stage] == 0)
		{
			VerifyManager.Instance._starCont += _cont;
			PlayerPrefs.SetInt("StarCont", VerifyManager.Instance._starCont);
			GoogleConnet.Instance.Star_IncrementAchievement();
		}
		else if(VerifyManager.Instance._star[_stage] == 1)
		{
			int _star = 0;
			if(_cont == 1)
			{
				_star = 0; 
			}
			else if(_cont == 2)
			{
				_star = 1;
			}
			else if(_cont == 3)
			{
				_star = 2 ;
			}

			VerifyManager.Instance._starCont += _star;
			PlayerPrefs.SetInt("StarCont", VerifyManager.Instance._starCont);
			GoogleConnet.Instance.Star_IncrementAchievement();
		}
		else if(VerifyManager.Instance._star[_stage] == 2)
		{
			int _star = 0;
			if(_cont == 1)
			{
				_star = 0; 
			}
			else if(_cont == 2)
			{
				_star = 0;
			}
			else if(_cont == 3)
			{
				_star = 1 ;
			}

			VerifyManager.Instance._starCont += _star;
			PlayerPrefs.SetInt("StarCont", VerifyManager.Instance._starCont);
			GoogleConnet.Instance.Star_IncrementAchievement();
		}

		// Counts a stage as newly cleared only when it was the furthest planet unlocked. This
		// check has to run before the planet index below is advanced.
		if(VerifyManager.Instance._currentPlanet == (_stage+1))
		{
			VerifyManager.Instance._stageCount ++;
			PlayerPrefs.SetInt("StageCount", VerifyManager.Instance._stageCount);
			GoogleConnet.Instance.Stage_IncrementAchievement();
		}

		// The condition repeats the one above and sees the same value, because _currentPlanet
		// changes only inside this block. The new value is saved under "CurrentPlanet".
		if(VerifyManager.Instance._currentPlanet == (_stage+1))
		{
			VerifyManager.Instance._currentPlanet ++;
			PlayerPrefs.SetInt("CurrentPlanet", VerifyManager.Instance._currentPlanet);
		}

		// Leaderboard updates run after the lifetime totals above have been incremented.
		GoogleConnet.Instance.KillZombieLeaderboard();
		GoogleConnet.Instance.BossKillLeaderboard();
		GoogleConnet.Instance.AboriginalRescueLeaderboard();

		// The stored star count keeps the best result, so a lower run does not lower it. It must be
		// written after the improvement step above reads the old value.
		VerifyManager.Instance._star[_stage] = Math.Max(VerifyManager.Instance._star[_stage], _cont);
		// Saves the best star count for this stage under "Star" followed by the zero-based stage
		// index.
		PlayerPrefs.SetInt("Star"+_stage, VerifyManager.Instance._star[_stage]);
		// The panel is activated only after all of its labels and star sprites have been set.
		_gameVictory.SetActive(true);

		// Clears the debug countdown labels so they don't show over the results.
		if(VerifyManager.Instance._debug)
		{
			_countLabel.text = string.Empty;
			_bossCountLabel.text = string.Empty;
		}
	}

	/// <summary>
	/// Handles a lost match. It adds the same lifetime totals as a victory, credits a consolation
	/// share of coins and shows the fail panel. Stars, stage count and the current planet are left
	/// unchanged.
	/// </summary>
	public void GameFail()
	{
		GetComponent<ButtonSetting>()._pinchZoom.enabled = false;
		SoundManager.Instance.PlayBGM("BGM/038185864-dark-defeat-sting-1", false);

		VerifyManager.Instance._zombieKillCount += GameManager.Instance._killZombie;
		PlayerPrefs.SetInt("ZombieKillCount", VerifyManager.Instance._zombieKillCount);
		GoogleConnet.Instance.ZombieKill_IncrementAchievement();
		VerifyManager.Instance._bossAttackCount += GameManager.Instance._bossKill;
		PlayerPrefs.SetInt("BossKillCount", VerifyManager.Instance._bossAttackCount);
		GoogleConnet.Instance.BossAttack_IncrementAchievement();
		VerifyManager.Instance._aboriginalRescueCount += GameManager.Instance._saveHuman;
		PlayerPrefs.SetInt("AboriginalRescue", VerifyManager.Instance._aboriginalRescueCount);
		GoogleConnet.Instance.AboriginalRescue_IncrementAchievement();

		// Turns off the Energy component on each Zombie-tagged object. Each of them must have one,
		// or the assignment throws.
		GameObject[] _zombie = GameObject.FindGameObjectsWithTag("Zombie");
		for(int i=0; i<_zombie.Length; i++)
		{
			_zombie[i].GetComponent<Energy>().enabled = false;
		}

		// The label shows the credited amount, a sixth of PlanetCoin by integer division.
		_gameFail.transform.FindChild("CoinLabel").GetComponent<UILabel>().text = (DataTable.Planet.map[_stage+1].PlanetCoin/6).ToString("N0");
		VerifyManager.Instance._coin += DataTable.Planet.map[_stage+1].PlanetCoin/6;
		PlayerPrefs.SetInt("Coin", VerifyManager.Instance._coin);

		// The fail panel shows the stage name and match totals in the same layout as the victory
		// panel.
		_gameFail.transform.FindChild("nameLabel").GetComponent<UILabel>().text = Language.Instance.PlanetStageName(_stage+1);
		_gameFail.transform.FindChild("killZombieLabel").GetComponent<UILabel>().text = Language.Instance.StringLocal(46) +" "+ GameManager.Instance._killZombie;
		_gameFail.transform.FindChild("NativeLabel").GetComponent<UILabel>().text = Language.Instance.StringLocal(47) +" "+ GameManager.Instance._saveHuman;
		_gameFail.SetActive(true);

		if(VerifyManager.Instance._debug)
		{
			_countLabel.text = string.Empty;
			_bossCountLabel.text = string.Empty;
		}

		// Leaderboards get the totals already raised earlier in this method.
		GoogleConnet.Instance.KillZombieLeaderboard();
		GoogleConnet.Instance.BossKillLeaderboard();
		GoogleConnet.Instance.AboriginalRescueLeaderboard();
	}

	/// <summary>
	/// Enables the TweenPosition on both bottom button panels and both bottom panels, which starts
	/// their slide animations.
	/// </summary>
	public void TweenButton()
	{
		transform.FindChild("BottomLeftAnchor/ButtonPanel").GetComponent<TweenPosition>().enabled = true;
		transform.FindChild("BottomRightAnchor/ButtonPanel").GetComponent<TweenPosition>().enabled = true;
		transform.FindChild("BottomLeftAnchor/Panel").GetComponent<TweenPosition>().enabled = true;
		transform.FindChild("BottomRightAnchor/Panel").GetComponent<TweenPosition>().enabled = true;
	}

	/// <summary>
	/// Adds one to GameManager's kill total and refreshes the top label in the same format Start
	/// uses.
	/// </summary>
	public void KillCount()
	{
		GameManager.Instance._killZombie += 1;
		_topKillLabel.text = Language.Instance.StringLocal(7) +": "+GameManager.Instance._killZombie;
	}

	/// <summary>
	/// Boss kills are only counted here. They show up later in the lifetime totals and the
	/// leaderboard, not on the HUD.
	/// </summary>
	public void BossKillCount()
	{
		GameManager.Instance._bossKill += 1;
	}

	/// <summary>
	/// From Play, the state changes to Stop and the pause is scheduled. From Ready, the pause is
	/// scheduled and the state stays Ready. In any other state, the click only plays its sound.
	/// </summary>
	public void GamePause()
	{
		SoundManager.Instance.PlaySound("UI/FX0149", 0, Vector3.zero);
		if(GameManager.Instance._gameState == GameState.Play)
		{
			StartCoroutine(GameButton(true));
			GameManager.Instance._gameState = GameState.Stop;
		}

		if(GameManager.Instance._gameState == GameState.Ready)
		{
			StartCoroutine(GameButton(true));
		}
	}

	/// <summary>
	/// Clears _timeCheck right away so that Update restores timeScale to 1 before GameButton's
	/// half-second scaled wait begins. If that wait started at a timescale of zero, it would never
	/// finish.
	/// </summary>
	public void GamePlay()
	{
		SoundManager.Instance.PlaySound("UI/FX0178", 0, Vector3.zero);
		if(GameManager.Instance._gameState == GameState.Stop)
		{
			GameManager.Instance._gameState = GameState.Play;
		}

		_timeCheck = false;
		StartCoroutine(GameButton(false));
	}
	
	/// <summary>
	/// Loads the "Lobby" scene through the loading scene controller with a delay argument of 0.
	/// </summary>
	public void GotoLobby()
	{
		SoundManager.Instance.PlaySound("UI/FX0178", 0, Vector3.zero);

		ItsHarshdeep.LoadingScene.Controller.SceneController.LoadLevel("Lobby", 0f);

	}

	/// <summary>
	/// The victory and fail buttons both go straight to the lobby. Rewards were already saved in
	/// GameVictory and GameFail.
	/// </summary>
	public void GameVictoryLobby()
	{
		GotoLobby();
	}

	public void GameFailLobby()
	{
		GotoLobby();
	}

	/// <summary>
	/// After half a second, rebinds the pause button so it toggles: it resumes when paused and
	/// pauses when running. On pause it shows the panel and sets _timeCheck last, so time freezes
	/// only after the wait has finished.
	/// </summary>
	IEnumerator GameButton(bool str)
	{
		yield return new WaitForSeconds(0.5f);

		_pauseButton.onClick.Clear();
		if(str)
		{
			_pauseButton.onClick.Add(new EventDelegate(GamePlay));
			_pauseLabel.SetActive(true);
			_timeCheck = true;
		}
		else
		{
			_pauseButton.onClick.Add(new EventDelegate(GamePause));
			_pauseLabel.SetActive(false);
		}
	}

	/// <summary>
	/// Formats whole seconds as localized minute and second text. For example, 125 gives "2" + min
	/// + "5" + sec, and 45 gives the seconds only. Zero or negative input gives the localized text
	/// at index 14. TimeSpan.Minutes ignores hours, so 3725 gives 2 minutes 5 seconds, and 3600 has
	/// no minute or second part and returns an empty string.
	/// </summary>
	public string TimeCalculate(int time)
	{
		string _str = string.Empty;

		TimeSpan _ts = TimeSpan.FromSeconds(time);

		string min = Language.Instance.StringLocal(12);
		string sec = Language.Instance.StringLocal(13);

		int minute = _ts.Minutes;
		int second = _ts.Seconds;

		if(time > 0)
		{
			if(_ts.Minutes >= 1)
			{
				_str = string.Format("{0:0}{1}{2:0}{3}", minute, min, second, sec);
			}
			else if(_ts.Seconds >= 1)
			{
				_str = string.Format("{0:0}{1}", second, sec);
			}
		}
		else
		{
			_str = Language.Instance.StringLocal(14);
		}

		return _str;
	}

	/// <summary>
	/// Finds the Point row whose ID equals pointLevel and returns its PointLevelNN column, where NN
	/// is VerifyManager's _pointLevel from 1 to 50. If no row matches or the level is outside that
	/// range, the result is 0, and the Update clamp then holds the meter at 0.
	/// </summary>
	int PointLevel()
	{
		int _pointLevel = 0;
		foreach(KeyValuePair<int, DataTable.Point.Values> pair in DataTable.Point.map)
		{
			if(VerifyManager.Instance._pointLevel == 1 && pair.Value.ID == pointLevel)
				_pointLevel = pair.Value.PointLevel01;
			if(VerifyManager.Instance._pointLevel == 2 && pair.Value.ID == pointLevel)
				_pointLevel = pair.Value.PointLevel02;
			if(VerifyManager.Instance._pointLevel == 3 && pair.Value.ID == pointLevel)
				_pointLevel = pair.Value.PointLevel03;
			if(VerifyManager.Instance._pointLevel == 4 && pair.Value.ID == pointLevel)
				_pointLevel = pair.Value.PointLevel04;
			if(VerifyManager.Instance._pointLevel == 5 && pair.Value.ID == pointLevel)
				_pointLevel = pair.Value.PointLevel05;
			if(VerifyManager.Instance._pointLevel == 6 && pair.Value.ID == pointLevel)
				_pointLevel = pair.Value.PointLevel06;
			if(VerifyManager.Instance._pointLevel == 7 && pair.Value.ID == pointLevel)
				_pointLevel = pair.Value.PointLevel07;
			if(VerifyManager.Instance._pointLevel == 8 && pair.Value.ID == pointLevel)
				_pointLevel = pair.Value.PointLevel08;
			if(VerifyManager.Instance._pointLevel == 9 && pair.Value.ID == pointLevel)
				_pointLevel = pair.Value.PointLevel09;
			if(VerifyManager.Instance._pointLevel == 10 && pair.Value.ID == pointLevel)
				_pointLevel = pair.Value.PointLevel10;
			if(VerifyManager.Instance._pointLevel == 11 && pair.Value.ID == pointLevel)
				_pointLevel = pair.Value.PointLevel11;
			if(VerifyManager.Instance._pointLevel == 12 && pair.Value.ID == pointLevel)
				_pointLevel = pair.Value.PointLevel12;
			if(VerifyManager.Instance._pointLevel == 13 && pair.Value.ID == pointLevel)
				_pointLevel = pair.Value.PointLevel13;
			if(VerifyManager.Instance._pointLevel == 14 && pair.Value.ID == pointLevel)
				_pointLevel = pair.Value.PointLevel14;
			if(VerifyManager.Instance._pointLevel == 15 && pair.Value.ID == pointLevel)
				_pointLevel = pair.Value.PointLevel15;
			if(VerifyManager.Instance._pointLevel == 16 && pair.Value.ID == pointLevel)
				_pointLevel = pair.Value.PointLevel16;
			if(VerifyManager.Instance._pointLevel == 17 && pair.Value.ID == pointLevel)
				_pointLevel = pair.Value.PointLevel17;
			if(VerifyManager.Instance._pointLevel == 18 && pair.Value.ID == pointLevel)
				_pointLevel = pair.Value.PointLevel18;
			if(VerifyManager.Instance._pointLevel == 19 && pair.Value.ID == pointLevel)
				_pointLevel = pair.Value.PointLevel19;
			if(VerifyManager.Instance._pointLevel == 20 && pair.Value.ID == pointLevel)
				_pointLevel = pair.Value.PointLevel20;
			if(VerifyManager.Instance._pointLevel == 21 && pair.Value.ID == pointLevel)
				_pointLevel = pair.Value.PointLevel21;
			if(VerifyManager.Instance._pointLevel == 22 && pair.Value.ID == pointLevel)
				_pointLevel = pair.Value.PointLevel22;
			if(VerifyManager.Instance._pointLevel == 23 && pair.Value.ID == pointLevel)
				_pointLevel = pair.Value.PointLevel23;
			if(VerifyManager.Instance._pointLevel == 24 && pair.Value.ID == pointLevel)
				_pointLevel = pair.Value.PointLevel24;
			if(VerifyManager.Instance._pointLevel == 25 && pair.Value.ID == pointLevel)
				_pointLevel = pair.Value.PointLevel25;
			if(VerifyManager.Instance._pointLevel == 26 && pair.Value.ID == pointLevel)
				_pointLevel = pair.Value.PointLevel26;
			if(VerifyManager.Instance._pointLevel == 27 && pair.Value.ID == pointLevel)
				_pointLevel = pair.Value.PointLevel27;
			if(VerifyManager.Instance._pointLevel == 28 && pair.Value.ID == pointLevel)
				_pointLevel = pair.Value.PointLevel28;
			if(VerifyManager.Instance._pointLevel == 29 && pair.Value.ID == pointLevel)
				_pointLevel = pair.Value.PointLevel29;
			if(VerifyManager.Instance._pointLevel == 30 && pair.Value.ID == pointLevel)
				_pointLevel = pair.Value.PointLevel30;
			if(VerifyManager.Instance._pointLevel == 31 && pair.Value.ID == pointLevel)
				_pointLevel = pair.Value.PointLevel31;
			if(VerifyManager.Instance._pointLevel == 32 && pair.Value.ID == pointLevel)
				_pointLevel = pair.Value.PointLevel32;
			if(VerifyManager.Instance._pointLevel == 33 && pair.Value.ID == pointLevel)
				_pointLevel = pair.Value.PointLevel33;
			if(VerifyManager.Instance._pointLevel == 34 && pair.Value.ID == pointLevel)
				_pointLevel = pair.Value.PointLevel34;
			if(VerifyManager.Instance._pointLevel == 35 && pair.Value.ID == pointLevel)
				_pointLevel = pair.Value.PointLevel35;
			if(VerifyManager.Instance._pointLevel == 36 && pair.Value.ID == pointLevel)
				_pointLevel = pair.Value.PointLevel36;
			if(VerifyManager.Instance._pointLevel == 37 && pair.Value.ID == pointLevel)
				_pointLevel = pair.Value.PointLevel37;
			if(VerifyManager.Instance._pointLevel == 38 && pair.Value.ID == pointLevel)
				_pointLevel = pair.Value.PointLevel38;
			if(VerifyManager.Instance._pointLevel == 39 && pair.Value.ID == pointLevel)
				_pointLevel = pair.Value.PointLevel39;
			if(VerifyManager.Instance._pointLevel == 40 && pair.Value.ID == pointLevel)
				_pointLevel = pair.Value.PointLevel40;
			if(VerifyManager.Instance._pointLevel == 41 && pair.Value.ID == pointLevel)
				_pointLevel = pair.Value.PointLevel41;
			if(VerifyManager.Instance._pointLevel == 42 && pair.Value.ID == pointLevel)
				_pointLevel = pair.Value.PointLevel42;
			if(VerifyManager.Instance._pointLevel == 43 && pair.Value.ID == pointLevel)
				_pointLevel = pair.Value.PointLevel43;
			if(VerifyManager.Instance._pointLevel == 44 && pair.Value.ID == pointLevel)
				_pointLevel = pair.Value.PointLevel44;
			if(VerifyManager.Instance._pointLevel == 45 && pair.Value.ID == pointLevel)
				_pointLevel = pair.Value.PointLevel45;
			if(VerifyManager.Instance._pointLevel == 46 && pair.Value.ID == pointLevel)
				_pointLevel = pair.Value.PointLevel46;
			if(VerifyManager.Instance._pointLevel == 47 && pair.Value.ID == pointLevel)
				_pointLevel = pair.Value.PointLevel47;
			if(VerifyManager.Instance._pointLevel == 48 && pair.Value.ID == pointLevel)
				_pointLevel = pair.Value.PointLevel48;
			if(VerifyManager.Instance._pointLevel == 49 && pair.Value.ID == pointLevel)
				_pointLevel = pair.Value.PointLevel49;
			if(VerifyManager.Instance._pointLevel == 50 && pair.Value.ID == pointLevel)
				_pointLevel = pair.Value.PointLevel50;
		}
		return _pointLevel;
	}

	/// <summary>
	/// Returns 1 for stage 0 and each multiple of 10 up to 90, and 2 to 10 for stages 1 to 9. Every
	/// other stage gives 0.
	/// </summary>
	int BossLevel()
	{
		int _bossLevel = 0; 
		if(_stage == 0 || _stage == 10 || _stage == 20 || _stage == 30 || _stage == 40 || _stage == 50 || _stage == 60 || _stage == 70 || _stage == 80 || _stage == 90)
		{
			_bossLevel = 1;
		}
		else if (_stage == 1)
		{
			_bossLevel = 2;
		}
		else if (_stage == 2)
		{
			_bossLevel = 3;
		}
		else if (_stage == 3)
		{
			_bossLevel = 4;
		}
		else if (_stage == 4)
		{
			_bossLevel = 5;
		}
		else if (_stage == 5)
		{
			_bossLevel = 6;
		}
		else if (_stage == 6)
		{
			_bossLevel = 7;
		}
		else if (_stage == 7)
		{
			_bossLevel = 8;
		}
		else if (_stage == 8)
		{
			_bossLevel = 9;
		}
		else if (_stage == 9)
		{
			_bossLevel = 10;
		}

		return _bossLevel;
	}
}
