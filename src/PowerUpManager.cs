/*
 * Builds and runs a character power-up screen with three NGUI grids (common, rare, legend), one
 * row per character slot, using the levels, coins and current planet held by the VerifyManager
 * singleton. OnEnable clones a row prefab for every owned slot and, in normal mode, a purchase row
 * for unowned common slots 1 to 4 once the planet is high enough; Update then recolours and
 * enables each row's button from the coin balance every frame. WaitLerp runs after each enable to
 * stage the reveal and wire the tab toggles. When _instantPowerUpCheck is set before activation,
 * the screen instead presents one incoming card with confirm and cancel buttons, scrolls to that
 * card's row, and ConfirmButton applies the level change and persists it to PlayerPrefs. OnDisable
 * destroys all rows, so each enable rebuilds the lists from current data.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.Advertisements;

/// <summary>
/// Works in two modes chosen by _instantPowerUpCheck: a browse mode where owned characters are
/// levelled and new common ones bought through row buttons, and an instant mode where a single card
/// from _characterKind and _characterId is accepted or declined.
/// </summary>
public class PowerUpManager : MonoBehaviour {

	// Power UI Object (Prefab 가져오기)
	public GameObject _infoWindow;
	/// <summary>
	/// Row prefab cloned under a grid for every row OnEnable or ConfirmButton creates; its
	/// PowerUpItem component carries the labels, button and price.
	/// </summary>
	public GameObject _powerUpItem;

	// 6성, 5성, 4성 Grid 가져오기
	Transform _commonPowerGrid;
	Transform _rarePowerGrid;
	Transform _legendPowerGrid;

	// Item Prefab 접근
	PowerUpItem[] _commonPowerUp;
	PowerUpItem[] _rarePowerUp;
	PowerUpItem[] _legendPowerUp;

	/// <summary>
	/// Row GameObjects kept in step with the component arrays so OnDisable can destroy every row it
	/// created.
	/// </summary>
	GameObject[] _commonObject;
	GameObject[] _rareObject;
	GameObject[] _legendObject;

	/// <summary>
	/// Awake fills this with a default text; WaitLerp replaces it in instant mode with one of two
	/// texts depending on whether the incoming character is already owned.
	/// </summary>
	public UILabel _descriptLabel;
	/// <summary>
	/// Shown and wired only in instant mode; ConfirmButton, CancelButton and OnDisable hide them
	/// again.
	/// </summary>
	public UIButton _confirmButton;
	public UIButton _cancelButton;
	/// <summary>
	/// Card display shown alongside the confirm and cancel buttons in instant mode.
	/// </summary>
	public GameObject _newCard;

	// 중복 캐릭터가 보관함에서 넘어 왔을때 Index
	public int _characterId;
	public string _characterKind;

	// 카드가 나타날 때 연출
	public TweenPosition[] _tweenPosition;

	/// <summary>
	/// Read only when UIManager's instant kind is "Depository", to remove that manager's selected
	/// storage entry on confirm.
	/// </summary>
	public DepositoryManager _depositoryManager;
	/// <summary>
	/// Read by OnEnable, so it has to be set before the object becomes active; WaitLerp clears it
	/// after the reveal, and ConfirmButton, CancelButton and OnDisable clear it too.
	/// </summary>
	public bool _instantPowerUpCheck = false;
	/// <summary>
	/// Entry removed from the kind's storage collection by ConfirmButton once the card is accepted.
	/// </summary>
	public VerifyManager.Storage _storage;
	/// <summary>
	/// PlayerPrefs key deleted at the start of ConfirmButton, whatever the character's level;
	/// CancelButton leaves it in place.
	/// </summary>
	public string _storageKey;

	/// <summary>
	/// While true, Update rewrites the three scroll panels' alpha each frame; set for 0.3 s by
	/// WaitLerp and for 0.5 s by WaitLerp2.
	/// </summary>
	bool _check = false;

	// 6, 5, 4 성 분류하기
	UIToggle _commonTogle;
	UIToggle _rareTogle;
	UIToggle _legendTogle;

	void Awake()
	{
		// Default description text, set once; WaitLerp may overwrite it in instant mode and
		// nothing here restores it, so a later browse-mode enable keeps whatever text was set
		// last.
		_descriptLabel.text = Language.Instance.StringLocal(43);

		// Paths are relative to this object, so the prefab hierarchy under TopAnchor/Panel must
		// keep these names or FindChild returns null and GetComponent throws.
		_commonTogle = transform.FindChild("TopAnchor/Panel/CommonButton").GetComponent<UIToggle>();
		_rareTogle = transform.FindChild("TopAnchor/Panel/RareButton").GetComponent<UIToggle>();
		_legendTogle = transform.FindChild ("TopAnchor/Panel/LegendButton").GetComponent<UIToggle>();
	}

	/// <summary>
	/// Localises the three tab labels once; Start runs after the first OnEnable, so the labels are
	/// set before the tabs are revealed by WaitLerp.
	/// </summary>
	void Start() {
		transform.FindChild ("TopAnchor/Panel/CommonButton/Label").GetComponent<UILabel> ().text = Language.Instance.StringLocal (103);
		transform.FindChild ("TopAnchor/Panel/RareButton/Label").GetComponent<UILabel> ().text = Language.Instance.StringLocal (104);
		transform.FindChild ("TopAnchor/Panel/LegendButton/Label").GetComponent<UILabel> ().text = Language.Instance.StringLocal (105);
	}

	/// <summary>
	/// Runs every frame so button colours and colliders follow the coin balance as it changes.
	/// In instant mode nothing here runs until WaitLerp clears the flag; the card view's level
	/// buttons stay hidden either way.
	/// </summary>
	void Update() {
		// Mathf.Lerp clamps its factor to 0..1, so the alpha lands between 0.995 and 1; for
		// example at 60 fps the factor is about 0.083 and the alpha about 0.9954, and at 5 fps or
		// slower it is exactly 1.
		if (_check == true) {
			transform.FindChild ("CenterAnchor/CommonScrollView").GetComponent<UIPanel> ().alpha = Mathf.Lerp (0.995f, 1.0f, Time.deltaTime * 5.0f);
			transform.FindChild ("CenterAnchor/RareScrollView").GetComponent<UIPanel> ().alpha = Mathf.Lerp (0.995f, 1.0f, Time.deltaTime * 5.0f);
			transform.FindChild ("CenterAnchor/LegendScrollView").GetComponent<UIPanel> ().alpha = Mathf.Lerp (0.995f, 1.0f, Time.deltaTime * 5.0f);
		}

		// The item arrays used below are allocated in OnEnable and nulled in OnDisable; Update
		// only runs while enabled, so they are always allocated here.
		if (_instantPowerUpCheck == false) {
			for (int i = 0; i < _commonPowerUp.Length; i++) {
				// Level 0 means not yet owned. Only common slots 1 to 4 can be bought here, and
				// each is checked on every planet from which OnEnable offers it (2, 4, 6 or 8 on).
				// The card view builds no sale rows, so unowned slots without a row are skipped.
				if (SingletonDontDestroy<VerifyManager>.Instance._commonCharacter [i].level == 0 && _commonPowerUp [i] != null) {

					if (SingletonDontDestroy<VerifyManager>.Instance._currentPlanet >= 2 && SingletonDontDestroy<VerifyManager>.Instance._commonCharacter [1].level == 0) {
						if (SingletonDontDestroy<VerifyManager>.Instance._coin >= _commonPowerUp [1]._price) {
							_commonPowerUp [1]._powerButton.transform.FindChild ("Background").GetComponent<UISprite> ().spriteName = "OrangeButton";
							_commonPowerUp [1]._powerButton.GetComponent<BoxCollider> ().enabled = true;
						} else {
							_commonPowerUp [1]._powerButton.transform.FindChild ("Background").GetComponent<UISprite> ().spriteName = "GrayButton";
							_commonPowerUp [1]._powerButton.GetComponent<BoxCollider> ().enabled = false;
						}
					}

					if (SingletonDontDestroy<VerifyManager>.Instance._currentPlanet >= 4 && SingletonDontDestroy<VerifyManager>.Instance._commonCharacter [2].level == 0) {
						if (SingletonDontDestroy<VerifyManager>.Instance._coin >= _commonPowerUp [2]._price) {
							_commonPowerUp [2]._powerButton.transform.FindChild ("Background").GetComponent<UISprite> ().spriteName = "OrangeButton";
							_commonPowerUp [2]._powerButton.GetComponent<BoxCollider> ().enabled = true;
						} else {
							_commonPowerUp [2]._powerButton.transform.FindChild ("Background").GetComponent<UISprite> ().spriteName = "GrayButton";
							_commonPowerUp [2]._powerButton.GetComponent<BoxCollider> ().enabled = false;
						}
					}

					if (SingletonDontDestroy<VerifyManager>.Instance._currentPlanet >= 6 && SingletonDontDestroy<VerifyManager>.Instance._commonCharacter [3].level == 0) {
						if (SingletonDontDestroy<VerifyManager>.Instance._coin >= _commonPowerUp [3]._price) {
							_commonPowerUp [3]._powerButton.transform.FindChild ("Background").GetComponent<UISprite> ().spriteName = "OrangeButton";
							_commonPowerUp [3]._powerButton.GetComponent<BoxCollider> ().enabled = true;
						} else {
							_commonPowerUp [3]._powerButton.transform.FindChild ("Background").GetComponent<UISprite> ().spriteName = "GrayButton";
							_commonPowerUp [3]._powerButton.GetComponent<BoxCollider> ().enabled = false;
						}
					}

					if (SingletonDontDestroy<VerifyManager>.Instance._currentPlanet >= 8 && SingletonDontDestroy<VerifyManager>.Instance._commonCharacter [4].level == 0) {
						if (SingletonDontDestroy<VerifyManager>.Instance._coin >= _commonPowerUp [4]._price) {
							_commonPowerUp [4]._powerButton.transform.FindChild ("Background").GetComponent<UISprite> ().spriteName = "OrangeButton";
							_commonPowerUp [4]._powerButton.GetComponent<BoxCollider> ().enabled = true;
						} else {
							_commonPowerUp [4]._powerButton.transform.FindChild ("Background").GetComponent<UISprite> ().spriteName = "GrayButton";
							_commonPowerUp [4]._powerButton.GetComponent<BoxCollider> ().enabled = false;
						}
					}

				} else if (SingletonDontDestroy<VerifyManager>.Instance._commonCharacter [i].level > 0 && SingletonDontDestroy<VerifyManager>.Instance._commonCharacter [i].level < 10) {
					// Levels 1 to 9 can still be raised: the button turns orange and clickable
					// when the coin balance covers the row's cached _price, gray and unclickable
					// otherwise. For example, with _price 1,500 and 1,499 coins the button stays
					// gray.
					if (SingletonDontDestroy<VerifyManager>.Instance._coin >= _commonPowerUp [i]._price) {
						_commonPowerUp [i]._powerButton.transform.FindChild ("Background").GetComponent<UISprite> ().spriteName = "OrangeButton";
						_commonPowerUp [i]._powerButton.GetComponent<BoxCollider> ().enabled = true;
					} else {
						_commonPowerUp [i]._powerButton.transform.FindChild ("Background").GetComponent<UISprite> ().spriteName = "GrayButton";
						_commonPowerUp [i]._powerButton.GetComponent<BoxCollider> ().enabled = false;
					}
				} else if (SingletonDontDestroy<VerifyManager>.Instance._commonCharacter [i].level == 10) {
					// Level 10 is treated as the cap: the button is locked, the level label is
					// replaced with a two-part localised text, and the coin label and coin sprite
					// are hidden. This runs every frame, so it also catches a row that reaches
					// level 10 while open.
					_commonPowerUp [i]._powerButton.transform.FindChild ("Background").GetComponent<UISprite> ().spriteName = "GrayButton";
					_commonPowerUp [i]._powerButton.GetComponent<BoxCollider> ().enabled = false;
					_commonPowerUp [i]._levelLabel.text = Language.Instance.StringLocal (96) + " " + Language.Instance.StringLocal (11);
					_commonPowerUp [i]._coinLabel.gameObject.SetActive (false);
					_commonPowerUp [i].transform.FindChild ("CoinUISprite").gameObject.SetActive (false);
				}
			}

			// Rare and legend rows exist only for owned slots, so level-0 slots fall through both
			// branches and are never touched.
			for (int i = 0; i < _rarePowerUp.Length; i++) {
				if (SingletonDontDestroy<VerifyManager>.Instance._rareCharacter [i].level > 0 && SingletonDontDestroy<VerifyManager>.Instance._rareCharacter [i].level < 10) {
					if (SingletonDontDestroy<VerifyManager>.Instance._coin >= _rarePowerUp [i]._price) {
						_rarePowerUp [i]._powerButton.transform.FindChild ("Background").GetComponent<UISprite> ().spriteName = "OrangeButton";
						_rarePowerUp [i]._powerButton.GetComponent<BoxCollider> ().enabled = true;
					} else {
						_rarePowerUp [i]._powerButton.transform.FindChild ("Background").GetComponent<UISprite> ().spriteName = "GrayButton";
						_rarePowerUp [i]._powerButton.GetComponent<BoxCollider> ().enabled = false;
					}
				} else if (SingletonDontDestroy<VerifyManager>.Instance._rareCharacter [i].level == 10) {
					_rarePowerUp [i]._powerButton.transform.FindChild ("Background").GetComponent<UISprite> ().spriteName = "GrayButton";
					_rarePowerUp [i]._powerButton.GetComponent<BoxCollider> ().enabled = false;
					_rarePowerUp [i]._levelLabel.text = Language.Instance.StringLocal (96) + " " + Language.Instance.StringLocal (11);
					_rarePowerUp [i]._coinLabel.gameObject.SetActive (false);
					_rarePowerUp [i].transform.FindChild ("CoinUISprite").gameObject.SetActive (false);
				}
			}

			for (int i = 0; i < _legendPowerUp.Length; i++) {
				if (SingletonDontDestroy<VerifyManager>.Instance._legendCharacter [i].level > 0 && SingletonDontDestroy<VerifyManager>.Instance._legendCharacter [i].level < 10) {
					if (SingletonDontDestroy<VerifyManager>.Instance._coin >= _legendPowerUp [i]._price) {
						_legendPowerUp [i]._powerButton.transform.FindChild ("Background").GetComponent<UISprite> ().spriteName = "OrangeButton";
						_legendPowerUp [i]._powerButton.GetComponent<BoxCollider> ().enabled = true;
					} else {
						_legendPowerUp [i]._powerButton.transform.FindChild ("Background").GetComponent<UISprite> ().spriteName = "GrayButton";
						_legendPowerUp [i]._powerButton.GetComponent<BoxCollider> ().enabled = false;
					}
				} else if (SingletonDontDestroy<VerifyManager>.Instance._legendCharacter [i].level == 10) {
					_legendPowerUp [i]._powerButton.transform.FindChild ("Background").GetComponent<UISprite> ().spriteName = "GrayButton";
					_legendPowerUp [i]._powerButton.GetComponent<BoxCollider> ().enabled = false;
					_legendPowerUp [i]._levelLabel.text = Language.Instance.StringLocal (96) + " " + Language.Instance.StringLocal (11);
					_legendPowerUp [i]._coinLabel.gameObject.SetActive (false);
					_legendPowerUp [i].transform.FindChild ("CoinUISprite").gameObject.SetActive (false);
				}
			}
		}
	}

	/// <summary>
	/// Rebuilds the three lists from scratch on every activation; OnDisable destroyed the previous
	/// rows, so nothing is reused between openings.
	/// </summary>
	void OnEnable() {
		// Cached here rather than in Awake; WaitLerp and ConfirmButton use these transforms after
		// this point.
		_commonPowerGrid = transform.FindChild("CenterAnchor/CommonScrollView/UIGrid");
		_rarePowerGrid = transform.FindChild("CenterAnchor/RareScrollView/UIGrid");
		_legendPowerGrid = transform.FindChild("CenterAnchor/LegendScrollView/UIGrid");

		// Sized to the full slot count so a row's array index equals its character slot, which
		// ConfirmButton and WaitLerp rely on when they look rows up by _characterId.
		_commonPowerUp = new PowerUpItem[SingletonDontDestroy<VerifyManager>.Instance._commonCharacter.Length];
		_commonObject = new GameObject[SingletonDontDestroy<VerifyManager>.Instance._commonCharacter.Length];

		// First pass: one row per owned common slot, filled with the slot's texture, name, level
		// and upgrade price for its current level.
		for (int i = 0; i < _commonPowerUp.Length; i++) {
			// Level 0 marks an unowned slot; those get no row in this pass.
			if (SingletonDontDestroy<VerifyManager>.Instance._commonCharacter [i].level > 0) {
				_commonObject [i] = NGUITools.AddChild (_commonPowerGrid.gameObject, _powerUpItem);
				_commonObject [i].name = "PowerUpItem" + i.ToString ();
				_commonPowerUp [i] = _commonObject [i].GetComponent<PowerUpItem> ();
				// Sprite names set the tier colour: sky blue for common, plain for rare, red for
				// legend.
				_commonPowerUp [i]._backSprite.spriteName = "ItemButtonSkyBlue";
				_commonPowerUp [i]._characterTexture.mainTexture = CharacterTexture.Instance._commonCharacters [i];
				// Name lookups take a 1-based number, so slot 0 is named by CommonCharacters(1),
				// slot 2 by CommonCharacters(3), and so on.
				_commonPowerUp [i]._nameLabel.text = Language.Instance.CommonCharacters (i + 1);
				_commonPowerUp [i]._levelLabel.text = Language.Instance.StringLocal (9) + " " + SingletonDontDestroy<VerifyManager>.Instance._commonCharacter [i].level.ToString ();
				// The price is fetched twice, once formatted with group separators for the label
				// and once stored in _price, which Update compares against the coin balance.
				_commonPowerUp [i]._coinLabel.text = DataTableManager.Instance.Price (CharacterKind.Common, i, SingletonDontDestroy<VerifyManager>.Instance._commonCharacter [i].level).ToString ("N0");
				_commonPowerUp [i]._price = DataTableManager.Instance.Price (CharacterKind.Common, i, SingletonDontDestroy<VerifyManager>.Instance._commonCharacter [i].level);
				_commonPowerUp [i]._characterkind = CharacterKind.Common;
				_commonPowerUp [i]._id = i;
				_commonPowerUp [i]._powerUpManager = this;
				_commonPowerUp [i]._level = SingletonDontDestroy<VerifyManager>.Instance._commonCharacter [i].level;
				_commonPowerUp [i]._powerButton.transform.FindChild ("Label").GetComponent<UILabel> ().text = Language.Instance.StringLocal(83);

				// In instant mode rows are display only, so their level buttons are hidden.
				if (_instantPowerUpCheck == true) {
					_commonPowerUp [i]._powerButton.gameObject.SetActive (false);
				}
			}
		}

		// Purchase rows for common slots 1 to 4 are added only in browse mode, each unlocked at
		// planet 2, 4, 6 or 8 respectively and only while still unowned. Slot 0 never gets a
		// purchase row.
		if (_instantPowerUpCheck == false) {
			// For example at planet 5 with slots 1 and 2 unowned, rows for both are added, while
			// slot 3 needs planet 6 and is skipped.
			if (SingletonDontDestroy<VerifyManager>.Instance._currentPlanet >= 2 && SingletonDontDestroy<VerifyManager>.Instance._commonCharacter [1].level == 0) {
				_commonObject [1] = NGUITools.AddChild (_commonPowerGrid.gameObject, _powerUpItem);
				_commonObject [1].name = "PowerUpItem" + 1.ToString ();
				_commonPowerUp [1] = _commonObject [1].GetComponent<PowerUpItem> ();
				_commonPowerUp [1]._backSprite.spriteName = "ItemButtonSkyBlue";
				_commonPowerUp [1]._characterTexture.mainTexture = CharacterTexture.Instance._commonCharacters [1];
				_commonPowerUp [1]._nameLabel.text = Language.Instance.CommonCharacters (2);
				_commonPowerUp [1]._levelLabel.text = Language.Instance.StringLocal (81);
				// Purchase rows take their price from the BuyCharacter table keyed by slot number,
				// not from the upgrade price table used for owned rows.
				_commonPowerUp [1]._coinLabel.text = TBL.DataTable.BuyCharacter.map [1].BuyCharacter.ToString ("N0");
				_commonPowerUp [1]._price = TBL.DataTable.BuyCharacter.map [1].BuyCharacter;
				_commonPowerUp [1]._characterkind = CharacterKind.Common;
				_commonPowerUp [1]._id = 1;
				_commonPowerUp [1]._powerUpManager = this;
				_commonPowerUp [1]._level = SingletonDontDestroy<VerifyManager>.Instance._commonCharacter [1].level;
				// The button label on purchase rows differs from the upgrade label set for owned
				// rows.
				_commonPowerUp [1].transform.FindChild("PowerUpButton/Label").GetComponent<UILabel> ().text = Language.Instance.StringLocal (82);
			}

			if (SingletonDontDestroy<VerifyManager>.Instance._currentPlanet >= 4 && SingletonDontDestroy<VerifyManager>.Instance._commonCharacter [2].level == 0) {
				_commonObject [2] = NGUITools.AddChild (_commonPowerGrid.gameObject, _powerUpItem);
				_commonObject [2].name = "PowerUpItem" + 2.ToString ();
				_commonPowerUp [2] = _commonObject [2].GetComponent<PowerUpItem> ();
				_commonPowerUp [2]._backSprite.spriteName = "ItemButtonSkyBlue";
				_commonPowerUp [2]._characterTexture.mainTexture = CharacterTexture.Instance._commonCharacters [2];
				_commonPowerUp [2]._nameLabel.text = Language.Instance.CommonCharacters (3);
				_commonPowerUp [2]._levelLabel.text = Language.Instance.StringLocal (81);
				_commonPowerUp [2]._coinLabel.text = TBL.DataTable.BuyCharacter.map [2].BuyCharacter.ToString ("N0");
				_commonPowerUp [2]._price = TBL.DataTable.BuyCharacter.map [2].BuyCharacter;
				_commonPowerUp [2]._characterkind = CharacterKind.Common;
				_commonPowerUp [2]._id = 2;
				_commonPowerUp [2]._powerUpManager = this;
				_commonPowerUp [2]._level = SingletonDontDestroy<VerifyManager>.Instance._commonCharacter [2].level;
				_commonPowerUp [2].transform.FindChild("PowerUpButton/Label").GetComponent<UILabel> ().text = Language.Instance.StringLocal (82);
			}

			if (SingletonDontDestroy<VerifyManager>.Instance._currentPlanet >= 6 && SingletonDontDestroy<VerifyManager>.Instance._commonCharacter [3].level == 0) {
				_commonObject [3] = NGUITools.AddChild (_commonPowerGrid.gameObject, _powerUpItem);
				_commonObject [3].name = "PowerUpItem" + 3.ToString ();
				_commonPowerUp [3] = _commonObject [3].GetComponent<PowerUpItem> ();
				_commonPowerUp [3]._backSprite.spriteName = "ItemButtonSkyBlue";
				_commonPowerUp [3]._characterTexture.mainTexture = CharacterTexture.Instance._commonCharacters [3];
				_commonPowerUp [3]._nameLabel.text = Language.Instance.CommonCharacters (4);
				_commonPowerUp [3]._levelLabel.text = Language.Instance.StringLocal (81);
				_commonPowerUp [3]._coinLabel.text = TBL.DataTable.BuyCharacter.map [3].BuyCharacter.ToString ("N0");
				_commonPowerUp [3]._price = TBL.DataTable.BuyCharacter.map [3].BuyCharacter;
				_commonPowerUp [3]._characterkind = CharacterKind.Common;
				_commonPowerUp [3]._id = 3;
				_commonPowerUp [3]._powerUpManager = this;
				_commonPowerUp [3]._level = SingletonDontDestroy<VerifyManager>.Instance._commonCharacter [3].level;
				_commonPowerUp [3].transform.FindChild("PowerUpButton/Label").GetComponent<UILabel> ().text = Language.Instance.StringLocal (82);
			}

			if (SingletonDontDestroy<VerifyManager>.Instance._currentPlanet >= 8 && SingletonDontDestroy<VerifyManager>.Instance._commonCharacter [4].level == 0) {
				_commonObject [4] = NGUITools.AddChild (_commonPowerGrid.gameObject, _powerUpItem);
				_commonObject [4].name = "PowerUpItem" + 4.ToString ();
				_commonPowerUp [4] = _commonObject [4].GetComponent<PowerUpItem> ();
				_commonPowerUp [4]._backSprite.spriteName = "ItemButtonSkyBlue";
				_commonPowerUp [4]._characterTexture.mainTexture = CharacterTexture.Instance._commonCharacters [4];
				_commonPowerUp [4]._nameLabel.text = Language.Instance.CommonCharacters (5);
				_commonPowerUp [4]._levelLabel.text = Language.Instance.StringLocal (81);
				_commonPowerUp [4]._coinLabel.text = TBL.DataTable.BuyCharacter.map [4].BuyCharacter.ToString ("N0");
				_commonPowerUp [4]._price = TBL.DataTable.BuyCharacter.map [4].BuyCharacter;
				_commonPowerUp [4]._characterkind = CharacterKind.Common;
				_commonPowerUp [4]._id = 4;
				_commonPowerUp [4]._powerUpManager = this;
				_commonPowerUp [4]._level = SingletonDontDestroy<VerifyManager>.Instance._commonCharacter [4].level;
				_commonPowerUp [4].transform.FindChild("PowerUpButton/Label").GetComponent<UILabel> ().text = Language.Instance.StringLocal (82);
			}
		}

		// Same pattern for rare slots, but there is no purchase pass: unowned rare slots never get
		// a row here.
		_rarePowerUp = new PowerUpItem[SingletonDontDestroy<VerifyManager>.Instance._rareCharacter.Length];
		_rareObject = new GameObject[SingletonDontDestroy<VerifyManager>.Instance._rareCharacter.Length];

		// Each owned rare slot gets its row in slot order, so the grid shows owned characters in
		// slot order.
		for (int i = 0; i < _rarePowerUp.Length; i++) {
			if (SingletonDontDestroy<VerifyManager>.Instance._rareCharacter [i].level > 0) {
				_rareObject [i] = NGUITools.AddChild (_rarePowerGrid.gameObject, _powerUpItem);
				_rareObject [i].name = "PowerUpItem" + i.ToString ();
				_rarePowerUp [i] = _rareObject [i].GetComponent<PowerUpItem> ();
				_rarePowerUp [i]._backSprite.spriteName = "ItemButton";
				_rarePowerUp [i]._characterTexture.mainTexture = CharacterTexture.Instance._rareCharacters [i];
				_rarePowerUp [i]._nameLabel.text = Language.Instance.RareCharacters (i + 1);
				_rarePowerUp [i]._levelLabel.text = Language.Instance.StringLocal (9) + " " + SingletonDontDestroy<VerifyManager>.Instance._rareCharacter [i].level.ToString ();
				_rarePowerUp [i]._coinLabel.text = DataTableManager.Instance.Price (CharacterKind.Rare, i, SingletonDontDestroy<VerifyManager>.Instance._rareCharacter [i].level).ToString ("N0");
				_rarePowerUp [i]._price = DataTableManager.Instance.Price (CharacterKind.Rare, i, SingletonDontDestroy<VerifyManager>.Instance._rareCharacter [i].level);
				_rarePowerUp [i]._characterkind = CharacterKind.Rare;
				_rarePowerUp [i]._id = i;
				_rarePowerUp [i]._powerUpManager = this;
				_rarePowerUp [i]._level = SingletonDontDestroy<VerifyManager>.Instance._rareCharacter [i].level;
				_rarePowerUp [i]._powerButton.transform.FindChild ("Label").GetComponent<UILabel> ().text = Language.Instance.StringLocal(83);

				if (_instantPowerUpCheck == true) {
					_rarePowerUp [i]._powerButton.gameObject.SetActive (false);
				}
			}
		}

		// Legend rows follow the same rule as rare rows: only owned slots, no purchase rows.
		_legendPowerUp = new PowerUpItem[SingletonDontDestroy<VerifyManager>.Instance._legendCharacter.Length];
		_legendObject = new GameObject[SingletonDontDestroy<VerifyManager>.Instance._legendCharacter.Length];

		for (int i = 0; i < _legendPowerUp.Length; i++) {
			if (SingletonDontDestroy<VerifyManager>.Instance._legendCharacter [i].level > 0) {
				_legendObject [i] = NGUITools.AddChild (_legendPowerGrid.gameObject, _powerUpItem);
				_legendObject [i].name = "PowerUpItem" + i.ToString ();
				_legendPowerUp [i] = _legendObject [i].GetComponent<PowerUpItem> ();
				_legendPowerUp [i]._backSprite.spriteName = "ItemButtonRed";
				_legendPowerUp [i]._characterTexture.mainTexture = CharacterTexture.Instance._legendCharacters [i];
				_legendPowerUp [i]._nameLabel.text = Language.Instance.LegendCharacters (i + 1);
				_legendPowerUp [i]._levelLabel.text = Language.Instance.StringLocal (9) + " " + SingletonDontDestroy<VerifyManager>.Instance._legendCharacter [i].level.ToString ();
				_legendPowerUp [i]._coinLabel.text = DataTableManager.Instance.Price (CharacterKind.Legend, i, SingletonDontDestroy<VerifyManager>.Instance._legendCharacter [i].level).ToString ("N0");
				_legendPowerUp [i]._price = DataTableManager.Instance.Price (CharacterKind.Legend, i, SingletonDontDestroy<VerifyManager>.Instance._legendCharacter [i].level);
				_legendPowerUp [i]._characterkind = CharacterKind.Legend;
				_legendPowerUp [i]._id = i;
				_legendPowerUp [i]._powerUpManager = this;
				_legendPowerUp [i]._level = SingletonDontDestroy<VerifyManager>.Instance._legendCharacter [i].level;
				_legendPowerUp [i]._powerButton.transform.FindChild ("Label").GetComponent<UILabel> ().text = Language.Instance.StringLocal(83);

				if (_instantPowerUpCheck == true) {
					_legendPowerUp [i]._powerButton.gameObject.SetActive (false);
				}
			}
		}

		// Handlers are cleared before adding so repeated activations in instant mode leave exactly
		// one ConfirmButton and one CancelButton handler.
		if (_instantPowerUpCheck == true) {
			_confirmButton.onClick.Clear ();
			_confirmButton.onClick.Add (new EventDelegate (ConfirmButton));
			_cancelButton.onClick.Clear ();
			_cancelButton.onClick.Add (new EventDelegate (CancelButton));

			// The card and both buttons appear immediately, while the list reveal continues in
			// WaitLerp.
			_newCard.SetActive (true);

			_confirmButton.gameObject.SetActive (true);
			_cancelButton.gameObject.SetActive (true);
		}

		// Started last so it sees the rows built above and the final value of
		// _instantPowerUpCheck.
		StartCoroutine (WaitLerp ());
	}

	// Power Up Item 분류하기 4, 5, 6성
	public void KindWindow(string _kind) {
		// Exactly one scroll view is left visible for a known kind; any other string changes
		// nothing.
		if (_kind == "Common") {
			transform.FindChild ("CenterAnchor/CommonScrollView").gameObject.SetActive (true);
			transform.FindChild ("CenterAnchor/RareScrollView").gameObject.SetActive (false);
			transform.FindChild ("CenterAnchor/LegendScrollView").gameObject.SetActive (false);
		} else if (_kind == "Rare") {
			transform.FindChild ("CenterAnchor/CommonScrollView").gameObject.SetActive (false);
			transform.FindChild ("CenterAnchor/RareScrollView").gameObject.SetActive (true);
			transform.FindChild ("CenterAnchor/LegendScrollView").gameObject.SetActive (false);
		} else if (_kind == "Legend") {
			transform.FindChild ("CenterAnchor/CommonScrollView").gameObject.SetActive (false);
			transform.FindChild ("CenterAnchor/RareScrollView").gameObject.SetActive (false);
			transform.FindChild ("CenterAnchor/LegendScrollView").gameObject.SetActive (true);
		}
	}

	// 파워업 집입 부분 보여질 때 연출
	IEnumerator WaitLerp() {
		// Short delay before the reveal; a disable during this wait stops the coroutine along with
		// the object.
		yield return new WaitForSeconds (0.1f);

		// Turns on the per-frame alpha writes in Update for the next 0.3 s.
		_check = true;

		// Grid layout is switched on only after OnEnable has added all rows.
		_commonPowerGrid.GetComponent<UIGrid> ().enabled = true;
		_rarePowerGrid.GetComponent<UIGrid> ().enabled = true;
		_legendPowerGrid.GetComponent<UIGrid> ().enabled = true;

		yield return new WaitForSeconds (0.3f);

		// Scroll positions and clip offsets are reset together so each list starts at its first
		// row; instant mode later replaces this for the card's list, which is why the scroll step
		// comes after this reset.
		_check = false;
		transform.FindChild ("CenterAnchor/CommonScrollView").localPosition = new Vector2 (0, 0);
		transform.FindChild ("CenterAnchor/RareScrollView").localPosition = new Vector2 (0, 0);
		transform.FindChild ("CenterAnchor/LegendScrollView").localPosition = new Vector2 (0, 0);

		transform.FindChild ("CenterAnchor/CommonScrollView").GetComponent<UIPanel> ().clipOffset = Vector2.zero;
		transform.FindChild ("CenterAnchor/RareScrollView").GetComponent<UIPanel> ().clipOffset = Vector2.zero;
		transform.FindChild ("CenterAnchor/LegendScrollView").GetComponent<UIPanel> ().clipOffset = Vector2.zero;

		// The tab buttons below appear one after another, 0.1 s apart.
		yield return new WaitForSeconds (0.1f);

		// Tabs and toggle handlers are only set up in browse mode; in instant mode the tabs stay
		// as they were.
		if (_instantPowerUpCheck == false) {
			// The tab is activated once any slot of this kind is owned; the loop keeps going after
			// a match, which only repeats the same SetActive call. Tabs are never hidden here.
			for (int i = 0; i < SingletonDontDestroy<VerifyManager>.Instance._commonCharacter.Length; i++) {
				if (SingletonDontDestroy<VerifyManager>.Instance._commonCharacter [i].level > 0) {
					transform.FindChild ("TopAnchor/Panel/CommonButton").gameObject.SetActive (true);
				}
			}

			yield return new WaitForSeconds (0.1f);

			for (int i = 0; i < SingletonDontDestroy<VerifyManager>.Instance._rareCharacter.Length; i++) {
				if (SingletonDontDestroy<VerifyManager>.Instance._rareCharacter [i].level > 0) {
					transform.FindChild ("TopAnchor/Panel/RareButton").gameObject.SetActive (true);
				}
			}

			yield return new WaitForSeconds (0.1f);

			for (int i = 0; i < SingletonDontDestroy<VerifyManager>.Instance._legendCharacter.Length; i++) {
				if (SingletonDontDestroy<VerifyManager>.Instance._legendCharacter [i].level > 0) {
					transform.FindChild ("TopAnchor/Panel/LegendButton").gameObject.SetActive (true);
				}
			}

			yield return new WaitForSeconds (0.1f);

			// Clearing first keeps handlers from stacking up across repeated enables.
			_commonTogle.onChange.Clear();
			_rareTogle.onChange.Clear();
			_legendTogle.onChange.Clear ();

			// ClickSound runs before each toggle's UIToggledObjects.Toggle, so the sound and the
			// alpha window start as the tab changes.
			_commonTogle.onChange.Add(new EventDelegate(ClickSound));
			_rareTogle.onChange.Add(new EventDelegate(ClickSound));
			_legendTogle.onChange.Add (new EventDelegate (ClickSound));

			_commonTogle.onChange.Add(new EventDelegate(_commonTogle.GetComponent<UIToggledObjects> ().Toggle));
			_rareTogle.onChange.Add(new EventDelegate(_rareTogle.GetComponent<UIToggledObjects> ().Toggle));
			_legendTogle.onChange.Add(new EventDelegate(_legendTogle.GetComponent<UIToggledObjects> ().Toggle));
		}

		// Instant-mode finish, about 0.5 s after activation: clears the flag so Update starts
		// recolouring buttons, sets the description, and scrolls to the incoming card's row.
		if (_instantPowerUpCheck == true) {
			// Cleared before the scroll work, so Update resumes even if no row is found below.
			_instantPowerUpCheck = false;

			// The description picks one text if the character is already owned (level above 0) and
			// another if this card would be its first copy.
			if (_characterKind == "Common") {
				if (SingletonDontDestroy<VerifyManager>.Instance._commonCharacter [_characterId].level > 0) {
					_descriptLabel.text = Language.Instance.StringLocal (23);
				} else {
					_descriptLabel.text = Language.Instance.StringLocal (24);
				}

				// With fewer than two slots there is nothing to scroll; the coroutine waits one
				// frame and ends.
				if (_commonPowerUp.Length < 2) {
					yield return null;
				} else {

					// count ends up as the number of built rows before the matching slot, because
					// a null slot's decrement cancels the increment at the end of its pass.
					int count = 0;
					for (int i = 0; i < _commonPowerUp.Length; i++) {
						// Worked example: rows exist at slots 0, 2 and 3 and _characterId is 3;
						// slot 0 makes count 1, empty slot 1 leaves it at 1, slot 2 makes it 2, so
						// slot 3 matches with count 2 and NumberCount(2) gives 276.6839.
						if (_commonPowerUp [i] == null) {
							count--;
						} else {
							// The scroll view is moved left by the table value and the clip offset
							// moved right by the same amount, keeping the clipped area over the
							// row.
							if (_commonPowerUp [i]._id == _characterId) {
								transform.FindChild ("CenterAnchor/CommonScrollView").localPosition = new Vector2 (-NumberCount (count), 0);
								transform.FindChild ("CenterAnchor/CommonScrollView").GetComponent<UIPanel> ().clipOffset = new Vector2 (NumberCount (count), 0);
							}
						}
						count++;
					}
				}
			} else if (_characterKind == "Rare") {
				// Rare branch repeats the common logic against the rare arrays and scroll view.
				if (SingletonDontDestroy<VerifyManager>.Instance._rareCharacter [_characterId].level > 0) {
					_descriptLabel.text = Language.Instance.StringLocal (23);
				} else {
					_descriptLabel.text = Language.Instance.StringLocal (24);
				}

				// Same one-frame early end as the common branch when the list has fewer than two
				// slots.
				if (_rarePowerUp.Length < 2) {
					yield return null;
				} else {

					// Same row-position count as in the common branch; the log line only prints
					// the id and array length.
					int count = 0;
					Debug.Log ("Number : " + _characterId + " , " + _rarePowerUp.Length);
					for (int i = 0; i < _rarePowerUp.Length; i++) {
						if (_rarePowerUp [i] == null) {
							count--;
						} else {
							if (_rarePowerUp [i]._id == _characterId) {
								transform.FindChild ("CenterAnchor/RareScrollView").localPosition = new Vector2 (-NumberCount (count), 0);
								transform.FindChild ("CenterAnchor/RareScrollView").GetComponent<UIPanel> ().clipOffset = new Vector2 (NumberCount (count), 0);
							}
						}
						count++;
					}
				}
			} else if (_characterKind == "Legend") {
				// Legend branch repeats the same description choice and row search for the legend
				// arrays and scroll view.
				if (SingletonDontDestroy<VerifyManager>.Instance._legendCharacter [_characterId].level > 0) {
					_descriptLabel.text = Language.Instance.StringLocal (23);
				} else {
					_descriptLabel.text = Language.Instance.StringLocal (24);
				}
					
				// Same one-frame early end as the other branches when the list has fewer than two
				// slots.
				if (_legendPowerUp.Length < 2) {
					yield return null;
				} else {

					// Same row-position count as in the other branches.
					int count = 0;
					for (int i = 0; i < _legendPowerUp.Length; i++) {
						if (_legendPowerUp [i] == null) {
							count--;
						} else {
							if (_legendPowerUp [i]._id == _characterId) {
								Debug.Log ("Number : " + _legendPowerUp [i]._id + " , " + _characterId + " , " + NumberCount (count) + " , " + count);
								transform.FindChild ("CenterAnchor/LegendScrollView").localPosition = new Vector2 (-NumberCount (count), 0);
								transform.FindChild ("CenterAnchor/LegendScrollView").GetComponent<UIPanel> ().clipOffset = new Vector2 (NumberCount (count), 0);
							}
						}
						count++;
					}
				}
			}
		}
	}

	/// <summary>
	/// Maps a row position to a fixed horizontal scroll offset through a lookup table; positions 0
	/// and 1 both give 0, positions 8 and 9 both give 2161, and any position outside 0 to 9 also
	/// gives 0.
	/// </summary>
	float NumberCount(int _n) {
		float result = 0f;
		// Both entries return 0, so the first two rows leave the list at its start.
		if (_n == 0) {
			result =      0f;
		} else if (_n == 1) {
			result =      0f;
		} else if (_n == 2) {
			result =  276.6839f;
		} else if (_n == 3) {
			result =  605.3679f;
		} else if (_n == 4) {
			result =  926.2957f;
		} else if (_n == 5) {
			result = 1247.296f;
		} else if (_n == 6) {
			result = 1568.295f;
		} else if (_n == 7) {
			result = 1883.233f;
		} else if (_n == 8) {
			// Positions 8 and 9 share the same offset, so the last two positions scroll to the
			// same place.
			result = 2161f;
		} else if (_n == 9) {
			result = 2161f;
		}
		return result;
	}


	/// <summary>
	/// Undoes OnEnable so the next activation starts from empty lists and browse mode.
	/// </summary>
	void OnDisable() {
		// Every slot is passed to Destroy, including slots that never got a row.
		for (int i = 0; i < _commonObject.Length; i++) {
			Destroy (_commonObject [i]);
		}

		for (int i = 0; i < _rareObject.Length; i++) {
			Destroy (_rareObject [i]);
		}

		for (int i = 0; i < _legendObject.Length; i++) {
			Destroy (_legendObject [i]);
		}

		// The component arrays are nulled while the object arrays are reallocated by the next
		// OnEnable.
		_commonPowerUp = null;
		_rarePowerUp = null;
		_legendPowerUp = null;

		// Resetting the flag here means a later activation is in browse mode unless the caller
		// sets it again first.
		_instantPowerUpCheck = false;

		// Hides the instant-mode card UI in case the screen closes before the player answers.
		_newCard.SetActive (false);
		_confirmButton.gameObject.SetActive (false);
		_cancelButton.gameObject.SetActive (false);
	}

	/// <summary>
	/// Accepts the incoming card: hides the card UI, deletes the card's PlayerPrefs key, raises the
	/// character's level by one and saves it, updates or creates its row, then hands control back
	/// through UIManager.
	/// </summary>
	public void ConfirmButton() {
		_instantPowerUpCheck = false;

		_newCard.SetActive (false);
		_confirmButton.gameObject.SetActive (false);
		_cancelButton.gameObject.SetActive (false);

		// Runs before the kind check, so the key is deleted even when _characterKind matches none
		// of the three kinds.
		PlayerPrefs.DeleteKey (_storageKey);

		// Each kind branch follows the same steps against its own arrays, PlayerPrefs key prefix
		// and storage collection.
		if (_characterKind == "Common") {

			// When the card came from the depository, the depository's selected entry is removed
			// here; _storage, removed further down, is that same entry.
			if (UIManager.Instance._instantKind == "Depository") {
				SingletonDontDestroy<VerifyManager>.Instance._commonStorage.Remove (_depositoryManager._storage);
			}

			// Level 0 means this card adds a new character rather than levelling one, and no row
			// exists for it yet because instant mode builds rows only for owned slots.
			if (SingletonDontDestroy<VerifyManager>.Instance._commonCharacter [_characterId].level == 0) {
				// The level goes from 0 to 1 and is saved under the kind's key prefix plus the
				// slot number, for example "CommonCharacterLevel3" for slot 3.
				SingletonDontDestroy<VerifyManager>.Instance._commonCharacter [_characterId].level += 1;
				PlayerPrefs.SetInt ("CommonCharacterLevel" + _characterId.ToString (), SingletonDontDestroy<VerifyManager>.Instance._commonCharacter [_characterId].level);
				// A row is built for the new character under the same slot index so later lookups
				// by _characterId find it.
				_commonObject [_characterId] = NGUITools.AddChild (_commonPowerGrid.gameObject, _powerUpItem);
				_commonObject [_characterId].name = "PowerUpItem" + _characterId.ToString ();
				_commonPowerUp [_characterId] = _commonObject [_characterId].GetComponent<PowerUpItem> ();
				_commonPowerUp [_characterId]._backSprite.spriteName = "ItemButtonSkyBlue";
				_commonPowerUp [_characterId]._characterTexture.mainTexture = CharacterTexture.Instance._commonCharacters [_characterId];
				_commonPowerUp [_characterId]._nameLabel.text = Language.Instance.CommonCharacters (_characterId + 1);
				_commonPowerUp [_characterId]._levelLabel.text = Language.Instance.StringLocal (9) + " " + SingletonDontDestroy<VerifyManager>.Instance._commonCharacter [_characterId].level.ToString ();
				_commonPowerUp [_characterId]._coinLabel.text = DataTableManager.Instance.Price (CharacterKind.Common, _characterId, SingletonDontDestroy<VerifyManager>.Instance._commonCharacter [_characterId].level).ToString ("N0");
				_commonPowerUp [_characterId]._price = DataTableManager.Instance.Price (CharacterKind.Common, _characterId, SingletonDontDestroy<VerifyManager>.Instance._commonCharacter [_characterId].level);
				_commonPowerUp [_characterId]._characterkind = CharacterKind.Common;
				_commonPowerUp [_characterId]._id = _characterId;

				// The new row's button is hidden to match the other rows shown in instant mode.
				_commonPowerUp [_characterId]._powerButton.gameObject.SetActive (false);

				// Enabling the grid again lets it lay out the row just added.
				_commonPowerGrid.GetComponent<UIGrid> ().enabled = true;

				// The accepted card's entry is removed from the kind's storage collection after
				// the row is built.
				SingletonDontDestroy<VerifyManager>.Instance._commonStorage.Remove (_storage);

				// Only a first copy counts as a new colleague: the count is raised, saved to
				// PlayerPrefs and reported to the achievement service.
				SingletonDontDestroy<VerifyManager>.Instance._colleagueCount += 1;
				PlayerPrefs.SetInt ("ColleagueCount", SingletonDontDestroy<VerifyManager>.Instance._colleagueCount);
				GoogleConnet.Instance.Colleague_IncrementAchievement ();
			} else {
				// An owned character is raised one level and saved; its row already exists from
				// OnEnable, so only the level and price labels are refreshed.
				SingletonDontDestroy<VerifyManager>.Instance._commonCharacter [_characterId].level += 1;
				PlayerPrefs.SetInt ("CommonCharacterLevel" + _characterId.ToString (), SingletonDontDestroy<VerifyManager>.Instance._commonCharacter [_characterId].level);
				_commonPowerUp [_characterId]._levelLabel.text = Language.Instance.StringLocal (9) + " " + SingletonDontDestroy<VerifyManager>.Instance._commonCharacter [_characterId].level.ToString ();
				_commonPowerUp [_characterId]._coinLabel.text = DataTableManager.Instance.Price (CharacterKind.Common, _characterId, SingletonDontDestroy<VerifyManager>.Instance._commonCharacter [_characterId].level).ToString ("N0");

				// The entry is removed from storage in this branch too, so either way the card is
				// consumed.
				SingletonDontDestroy<VerifyManager>.Instance._commonStorage.Remove (_storage);
			}
		} else if (_characterKind == "Rare") {

			// Rare branch follows the same sequence, including the depository removal when the
			// instant kind is "Depository".
			if (UIManager.Instance._instantKind == "Depository") {
				SingletonDontDestroy<VerifyManager>.Instance._rareStorage.Remove (_depositoryManager._storage);
			}

			// First copy of a rare character: level 0 to 1, a new row, storage removal and the
			// colleague count update.
			if (SingletonDontDestroy<VerifyManager>.Instance._rareCharacter [_characterId].level == 0) {
				SingletonDontDestroy<VerifyManager>.Instance._rareCharacter [_characterId].level += 1;
				PlayerPrefs.SetInt ("RareCharacterLevel" + _characterId.ToString (), SingletonDontDestroy<VerifyManager>.Instance._rareCharacter [_characterId].level);
				_rareObject [_characterId] = NGUITools.AddChild (_rarePowerGrid.gameObject, _powerUpItem);
				_rareObject [_characterId].name = "PowerUpItem" + _characterId.ToString ();
				_rarePowerUp [_characterId] = _rareObject [_characterId].GetComponent<PowerUpItem> ();
				_rarePowerUp [_characterId]._backSprite.spriteName = "ItemButton";
				_rarePowerUp [_characterId]._characterTexture.mainTexture = CharacterTexture.Instance._rareCharacters [_characterId];
				_rarePowerUp [_characterId]._nameLabel.text = Language.Instance.RareCharacters (_characterId + 1);
				_rarePowerUp [_characterId]._levelLabel.text = Language.Instance.StringLocal (9) + " " + SingletonDontDestroy<VerifyManager>.Instance._rareCharacter [_characterId].level.ToString ();
				_rarePowerUp [_characterId]._coinLabel.text = DataTableManager.Instance.Price (CharacterKind.Rare, _characterId, SingletonDontDestroy<VerifyManager>.Instance._rareCharacter [_characterId].level).ToString ("N0");
				_rarePowerUp [_characterId]._price = DataTableManager.Instance.Price (CharacterKind.Rare, _characterId, SingletonDontDestroy<VerifyManager>.Instance._rareCharacter [_characterId].level);
				_rarePowerUp [_characterId]._characterkind = CharacterKind.Rare;
				_rarePowerUp [_characterId]._id = _characterId;

				_rarePowerUp [_characterId]._powerButton.gameObject.SetActive (false);

				_rarePowerGrid.GetComponent<UIGrid> ().enabled = true;

				SingletonDontDestroy<VerifyManager>.Instance._rareStorage.Remove (_storage);

				SingletonDontDestroy<VerifyManager>.Instance._colleagueCount += 1;
				PlayerPrefs.SetInt ("ColleagueCount", SingletonDontDestroy<VerifyManager>.Instance._colleagueCount);
				GoogleConnet.Instance.Colleague_IncrementAchievement ();
			} else {
				SingletonDontDestroy<VerifyManager>.Instance._rareCharacter [_characterId].level += 1;
				PlayerPrefs.SetInt ("RareCharacterLevel" + _characterId.ToString (), SingletonDontDestroy<VerifyManager>.Instance._rareCharacter [_characterId].level);
				_rarePowerUp [_characterId]._levelLabel.text = Language.Instance.StringLocal (9) + " " + SingletonDontDestroy<VerifyManager>.Instance._rareCharacter [_characterId].level.ToString ();
				_rarePowerUp [_characterId]._coinLabel.text = DataTableManager.Instance.Price (CharacterKind.Rare, _characterId, SingletonDontDestroy<VerifyManager>.Instance._rareCharacter [_characterId].level).ToString ("N0");

				SingletonDontDestroy<VerifyManager>.Instance._rareStorage.Remove (_storage);
			}
		} else if (_characterKind == "Legend") {

			// Legend branch follows the same sequence as the common and rare branches.
			if (UIManager.Instance._instantKind == "Depository") {
				SingletonDontDestroy<VerifyManager>.Instance._legendStorage.Remove (_depositoryManager._storage);
			}

			// First copy of a legend character is handled the same way as a first common or rare
			// copy.
			if (SingletonDontDestroy<VerifyManager>.Instance._legendCharacter [_characterId].level == 0) {
				SingletonDontDestroy<VerifyManager>.Instance._legendCharacter [_characterId].level += 1;
				PlayerPrefs.SetInt ("LegendCharacterLevel" + _characterId.ToString (), SingletonDontDestroy<VerifyManager>.Instance._legendCharacter [_characterId].level);
				_legendObject [_characterId] = NGUITools.AddChild (_legendPowerGrid.gameObject, _powerUpItem);
				_legendObject [_characterId].name = "PowerUpItem" + _characterId.ToString ();
				_legendPowerUp [_characterId] = _legendObject [_characterId].GetComponent<PowerUpItem> ();
				_legendPowerUp [_characterId]._backSprite.spriteName = "ItemButtonRed";
				_legendPowerUp [_characterId]._characterTexture.mainTexture = CharacterTexture.Instance._legendCharacters [_characterId];
				_legendPowerUp [_characterId]._nameLabel.text = Language.Instance.LegendCharacters (_characterId + 1);
				_legendPowerUp [_characterId]._levelLabel.text = Language.Instance.StringLocal (9) + " " + SingletonDontDestroy<VerifyManager>.Instance._legendCharacter [_characterId].level.ToString ();
				_legendPowerUp [_characterId]._coinLabel.text = DataTableManager.Instance.Price (CharacterKind.Legend, _characterId, SingletonDontDestroy<VerifyManager>.Instance._legendCharacter [_characterId].level).ToString ("N0");
				_legendPowerUp [_characterId]._price = DataTableManager.Instance.Price (CharacterKind.Legend, _characterId, SingletonDontDestroy<VerifyManager>.Instance._legendCharacter [_characterId].level);
				_legendPowerUp [_characterId]._characterkind = CharacterKind.Legend;
				_legendPowerUp [_characterId]._id = _characterId;

				_legendPowerUp [_characterId]._powerButton.gameObject.SetActive (false);

				_legendPowerGrid.GetComponent<UIGrid> ().enabled = true;


				SingletonDontDestroy<VerifyManager>.Instance._legendStorage.Remove (_storage);

				SingletonDontDestroy<VerifyManager>.Instance._colleagueCount += 1;
				PlayerPrefs.SetInt ("ColleagueCount", SingletonDontDestroy<VerifyManager>.Instance._colleagueCount);
				GoogleConnet.Instance.Colleague_IncrementAchievement ();
			} else {
				SingletonDontDestroy<VerifyManager>.Instance._legendCharacter [_characterId].level += 1;
				PlayerPrefs.SetInt ("LegendCharacterLevel" + _characterId.ToString (), SingletonDontDestroy<VerifyManager>.Instance._legendCharacter [_characterId].level);
				_legendPowerUp [_characterId]._levelLabel.text = Language.Instance.StringLocal (9) + " " + SingletonDontDestroy<VerifyManager>.Instance._legendCharacter [_characterId].level.ToString ();
				_legendPowerUp [_characterId]._coinLabel.text = DataTableManager.Instance.Price (CharacterKind.Legend, _characterId, SingletonDontDestroy<VerifyManager>.Instance._legendCharacter [_characterId].level).ToString ("N0");

				SingletonDontDestroy<VerifyManager>.Instance._legendStorage.Remove (_storage);
			}
		}

		// Called after the level is saved and the storage entries are removed.
		UIManager.Instance.WaitChooseRun ();
	}

	/// <summary>
	/// Declines the card: hides the card UI and returns through UIManager without touching levels,
	/// storage or the PlayerPrefs key.
	/// </summary>
	public void CancelButton() {
		_instantPowerUpCheck = false;

		_newCard.SetActive (false);
		_confirmButton.gameObject.SetActive (false);
		_cancelButton.gameObject.SetActive (false);

		UIManager.Instance.WaitChooseRun ();
	}

	/// <summary>
	/// Wired to each tab toggle's onChange by WaitLerp; plays the click sound and starts the short
	/// alpha window.
	/// </summary>
	public void ClickSound() {
		SoundManager.Instance.PlaySound ("UI/FX0149", 0, Vector3.zero, false);
		// Each call starts a new WaitLerp2; overlapping runs each set _check and clear it 0.5 s
		// after they start.
		StartCoroutine (WaitLerp2());
	}

	/// <summary>
	/// Plays a close sound and hides the info window; this class does not open it.
	/// </summary>
	public void CloseInfoWindow() {
		SoundManager.Instance.PlaySound ("UI/FX0178", 0, Vector3.zero, false);
		_infoWindow.SetActive (false);
	}

	/// <summary>
	/// Drives Update's panel alpha writes for 0.5 s after a tab change.
	/// </summary>
	IEnumerator WaitLerp2() {
		// The first run to finish clears the flag, even if a later run started more recently.
		_check = true;

		yield return new WaitForSeconds (0.5f);

		_check = false;
	}
}
