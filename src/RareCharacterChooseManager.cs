/*
 * Runs a coupon-paid draw of one rare or legend character card and lets the player use, sell or
 * keep the result. Opening the panel slides it in with tweens. Each draw costs 10 coupons and
 * plays effects, and the WaitFx coroutine then picks a kind and an index, shows the card and
 * records a storage entry in PlayerPrefs and in VerifyManager's storage list. rand, randKind,
 * _storage and _storageKey carry that result to the Use, Sell and OK handlers, so those handlers
 * only make sense after a draw has finished. The confirm panel is shared, and its click handler is
 * swapped to the sell or keep flow each time it opens.
 */
using UnityEngine;
using System.Collections;

public class RareCharacterChooseManager : MonoBehaviour
{
	public MainPanelManager _mainPanelManager;
	public TweenPosition[] _tweenPosition;
	public TweenPosition[] _tweenChoose;
	private UILabel		_characterLabel;
	private UIButton	_chooseButton;
	private UIButton	_useButton;
	private UIButton	_selButton;
	private UIButton	_okButton;
	private UIButton	_confirmButton;
	private UILabel		_confirmLabel;
	private UIButton	_notEnoughButton;
	private UILabel		_notEnoughLabel;
	private UITexture	_characterTexture;

	public PowerUpManager		_powerUpManager;
	public VerifyManager.Storage	_storage;
	public string	_storageKey;
	/// <summary>
	/// Index of the drawn character inside the rare or legend list; the data table and the
	/// localized names are looked up with rand + 1.
	/// </summary>
	private int rand;
	/// <summary>
	/// Draw roll from 1 to 10: values above 2 give a rare card and 1 or 2 give a legend card, so
	/// about 8 draws in 10 are rare.
	/// </summary>
	private int randKind;

	void Start ()
	{
		// Widgets are cached by their hierarchy path; if a child is renamed, FindChild returns
		// null and the GetComponent call throws here.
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
		// No handler is registered for the confirm button here because OKButton and SellButton
		// bind it each time the panel opens.
		_chooseButton.onClick.Add (new EventDelegate (ChooseButton));
		_useButton.onClick.Add (new EventDelegate (UseButton));
		_selButton.onClick.Add (new EventDelegate (SellButton));
		_okButton.onClick.Add (new EventDelegate (OKButton));
		_notEnoughButton.onClick.Add (new EventDelegate (NotEnoughButton));

		_chooseButton.transform.FindChild ("Label").GetComponent<UILabel> ().text = Language.Instance.StringLocal (65);
		_useButton.transform.FindChild ("Label").GetComponent<UILabel> ().text = Language.Instance.StringLocal (107);
		_selButton.transform.FindChild ("Label").GetComponent<UILabel> ().text = Language.Instance.StringLocal (108);
		_okButton.transform.FindChild ("Label").GetComponent<UILabel> ().text = Language.Instance.StringLocal (109);
		transform.FindChild ("TopAnchor/Panel/Legend/KindLabel").GetComponent<UILabel> ().text = Language.Instance.StringLocal (70) + "!";
	}

	void Update ()
	{
		// Checked every frame so the button greys out as soon as coupons fall below the 10-coupon
		// cost, for example from 15 to 5 after one draw.
		if (VerifyManager.Instance._coupon >= 10) {
			_chooseButton.transform.FindChild ("Background").GetComponent<UISprite> ().spriteName = "RedButton";
			_chooseButton.enabled = true;
		} else {
			_chooseButton.transform.FindChild ("Background").GetComponent<UISprite> ().spriteName = "GrayButton";
			_chooseButton.enabled = false;
		}
	}

	public void RareCharacterChooseButton ()
	{
		UIManager.Instance.TopCollider (false);
		gameObject.SetActive (true);
		for (int i=0; i<_tweenPosition.Length; i++) {
			_tweenPosition [i].enabled = true;
			_tweenPosition [i].PlayForward ();
		}
		// The coroutine hides the main panel only after the 0.5 s slide-in, so both panels are
		// visible while the tween plays.
		StartCoroutine (WaitRareCharacterChooseButton ());
	}

	IEnumerator WaitRareCharacterChooseButton ()
	{
		_mainPanelManager.GameStartHideButton ();
		yield return new WaitForSeconds (0.5f);
		UIManager.Instance.BackButtonActive ();
		UIManager.Instance._uiState = UIState.CharacterRareChoose;
		UIManager.Instance.NameChange ();
		_mainPanelManager.gameObject.SetActive (false);
	}

	public void ChooseButton ()
	{
		// The cost is checked again even though Update disables the button; with fewer than 10
		// coupons the not-enough panel opens instead.
		if (VerifyManager.Instance._coupon >= 10) {
			VerifyManager.Instance._coupon -= 10;
			// The reduced coupon count is saved at once, before the drawn card is even shown.
			PlayerPrefs.SetInt ("Coupon", VerifyManager.Instance._coupon);
			GameObject _object = Util.Instance.LoadPrefabInstance ("Lobby/Effects/3D_MagicCircle_03");
			SoundManager.Instance.PlaySound ("Game/SFX_FireMagic_02");
			Destroy (_object, 5f);
			// The card is chosen inside WaitFx after about 0.8 s of sounds, so rand and randKind
			// still hold the previous draw until then.
			StartCoroutine (WaitFx ());
			for (int i=0; i<_tweenChoose.Length; i++) {
				_tweenChoose [i].PlayForward ();
			}
			VerifyManager.Instance._pickUpCount ++;
			PlayerPrefs.SetInt ("PickUpCount", VerifyManager.Instance._pickUpCount);
			GoogleConnet.Instance.Pickup_IncrementAchievement ();
			Debug.Log ("apple 업적");
		} else {
			transform.FindChild ("CenterAnchor/NotEnoughPanel").gameObject.SetActive (true);
		}
	}

	IEnumerator WaitFx ()
	{
		yield return new WaitForSeconds (0.1f);
		SoundManager.Instance.PlaySound ("UI/SFX_Boost_01");
		yield return new WaitForSeconds (0.3f);
		SoundManager.Instance.PlaySound ("UI/SFX_Boost_01");
		yield return new WaitForSeconds (0.3f);
		SoundManager.Instance.PlaySound ("UI/SFX_Boost_01");
		yield return new WaitForSeconds (0.1f);
		SoundManager.Instance.PlaySound ("UI/SFX_Charge_01");

		GameObject fx = Util.Instance.LoadPrefabInstance ("Lobby/Effects/3D_GroundAttack_01");
		Destroy (fx, 5f);
		GameObject fx1 = Util.Instance.LoadPrefabInstance ("Lobby/Effects/AfterMagicCircle");
		Destroy (fx1, 5f);

		// The integer overload of Random.Range excludes its upper bound, so the roll is 1 to 10.
		randKind = Random.Range (1, 11);

		_characterTexture.gameObject.SetActive (true);
		if(randKind > 2) {
			// Index 0 to 9 into the rare textures and into _rareCharacter.
			rand = Random.Range (0, 10);
			_characterTexture.mainTexture = CharacterTexture.Instance._rareCharacters [rand];
			// The NEW marker is shown only when the drawn character's level is not above 0.
			if (VerifyManager.Instance._rareCharacter [rand].level > 0) {
				transform.FindChild ("TopAnchor/Panel/NewLabel").gameObject.SetActive (false);
			} else {
				transform.FindChild ("TopAnchor/Panel/NewLabel").gameObject.SetActive (true);
			}
		}
		else {
			transform.FindChild ("TopAnchor/Panel/Legend").gameObject.SetActive(true);
			// Index 0 to 3 into the legend textures and into _legendCharacter.
			rand = Random.Range (0, 4);
			_characterTexture.mainTexture = CharacterTexture.Instance._legendCharacters [rand];
			if (VerifyManager.Instance._legendCharacter [rand].level > 0) {
				transform.FindChild ("TopAnchor/Panel/NewLabel").gameObject.SetActive (false);
			} else {
				transform.FindChild ("TopAnchor/Panel/NewLabel").gameObject.SetActive (true);
			}
		}
		yield return new WaitForSeconds (0.1f);
		transform.FindChild ("TopAnchor/Panel").gameObject.SetActive (true);
		transform.FindChild ("BottomAnchor/Panel").gameObject.SetActive (true);
		if (randKind > 2) {
			// Names are numbered from 1: rand 0 reads RareCharacters(1).
			_characterLabel.text = Language.Instance.RareCharacters(rand + 1);
		}
		else {
			_characterLabel.text = Language.Instance.LegendCharacters(rand + 1);
		}

		SoundManager.Instance.PlaySound ("UI/CARTOO098");

		if (randKind > 2) {
			// The drawn card is stored right away, so it stays saved unless SellButton later
			// removes it.
			_storageKey = StorageKey ("Rare");
			PlayerPrefs.SetInt (_storageKey, rand);
			_storage = new VerifyManager.Storage (_storageKey, VerifyManager.Instance._rareCharacter [rand].name, rand);
			VerifyManager.Instance._rareStorage.Add (_storage);
		} else {
			_storageKey = StorageKey ("Legend");
			PlayerPrefs.SetInt (_storageKey, rand);
			_storage = new VerifyManager.Storage (_storageKey, VerifyManager.Instance._legendCharacter [rand].name, rand);
			VerifyManager.Instance._legendStorage.Add (_storage);
		}
		// As in the storage, Use is off for a character already at level 10; the card can still
		// be kept or sold.
		bool _max = (randKind > 2 ? VerifyManager.Instance._rareCharacter [rand] : VerifyManager.Instance._legendCharacter [rand]).level == 10;
		_useButton.transform.FindChild ("Background").GetComponent<UISprite> ().spriteName = _max ? "GrayButton" : "OrangeButton";
		_useButton.GetComponent<BoxCollider> ().enabled = !_max;
	}
		
	/// <summary>
	/// Returns the first unused key from ID0 to ID99; if RareStorageID0 and RareStorageID1 exist,
	/// it returns RareStorageID2. When all 100 keys are taken, or _str is neither value, it returns
	/// string.Empty.
	/// </summary>
	string StorageKey (string _str)
	{
		string str = string.Empty;
		if (_str == "Rare") {
			for (int i=0; i<100; i++) {
				if (PlayerPrefs.HasKey ("RareStorageID" + i) == false) {
					str = "RareStorageID" + i;
					return str;
				}
			}
		} else if (_str == "Legend") {
			for (int i=0; i<100; i++) {
				if (PlayerPrefs.HasKey ("LegendStorageID" + i) == false) {
					str = "LegendStorageID" + i;
					return str;
				}
			}
		}
		return str;
	}

	/// <summary>
	/// Hands the drawn card to the power-up manager: this sets the instant power-up mode, the
	/// character id and kind, and the card art and frame sprite, then opens the matching kind
	/// window.
	/// </summary>
	public void UseButton ()
	{
		SoundManager.Instance.PlaySound ("UI/FX0149");
		transform.FindChild ("TopAnchor/Panel").gameObject.SetActive (false);
		transform.FindChild ("BottomAnchor/Panel").gameObject.SetActive (false);
		transform.FindChild ("TopAnchor/Panel/Legend").gameObject.SetActive(false);
		UIManager.Instance.InstantUsePowerUp ();
		_powerUpManager._instantPowerUpCheck = true;
		UIManager.Instance._instantKind = "Rare";
		Debug.Log ("Random Number :" + rand);
		_powerUpManager._newCard.SetActive (true);
		_powerUpManager._characterId = rand;

		if (randKind > 2) {
			_powerUpManager._characterKind = "Rare";
			_powerUpManager._newCard.transform.FindChild ("Texture").GetComponent<UITexture> ().mainTexture = CharacterTexture.Instance._rareCharacters [rand];
			_powerUpManager._newCard.transform.FindChild ("Sprite").GetComponent<UISprite> ().spriteName = "ItemButton";
			_powerUpManager.KindWindow ("Rare");
		}
		else {
			_powerUpManager._characterKind = "Legend";
			_powerUpManager._newCard.transform.FindChild ("Texture").GetComponent<UITexture> ().mainTexture = CharacterTexture.Instance._legendCharacters [rand];
			_powerUpManager._newCard.transform.FindChild ("Sprite").GetComponent<UISprite> ().spriteName = "ItemButtonRed";
			_powerUpManager.KindWindow ("Legend");
		}
		_characterTexture.gameObject.SetActive (false);
		// Passing the same storage object and key lets the power-up side work on the entry that
		// WaitFx added.
		_powerUpManager._storage = _storage;
		_powerUpManager._storageKey = _storageKey;
	}

	/// <summary>
	/// The sale is committed as soon as this runs: the key is deleted and the entry removed before
	/// the player presses confirm. Only the coin payout waits for SellConfirmButton.
	/// </summary>
	public void SellButton ()
	{
		SoundManager.Instance.PlaySound ("UI/FX0149");
		transform.FindChild ("CenterAnchor/ConfirmPanel").gameObject.SetActive (true);

		if (randKind > 2) {
			// The price comes from table row rand + 1; rand 3 reads row 4's RareSell.
			_confirmLabel.text = string.Format (Language.Instance.StringLocal (22), TBL.DataTable.Characters.map [rand + 1].RareSell);
		}
		else {
			_confirmLabel.text = string.Format (Language.Instance.StringLocal (22), TBL.DataTable.Characters.map [rand + 1].LegendSell);
		}
		transform.FindChild ("TopAnchor/Panel").gameObject.SetActive (false);
		transform.FindChild ("BottomAnchor/Panel").gameObject.SetActive (false);
		// The confirm button is shared with OKButton, so it must be cleared before adding; without
		// this, handlers would pile up and all of them would fire.
		_confirmButton.onClick.Clear ();
		_confirmButton.onClick.Add (new EventDelegate (SellConfirmButton));
		transform.FindChild ("TopAnchor/Panel/Legend").gameObject.SetActive(false);
		PlayerPrefs.DeleteKey (_storageKey);

		if (randKind > 2) {
			VerifyManager.Instance._rareStorage.Remove (_storage);
		}
		else {
			VerifyManager.Instance._legendStorage.Remove (_storage);
		}
		// After removal the entry's name and id are blanked, but _storage still refers to that
		// object.
		_storage.name = string.Empty;
		_storage._id = 0;
	}

	/// <summary>
	/// Credits and saves the sale price from the same table row SellButton showed. It then hides
	/// the card and reverses the draw tweens to restore the layout from before the draw.
	/// </summary>
	public void SellConfirmButton ()
	{
		if(randKind > 2) {
			VerifyManager.Instance._coin += TBL.DataTable.Characters.map [rand + 1].RareSell;
		} else {
			VerifyManager.Instance._coin += TBL.DataTable.Characters.map [rand + 1].LegendSell;
		}
		PlayerPrefs.SetInt ("Coin", VerifyManager.Instance._coin);
		transform.FindChild ("CenterAnchor/ConfirmPanel").gameObject.SetActive (false);
		_characterTexture.gameObject.SetActive (false);
		for (int i=0; i<_tweenChoose.Length; i++) {
			_tweenChoose [i].PlayReverse ();
		}
	}

	/// <summary>
	/// Keeping the card needs no storage change because WaitFx already saved it; this only shows
	/// the confirmation message.
	/// </summary>
	public void OKButton ()
	{
		SoundManager.Instance.PlaySound ("UI/FX0149");
		transform.FindChild ("CenterAnchor/ConfirmPanel").gameObject.SetActive (true);
		_confirmLabel.text = Language.Instance.StringLocal (21);
		transform.FindChild ("TopAnchor/Panel").gameObject.SetActive (false);
		transform.FindChild ("BottomAnchor/Panel").gameObject.SetActive (false);
		_confirmButton.onClick.Clear ();
		_confirmButton.onClick.Add (new EventDelegate (ConfirmButton));
		transform.FindChild ("TopAnchor/Panel/Legend").gameObject.SetActive(false);
	}

	/// <summary>
	/// Closes the keep flow the same way a sale does, but pays no coins.
	/// </summary>
	public void ConfirmButton ()
	{
		transform.FindChild ("CenterAnchor/ConfirmPanel").gameObject.SetActive (false);
		_characterTexture.gameObject.SetActive (false);
		for (int i=0; i<_tweenChoose.Length; i++) {
			_tweenChoose [i].PlayReverse ();
		}
	}

	public void NotEnoughButton ()
	{
		// Closes the panel that ChooseButton opens when coupons are short.
		transform.FindChild ("CenterAnchor/NotEnoughPanel").gameObject.SetActive (false);
	}
}
