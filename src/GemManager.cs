/*
 * Builds and runs the gem shop screen, where the player earns gems by watching an ad or buys them
 * in-app. When the panel is enabled, OnEnable creates one row for each table entry and wires its
 * button, and OnDisable destroys those rows so every opening starts fresh. Row 0 is the ad reward
 * row, and Update switches it each frame between a countdown and an active button. GemButton opens
 * the screen from the main panel and hands UI state over after a delay. The Gem_ methods add table
 * amounts to the shared gem count and save it.
 */
using UnityEngine;
using System.Collections;

public class GemManager : MonoBehaviour {
	/// <summary>
	/// Set in Awake so other scripts can reach the active shop.
	/// </summary>
	public static GemManager Instance;
	public MainPanelManager _mainPanelManager;
	public UnityAds _unityAds;

	public TweenPosition[] _tweenPosition;
	public GameObject _gemItemObject;
	
	private Transform _gemGrid;
	private GemItem[] _gemItem;
	/// <summary>
	/// Cloned rows, kept in step with _gemItem by index so OnDisable can destroy each one.
	/// </summary>
	private GameObject[] _gemObject;        
	/// <summary>
	/// Row count and also the table key range: row i reads table key i + 1.
	/// </summary>
	public int _gemNumber = 9;
	/// <summary>
	/// True only during the short window opened by WaitPanelAlpha.
	/// </summary>
	bool waitCheck;

	void Awake () {
		Instance = this;
	}
	
	/// <summary>
	/// Relies on OnEnable having filled _gemItem, since row 0 is read every frame.
	/// </summary>
	void Update () {
		// While the free-gem cooldown end is still in the future, the row shows the remaining time
		// and hides the ad button; once it passes, the text clears and the button returns.
		if (VerifyManager.Instance._freeGemTimeEnd > Util.Instance.GetTimestamp()) {
			_gemItem[0]._gemNumber.text = TimeCheckManager.Instance._remainTime;
			_gemItem[0]._buyButton.gameObject.SetActive(false);
		}
		else {
			_gemItem[0]._gemNumber.text = string.Empty;
			_gemItem[0]._buyButton.gameObject.SetActive(true);
		}

		// Each frame in the window, alpha is set just under or at 1; at deltaTime 0.016 the factor
		// is 0.16, giving 0.998 + 0.002 × 0.16 ≈ 0.99832.
		if (waitCheck) {
			transform.GetComponent<UIPanel>().alpha = Mathf.Lerp(0.998f, 1, Time.deltaTime * 10f);
		}
	}

	void OnEnable () {		
		// Flags the ad component while this screen is open; OnDisable clears it.
		_unityAds._check = true;
		
		_gemGrid = transform.FindChild("CenterAnchor/ItemScrollView/UIGrid");
		
		// Arrays are rebuilt on each enable to match the rows destroyed in OnDisable.
		_gemItem = new GemItem[_gemNumber];
		_gemObject = new GameObject[_gemNumber];
		for (int i = 0 ; i < _gemItem.Length; ++i) {
			_gemObject[i] = NGUITools.AddChild(_gemGrid.gameObject, _gemItemObject);
			_gemObject[i].name = "ShopItem" + i;// gameObject name
			_gemItem[i] = _gemObject[i].GetComponent<GemItem>();
			// Row 0 is the ad reward row, so it takes no store price and its button is handed to
			// the ad component.
			if (i == 0) {
				_gemItem[i]._buyButton.transform.FindChild("Label").GetComponent<UILabel>().text = Language.Instance.StringLocal(37);
				_gemItem[i]._gemNumber.text = string.Empty;
				_gemItem[i]._gemLabel.text = TBL.DataTable.Gem.map[i + 1].Gem.ToString("N0");
				_unityAds._BtnUnityAds = _gemItem[i]._buyButton.gameObject;
			}
			else {
				_gemItem[i]._buyButton.transform.FindChild("Label").GetComponent<UILabel>().text = Language.Instance.StringLocal(38);				
				_gemItem[i]._gemLabel.text = TBL.DataTable.Gem.map[i + 1].Gem.ToString("N0");
				// Paid rows start at index 1, so row i uses store product i - 1; row 1 shows
				// product 0's localized price.
				_gemItem[i]._gemNumber.text = VerifyManager.Instance._googleProductTemplate[i-1].LocalizedPrice;
				
			}
			_gemItem[i]._name.text = Language.Instance.GemMenu(i + 1);
			_gemItem[i]._price = TBL.DataTable.Gem.map[i + 1].PriceKor;
			_gemItem[i]._itemTexture.mainTexture = CharacterTexture.Instance._gemTexture[i];			
			_gemItem[i]._id = i;
			_gemItem[i]._gem = TBL.DataTable.Gem.map[i + 1].Gem;
			_gemItem[i]._gemManager = this;
		}
		// Indexes 0 through 8 are wired by hand, so _gemNumber below 9 would leave rows missing
		// for these lines.
		_gemItem[0]._buyButton.onClick.Add(new EventDelegate(this._unityAds.OnGemRewardUnityAds));
		_gemItem[1]._buyButton.onClick.Add(new EventDelegate(this.Gem01Price));
		_gemItem[2]._buyButton.onClick.Add(new EventDelegate(this.Gem02Price));
		_gemItem[3]._buyButton.onClick.Add(new EventDelegate(this.Gem03Price));
		_gemItem[4]._buyButton.onClick.Add(new EventDelegate(this.Gem04Price));
		_gemItem[5]._buyButton.onClick.Add(new EventDelegate(this.Gem05Price));
		_gemItem[6]._buyButton.onClick.Add(new EventDelegate(this.Gem06Price));
		_gemItem[7]._buyButton.onClick.Add(new EventDelegate(this.Gem07Price));
		_gemItem[8]._buyButton.onClick.Add(new EventDelegate(this.Gem08Price));
		
		_gemGrid.GetComponent<UIGrid>().enabled = true;
		// Resets the scroll position so the list opens at its start.
		transform.FindChild("CenterAnchor/ItemScrollView").GetComponent<UIPanel>().clipOffset = Vector2.zero;
		transform.FindChild("BottomAnchor/Panel/UISlicedSprite/Label").GetComponent<UILabel>().text = Language.Instance.StringLocal(73);
		StartCoroutine(WaitPanelAlpha());
	}

	IEnumerator WaitPanelAlpha () {
		yield return new WaitForSeconds(0.1f);
		waitCheck = true;
		yield return new WaitForSeconds(0.2f);
		waitCheck = false;
	}
	
	/// <summary>
	/// Destroys the cloned rows so the next OnEnable does not add a second set under the grid.
	/// </summary>
	void OnDisable () {
		_unityAds._check = false;
		for (int i = 0 ; i < _gemItem.Length; ++i) {
			Destroy(_gemObject[i]);
		}
		transform.FindChild("CenterAnchor/ItemScrollView").GetComponent<UIPanel>().clipOffset = Vector2.zero;
	}
	/// <summary>
	/// Activating the object first runs OnEnable and builds the rows before the tweens play.
	/// </summary>
	public void GemButton () {
		UIManager.Instance.TopCollider(false);
		gameObject.SetActive(true);
		for (int i = 0; i < _tweenPosition.Length; ++i) {
			_tweenPosition[i].enabled = true;
			_tweenPosition[i].PlayForward();
		}
		StartCoroutine(WaitGemButton());	
	}

	/// <summary>
	/// The main panel's start buttons are hidden at once; state change and hiding the main panel
	/// wait 0.5 s, letting the slide-in tweens run first.
	/// </summary>
	IEnumerator WaitGemButton () {
		_mainPanelManager.GameStartHideButton();
		yield return new WaitForSeconds(0.5f);
		UIManager.Instance.BackButtonActive();
		UIManager.Instance._uiState = UIState.Gem;
		UIManager.Instance.NameChange();
		_mainPanelManager.gameObject.SetActive(false);
	}

	/// <summary>
	/// Gem_A adds the amount in table key 2, which is the row shown at index 1; Gem_B through Gem_H
	/// follow up to key 9.
	/// </summary>
	public void Gem_A () {
		VerifyManager.Instance._gem += TBL.DataTable.Gem.map[2].Gem;
		PlayerPrefs.SetInt("Gem", VerifyManager.Instance._gem);
	}
	public void Gem_B () {
		VerifyManager.Instance._gem += TBL.DataTable.Gem.map[3].Gem;
		PlayerPrefs.SetInt("Gem", VerifyManager.Instance._gem);
	}
	public void Gem_C () {
		VerifyManager.Instance._gem += TBL.DataTable.Gem.map[4].Gem;
		PlayerPrefs.SetInt("Gem", VerifyManager.Instance._gem);
	}
	public void Gem_D () {
		VerifyManager.Instance._gem += TBL.DataTable.Gem.map[5].Gem;
		PlayerPrefs.SetInt("Gem", VerifyManager.Instance._gem);
	}
	public void Gem_E () {
		VerifyManager.Instance._gem += TBL.DataTable.Gem.map[6].Gem;
		PlayerPrefs.SetInt("Gem", VerifyManager.Instance._gem);
	}
	public void Gem_F () {
		VerifyManager.Instance._gem += TBL.DataTable.Gem.map[7].Gem;
		PlayerPrefs.SetInt("Gem", VerifyManager.Instance._gem);
	}
	public void Gem_G () {
		VerifyManager.Instance._gem += TBL.DataTable.Gem.map[8].Gem;
		PlayerPrefs.SetInt("Gem", VerifyManager.Instance._gem);
	}
	
	public void Gem_H () {
		VerifyManager.Instance._gem += TBL.DataTable.Gem.map[9].Gem;
		PlayerPrefs.SetInt("Gem", VerifyManager.Instance._gem);
	}
	
	/// <summary>
	/// Each price handler plays the same click sound and requests the store product for its row,
	/// gem_a for row 1 through gem_h for row 8.
	/// </summary>
	public void Gem01Price () {
		SoundManager.Instance.PlaySound("UI/FX0149", 0f);
		GoogleBillingManager.purchase("gem_a");
	}	
	public void Gem02Price () {
		SoundManager.Instance.PlaySound("UI/FX0149", 0f);
		GoogleBillingManager.purchase("gem_b");
	}
	public void Gem03Price () {
		SoundManager.Instance.PlaySound("UI/FX0149", 0f);
		GoogleBillingManager.purchase("gem_c");
	}
	public void Gem04Price () {
		SoundManager.Instance.PlaySound("UI/FX0149", 0f);
		GoogleBillingManager.purchase("gem_d");
	}
	public void Gem05Price () {
		SoundManager.Instance.PlaySound("UI/FX0149", 0f);
		GoogleBillingManager.purchase("gem_e");
	}
	public void Gem06Price () {
		SoundManager.Instance.PlaySound("UI/FX0149", 0f);
		GoogleBillingManager.purchase("gem_f");
	}
	public void Gem07Price () {
		SoundManager.Instance.PlaySound("UI/FX0149", 0f);
		GoogleBillingManager.purchase("gem_g");
	}
	public void Gem08Price () {
		SoundManager.Instance.PlaySound("UI/FX0149", 0f);
		GoogleBillingManager.purchase("gem_h");
	}
}
