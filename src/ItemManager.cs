/*
 * Runs the coin and coupon shop, where gems are spent on coins or coupons through a confirm
 * dialog. OnEnable builds the rows from the shop table and OnDisable destroys them, while Update
 * greys out and disables any row the player cannot afford. ConfirmPanel stores the chosen row's
 * kind, id, amount and gem cost in fields and opens the dialog. BuyConfirmButton later reads those
 * fields, so ConfirmPanel has to run first. ItemButton opens the screen and can move the list to a
 * set offset.
 */
using UnityEngine;
using System.Collections;

public class ItemManager : MonoBehaviour {
	public MainPanelManager _mainPanelManager;
	public TweenPosition[] _tweenPosition;
	public GameObject _shopItemObject;
	public bool _couponPosition;
	
	private Transform _shopGrid;
	private ShopItem[] _shopItem;
	private GameObject[] _shopObject;
	public int _shopNumber = 9;
	bool waitCheck;

	/// <summary>
	/// Dialog parts are looked up once in Start and reused for every purchase.
	/// </summary>
	private GameObject _confirmPanel;	
	private UITexture _itemTexture;
	private UILabel _descriptLabel;	
	private UIButton _OKButton;
	private UIButton _NOButton;
	
	/// <summary>
	/// Selection stored by ConfirmPanel and consumed by BuyConfirmButton.
	/// </summary>
	int _id;
	string _kind;
	int _number;
	int _gem;
	
	
	void Start () {
		_confirmPanel = transform.FindChild("CenterAnchor/ConfirmPanel").gameObject;
		_itemTexture = transform.FindChild("CenterAnchor/ConfirmPanel/CharacterSprite").GetComponent<UITexture>();
		_descriptLabel = transform.FindChild("CenterAnchor/ConfirmPanel/Buy/DescriptLabel").GetComponent<UILabel>();
		_OKButton = transform.FindChild("CenterAnchor/ConfirmPanel/Buy/OKButton").GetComponent<UIButton>();
		_NOButton = transform.FindChild("CenterAnchor/ConfirmPanel/Buy/NOButton").GetComponent<UIButton>();
		
		_OKButton.onClick.Add(new EventDelegate(this.BuyConfirmButton));
		_NOButton.onClick.Add(new EventDelegate(this.Exit));
		
		_OKButton.transform.FindChild("Label").GetComponent<UILabel>().text = Language.Instance.StringLocal(101);
		_NOButton.transform.FindChild("Label").GetComponent<UILabel>().text = Language.Instance.StringLocal(102);
	}
	
	/// <summary>
	/// Affordability is checked every frame, so buttons update right after a purchase changes the
	/// gem count.
	/// </summary>
	void Update () {		
		for (int i = 0 ; i < _shopItem.Length; ++i) {
			if (VerifyManager.Instance._gem >= _shopItem[i]._gem) {
				_shopItem[i]._buyButton.transform.FindChild("Background").GetComponent<UISprite>().spriteName = "OrangeButton";
				_shopItem[i]._buyButton.GetComponent<BoxCollider>().enabled = true;
			}
			else {
				_shopItem[i]._buyButton.transform.FindChild("Background").GetComponent<UISprite>().spriteName = "GrayButton";
				_shopItem[i]._buyButton.GetComponent<BoxCollider>().enabled = false;
			}
		}

		if (waitCheck) {
			transform.GetComponent<UIPanel>().alpha = Mathf.Lerp(0.998f, 1, Time.deltaTime * 10f);
		}
	}

	void OnEnable () {		
		_shopGrid = transform.FindChild("CenterAnchor/ItemScrollView/UIGrid");
		
		_shopItem = new ShopItem[_shopNumber];
		_shopObject = new GameObject[_shopNumber];
		for (int i = 0 ; i < _shopItem.Length; ++i) {
			_shopObject[i] = NGUITools.AddChild(_shopGrid.gameObject, _shopItemObject);
			_shopObject[i].name = "ShopItem" + i;// gameObject name
			_shopItem[i] = _shopObject[i].GetComponent<ShopItem>();
			
			_shopItem[i]._name.text = Language.Instance.CoinMenu(i + 1);
			_shopItem[i]._mainNumber.text = TBL.DataTable.Shop.map[i + 1].Coin.ToString("N0");
			_shopItem[i]._number = TBL.DataTable.Shop.map[i + 1].Coin;

			// The first five rows are coins and the rest coupons; each kind numbers its ids from
			// 0, so row 6 becomes coupon id 1 with coupon texture 1, while still reading table key
			// 7.
			if (i < 5) {
				_shopItem[i]._itemTexture.mainTexture = CharacterTexture.Instance._coinTexture[i];				
				_shopItem[i]._kind = "Coin";
				_shopItem[i]._id = i;
			}
			else {
				_shopItem[i]._itemTexture.mainTexture = CharacterTexture.Instance._couponTexture[i-5];	
				_shopItem[i]._kind = "Coupon";
				_shopItem[i]._id = i - 5;
			}			
			_shopItem[i]._gemLabel.text = TBL.DataTable.Shop.map[i + 1].Gem.ToString("N0");
			_shopItem[i]._gem = TBL.DataTable.Shop.map[i + 1].Gem;
			_shopItem[i]._buyButton.transform.FindChild("Label").GetComponent<UILabel>().text = Language.Instance.StringLocal(38);
			// Each row's button calls its own row's Price handler; the listener is added to fresh
			// clones on every enable.
			_shopItem[i]._buyButton.onClick.Add(new EventDelegate(_shopItem[i].Price));
			_shopItem[i]._itemManager = this;
		}
		_shopGrid.GetComponent<UIGrid>().enabled = true;
		transform.FindChild("CenterAnchor/ItemScrollView").GetComponent<UIPanel>().clipOffset = Vector2.zero;
		StartCoroutine(WaitPanelAlpha());
	}

	/// <summary>
	/// Same alpha window as the gem shop, here 0.1 s long.
	/// </summary>
	IEnumerator WaitPanelAlpha () {
		yield return new WaitForSeconds(0.1f);
		waitCheck = true;
		yield return new WaitForSeconds(0.1f);
		waitCheck = false;
	}
	
	/// <summary>
	/// Destroys the clones so reopening builds one clean set.
	/// </summary>
	void OnDisable () {
		for (int i = 0 ; i < _shopItem.Length; ++i) {
			Destroy(_shopObject[i]);
		}
		transform.FindChild("CenterAnchor/ItemScrollView").GetComponent<UIPanel>().clipOffset = Vector2.zero;
	}
	
	public void CoinDesc () {
		transform.FindChild("BottomAnchor/Panel/UISlicedSprite/Label").GetComponent<UILabel>().text = Language.Instance.StringLocal(71);
	}
	
	public void CouponDesc () {
		transform.FindChild("BottomAnchor/Panel/UISlicedSprite/Label").GetComponent<UILabel>().text = Language.Instance.StringLocal(72);
	}
	
	public void ItemButton () {
		UIManager.Instance.TopCollider(false);
		gameObject.SetActive(true);
		for (int i = 0; i < _tweenPosition.Length; ++i) {
			_tweenPosition[i].enabled = true;
			_tweenPosition[i].PlayForward();
		}
		StartCoroutine(WaitItemButton());
	}

	/// <summary>
	/// After 0.12 s the UI state switches to the item screen and the main panel is hidden.
	/// </summary>
	IEnumerator WaitItemButton () {
		_mainPanelManager.GameStartHideButton();
		yield return new WaitForSeconds(0.12f);
		UIManager.Instance.BackButtonActive();
		UIManager.Instance._uiState = UIState.Item;
		UIManager.Instance.NameChange();
		_mainPanelManager.gameObject.SetActive(false);

		// With the flag set, after a further 0.4 s the scroll view moves by -1605 and its clip
		// offset by +1605, the opposite pairing a scrolled panel uses, so the list opens 1605
		// units along.
		if (_couponPosition) {
			yield return new WaitForSeconds(0.4f);
			transform.FindChild("CenterAnchor/ItemScrollView").localPosition = new Vector2(-1605, 0);
			transform.FindChild("CenterAnchor/ItemScrollView").GetComponent<UIPanel>().clipOffset = new Vector2(1605, 0);
		}
	}
	
	
	/// <summary>
	/// Reads the selection ConfirmPanel stored; if _kind matches neither kind, nothing is bought
	/// and the dialog just closes.
	/// </summary>
	public void BuyConfirmButton () {
		SoundManager.Instance.PlaySound("UI/FX0149", 0f);
		if (_kind == "Coin") {
			// Cost is checked again at confirm time; with 100 gems, cost 30 and amount 500, gems
			// become 70 and coins rise by 500.
			if (VerifyManager.Instance._gem >= _gem) {
				VerifyManager.Instance._gem -= _gem;
				VerifyManager.Instance._coin += _number;
                // Both changed counts are written to PlayerPrefs, so the saved values match the
                // in-memory totals.
                PlayerPrefs.SetInt("Coin", VerifyManager.Instance._coin);
                PlayerPrefs.SetInt("Gem", VerifyManager.Instance._gem);
            }
		}
		else if (_kind == "Coupon") {
			if (VerifyManager.Instance._gem >= _gem) {
				VerifyManager.Instance._gem -= _gem;
				VerifyManager.Instance._coupon += _number;
                PlayerPrefs.SetInt("Coupon", VerifyManager.Instance._coupon);
                PlayerPrefs.SetInt("Gem", VerifyManager.Instance._gem);
            }
		}		
		Exit();
	}
	
	
	public void ConfirmPanel (int _id, string _kind, int _number, int _gem) {
		this._id = _id;
		this._kind = _kind;
		this._number = _number;
		this._gem = _gem;
		_confirmPanel.SetActive(true);
		// Coupon ids index the coupon textures; every other kind indexes the coin textures.
		_itemTexture.mainTexture = _kind == "Coupon" ? CharacterTexture.Instance._couponTexture[_id] : CharacterTexture.Instance._coinTexture[_id];
		if (_kind == "Coin") {
			// Fills the localized template with amount then cost, each shown with thousands
			// separators.
			_descriptLabel.text = string.Format(Language.Instance.StringLocal(35), _number.ToString("N0"), _gem.ToString("N0"));
		}
		else if (_kind == "Coupon") {
			_descriptLabel.text = string.Format(Language.Instance.StringLocal(36), _number.ToString("N0"), _gem.ToString("N0"));
		}
	}
	
	/// <summary>
	/// Plays the close sound and hides the dialog; the stored selection is left in place until
	/// ConfirmPanel overwrites it.
	/// </summary>
	public void Exit () {
		SoundManager.Instance.PlaySound("UI/FX0178", 0f);
		_confirmPanel.SetActive(false);
	}
}
