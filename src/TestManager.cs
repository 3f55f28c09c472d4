/*
 * Builds a debug panel whose buttons directly change the player's saved progress. Start finds the
 * buttons under fixed hierarchy paths, relabels the character buttons and wires each button to one
 * handler. Every handler changes a field on the VerifyManager singleton and then writes the same
 * value to PlayerPrefs under a matching key, so the in-memory state and the saved state stay
 * aligned. Start must run before any click. Buttons are matched to handlers by their position in
 * the hierarchy, so reordering children changes which character a button affects.
 */
using UnityEngine;

/// <summary>
/// Sits on the panel root, because every lookup in Start is relative to this object's transform.
/// </summary>
public class TestManager : MonoBehaviour
{

	/// <summary>
	/// Runs once when the component starts. Unity does not run Start again when the object is
	/// reactivated, so hiding and reshowing the panel through Exit does not add a second listener
	/// to any button.
	/// </summary>
	void Start()
	{
		// 0 공용 일반 캐릭터 레벨
		UIButton[] tempCommonCharacterButton = transform.FindChild("LeftAnchor/Panel/CommonCharacterButton").GetComponentsInChildren<UIButton>();
		// Relabels every button found, however many there are. Handlers are bound only to the
		// fixed indices below.
		for(int i=0; i<tempCommonCharacterButton.Length; i++)
		{
			// The {0:00} format pads the one-based index to two digits. For example, i=0 gives
			// "Common 캐릭터01 레벨업 +" and i=9 gives "...10...".
			tempCommonCharacterButton[i].transform.FindChild("Label").GetComponent<UILabel>().text = string.Format("Common 캐릭터{0:00} 레벨업 +", i+1);
		}
		// Button n (counting from 1) gets CommonLevelUpn, which changes character index n-1. This
		// section needs at least ten buttons under the path. With fewer, indexing throws and the
		// rest of Start never runs, so nothing after it gets wired.
		tempCommonCharacterButton[0].onClick.Add(new EventDelegate(CommonLevelUp1));
		tempCommonCharacterButton[1].onClick.Add(new EventDelegate(CommonLevelUp2));
		tempCommonCharacterButton[2].onClick.Add(new EventDelegate(CommonLevelUp3));
		tempCommonCharacterButton[3].onClick.Add(new EventDelegate(CommonLevelUp4));
		tempCommonCharacterButton[4].onClick.Add(new EventDelegate(CommonLevelUp5));
		tempCommonCharacterButton[5].onClick.Add(new EventDelegate(CommonLevelUp6));
		tempCommonCharacterButton[6].onClick.Add(new EventDelegate(CommonLevelUp7));
		tempCommonCharacterButton[7].onClick.Add(new EventDelegate(CommonLevelUp8));
		tempCommonCharacterButton[8].onClick.Add(new EventDelegate(CommonLevelUp9));
		tempCommonCharacterButton[9].onClick.Add(new EventDelegate(CommonLevelUp10));
		// 1 레어 캐릭터 레벨
		UIButton[] tempRareCharacterButton = transform.FindChild("LeftAnchor/Panel/RareCharacterButton").GetComponentsInChildren<UIButton>();
		// Same labeling pattern as the common group, using the rare prefix.
		for(int i=0; i<tempRareCharacterButton.Length; i++)
		{
			tempRareCharacterButton[i].transform.FindChild("Label").GetComponent<UILabel>().text = string.Format("Rare 캐릭터{0:00} 레벨업 +", i+1);
		}
		// The rare group also needs at least ten buttons, bound by position in the same way as the
		// common group.
		tempRareCharacterButton[0].onClick.Add(new EventDelegate(RareLevelUp1));
		tempRareCharacterButton[1].onClick.Add(new EventDelegate(RareLevelUp2));
		tempRareCharacterButton[2].onClick.Add(new EventDelegate(RareLevelUp3));
		tempRareCharacterButton[3].onClick.Add(new EventDelegate(RareLevelUp4));
		tempRareCharacterButton[4].onClick.Add(new EventDelegate(RareLevelUp5));
		tempRareCharacterButton[5].onClick.Add(new EventDelegate(RareLevelUp6));
		tempRareCharacterButton[6].onClick.Add(new EventDelegate(RareLevelUp7));
		tempRareCharacterButton[7].onClick.Add(new EventDelegate(RareLevelUp8));
		tempRareCharacterButton[8].onClick.Add(new EventDelegate(RareLevelUp9));
		tempRareCharacterButton[9].onClick.Add(new EventDelegate(RareLevelUp10));
		// 2 레전드 캐릭터 레벨
		UIButton[] tempLegendCharacterButton = transform.FindChild("LeftAnchor/Panel/LegendCharacterButton").GetComponentsInChildren<UIButton>();
		// Legend buttons beyond the fourth still receive a label, but only indices 0 to 3 get a
		// click handler.
		for(int i=0; i<tempLegendCharacterButton.Length; i++)
		{
			tempLegendCharacterButton[i].transform.FindChild("Label").GetComponent<UILabel>().text = string.Format("Legend 캐릭터{0:00} 레벨업 +", i+1);
		}
		// Needs at least four legend buttons. Button 1 changes _legendCharacter[0], up to button 4
		// changing _legendCharacter[3].
		tempLegendCharacterButton[0].onClick.Add(new EventDelegate(LegendLevelUp1));
		tempLegendCharacterButton[1].onClick.Add(new EventDelegate(LegendLevelUp2));
		tempLegendCharacterButton[2].onClick.Add(new EventDelegate(LegendLevelUp3));
		tempLegendCharacterButton[3].onClick.Add(new EventDelegate(LegendLevelUp4));
		// 3 스테이지 언락
		transform.FindChild("TopRightAnchor/Panel/StageUnlockButton").GetComponent<UIButton>().onClick.Add(new EventDelegate(StageUnlock));
		// 4 자원
		transform.FindChild("TopRightAnchor/Panel/CoinButton").GetComponent<UIButton>().onClick.Add(new EventDelegate(Coin));
		// The currency buttons each add a fixed amount per click rather than setting a value.
		transform.FindChild("TopRightAnchor/Panel/CouponButton").GetComponent<UIButton>().onClick.Add(new EventDelegate(Coupon));
		transform.FindChild("TopRightAnchor/Panel/GemButton").GetComponent<UIButton>().onClick.Add(new EventDelegate(Gem));
		// The storage and reset buttons hang under a different anchor path from the currency
		// buttons. Moving either group in the scene requires updating these strings.
		transform.FindChild("RightBottomAnchor/Panel/CoinCouponGem/StorageResetButton").GetComponent<UIButton>().onClick.Add(new EventDelegate(StorageReset));
		transform.FindChild("RightBottomAnchor/Panel/CoinCouponGem/ResetButton").GetComponent<UIButton>().onClick.Add(new EventDelegate(AllReset));
		// The day button and the four rocket buttons set fixed values rather than incrementing.
		transform.FindChild("RightBottomAnchor/Panel/CoinCouponGem/OneDayButton").GetComponent<UIButton>().onClick.Add(new EventDelegate(OneDay));
		transform.FindChild("RightBottomAnchor/Panel/CoinCouponGem/RocketHPLevelButton").GetComponent<UIButton>().onClick.Add(new EventDelegate(RocketHPLevel));
		transform.FindChild("RightBottomAnchor/Panel/CoinCouponGem/RocketAttackLevelButton").GetComponent<UIButton>().onClick.Add(new EventDelegate(RocketAttackLevel));
		transform.FindChild("RightBottomAnchor/Panel/CoinCouponGem/RocketHealingLevelButton").GetComponent<UIButton>().onClick.Add(new EventDelegate(RocketHealingLevel));
		transform.FindChild("RightBottomAnchor/Panel/CoinCouponGem/RocketAddictionLevelButton").GetComponent<UIButton>().onClick.Add(new EventDelegate(RocketAddictionLevel));
	}

	/// <summary>
	/// Raises common character 0 by one level in memory, then saves the new value. The PlayerPrefs
	/// key suffix is the array index, which is the method number minus one. For example, the level
	/// goes 3 to 4 and "CommonCharacterLevel0" is saved as 4.
	/// </summary>
	public void CommonLevelUp1()
	{
		// Every handler except OneDay and Exit plays this same click sound first.
		SoundManager.Instance.PlaySound("UI/FX0149", 0f, Vector3.zero, false);
		VerifyManager.Instance._commonCharacter[0].level = VerifyManager.Instance._commonCharacter[0].level + 1;
		// The key string must match the one AllReset writes for the same index, or the reset and
		// the level-up would touch different saved entries.
		PlayerPrefs.SetInt("CommonCharacterLevel0", VerifyManager.Instance._commonCharacter[0].level);
	}

	/// <summary>
	/// Same as CommonLevelUp1 for index 1 and key "CommonCharacterLevel1". Levels are unbounded
	/// here, and each click adds exactly one.
	/// </summary>
	public void CommonLevelUp2()
	{
		SoundManager.Instance.PlaySound("UI/FX0149", 0f, Vector3.zero, false);
		VerifyManager.Instance._commonCharacter[1].level = VerifyManager.Instance._commonCharacter[1].level + 1;
		PlayerPrefs.SetInt("CommonCharacterLevel1", VerifyManager.Instance._commonCharacter[1].level);
	}
	public void CommonLevelUp3()
	{
		SoundManager.Instance.PlaySound("UI/FX0149", 0f, Vector3.zero, false);
		VerifyManager.Instance._commonCharacter[2].level = VerifyManager.Instance._commonCharacter[2].level + 1;
		PlayerPrefs.SetInt("CommonCharacterLevel2", VerifyManager.Instance._commonCharacter[2].level);
	}
	public void CommonLevelUp4()
	{
		SoundManager.Instance.PlaySound("UI/FX0149", 0f, Vector3.zero, false);
		VerifyManager.Instance._commonCharacter[3].level = VerifyManager.Instance._commonCharacter[3].level + 1;
		PlayerPrefs.SetInt("CommonCharacterLevel3", VerifyManager.Instance._commonCharacter[3].level);
	}
	public void CommonLevelUp5()
	{
		SoundManager.Instance.PlaySound("UI/FX0149", 0f, Vector3.zero, false);
		VerifyManager.Instance._commonCharacter[4].level = VerifyManager.Instance._commonCharacter[4].level + 1;
		PlayerPrefs.SetInt("CommonCharacterLevel4", VerifyManager.Instance._commonCharacter[4].level);
	}
	public void CommonLevelUp6()
	{
		SoundManager.Instance.PlaySound("UI/FX0149", 0f, Vector3.zero, false);
		VerifyManager.Instance._commonCharacter[5].level = VerifyManager.Instance._commonCharacter[5].level + 1;
		PlayerPrefs.SetInt("CommonCharacterLevel5", VerifyManager.Instance._commonCharacter[5].level);
	}
	public void CommonLevelUp7()
	{
		SoundManager.Instance.PlaySound("UI/FX0149", 0f, Vector3.zero, false);
		VerifyManager.Instance._commonCharacter[6].level = VerifyManager.Instance._commonCharacter[6].level + 1;
		PlayerPrefs.SetInt("CommonCharacterLevel6", VerifyManager.Instance._commonCharacter[6].level);
	}
	public void CommonLevelUp8()
	{
		SoundManager.Instance.PlaySound("UI/FX0149", 0f, Vector3.zero, false);
		VerifyManager.Instance._commonCharacter[7].level = VerifyManager.Instance._commonCharacter[7].level + 1;
		PlayerPrefs.SetInt("CommonCharacterLevel7", VerifyManager.Instance._commonCharacter[7].level);
	}
	public void CommonLevelUp9()
	{
		SoundManager.Instance.PlaySound("UI/FX0149", 0f, Vector3.zero, false);
		VerifyManager.Instance._commonCharacter[8].level = VerifyManager.Instance._commonCharacter[8].level + 1;
		PlayerPrefs.SetInt("CommonCharacterLevel8", VerifyManager.Instance._commonCharacter[8].level);
	}
	public void CommonLevelUp10()
	{
		SoundManager.Instance.PlaySound("UI/FX0149", 0f, Vector3.zero, false);
		// The last common handler, for index 9, the tenth slot wired in Start.
		VerifyManager.Instance._commonCharacter[9].level = VerifyManager.Instance._commonCharacter[9].level + 1;
		PlayerPrefs.SetInt("CommonCharacterLevel9", VerifyManager.Instance._commonCharacter[9].level);
	}

	/// <summary>
	/// Rare counterpart of the common handlers: index 0, key "RareCharacterLevel0".
	/// </summary>
	public void RareLevelUp1()
	{
		SoundManager.Instance.PlaySound("UI/FX0149", 0f, Vector3.zero, false);
		VerifyManager.Instance._rareCharacter[0].level = VerifyManager.Instance._rareCharacter[0].level + 1;
		PlayerPrefs.SetInt("RareCharacterLevel0", VerifyManager.Instance._rareCharacter[0].level);
	}

	public void RareLevelUp2()
	{
		SoundManager.Instance.PlaySound("UI/FX0149", 0f, Vector3.zero, false);
		VerifyManager.Instance._rareCharacter[1].level = VerifyManager.Instance._rareCharacter[1].level + 1;
		PlayerPrefs.SetInt("RareCharacterLevel1", VerifyManager.Instance._rareCharacter[1].level);
	}
	public void RareLevelUp3()
	{
		SoundManager.Instance.PlaySound("UI/FX0149", 0f, Vector3.zero, false);
		VerifyManager.Instance._rareCharacter[2].level = VerifyManager.Instance._rareCharacter[2].level + 1;
		PlayerPrefs.SetInt("RareCharacterLevel2", VerifyManager.Instance._rareCharacter[2].level);
	}
	public void RareLevelUp4()
	{
		SoundManager.Instance.PlaySound("UI/FX0149", 0f, Vector3.zero, false);
		VerifyManager.Instance._rareCharacter[3].level = VerifyManager.Instance._rareCharacter[3].level + 1;
		PlayerPrefs.SetInt("RareCharacterLevel3", VerifyManager.Instance._rareCharacter[3].level);
	}
	public void RareLevelUp5()
	{
		SoundManager.Instance.PlaySound("UI/FX0149", 0f, Vector3.zero, false);
		VerifyManager.Instance._rareCharacter[4].level = VerifyManager.Instance._rareCharacter[4].level + 1;
		PlayerPrefs.SetInt("RareCharacterLevel4", VerifyManager.Instance._rareCharacter[4].level);
	}
	public void RareLevelUp6()
	{
		SoundManager.Instance.PlaySound("UI/FX0149", 0f, Vector3.zero, false);
		VerifyManager.Instance._rareCharacter[5].level = VerifyManager.Instance._rareCharacter[5].level + 1;
		PlayerPrefs.SetInt("RareCharacterLevel5", VerifyManager.Instance._rareCharacter[5].level);
	}
	public void RareLevelUp7()
	{
		SoundManager.Instance.PlaySound("UI/FX0149", 0f, Vector3.zero, false);
		VerifyManager.Instance._rareCharacter[6].level = VerifyManager.Instance._rareCharacter[6].level + 1;
		PlayerPrefs.SetInt("RareCharacterLevel6", VerifyManager.Instance._rareCharacter[6].level);
	}
	public void RareLevelUp8()
	{
		SoundManager.Instance.PlaySound("UI/FX0149", 0f, Vector3.zero, false);
		VerifyManager.Instance._rareCharacter[7].level = VerifyManager.Instance._rareCharacter[7].level + 1;
		PlayerPrefs.SetInt("RareCharacterLevel7", VerifyManager.Instance._rareCharacter[7].level);
	}
	public void RareLevelUp9()
	{
		SoundManager.Instance.PlaySound("UI/FX0149", 0f, Vector3.zero, false);
		VerifyManager.Instance._rareCharacter[8].level = VerifyManager.Instance._rareCharacter[8].level + 1;
		PlayerPrefs.SetInt("RareCharacterLevel8", VerifyManager.Instance._rareCharacter[8].level);
	}
	public void RareLevelUp10()
	{
		SoundManager.Instance.PlaySound("UI/FX0149", 0f, Vector3.zero, false);
		VerifyManager.Instance._rareCharacter[9].level = VerifyManager.Instance._rareCharacter[9].level + 1;
		// Highest rare index, 9, saved under "RareCharacterLevel9".
		PlayerPrefs.SetInt("RareCharacterLevel9", VerifyManager.Instance._rareCharacter[9].level);
	}

	/// <summary>
	/// Legend counterpart for index 0. Only four legend handlers exist, matching the four bindings
	/// in Start.
	/// </summary>
	public void LegendLevelUp1()
	{
		SoundManager.Instance.PlaySound("UI/FX0149", 0f, Vector3.zero, false);
		VerifyManager.Instance._legendCharacter[0].level = VerifyManager.Instance._legendCharacter[0].level + 1;
		PlayerPrefs.SetInt("LegendCharacterLevel0", VerifyManager.Instance._legendCharacter[0].level);
	}

	public void LegendLevelUp2()
	{
		SoundManager.Instance.PlaySound("UI/FX0149", 0f, Vector3.zero, false);
		VerifyManager.Instance._legendCharacter[1].level = VerifyManager.Instance._legendCharacter[1].level + 1;
		PlayerPrefs.SetInt("LegendCharacterLevel1", VerifyManager.Instance._legendCharacter[1].level);
	}
	public void LegendLevelUp3()
	{
		SoundManager.Instance.PlaySound("UI/FX0149", 0f, Vector3.zero, false);
		VerifyManager.Instance._legendCharacter[2].level = VerifyManager.Instance._legendCharacter[2].level + 1;
		PlayerPrefs.SetInt("LegendCharacterLevel2", VerifyManager.Instance._legendCharacter[2].level);
	}
	public void LegendLevelUp4()
	{
		SoundManager.Instance.PlaySound("UI/FX0149", 0f, Vector3.zero, false);
		VerifyManager.Instance._legendCharacter[3].level = VerifyManager.Instance._legendCharacter[3].level + 1;
		PlayerPrefs.SetInt("LegendCharacterLevel3", VerifyManager.Instance._legendCharacter[3].level);
	}

	/// <summary>
	/// Sets the planet to the fixed value 90 regardless of the current one, so repeated clicks
	/// change nothing after the first.
	/// </summary>
	public void StageUnlock()
	{
		SoundManager.Instance.PlaySound("UI/FX0149", 0f, Vector3.zero, false);
		// Assigns directly instead of adding, unlike the currency handlers.
		VerifyManager.Instance._currentPlanet = 90;
		PlayerPrefs.SetInt("CurrentPlanet", VerifyManager.Instance._currentPlanet);
	}

	/// <summary>
	/// Adds 1000 coins per click. For example, 250 becomes 1250, and the same 1250 is saved under
	/// "Coin".
	/// </summary>
	public void Coin()
	{
		SoundManager.Instance.PlaySound("UI/FX0149", 0f, Vector3.zero, false);
		VerifyManager.Instance._coin = VerifyManager.Instance._coin + 1000;
		PlayerPrefs.SetInt("Coin", VerifyManager.Instance._coin);
	}

	/// <summary>
	/// Adds 10 coupons per click. For example, 5 becomes 15, saved under "Coupon".
	/// </summary>
	public void Coupon()
	{
		SoundManager.Instance.PlaySound("UI/FX0149", 0f, Vector3.zero, false);
		VerifyManager.Instance._coupon = VerifyManager.Instance._coupon + 10;
		PlayerPrefs.SetInt("Coupon", VerifyManager.Instance._coupon);
	}

	/// <summary>
	/// Adds 100 gems per click. For example, 40 becomes 140, saved under "Gem".
	/// </summary>
	public void Gem()
	{
		SoundManager.Instance.PlaySound("UI/FX0149", 0f, Vector3.zero, false);
		VerifyManager.Instance._gem = VerifyManager.Instance._gem + 100;
		PlayerPrefs.SetInt("Gem", VerifyManager.Instance._gem);
	}

	/// <summary>
	/// Sets _today24 to 0 and saves it under "Today24". Unlike the other handlers, it plays no
	/// sound.
	/// </summary>
	public void OneDay()
	{
		VerifyManager.Instance._today24 = 0;
		PlayerPrefs.SetInt("Today24", VerifyManager.Instance._today24);
	}

	/// <summary>
	/// Sets the rocket HP level to exactly 1 rather than adding one, so it returns to 1 from any
	/// higher level.
	/// </summary>
	public void RocketHPLevel()
	{
		SoundManager.Instance.PlaySound("UI/FX0149", 0f, Vector3.zero, false);
		VerifyManager.Instance._rocketLevel = 1;
		PlayerPrefs.SetInt("RocketLevel", VerifyManager.Instance._rocketLevel);
	}

	/// <summary>
	/// Sets the rocket attack level to 1 and saves it, in the same way as RocketHPLevel.
	/// </summary>
	public void RocketAttackLevel()
	{
		SoundManager.Instance.PlaySound("UI/FX0149", 0f, Vector3.zero, false);
		VerifyManager.Instance._rocketAttackLevel = 1;
		PlayerPrefs.SetInt("RocketAttackLevel", VerifyManager.Instance._rocketAttackLevel);
	}

	/// <summary>
	/// Sets the rocket healing level to 1 and saves it.
	/// </summary>
	public void RocketHealingLevel()
	{
		SoundManager.Instance.PlaySound("UI/FX0149", 0f, Vector3.zero, false);
		VerifyManager.Instance._rocketHealingLevel = 1;
		PlayerPrefs.SetInt("RocketHealingLevel", VerifyManager.Instance._rocketHealingLevel);
	}

	/// <summary>
	/// Sets the rocket level under this name to 1 and saves it under the key of the same name.
	/// </summary>
	public void RocketAddictionLevel()
	{
		SoundManager.Instance.PlaySound("UI/FX0149", 0f, Vector3.zero, false);
		VerifyManager.Instance._rocketAddictionLevel = 1;
		PlayerPrefs.SetInt("RocketAddictionLevel", VerifyManager.Instance._rocketAddictionLevel);
	}

	/// <summary>
	/// Empties the four storage lists and removes each entry's own saved key. The lists are
	/// processed one after another.
	/// </summary>
	public void StorageReset()
	{
		SoundManager.Instance.PlaySound("UI/FX0149", 0f, Vector3.zero, false);
		// Walks from the last index down to 0. RemoveAt(i) then never shifts an entry that has not
		// been visited yet. An empty list skips the loop.
		for(int i=VerifyManager.Instance._itemStorage.Count-1; i>=0; i--)
		{
			// The saveName is read before RemoveAt, because once the entry is removed its key can
			// no longer be looked up from the list.
			PlayerPrefs.DeleteKey(VerifyManager.Instance._itemStorage[i].saveName);
			VerifyManager.Instance._itemStorage.RemoveAt(i);
		}
		for(int i=VerifyManager.Instance._commonStorage.Count-1; i>=0; i--)
		{
			PlayerPrefs.DeleteKey(VerifyManager.Instance._commonStorage[i].saveName);
			VerifyManager.Instance._commonStorage.RemoveAt(i);
		}
		for(int i=VerifyManager.Instance._rareStorage.Count-1; i>=0; i--)
		{
			PlayerPrefs.DeleteKey(VerifyManager.Instance._rareStorage[i].saveName);
			VerifyManager.Instance._rareStorage.RemoveAt(i);
		}
		for(int i=VerifyManager.Instance._legendStorage.Count-1; i>=0; i--)
		{
			PlayerPrefs.DeleteKey(VerifyManager.Instance._legendStorage[i].saveName);
			VerifyManager.Instance._legendStorage.RemoveAt(i);
		}
	}
	/// <summary>
	/// Wipes all saved data, then zeroes the currencies and character levels in memory and saves
	/// those zeros under their keys.
	/// </summary>
	public void AllReset()
	{
		SoundManager.Instance.PlaySound("UI/FX0149", 0f, Vector3.zero, false);

		// DeleteAll removes every PlayerPrefs key, including ones this method never writes back.
		// _currentPlanet, _today24, the rocket levels and the storage lists keep their in-memory
		// values, but their keys are gone.
		PlayerPrefs.DeleteAll();
		// Each field is zeroed and then saved, so after the reset the currency keys exist again
		// with value 0 rather than being absent.
		VerifyManager.Instance._coin = 0;
		PlayerPrefs.SetInt("Coin", VerifyManager.Instance._coin);
		VerifyManager.Instance._gem = 0;
		PlayerPrefs.SetInt("Gem", VerifyManager.Instance._gem);
		VerifyManager.Instance._coupon = 0;
		PlayerPrefs.SetInt("Coupon", VerifyManager.Instance._coupon);
		
		// One pair per index from 0 to 9, using the same key pattern as the CommonLevelUp
		// handlers.
		VerifyManager.Instance._commonCharacter[0].level = 0;
		PlayerPrefs.SetInt("CommonCharacterLevel0", VerifyManager.Instance._commonCharacter[0].level);
		VerifyManager.Instance._commonCharacter[1].level = 0;
		PlayerPrefs.SetInt("CommonCharacterLevel1", VerifyManager.Instance._commonCharacter[1].level);
		VerifyManager.Instance._commonCharacter[2].level = 0;
		PlayerPrefs.SetInt("CommonCharacterLevel2", VerifyManager.Instance._commonCharacter[2].level);
		VerifyManager.Instance._commonCharacter[3].level = 0;
		PlayerPrefs.SetInt("CommonCharacterLevel3", VerifyManager.Instance._commonCharacter[3].level);
		VerifyManager.Instance._commonCharacter[4].level = 0;
		PlayerPrefs.SetInt("CommonCharacterLevel4", VerifyManager.Instance._commonCharacter[4].level);
		VerifyManager.Instance._commonCharacter[5].level = 0;
		PlayerPrefs.SetInt("CommonCharacterLevel5", VerifyManager.Instance._commonCharacter[5].level);
		VerifyManager.Instance._commonCharacter[6].level = 0;
		PlayerPrefs.SetInt("CommonCharacterLevel6", VerifyManager.Instance._commonCharacter[6].level);
		VerifyManager.Instance._commonCharacter[7].level = 0;
		PlayerPrefs.SetInt("CommonCharacterLevel7", VerifyManager.Instance._commonCharacter[7].level);
		VerifyManager.Instance._commonCharacter[8].level = 0;
		PlayerPrefs.SetInt("CommonCharacterLevel8", VerifyManager.Instance._commonCharacter[8].level);
		VerifyManager.Instance._commonCharacter[9].level = 0;
		PlayerPrefs.SetInt("CommonCharacterLevel9", VerifyManager.Instance._commonCharacter[9].level);
		
		// The rare characters are zeroed for indices 0 to 9 with the matching "RareCharacterLevel"
		// keys.
		VerifyManager.Instance._rareCharacter[0].level = 0;
		PlayerPrefs.SetInt("RareCharacterLevel0", VerifyManager.Instance._rareCharacter[0].level);
		VerifyManager.Instance._rareCharacter[1].level = 0;
		PlayerPrefs.SetInt("RareCharacterLevel1", VerifyManager.Instance._rareCharacter[1].level);
		VerifyManager.Instance._rareCharacter[2].level = 0;
		PlayerPrefs.SetInt("RareCharacterLevel2", VerifyManager.Instance._rareCharacter[2].level);
		VerifyManager.Instance._rareCharacter[3].level = 0;
		PlayerPrefs.SetInt("RareCharacterLevel3", VerifyManager.Instance._rareCharacter[3].level);
		VerifyManager.Instance._rareCharacter[4].level = 0;
		PlayerPrefs.SetInt("RareCharacterLevel4", VerifyManager.Instance._rareCharacter[4].level);
		VerifyManager.Instance._rareCharacter[5].level = 0;
		PlayerPrefs.SetInt("RareCharacterLevel5", VerifyManager.Instance._rareCharacter[5].level);
		VerifyManager.Instance._rareCharacter[6].level = 0;
		PlayerPrefs.SetInt("RareCharacterLevel6", VerifyManager.Instance._rareCharacter[6].level);
		VerifyManager.Instance._rareCharacter[7].level = 0;
		PlayerPrefs.SetInt("RareCharacterLevel7", VerifyManager.Instance._rareCharacter[7].level);
		VerifyManager.Instance._rareCharacter[8].level = 0;
		PlayerPrefs.SetInt("RareCharacterLevel8", VerifyManager.Instance._rareCharacter[8].level);
		VerifyManager.Instance._rareCharacter[9].level = 0;
		PlayerPrefs.SetInt("RareCharacterLevel9", VerifyManager.Instance._rareCharacter[9].level);

		// Only four legend characters are reset, matching the four legend level-up handlers.
		VerifyManager.Instance._legendCharacter[0].level = 0;
		PlayerPrefs.SetInt("LegendCharacterLevel0", VerifyManager.Instance._legendCharacter[0].level);
		VerifyManager.Instance._legendCharacter[1].level = 0;
		PlayerPrefs.SetInt("LegendCharacterLevel1", VerifyManager.Instance._legendCharacter[1].level);
		VerifyManager.Instance._legendCharacter[2].level = 0;
		PlayerPrefs.SetInt("LegendCharacterLevel2", VerifyManager.Instance._legendCharacter[2].level);
		VerifyManager.Instance._legendCharacter[3].level = 0;
		PlayerPrefs.SetInt("LegendCharacterLevel3", VerifyManager.Instance._legendCharacter[3].level);
		
		// Replaces the energy timestamp with the current value from Util.GetTimestamp and saves
		// it, so the key is written again after DeleteAll.
		VerifyManager.Instance._energyTimeStamp = Util.Instance.GetTimestamp();
		PlayerPrefs.SetInt("EnergyTimeStamp", VerifyManager.Instance._energyTimeStamp);
	}

	/// <summary>
	/// Hides the panel by deactivating the GameObject this component is on, which also hides every
	/// button beneath it. It plays a different sound from the other handlers.
	/// </summary>
	public void Exit()
	{
		SoundManager.Instance.PlaySound("UI/FX0178", 0f, Vector3.zero, false);

		// Deactivation keeps the listeners attached, so reactivating the object restores working
		// buttons without running Start again.
		this.gameObject.SetActive(false);
		
	}
}
