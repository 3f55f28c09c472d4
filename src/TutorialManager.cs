/*
 * Scripts a fixed tutorial sequence. Each public step method clears UISetting._timeCheck and
 * starts a coroutine. The coroutine waits a set time, shows the next panel of the TutorialEvent on
 * _tutorialBlind with localized help text, then sets _timeCheck again. The skill steps highlight a
 * bottom-right button, move the camera and attach a prompt under a target. Their Create methods,
 * called from TutorialSingleEvent, spend points, zero the button's remaining time and spawn the
 * skill effect. Update eases the camera toward fixed poses while the matching flags are set.
 */
using UnityEngine;
using System.Collections;

public class TutorialManager : MonoBehaviour {

	public GameObject _blindTutor;
	/// <summary>
	/// WaitTutorial01 replaces this with the copy of _blindTutor spawned under UISetting, and every
	/// later step reads its TutorialEvent from this object.
	/// </summary>
	public GameObject _tutorialBlind;

	// 튜토리얼 01
	public GameObject tutorialUI01;
	/// <summary>
	/// Set true once Tutorial01 starts. The other _tutorCheck flags follow the same pattern for
	/// their steps.
	/// </summary>
	public bool _tutorCheck01;


	// 튜토리얼 02
	public GameObject tutorialUI02;
	public bool _tutorCheck02;

	// 튜토리얼03
	public GameObject tutorialUI03;
	public bool _tutorCheck03;

	// 튜토리얼 04
	public GameObject tutorialUI04;
	public bool _tutorCheck04;

	// 튜토리얼 05
	public GameObject tutorialUI05;
	public GameObject _tutorialgameObject05;
	/// <summary>
	/// The target whose ColliderDisplayDamage child receives the tutorialUI05 prompt. _tutorial09
	/// to _tutorial11 play the same role for their prompts.
	/// </summary>
	public Transform _tutorial05;

	// 튜토리얼 09
	public GameObject tutorialUI09;		// 회복 튜토리얼
	public GameObject _tutorialgameObject09;
	public Transform _tutorial09;

	// 튜토리얼 10
	public GameObject tutorialUI10;
	public GameObject _tutorialgameObject10;
	public Transform _tutorial10;

	// 튜토리얼 11
	public GameObject tutorialUI11;
	public GameObject _tutorialgameObject11;
	public Transform _tutorial11;


	// 카메라 업 
	public PinchZoom _cam;
	/// <summary>
	/// While true, Update eases the camera toward a fixed pose. The skill steps set it and
	/// TutorialSingleEvent clears it.
	/// </summary>
	public bool _camCheck;
	
	/// <summary>
	/// True only from 0.5 s to 1.5 s after Start, for the opening camera rise.
	/// </summary>
	public bool _startCameraAngle;
	public bool _mudHutCamCheck;
	public bool _finalCamCheck;

	/// <summary>
	/// Spawn point for every skill effect created by the Create methods.
	/// </summary>
	public Transform _SpawnParticle;

	/// <summary>
	/// Raised to depth 12 while a prompt is shown, and reset to 0 by TutorialSingleEvent once the
	/// prompt is pressed.
	/// </summary>
	public UIPanel _hudPanel;

	GameObject outAttackZombie;

	public static TutorialManager Instance;

	void Awake() {
		Instance = this;
	}

	void Start() {
		// PinchZoom stays disabled in this class, and the camera height starts at 35.
		_cam.enabled = false;
		_cam.transform.localPosition = new Vector3(0, 35, 0);
		StartCoroutine(WaitCamLock());
	}


	IEnumerator WaitCamLock() {
		yield return new WaitForSeconds(0.5f);
		_startCameraAngle = true;
		yield return new WaitForSeconds(1f);
		_startCameraAngle = false;
	}


	void Update () {
		if (_camCheck) {
			// Each flag eases toward its own pose at a rate of 5 × deltaTime. At 60 frames per
			// second that closes about 8% of the remaining gap per frame, so the motion slows as
			// it nears the pose.
			_cam._earth.transform.localRotation = Quaternion.Lerp (_cam._earth.transform.localRotation, Quaternion.Euler (new Vector3 (38.76f, 7.6f, -25)), Time.deltaTime * 5f);
			_cam.transform.localPosition = Vector3.Lerp(_cam.transform.localPosition, new Vector3(0, 41, 0), Time.deltaTime * 5f);
		}
		if (_startCameraAngle) {
			// Starts from the current height with x and z forced to 0, so the camera rises toward
			// 55 while the field of view eases to 60.
			_cam.transform.localPosition = Vector3.Lerp(new Vector3(0, _cam.transform.localPosition.y, 0), new Vector3(0, 55, 0), Time.deltaTime * 5f);
			Camera.main.fieldOfView = Mathf.Lerp(Camera.main.fieldOfView, 60, Time.deltaTime * 5f);
		}

		if (_mudHutCamCheck) {
			_cam._earth.transform.localRotation = Quaternion.Lerp (_cam._earth.transform.localRotation, Quaternion.Euler (new Vector3 (24.06f, 41.49002f, 0f)), Time.deltaTime * 5f);
			_cam.transform.localPosition = Vector3.Lerp(_cam.transform.localPosition, new Vector3(0, 49, 0), Time.deltaTime * 5f);
		}
		if (_finalCamCheck) {
			_cam._earth.transform.localRotation = Quaternion.Lerp (_cam._earth.transform.localRotation, Quaternion.Euler (new Vector3 (27f, 10.1f, -22.39f)), Time.deltaTime * 5f);
			_cam.transform.localPosition = Vector3.Lerp(_cam.transform.localPosition, new Vector3(0, 50, 0), Time.deltaTime * 5f);
		}
	}

	/// <summary>
	/// Eases toward the mud hut pose for one second. The flag is then cleared and the camera stays
	/// wherever it reached.
	/// </summary>
	public void MudHutCamMove() {
		_mudHutCamCheck = true;
		StartCoroutine (WaitMudHutCamMove ());
	}

	IEnumerator WaitMudHutCamMove() {
		yield return new WaitForSeconds (1f);
		_mudHutCamCheck = false;
	}

	public void MudHut() {
		// NGUITools.AddChild instantiates the prompt under the target's ColliderDisplayDamage
		// child.
		_tutorialgameObject05 = NGUITools.AddChild(_tutorial05.GetComponent<ColliderDisplayDamage>().child, tutorialUI05);
		UISetting.Instance._timeCheck = true;

		_hudPanel.depth = 12;
	}

	public void SingleTutorial() {
		SoundManager.Instance.PlaySound("Game/SFX_FireMagic_02");
		StartCoroutine(WaitSingleTutorial());
	}

	IEnumerator WaitSingleTutorial() {
		// Shows step 08 with text 9 twelve seconds after the sound.
		yield return new WaitForSeconds(12f);
		_tutorialBlind.GetComponent<TutorialEvent>()._tutorial08.SetActive(true);
		_tutorialBlind.GetComponent<TutorialEvent>()._tutorial08.transform.FindChild("PlaceHelp").GetComponent<UILabel>().text = Language.Instance.Tutorial(9);
		UISetting.Instance._timeCheck = true;
	}



	//회복 캠 움직임
	public void Hilling() {
		// Highlights bottom-right button 1, which HillCreate un-highlights.
		UISetting.Instance.transform.GetComponent<ButtonSetting> ()._bottomRButton [1].transform.FindChild ("SelectSprite").gameObject.SetActive (true);

		UISetting.Instance._timeCheck = false;

		StartCoroutine (WaitHilling ());
	}

	IEnumerator WaitHilling() {
		_camCheck = true;
		yield return new WaitForSeconds(7);
		// After 7 s of camera motion, the healing prompt appears under _tutorial09.
		_tutorialgameObject09 = NGUITools.AddChild(_tutorial09.GetComponent<ColliderDisplayDamage>().child, tutorialUI09);
		UISetting.Instance._timeCheck = true;

		_hudPanel.depth = 12;
	}

	public void HillCreate() {
		// Costs 300 points; the infection step costs 250 and the missile step 350.
		UISetting.Instance.pointCount -= 300;

		UISetting.Instance.transform.GetComponent<ButtonSetting> ()._bottomRButton [1].transform.FindChild ("SelectSprite").gameObject.SetActive (false);
		// Zeroes the button's remaining time on its ItemActionProgress.
		UISetting.Instance.transform.GetComponent<ButtonSetting> ()._bottomRButton [1].GetComponent<ItemActionProgress> ()._remainTime = 0;

		GameObject _healingToHud = SingletonDontDestroy<Util>.Instance.LoadPrefabInstance("Effects/3D_Recovery_01");
		// The heal amount comes from the Rocket table row for the current _rocketHealingLevel, so
		// that level must be a key of the map.
		_healingToHud.transform.FindChild("3D_Recovery_01").GetComponent<Healing> ()._plusHeal = TBL.DataTable.Rocket.map [VerifyManager.Instance._rocketHealingLevel].Healing;
		_healingToHud.transform.parent = FxManager.Instance.transform;
		_healingToHud.transform.position = _SpawnParticle.position;
		// Fixed effect rotation, shared by all three skill effects.
		_healingToHud.transform.localRotation = Quaternion.Euler(new Vector3(56.74f, 44.5f, 5.01f));
		SoundManager.Instance.PlaySound("Game/SFX_Recovery_02");
		Destroy(_healingToHud, 5f);

		StartCoroutine (WaitHillCreate ());
	}

	IEnumerator WaitHillCreate() {
		// After 9 s, step 09 appears with text 12.
		yield return new WaitForSeconds(9);
		_tutorialBlind.GetComponent<TutorialEvent>()._tutorial09.SetActive(true);
		_tutorialBlind.GetComponent<TutorialEvent>()._tutorial09.transform.FindChild("PlaceHelp").GetComponent<UILabel>().text = Language.Instance.Tutorial(12);
		UISetting.Instance._timeCheck = true;
	}



	public void Infection() {
		// Follows the same pattern as Hilling, using button 2 and a one-second wait.
		UISetting.Instance.transform.GetComponent<ButtonSetting> ()._bottomRButton [2].transform.FindChild ("SelectSprite").gameObject.SetActive (true);

		UISetting.Instance._timeCheck = false;
		StartCoroutine (WaitInfection());
	}

	IEnumerator WaitInfection() {
		_camCheck = true;
		yield return new WaitForSeconds(1);
		_tutorialgameObject10 = NGUITools.AddChild(_tutorial10.GetComponent<ColliderDisplayDamage>().child, tutorialUI10);
		UISetting.Instance._timeCheck = true;

		_hudPanel.depth = 12;
	}

	public void InfectionCreate() {
		UISetting.Instance.pointCount -= 250;

		UISetting.Instance.transform.GetComponent<ButtonSetting> ()._bottomRButton [2].transform.FindChild ("SelectSprite").gameObject.SetActive (false);
		UISetting.Instance.transform.GetComponent<ButtonSetting> ()._bottomRButton [2].GetComponent<ItemActionProgress> ()._remainTime = 0;


		GameObject _infectionToHud = SingletonDontDestroy<Util>.Instance.LoadPrefabInstance("Effects/3D_Buff_01");
		// The buff strength comes from the Rocket table row for _rocketAddictionLevel, which must
		// be a key of the map.
		_infectionToHud.transform.FindChild("3D_Buff_01").GetComponent<Infection> ()._plusInfection = TBL.DataTable.Rocket.map [VerifyManager.Instance._rocketAddictionLevel].Addiction;
		_infectionToHud.transform.parent = FxManager.Instance.transform;
		_infectionToHud.transform.position = _SpawnParticle.position;
		_infectionToHud.transform.localRotation = Quaternion.Euler(new Vector3(56.74f, 44.5f, 5.01f));
		SoundManager.Instance.PlaySound("Game/SFX_FireMagic_02");
		Destroy(_infectionToHud, 5f);

		StartCoroutine (WaitInfectionCreate());
	}

	IEnumerator WaitInfectionCreate() {
		// After 15 s, step 10 appears with text 14 and Attack spawns a zombie wave.
		yield return new WaitForSeconds(15);
		_tutorialBlind.GetComponent<TutorialEvent>()._tutorial10.SetActive(true);
		_tutorialBlind.GetComponent<TutorialEvent>()._tutorial10.transform.FindChild("PlaceHelp").GetComponent<UILabel>().text = Language.Instance.Tutorial(14);
		UISetting.Instance._timeCheck = true;
		Attack ();

	}



	public void MissileAttack() {
		UISetting.Instance.transform.GetComponent<ButtonSetting> ()._bottomRButton [3].transform.FindChild ("SelectSprite").gameObject.SetActive (true);
		
		UISetting.Instance._timeCheck = false;
		StartCoroutine (WaitMissileArrack ());
	}

	IEnumerator WaitMissileArrack() {
		_camCheck = true;
		yield return new WaitForSeconds(1);
		_tutorialgameObject11 = NGUITools.AddChild(_tutorial11.GetComponent<ColliderDisplayDamage>().child, tutorialUI11);
		UISetting.Instance._timeCheck = true;
		// Hides the step 10 panel once the missile prompt is placed.
		_tutorialBlind.GetComponent<TutorialEvent> ()._tutorial10.SetActive (false);

		_hudPanel.depth = 12;
	}

	public void MissileArrackCreate(){ // 미사일 투사체
		UISetting.Instance.pointCount -= 350;

		UISetting.Instance.transform.GetComponent<ButtonSetting> ()._bottomRButton [3].transform.FindChild ("SelectSprite").gameObject.SetActive (false);
		UISetting.Instance.transform.GetComponent<ButtonSetting> ()._bottomRButton [3].GetComponent<ItemActionProgress> ()._remainTime = 0;	

		GameObject _divisionBombToHud = SingletonDontDestroy<Util>.Instance.LoadPrefabInstance("Effects/MissileBomb");
		// Fixed 120 damage rather than a table value.
		_divisionBombToHud.GetComponent<BombEffect> ()._damage = 120;
		_divisionBombToHud.transform.parent = FxManager.Instance.transform;
		_divisionBombToHud.transform.position = _SpawnParticle.position;
		_divisionBombToHud.transform.localRotation = Quaternion.Euler (new Vector3 (56.74f, 44.5f, 5.01f));
		SoundManager.Instance.PlaySound ("Game/SFX_Explode_01");
		Destroy (_divisionBombToHud, 5f);

		// Hides the whole overlay, so no TutorialEvent panel shows until it is enabled again.
		_tutorialBlind.SetActive (false);
	}

	IEnumerator WaitMissileArrackCreate() {
		// Holds the final camera pose for one second, then shows step 11 with text 16.
		_finalCamCheck = true;
		yield return new WaitForSeconds (1f);
		_finalCamCheck = false;
		UISetting.Instance._timeCheck = true;
		_tutorialBlind.GetComponent<TutorialEvent>()._tutorial11.SetActive(true);
		_tutorialBlind.GetComponent<TutorialEvent>()._tutorial11.transform.FindChild("PlaceHelp").GetComponent<UILabel>().text = Language.Instance.Tutorial(16);
	}



	void Attack()
	{
		// One zombie per OutAttackManager spawn position: with four positions, four zombies.
		for (int i = 0; i < OutAttackManager.Instance._spawnPosition.Length; i++) {
			outAttackZombie = SingletonDontDestroy<Util>.Instance.LoadPrefabInstance("Zombie/Common/CommonZombie01");
			outAttackZombie.transform.position = OutAttackManager.Instance._spawnPosition[i].position;
			outAttackZombie.transform.parent = UnitManager.Instance.transform;
			outAttackZombie.GetComponent<ZombieAI>()._id = 0;
			outAttackZombie.GetComponent<ZombieAI>().kind = CharacterKind.Common;
			outAttackZombie.GetComponent<HP>()._level = 1;
			// Uses the death effect as a spawn flash at each zombie, removed after 3 s.
			GameObject _dieZombieToHud = SingletonDontDestroy<Util>.Instance.LoadPrefabInstance("Effects/3D_Dead_02");
			_dieZombieToHud.transform.parent = FxManager.Instance.transform;
			_dieZombieToHud.transform.position = outAttackZombie.transform.position + Vector3.up;
			Destroy(_dieZombieToHud, 3f);
			// HP, max HP and attack are each a third of the DataTableManager values for a common
			// zombie with these arguments.
			outAttackZombie.GetComponent<HP>()._maxHP = DataTableManager.Instance.HP(CharacterKind.Common, 0, 1) / 3;
			outAttackZombie.GetComponent<HP>()._hp = DataTableManager.Instance.HP(CharacterKind.Common, 0, 1) / 3;
			outAttackZombie.GetComponent<HP>()._attack = DataTableManager.Instance.Attack(CharacterKind.Common, 0, 1) / 3;

		}
		// Applies to every object tagged Zombie that has a ZombieAI, including ones that existed
		// before this wave.
		GameObject []targetzombie = GameObject.FindGameObjectsWithTag ("Zombie");
		for (int i = 0; i < targetzombie.Length; i++) {
			if (targetzombie [i].GetComponent<ZombieAI> ()) {
				targetzombie [i].GetComponent<ZombieAI> ()._playerAwayDistance = 100;
			}
		}

	}


	public void Tutorial01() { // 튜토리얼 1
		// Sets the rocket's max and current HP to 9999999 for the tutorial.
		PlayerManager.Instance._rocket.transform.FindChild("Rocket").GetComponent<HP>()._maxHP = 9999999;
		PlayerManager.Instance._rocket.transform.FindChild("Rocket").GetComponent<HP>()._hp = 9999999;

		StartCoroutine (WaitTutorial01 ());
		_tutorCheck01 = true;
	}

	IEnumerator WaitTutorial01() {
		// Creates the overlay first, because every later step reads its TutorialEvent.
		_tutorialBlind = NGUITools.AddChild(UISetting.Instance.gameObject, _blindTutor);

		yield return new WaitForSeconds(3);
		_tutorialBlind.GetComponent<TutorialEvent>()._tutorial02.SetActive(true);
		_tutorialBlind.GetComponent<TutorialEvent>()._tutorial02.transform.FindChild("PlaceHelp").GetComponent<UILabel>().text = Language.Instance.Tutorial(1);
		UISetting.Instance._timeCheck = true;
	}



	public void Tutorial02() {
		UISetting.Instance._timeCheck = false;
		StartCoroutine (WaitTutorial02 ());
		_tutorCheck02 = true;
	}

	IEnumerator WaitTutorial02() {
		yield return new WaitForSeconds(1);

		_tutorialBlind.GetComponent<TutorialEvent>()._tutorial03.SetActive(true);
		_tutorialBlind.GetComponent<TutorialEvent>()._tutorial03.transform.FindChild("PlaceHelp").GetComponent<UILabel>().text = Language.Instance.Tutorial(2);
		UISetting.Instance._timeCheck = true;
	}


	public void Tutorial03() {
		UISetting.Instance._timeCheck = false;
		StartCoroutine (WaitTutorial03 ());

		// Hides step 03 at once, while step 04 appears after 2 s.
		_tutorialBlind.GetComponent<TutorialEvent> ()._tutorial03.SetActive (false);
		_tutorCheck03 = true;
	}

	IEnumerator WaitTutorial03() {
		yield return new WaitForSeconds(2);
		_tutorialBlind.GetComponent<TutorialEvent>()._tutorial04.SetActive(true);
		_tutorialBlind.GetComponent<TutorialEvent>()._tutorial04.transform.FindChild("PlaceHelp").GetComponent<UILabel>().text = Language.Instance.Tutorial(3);
		UISetting.Instance._timeCheck = true;
	}



	public void Tutorial04() {
		UISetting.Instance._timeCheck = false;
		_tutorialBlind.GetComponent<TutorialEvent>()._tutorial04.SetActive(false);
		StartCoroutine (WaitTutorial04 ());
		_tutorCheck04 = true;
	}

	// 튜토리얼 5
	IEnumerator WaitTutorial04() {
		// Step 05 gets no label text and leaves _timeCheck as Tutorial04 set it.
		yield return new WaitForSeconds(1);
		_tutorialBlind.GetComponent<TutorialEvent>()._tutorial05.SetActive(true);
	}

	public void Tutorial05() {
		// Only clears _timeCheck.
		UISetting.Instance._timeCheck = false;
	}
}
