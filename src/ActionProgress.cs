/*
 * Runs one character-spawn button that has a cooldown and a point cost. Each frame, Update moves
 * _remainTime up toward _time. While cooling it shows a fill bar, and when ready it shows the
 * point label. The front overlay stays shown unless the button is ready and UISetting's point
 * count covers _point. ActionButton runs only when a rocket exists and the game is in Play. It
 * spends the points, restarts the cooldown, deselects item buttons the remaining points can't
 * cover, and spawns a configured common, rare or legend unit. A coroutine then places a ground
 * effect and plays a sound.
 */
using UnityEngine;
using System.Collections;

public class ActionProgress : MonoBehaviour
{
	/// <summary>
	/// Picks the prefab folder, unit list, speed column and saved level list that ActionButton
	/// uses.
	/// </summary>
	public CharacterKind _characterKind;
	/// <summary>
	/// Zero-based index. Prefab names and the Characters table use _id+1, so _id 0 loads
	/// CommonCharacter01 ({0:00} pads to two digits).
	/// </summary>
	public int _id;
	/// <summary>
	/// Cooldown length in seconds; _remainTime counts up to it.
	/// </summary>
	public float _time;
	public float _remainTime;
	public int _point;
	/// <summary>
	/// True while cooling down. Update rewrites it every frame, and ActionButton reads it to block
	/// a spend.
	/// </summary>
	public bool _check;
	public UISprite _progress;

	public UITexture _characterTexture;
	public UITexture _characterGrayTexture;

	public GameObject _progressBar;
	public GameObject _frontSprite;
	public UISprite _progressLine;
	public UILabel _pointLabel;

	public bool second;

	public ButtonSetting _buttonSetting;
	

	// Use this for initialization
	void Start () {
		_progressBar.SetActive (false);
		_pointLabel.gameObject.SetActive (true);
	}

	// Update is called once per frame
	void Update () {

		// Cooling down: with _time 10 and _remainTime 2.5 the bar fills to 0.25 and then grows by
		// deltaTime each frame.
		if (_time > _remainTime) 
		{
			_check = true;

			_progressBar.SetActive(true);
			_pointLabel.gameObject.SetActive(false);

			// The fill is computed before the increment, so the bar shows last frame's progress.
			_progressLine.fillAmount = _remainTime / _time;
			_remainTime += Time.deltaTime;

			_frontSprite.SetActive(true);
		}

		else if(_time <= _remainTime)
		{
			// _remainTime is left as it is, so the button stays ready until ActionButton zeroes
			// it.
			_check = false;

			_progressBar.SetActive(false);
			_pointLabel.gameObject.SetActive (true);
			
		}

		// The overlay is hidden only when the button is both ready and affordable.
		if (_check == false && _point <= UISetting.Instance.pointCount) {
			_frontSprite.SetActive(false);
		} else {

			_frontSprite.SetActive(true);
		}
	
	}

	public void ActionButton()
	{

		// Returns before any points are spent when the player has no rocket.
		if (PlayerManager.Instance._rocket == null) {

			return;
		}
	
		if (GameManager.Instance._gameState == GameState.Play) 
		{
			// The same ready-and-affordable test Update uses, so a click while the overlay is
			// shown does nothing.
			if(_check == false && _point <= UISetting.Instance.pointCount)
			{
				// Zeroing restarts the cooldown. If _time is 0, the next Update finds it already
				// elapsed.
				_remainTime = 0.0f;
				// Points are deducted before the loop, so the loop compares against what remains.
				UISetting.Instance.pointCount = UISetting.Instance.pointCount - _point;



				// Index 0 is skipped. Buttons no longer affordable after this spend lose their
				// selection and clear the matching flag: 1 healing, 2 infection, 3 attack.
				for(int i=0; i<_buttonSetting._bottomRButton.Length; i++)
				{
					if(i == 0)continue;


					
					// Every button past index 0 must carry ItemActionProgress. The test is strict,
					// so a cost equal to the remaining points stays selected.
					if(_buttonSetting._bottomRButton[i].GetComponent<ItemActionProgress>()._point > UISetting.Instance.pointCount)
					{
						_buttonSetting._bottomRButton[i].GetComponent<ItemActionProgress>()._selectSprite.gameObject.SetActive(false);

						if(i == 1)
						{
							SpawnPosition.Instance._healing = false;
						}

						if(i == 2)
						{
							SpawnPosition.Instance._infection = false;
						}

						if(i == 3)
						{
							SpawnPosition.Instance._attack = false;
						}
					}
				}
				
				if(_characterKind == CharacterKind.Common)
				{
					// The three branches differ only in folder, unit list, speed column and level
					// source.
					GameObject _unit = SingletonDontDestroy<Util>.Instance.LoadPrefabInstance(string.Format("Characters/Game/Common/CommonCharacter{0:00}", _id+1));

					PlayerManager.Instance._commonUnit.Add(_unit);

					// Placed 2 units above the spawn point and then parented; setting
					// transform.parent keeps this world position.
					_unit.transform.position = RocketPlace.Instance._spawnPosition.position + new Vector3(0, 2f, 0);
					
					_unit.transform.parent = SpawnPosition.Instance.geoSphere;


					_unit.GetComponent<CharacterAI>()._kind = CharacterKind.Common;
					_unit.GetComponent<CharacterAI>()._id = _id;
					_unit.GetComponent<CharacterAI>().walkSpeed = TBL.DataTable.Characters.map[_id+1].CommonSpeed;
					_unit.GetComponent<HP>()._level = SingletonDontDestroy<VerifyManager>.Instance._commonCharacter[_id].level;
					// _maxHP and _hp come from the same lookup, so the unit starts at full health.
					_unit.GetComponent<HP>()._maxHP = DataTableManager.Instance.HP(CharacterKind.Common, _id, SingletonDontDestroy<VerifyManager>.Instance._commonCharacter[_id].level);
					_unit.GetComponent<HP>()._hp = DataTableManager.Instance.HP(CharacterKind.Common, _id, SingletonDontDestroy<VerifyManager>.Instance._commonCharacter[_id].level);
					_unit.GetComponent<HP>()._attack = DataTableManager.Instance.Attack(CharacterKind.Common, _id, SingletonDontDestroy<VerifyManager>.Instance._commonCharacter[_id].level);

					StartCoroutine(SpawnEffectSound(_unit.transform));
				}
				else if(_characterKind == CharacterKind.Rare)
				{
					GameObject _unit = SingletonDontDestroy<Util>.Instance.LoadPrefabInstance(string.Format("Characters/Game/Rare/RareCharacter{0:00}", _id+1));

					PlayerManager.Instance._rareUnit.Add(_unit);
					
					_unit.transform.position = RocketPlace.Instance._spawnPosition.position + new Vector3(0, 2f, 0);
					
					_unit.transform.parent = SpawnPosition.Instance.geoSphere;

					_unit.GetComponent<CharacterAI>()._kind = CharacterKind.Rare;
					_unit.GetComponent<CharacterAI>()._id = _id;
					_unit.GetComponent<CharacterAI>().walkSpeed = TBL.DataTable.Characters.map[_id+1].RareSpeed;
					_unit.GetComponent<HP>()._level = SingletonDontDestroy<VerifyManager>.Instance._rareCharacter[_id].level;
					_unit.GetComponent<HP>()._maxHP = DataTableManager.Instance.HP(CharacterKind.Rare, _id, SingletonDontDestroy<VerifyManager>.Instance._rareCharacter[_id].level);
					_unit.GetComponent<HP>()._hp = DataTableManager.Instance.HP(CharacterKind.Rare, _id, SingletonDontDestroy<VerifyManager>.Instance._rareCharacter[_id].level);
					_unit.GetComponent<HP>()._attack = DataTableManager.Instance.Attack(CharacterKind.Rare, _id, SingletonDontDestroy<VerifyManager>.Instance._rareCharacter[_id].level);

					StartCoroutine(SpawnEffectSound(_unit.transform));
				}
				else if(_characterKind == CharacterKind.Legend)
				{
					GameObject _unit = SingletonDontDestroy<Util>.Instance.LoadPrefabInstance(string.Format("Characters/Game/Legend/LegendCharacter{0:00}", _id+1));

					PlayerManager.Instance._legendUnit.Add(_unit);
					
					_unit.transform.position = RocketPlace.Instance._spawnPosition.position + new Vector3(0, 2f, 0);
					
					_unit.transform.parent = SpawnPosition.Instance.geoSphere;

					_unit.GetComponent<CharacterAI>()._kind = CharacterKind.Legend;
					_unit.GetComponent<CharacterAI>()._id = _id;
					_unit.GetComponent<CharacterAI>().walkSpeed = TBL.DataTable.Characters.map[_id+1].LegendSpeed;
					_unit.GetComponent<HP>()._level = SingletonDontDestroy<VerifyManager>.Instance._legendCharacter[_id].level;
					_unit.GetComponent<HP>()._maxHP = DataTableManager.Instance.HP(CharacterKind.Legend, _id, SingletonDontDestroy<VerifyManager>.Instance._legendCharacter[_id].level);
					_unit.GetComponent<HP>()._hp = DataTableManager.Instance.HP(CharacterKind.Legend, _id, SingletonDontDestroy<VerifyManager>.Instance._legendCharacter[_id].level);
					_unit.GetComponent<HP>()._attack = DataTableManager.Instance.Attack(CharacterKind.Legend, _id, SingletonDontDestroy<VerifyManager>.Instance._legendCharacter[_id].level);

					StartCoroutine(SpawnEffectSound(_unit.transform));
				}
			}
		}

	}

	IEnumerator SpawnEffectSound(Transform unit)
	{
		// The short wait puts the effect on a later frame than the spawn.
		yield return new WaitForSeconds (0.001f);
		GameObject fx = SingletonDontDestroy<Util>.Instance.LoadPrefabInstance ("Effects/3D_GroundAttack_01");
		fx.transform.parent = FxManager.Instance.transform;
		// A destroyed unit compares false here, so the effect keeps its default position.
		if (unit) {
			fx.transform.position = unit.position;
			fx.transform.localRotation = unit.localRotation;
		}
		
		SoundManager.Instance.PlaySound ("Game/SFX_FireMagic_02", 0f);

		// The effect is removed five seconds after it appears.
		Destroy (fx, 5f);
	}
}
