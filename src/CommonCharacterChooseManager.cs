/*
 * Runs a panel where the player spends three coupons on a random draw that gives either a rocket
 * item or a common character card, then uses, sells or keeps it. Update greys out the choose
 * button below three coupons. ChooseButton pays, saves counters to PlayerPrefs and starts WaitFx,
 * which plays effects, rolls the result, saves it under a free PlayerPrefs key and records it in
 * VerifyManager's storage lists. The fields kind, item, rand, _storage and _storageKey carry that
 * result to UseButton, SellButton and SellConfirmButton, so those handlers rely on WaitFx having
 * finished a draw. SellButton and OKButton rewire the shared confirm button each time they run.
 */
using UnityEngine;
using System.Collections;

public class CommonCharacterChooseManager : MonoBehaviour {

	public MainPanelManager _mainPanelManager;
	/// <summary>
	/// Slides the panel in when it opens.
	/// </summary>
	public TweenPosition[] _tweenPosition;
	/// <summary>
	/// Played forward when a draw starts, and in reverse when the result is used, sold or kept.
	/// </summary>
	public TweenPosition[] _tweenChoose;

	private UILabel _characterLabel;
	private UIButton _chooseButton;
	private UIButton _useButton;
	private UIButton _selButton;
	private UIButton _okButton;

	/// <summary>
	/// Shared by the sell and keep prompts and given no handler in Start; SellButton and OKButton
	/// attach one each time.
	/// </summary>
	private UIButton _confirmButton;
	private UILabel _confirmLabel;

	private UIButton _notEnoughButton;
	private UILabel _notEnoughLabel;

	private UITexture _characterTexture;

	public PowerUpManager _powerUpManager;

	/// <summary>
	/// Entry for the latest draw, created in WaitFx and handed to UseButton or removed by
	/// SellButton.
	/// </summary>
	public VerifyManager.Storage _storage;
	public string _storageKey;

	/// <summary>
	/// Result of the last draw: kind 0..9 chooses an item (below 5) or a character (5 and up); item
	/// 0..5 and rand 0..9 index the texture arrays and stored data.
	/// </summary>
	int kind;
	int item;
	int rand;

	// Use this for initialization
	void Start () {
		// Each lookup assumes the child path exists; a missing child makes FindChild return null
		// and the GetComponent call throw.
		_characterLabel = transform.FindChild ("TopAnchor/Panel/Label").GetComponent<UILabel> ();
		_chooseButton = transform.FindChild ("BottomRightAnchor/Panel/ChooseButton").GetComponent<UIButton> ();
		_useButton = transform.FindChild ("BottomAnchor/Panel/UseButton").GetComponent<UIButton> ();
		_selButton = transform.FindChild ("BottomAnchor/Panel/SelButton").GetComponent<UIButton> ();
		_okButton = transform.FindChild ("BottomAnchor/Panel/OKButton").GetComponent<UIButton> ();
		_confirmButton = transform.FindChild ("CenterAnchor/ConfirmPanel/ConfirmButton").GetComponent<UIButton> ();
		_confirmLabel = transform.FindChild ("CenterAnchor/ConfirmPanel/Label").GetComponent<UILabel> ();
		_notEnoughButton = transform.FindChild ("CenterAnchor/NotEnoughPanel/ConfirmButton").GetComponent<UIButton> ();
		_notEnoughLabel = transform.FindChild ("CenterAnchor/NotEnoughPanel/Label").GetComponent<UILabel> ();
		_characterTexture = transform.FindChild ("CenterAnchor/Panel/CharacterTexture").GetComponent<UITexture> ();

		_notEnoughLabel.text = Language.Instance.StringLocal (26);

		_chooseButton.onClick.Add (new EventDelegate (ChooseButton));
		_useButton.onClick.Add (new EventDelegate (UseButton));
		_selButton.onClick.Add (new EventDelegate (SellButton));
		_okButton.onClick.Add (new EventDelegate (OKButton));
		_notEnoughButton.onClick.Add (new EventDelegate (NotEnoughButton));

		_chooseButton.transform.FindChild ("Label").GetComponent<UILabel> ().text = Language.Instance.StringLocal (65);
		_useButton.transform.FindChild ("Label").GetComponent<UILabel> ().text = Language.Instance.StringLocal (107);
		_selButton.transform.FindChild ("Label").GetComponent<UILabel> ().text = Language.Instance.StringLocal (108);
		_okButton.transform.FindChild ("Label").GetComponent<UILabel> ().text = Language.Instance.StringLocal (109);
	}

	// Update is called once per frame
	void Update () {
		// Polled every frame so the choose button follows the coupon count: with 2 coupons it
		// turns grey and its UIButton is disabled.
		if (VerifyManager.Instance._coupon >= 3) {
			_chooseButton.transform.FindChild ("Background").GetComponent<UISprite> ().spriteName = "OrangeButton";
			_chooseButton.enabled = true;
		} else {
			_chooseButton.transform.FindChild ("Background").GetComponent<UISprite> ().spriteName = "GrayButton";
			_chooseButton.enabled = false;
		}
	}

	//appear panel
	public void CommonCharacterChooseButton(){
		UIManager.Instance.TopCollider (false);
		gameObject.SetActive (true);
		for (int i=0; i<_tweenPosition.Length; i++) {
			_tweenPosition[i].enabled = true;
			_tweenPosition[i].PlayForward ();
		}
		// The coroutine hides the main panel's start buttons at once, then after 0.5 s enables the
		// back button, sets the UI state and deactivates the main panel.
		StartCoroutine (WaitCommonCharacterChooseButton ());
	}

	IEnumerator WaitCommonCharacterChooseButton(){
		_mainPanelManager.GameStartHideButton ();
		yield return new WaitForSeconds (0.5f);
		UIManager.Instance.BackButtonActive ();
		UIManager.Instance._uiState = UIState.CharacterCommonChoose;
		UIManager.Instance.NameChange ();
		_mainPanelManager.gameObject.SetActive (false);
	}

	//click choose button
	public void ChooseButton(){
		// Re-checks the balance; below 3 the not-enough panel opens instead. A draw costs 3, so 5
		// coupons leave 2, saved under Coupon before the result is rolled.
		if (VerifyManager.Instance._coupon >= 3) {
			VerifyManager.Instance._coupon -= 3;
			PlayerPrefs.SetInt ("Coupon", VerifyManager.Instance._coupon);
			GameObject _fx = Util.Instance.LoadPrefabInstance ("Lobby/Effects/3D_MagicCircle_03");
			SoundManager.Instance.PlaySound ("Game/SFX_FireMagic_02", 0f, new Vector3(), false);
			Destroy (_fx, 5f);
			StartCoroutine (WaitFx ());
			for (int i=0; i<_tweenChoose.Length; i++) {
				_tweenChoose [i].PlayForward ();
			}
			// Each paid draw raises and saves the pick-up count and reports one achievement
			// increment.
			VerifyManager.Instance._pickUpCount ++;
			PlayerPrefs.SetInt ("PickUpCount", VerifyManager.Instance._pickUpCount);
			GoogleConnet.Instance.Pickup_IncrementAchievement ();
			Debug.Log ("apple 업적");
		} else {
			transform.FindChild ("CenterAnchor/NotEnoughPanel").gameObject.SetActive (true);
		}
	}

	//instant item and common character
	IEnumerator WaitFx(){
		// Sounds play at 0.1, 0.4, 0.7 and 0.8 s after the draw starts; the effects and the roll
		// follow at 0.8 s and the card appears 0.1 s later.
		yield return new WaitForSeconds (0.1f);
		SoundManager.Instance.PlaySound ("UI/SFX_Boost_01", 0f, new Vector3(), false);
		yield return new WaitForSeconds (0.3f);
		SoundManager.Instance.PlaySound ("UI/SFX_Boost_01", 0f, new Vector3(), false);
		yield return new WaitForSeconds (0.3f);
		SoundManager.Instance.PlaySound ("UI/SFX_Boost_01", 0f, new Vector3(), false);
		yield return new WaitForSeconds (0.1f);
		SoundManager.Instance.PlaySound ("UI/SFX_Charge_01", 0f, new Vector3(), false);

		GameObject fx = Util.Instance.LoadPrefabInstance ("Lobby/Effects/3D_GroundAttack_01");
		Destroy (fx, 5f);
		GameObject fx1 = Util.Instance.LoadPrefabInstance ("Lobby/Effects/AfterMagicCircle");
		Destroy (fx1, 5f);

		// Integer Random.Range excludes its upper bound, so kind is 0..9 and values 0..4 give an
		// item: an even split.
		kind = Random.Range (0, 10);

		yield return new WaitForSeconds (0.1f);
		if (kind < 5) {
			// item is 0..5 while names are looked up 1-based, so item 0 shows RocketItemName(1).
			item = Random.Range (0, 6);
			_characterTexture.mainTexture = CharacterTexture.Instance._ItemTexture [item];
			transform.FindChild ("TopAnchor/Panel/NewLabel").gameObject.SetActive (false);
			_characterLabel.text = Language.Instance.RocketItemName (item + 1);

			// The draw is saved under the first free slot key, with the drawn index as its value,
			// and mirrored in VerifyManager's item list.
			_storageKey = StorageKey ("Item");
			Debug.Log (_storageKey);
			PlayerPrefs.SetInt (_storageKey, item);
			_storage = new VerifyManager.Storage (_storageKey, Language.Instance.RocketItemName (item + 1), item);
			VerifyManager.Instance._itemStorage.Add (_storage);
		} else {
			rand = Random.Range (0, 10);
			_characterTexture.mainTexture = CharacterTexture.Instance._commonCharacters [rand];
			// NewLabel is shown only when this character's level is still 0.
			if (VerifyManager.Instance._commonCharacter [rand].level > 0) {
				transform.FindChild ("TopAnchor/Panel/NewLabel").gameObject.SetActive (false);
			} else {
				transform.FindChild ("TopAnchor/Panel/NewLabel").gameObject.SetActive (true);
			}
			_characterLabel.text = Language.Instance.CommonCharacters (rand + 1);

			_storageKey = StorageKey ("Common");
			Debug.Log (_storageKey);
			PlayerPrefs.SetInt (_storageKey, rand);
			_storage = new VerifyManager.Storage (_storageKey, VerifyManager.Instance._commonCharacter [rand].name, rand);
			VerifyManager.Instance._commonStorage.Add (_storage);
		}

		_characterTexture.gameObject.SetActive (true);
		transform.FindChild ("TopAnchor/Panel").gameObject.SetActive (true);
		transform.FindChild ("BottomAnchor/Panel").gameObject.SetActive (true);
		SoundManager.Instance.PlaySound ("UI/CARTOO098", 0f, new Vector3(), false);
		// As in the storage, Use is off for a card at its cap (a rocket stat at 20, a character at
		// 10); the card can still be kept or sold.
		bool _max = kind < 5 ? new int[] { VerifyManager.Instance._rocketLevel, VerifyManager.Instance._rocketAttackLevel, VerifyManager.Instance._rocketHealingLevel,
			VerifyManager.Instance._rocketAddictionLevel, VerifyManager.Instance._pointLevel, VerifyManager.Instance._pointSpeedLevel } [item] == 20 : VerifyManager.Instance._commonCharacter [rand].level == 10;
		_useButton.transform.FindChild ("Background").GetComponent<UISprite> ().spriteName = _max ? "GrayButton" : "OrangeButton";
		_useButton.GetComponent<BoxCollider> ().enabled = !_max;
	}

	//storage key allocation
	string StorageKey(string _str){
		// Scans IDs 0..99 for the prefix and returns the first unused key, e.g. ItemStorageID2
		// when 0 and 1 exist. If all 100 are taken, or the prefix is neither Item nor Common, the
		// initial string.Empty is returned.
		string _k = string.Empty;
		if (_str == "Item") {
			for (int i = 0; i < 100; i++) {
				if (!PlayerPrefs.HasKey ("ItemStorageID" + i)) {
					_k = "ItemStorageID" + i;
					return _k;
				}
			}
		} else if (_str == "Common") {
			for (int i = 0; i < 100; i++) {
				if (!PlayerPrefs.HasKey ("CommonStorageID" + i)) {
					_k = "CommonStorageID" + i;
					return _k;
				}
			}
		}
		return _k;
	}

	//put on button
	public void UseButton(){
		SoundManager.Instance.PlaySound ("UI/FX0149", 0f, new Vector3(), false);
		transform.FindChild ("TopAnchor/Panel").gameObject.SetActive (false);
		transform.FindChild ("BottomAnchor/Panel").gameObject.SetActive (false);
		// An item goes to UIManager with _kind set to Choose and this draw's storage entry, and
		// the panel tweens back.
		if (kind < 5) {
			UIManager.Instance.InstantRocketItem (item);
			UIManager.Instance._rocketInfo._kind = "Choose";
			UIManager.Instance._rocketInfo._storage = _storage;
			_characterTexture.gameObject.SetActive (false);
			for (int i = 0; i < _tweenChoose.Length; i++) {
				_tweenChoose [i].PlayReverse ();
			}
		}else{
			// A character goes to the power-up screen, which gets its id, kind, card texture and
			// this draw's storage key; the description text depends on whether its level is above
			// 0.
			UIManager.Instance.InstantUsePowerUp ();
			_powerUpManager._instantPowerUpCheck = true;
			UIManager.Instance._instantKind = "Common";
			Debug.Log ("Random Number" + rand);
			if (VerifyManager.Instance._commonCharacter [rand].level > 0) {
				_powerUpManager._descriptLabel.text = Language.Instance.StringLocal (23);
			} else {
				_powerUpManager._descriptLabel.text = Language.Instance.StringLocal (24);
			}
			_powerUpManager._newCard.SetActive (true);
			_powerUpManager._characterId = rand;
			_powerUpManager._characterKind = "Common";
			_powerUpManager._newCard.transform.FindChild("Texture").GetComponent<UITexture>().mainTexture = CharacterTexture.Instance._commonCharacters[rand];
			_powerUpManager._newCard.transform.FindChild("Sprite").GetComponent<UISprite>().spriteName = "ItemButtonSkyBlue";
			_powerUpManager.KindWindow ("Common");
			_characterTexture.gameObject.SetActive (false);
			_powerUpManager._storage = _storage;
			_powerUpManager._storageKey = _storageKey;
		}
	}

	//sell button
	public void SellButton(){
		SoundManager.Instance.PlaySound ("UI/FX0149", 0f, new Vector3(), false);
		transform.FindChild ("CenterAnchor/ConfirmPanel").gameObject.SetActive (true);
		transform.FindChild ("TopAnchor/Panel").gameObject.SetActive (false);
		transform.FindChild ("BottomAnchor/Panel").gameObject.SetActive (false);
		// Clearing first leaves only one handler on the shared confirm button, whichever prompt
		// wired it last.
		_confirmButton.onClick.Clear ();
		if (kind < 5) {
			_confirmLabel.text = string.Format(Language.Instance.StringLocal (22), Language.Instance.RocketItemName(item + 1));
			// The entry leaves the storage list and PlayerPrefs here, before confirmation; coins
			// are added only in SellConfirmButton.
			VerifyManager.Instance._itemStorage.Remove (_storage);
		} else {
			// The character prompt shows the table's CommonSell value for rand + 1, while the item
			// prompt shows the item's name.
			_confirmLabel.text = string.Format (Language.Instance.StringLocal (22), TBL.DataTable.Characters.map [rand + 1].CommonSell);
			VerifyManager.Instance._commonStorage.Remove (_storage);
		}
		_confirmButton.onClick.Add (new EventDelegate (SellConfirmButton));
		PlayerPrefs.DeleteKey (_storageKey);
		_storage.name = string.Empty;
		_storage._id = 0;
	}

	//confirm button
	public void SellConfirmButton(){
		if (kind < 5) {
			// Table keys are 1-based: item 0 credits RocketItem.map[1].ItemSell. The new coin
			// total is saved at once.
			VerifyManager.Instance._coin += TBL.DataTable.RocketItem.map [item + 1].ItemSell;
		} else {
			VerifyManager.Instance._coin += TBL.DataTable.Characters.map [rand + 1].CommonSell;
		}
		PlayerPrefs.SetInt ("Coin", VerifyManager.Instance._coin);
		transform.FindChild ("CenterAnchor/ConfirmPanel").gameObject.SetActive (false);
		_characterTexture.gameObject.SetActive (false);
		for (int i = 0; i < _tweenChoose.Length; i++) {
			_tweenChoose [i].PlayReverse ();
		}
	}

	//OKButton
	public void OKButton(){
		SoundManager.Instance.PlaySound ("UI/FX0149", 0f, new Vector3(), false);
		// Keep prompt: WaitFx has already stored the draw, so confirming only closes the panel.
		transform.FindChild ("CenterAnchor/ConfirmPanel").gameObject.SetActive (true);
		_confirmLabel.text = Language.Instance.StringLocal (21);
		transform.FindChild ("TopAnchor/Panel").gameObject.SetActive (false);
		transform.FindChild ("BottomAnchor/Panel").gameObject.SetActive (false);
		_confirmButton.onClick.Clear ();
		_confirmButton.onClick.Add (new EventDelegate (ConfirmButton));
	}

	// ok button event
	public void ConfirmButton(){
		// Closes the prompt and reverses _tweenChoose, the same ending as a sale but with no
		// change to coins.
		transform.FindChild ("CenterAnchor/ConfirmPanel").gameObject.SetActive (false);
		_characterTexture.gameObject.SetActive (false);
		for (int i = 0; i < _tweenChoose.Length; i++) {
			_tweenChoose [i].PlayReverse ();
		}
	}

	//not enough button
	public void NotEnoughButton(){
		transform.FindChild ("CenterAnchor/NotEnoughPanel").gameObject.SetActive (false);
	}
}
