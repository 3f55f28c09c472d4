/*
 * Drives one row of the character power-up screen. `Price` buys a level for this row's character.
 * It spends coins, raises the level stored in `VerifyManager` for the matching kind, saves the new
 * values to `PlayerPrefs` and refreshes the labels with the next level's price. `Infomation` fills
 * and opens the info window held by `PowerUpManager` with this character's texture and localized
 * texts. The public fields are assigned from outside before either method is called.
 */
using UnityEngine;

public class PowerUpItem : MonoBehaviour
{
	public CharacterKind _characterkind;
	public int _id;
	public int _price;
	public int _level;
	public UILabel _nameLabel;
	public UISprite _backSprite;
	public UITexture _characterTexture;
	public UILabel _levelLabel;
	public UILabel _coinLabel;
	public UIButton _powerButton;

	public PowerUpManager _powerUpManager;

	public void Price()
	{
		// Level 10 is the cap, and the coins must cover the price. This guard also catches presses
		// that arrive before the button is disabled below or greyed by PowerUpManager.Update, which
		// runs once a frame (e.g. two rows pressed in the same frame).
		if (_level == 10 || SingletonDontDestroy<VerifyManager>.Instance._coin < _price)
		{
			return;
		}

		SoundManager.Instance.PlaySound ("UI/FX0149");

		// `_level` is still the old value here, so the flag is set only when character 1 goes from
		// level 0 to 1.
		if(_id == 1 && _level == 0)
		{
			SingletonDontDestroy<VerifyManager>.Instance._characterBatchUnlock = true;
		}

		// The coins were checked above, so the balance never goes negative. Each value is
		// written to PlayerPrefs right after it changes, so the saved progress follows the
		// in-memory state.
		SingletonDontDestroy<VerifyManager>.Instance._coin -= _price;
		PlayerPrefs.SetInt("Coin", SingletonDontDestroy<VerifyManager>.Instance._coin);

		// `_characterkind` picks which `VerifyManager` array to update. `_id` indexes it directly
		// (0-based), while the text lookups in `Infomation` use `_id + 1`.
		if (_characterkind == CharacterKind.Common) {
			SingletonDontDestroy<VerifyManager>.Instance._commonCharacter[_id].level++;
			PlayerPrefs.SetInt("CommonCharacterLevel" + _id, SingletonDontDestroy<VerifyManager>.Instance._commonCharacter[_id].level);
		}
		else if(_characterkind == CharacterKind.Rare)
		{
			SingletonDontDestroy<VerifyManager>.Instance._rareCharacter[_id].level++;
			PlayerPrefs.SetInt("RareCharacterLevel" + _id, SingletonDontDestroy<VerifyManager>.Instance._rareCharacter[_id].level);
		}
		else if(_characterkind == CharacterKind.Legend)
		{
			SingletonDontDestroy<VerifyManager>.Instance._legendCharacter[_id].level++;
			PlayerPrefs.SetInt("LegendCharacterLevel" + _id, SingletonDontDestroy<VerifyManager>.Instance._legendCharacter[_id].level);
		}
		// The row's own `_level` is kept equal to the stored level. The next price is then read
		// for the new level; for example, 3 becomes 4 and level 4's price is shown and stored.
		_level++;
		_levelLabel.text = Language.Instance.StringLocal(9) + " " + _level;
		_coinLabel.text = DataTableManager.Instance.Price (_characterkind, _id, _level).ToString ("N0");
		_price = DataTableManager.Instance.Price (_characterkind, _id, _level);
		_powerButton.transform.FindChild ("Label").GetComponent<UILabel>().text = Language.Instance.StringLocal (83);


		// The level-up counter and the achievement step advance once per successful purchase,
		// never on an early return.
		SingletonDontDestroy<VerifyManager>.Instance._levelUpCount++;
		PlayerPrefs.SetInt("LevelUpCount", SingletonDontDestroy<VerifyManager>.Instance._levelUpCount);

		GoogleConnet.Instance.LevelUp_IncrementAchievement ();

		// `_level` can reach 10 only through this method, so the row is locked the moment it
		// reaches the cap.
		if (_level == 10)
		{
			_powerButton.GetComponent <BoxCollider>().enabled = false;
			transform.FindChild("PowerUpButton/Background").GetComponent<UISprite>().spriteName = "GrayButton";
		}
	}//Price

	public void Infomation()
	{
		Debug.Log ("Infomation");
		SoundManager.Instance.PlaySound ("UI/FX0149");

		_powerUpManager._infoWindow.SetActive (true);
		// These stay empty if `_characterkind` matches none of the three kinds, and the window
		// then shows blank text.
		string tapClass = string.Empty;
		string descriptLabel = string.Empty;

		if (_characterkind == CharacterKind.Common) {
			tapClass = Language.Instance.StringLocal (68);
			descriptLabel = Language.Instance.CommonCharactersInfo (_id + 1);
		}
	
		else if (_characterkind == CharacterKind.Rare) {
			tapClass = Language.Instance.StringLocal (69);
			descriptLabel = Language.Instance.RareCharactersInfo (_id + 1);
		}
		
		else if (_characterkind == CharacterKind.Legend) {
			tapClass = Language.Instance.StringLocal (70);
			descriptLabel = Language.Instance.LegendCharactersInfo (_id + 1);
		}
		
		// Every row writes into the same shared window, so the last row pressed sets what it
		// shows.
		_powerUpManager._infoWindow.transform.FindChild ("Info/CharacterSprite").GetComponent<UITexture> ().mainTexture = _characterTexture.mainTexture;
		_powerUpManager._infoWindow.transform.FindChild ("Info/DescriptLabel").GetComponent<UILabel> ().text = descriptLabel;
		_powerUpManager._infoWindow.transform.FindChild ("Info/TapClass").GetComponent<UILabel> ().text = tapClass;
	}
}
