/*
 * Moves saved game progress between a JSON text and the live game state held by the VerifyManager
 * singleton. JsonLoad parses ServerJsonData with SimpleJSON, copies each value into VerifyManager
 * and writes the same value to PlayerPrefs. JsonSave goes the other way: it reads VerifyManager
 * into a fresh JSON object and appends that object's text to GameJsonData. Both methods use the
 * same group names and inner keys, the group name plus a two-digit index, so a saved text can be
 * fed back to JsonLoad. Set ServerJsonData before calling JsonLoad, and VerifyManager must already
 * hold arrays and lists large enough for the incoming indexes.
 */
using UnityEngine;
using System;


public class Json : MonoBehaviour {


	/// <summary>
	/// Set in Awake with no check for an earlier instance, so if several Json components wake, the
	/// last one to run Awake is the one other code reaches.
	/// </summary>
	public static Json Instance;
	/// <summary>
	/// Output buffer for JsonSave. P appends to it and nothing shown here clears it, so two saves
	/// leave two JSON texts, one after the other, each followed by a newline.
	/// </summary>
	public string GameJsonData=string.Empty;
	/// <summary>
	/// Input for JsonLoad. It starts empty and is filled from outside; JsonLoad reads it but never
	/// changes it.
	/// </summary>
	public string ServerJsonData=string.Empty;
	

	/// <summary>
	/// Publishes this component as Instance before any Start runs, so scripts can call Instance in
	/// their own Start.
	/// </summary>
	void Awake()
	{
		Instance = this;
	}
	
	/// <summary>
	/// Each section follows the same pattern. It looks up a group node, loops over that group's
	/// Count, and reads each entry by a formatted key. It writes the converted value into
	/// VerifyManager, then mirrors that value into PlayerPrefs. Sections run in a fixed order with
	/// no rollback. If a Convert.ToInt32 call throws, for example FormatException on "abc", the
	/// load stops. Every section before it stays written to both VerifyManager and PlayerPrefs, and
	/// every section after it keeps its old values.
	/// </summary>
	public void JsonLoad()
	{
		// Every later lookup reads from this one parsed tree; nothing here checks whether the text
		// parsed into an object.
		var n = SimpleJSON.JSON.Parse(ServerJsonData);
		// The loop bound is the group's entry count, but entries are fetched by name. The keys
		// must therefore run 00, 01, 02 and so on with no gaps for each index to find its value.
		// "{0:00}" only sets a minimum width: index 3 gives "CommonCharacter03" and index 100
		// gives "CommonCharacter100".
		var commonCharacterLevel=n["CommonCharacterLevel"];        
		for(int i=0;i<commonCharacterLevel.Count;i++)
		{
			// Values arrive as JSON strings, which is how JsonSave writes them, so the node is
			// cast to string and then parsed. "7" becomes level 7. Index i writes into an existing
			// element, so _commonCharacter must be at least as long as the group.
			SingletonDontDestroy<VerifyManager>.Instance._commonCharacter[i].level=Convert.ToInt32((string)commonCharacterLevel[string.Format("CommonCharacter{0:00}",i)]);
			// The PlayerPrefs key uses the raw index with no padding and a different prefix from
			// the JSON key. Index 3 is read from "CommonCharacter03" and stored as
			// "CommonCharacterLevel3".
			PlayerPrefs.SetInt("CommonCharacterLevel"+i,SingletonDontDestroy<VerifyManager>.Instance._commonCharacter[i].level);
		}

		var rareCharacterLevel=n["RareCharacterLevel"];        
		for(int i=0;i<rareCharacterLevel.Count;i++)
		{
			SingletonDontDestroy<VerifyManager>.Instance._rareCharacter[i].level=Convert.ToInt32((string)rareCharacterLevel[string.Format("RareCharacter{0:00}",i)]);
			PlayerPrefs.SetInt("RareCharacterLevel"+i,SingletonDontDestroy<VerifyManager>.Instance._rareCharacter[i].level);
		}

		var legendCharacterLevel=n["LegendCharacterLevel"];        
		for(int i=0;i<legendCharacterLevel.Count;i++)
		{
			SingletonDontDestroy<VerifyManager>.Instance._legendCharacter[i].level=Convert.ToInt32((string)legendCharacterLevel[string.Format("LegendCharacter{0:00}",i)]);
			PlayerPrefs.SetInt("LegendCharacterLevel"+i,SingletonDontDestroy<VerifyManager>.Instance._legendCharacter[i].level);
		}

		// The team's names, ids and classes come from three separate groups in three passes over
		// the same _takeCharacter slots. Each pass is bounded by its own group's count, so a short
		// group leaves the later slots with their previous value for that one field.
		var takeCharacterName=n["TakeCharacterName"];        
		for(int i=0;i<takeCharacterName.Count;i++)
		{
			SingletonDontDestroy<VerifyManager>.Instance._takeCharacter[i].name=(string)takeCharacterName[string.Format("TakeCharacterName{0:00}",i)];
			PlayerPrefs.SetString("TakeCharacterName"+i,SingletonDontDestroy<VerifyManager>.Instance._takeCharacter[i].name);
		}

		var takeCharacterId=n["TakeCharacterID"];        
		for(int i=0;i<takeCharacterId.Count;i++)
		{
			// Writes into entries that already exist and never adds any, so _takeCharacter must
			// already hold as many entries as the largest of the three groups.
			SingletonDontDestroy<VerifyManager>.Instance._takeCharacter[i]._id=Convert.ToInt32((string)takeCharacterId[string.Format("TakeCharacterID{0:00}",i)]);
			PlayerPrefs.SetInt("TakeCharacterID"+i,SingletonDontDestroy<VerifyManager>.Instance._takeCharacter[i]._id);
		}

		var takeCharacterClass=n["TakeCharacterClass"];        
		for(int i=0;i<takeCharacterClass.Count;i++)
		{
			// The value is already a string after the cast, so Convert.ToString returns that
			// string unchanged.
			SingletonDontDestroy<VerifyManager>.Instance._takeCharacter[i]._class=Convert.ToString((string)takeCharacterClass[string.Format("TakeCharacterClass{0:00}",i)]);
			PlayerPrefs.SetString("TakeCharacterClass"+i,SingletonDontDestroy<VerifyManager>.Instance._takeCharacter[i]._class);
		}

		// Integer entries written into the fixed array _star by index; the PlayerPrefs keys are
		// "Star0", "Star1" and so on.
		var star=n["Star"];        
		for(int i=0;i<star.Count;i++)
		{
			SingletonDontDestroy<VerifyManager>.Instance._star[i]=Convert.ToInt32((string)star[string.Format("Star{0:00}",i)]);
			PlayerPrefs.SetInt("Star"+i,SingletonDontDestroy<VerifyManager>.Instance._star[i]);
		}

		var commonStorageId=n["CommonStorageID"];        
		// A load replaces the stored cards: every current key goes (0 to 99, the range VerifyManager
		// loads), and each snapshot card is saved under its index and listed as VerifyManager lists
		// it at load. The other three storage kinds follow the same rule.
		for(int i=0;i<100;i++)
			PlayerPrefs.DeleteKey("CommonStorageID"+i);
		SingletonDontDestroy<VerifyManager>.Instance._commonStorage.Clear();
		for(int i=0;i<commonStorageId.Count;i++)
		{
			int id=Convert.ToInt32((string)commonStorageId[string.Format("CommonStorageID{0:00}",i)]);
			PlayerPrefs.SetInt("CommonStorageID"+i,id);
			// The stored card keeps only its id. Its display name is looked up again from
			// _commonCharacter by that id, so each id must be a valid index into that array.
			// Duplicate ids are kept: "CommonStorageID00":"4" and "CommonStorageID01":"4" give two
			// entries that both name character 4.
			SingletonDontDestroy<VerifyManager>.Instance._commonStorage.Add(new VerifyManager.Storage("CommonStorageID"+i,SingletonDontDestroy<VerifyManager>.Instance._commonCharacter[id].name,id));
		}

		var rareStorageId=n["RareStorageID"];        
		for(int i=0;i<100;i++)
			PlayerPrefs.DeleteKey("RareStorageID"+i);
		SingletonDontDestroy<VerifyManager>.Instance._rareStorage.Clear();
		for(int i=0;i<rareStorageId.Count;i++)
		{
			int id=Convert.ToInt32((string)rareStorageId[string.Format("RareStorageID{0:00}",i)]);
			PlayerPrefs.SetInt("RareStorageID"+i,id);
			// Same rebuild as the common storage, with names taken from _rareCharacter.
			SingletonDontDestroy<VerifyManager>.Instance._rareStorage.Add(new VerifyManager.Storage("RareStorageID"+i,SingletonDontDestroy<VerifyManager>.Instance._rareCharacter[id].name,id));
		}

		var legendStorageId=n["LegendStorageID"];        
		for(int i=0;i<100;i++)
			PlayerPrefs.DeleteKey("LegendStorageID"+i);
		SingletonDontDestroy<VerifyManager>.Instance._legendStorage.Clear();
		for(int i=0;i<legendStorageId.Count;i++)
		{
			int id=Convert.ToInt32((string)legendStorageId[string.Format("LegendStorageID{0:00}",i)]);
			PlayerPrefs.SetInt("LegendStorageID"+i,id);
			// Same rebuild, with names taken from _legendCharacter.
			SingletonDontDestroy<VerifyManager>.Instance._legendStorage.Add(new VerifyManager.Storage("LegendStorageID"+i,SingletonDontDestroy<VerifyManager>.Instance._legendCharacter[id].name,id));
		}


		// Single values sit directly at the top level of the JSON object, not inside a group. Each
		// one is read, stored on VerifyManager and saved under a PlayerPrefs key with the same
		// name.
		SingletonDontDestroy<VerifyManager>.Instance._today24=Convert.ToInt32((string)n["Today24"]);
		PlayerPrefs.SetInt("Today24",SingletonDontDestroy<VerifyManager>.Instance._today24);

		SingletonDontDestroy<VerifyManager>.Instance._rocketLevel=Convert.ToInt32((string)n["RocketLevel"]);
		PlayerPrefs.SetInt("RocketLevel",SingletonDontDestroy<VerifyManager>.Instance._rocketLevel);
		
		SingletonDontDestroy<VerifyManager>.Instance._rocketAttackLevel=Convert.ToInt32((string)n["RocketAttackLevel"]);
		PlayerPrefs.SetInt("RocketAttackLevel",SingletonDontDestroy<VerifyManager>.Instance._rocketAttackLevel);

		SingletonDontDestroy<VerifyManager>.Instance._rocketHealingLevel=Convert.ToInt32((string)n["RocketHealingLevel"]);
		PlayerPrefs.SetInt("RocketHealingLevel",SingletonDontDestroy<VerifyManager>.Instance._rocketHealingLevel);

		SingletonDontDestroy<VerifyManager>.Instance._rocketAddictionLevel=Convert.ToInt32((string)n["RocketAddictionLevel"]);
		PlayerPrefs.SetInt("RocketAddictionLevel",SingletonDontDestroy<VerifyManager>.Instance._rocketAddictionLevel);

		SingletonDontDestroy<VerifyManager>.Instance._gameCount=Convert.ToInt32((string)n["GameCount"]);
		PlayerPrefs.SetInt("GameCount",SingletonDontDestroy<VerifyManager>.Instance._gameCount);

		SingletonDontDestroy<VerifyManager>.Instance._freeGemTimeEnd=Convert.ToInt32((string)n["FreeGemTimeEnd"]);
		PlayerPrefs.SetInt("FreeGemTimeEnd",SingletonDontDestroy<VerifyManager>.Instance._freeGemTimeEnd);

		SingletonDontDestroy<VerifyManager>.Instance._coin=Convert.ToInt32((string)n["Coin"]);
		PlayerPrefs.SetInt("Coin",SingletonDontDestroy<VerifyManager>.Instance._coin);

		SingletonDontDestroy<VerifyManager>.Instance._coupon=Convert.ToInt32((string)n["Coupon"]);
		PlayerPrefs.SetInt("Coupon",SingletonDontDestroy<VerifyManager>.Instance._coupon);

		SingletonDontDestroy<VerifyManager>.Instance._gem=Convert.ToInt32((string)n["Gem"]);
		PlayerPrefs.SetInt("Gem",SingletonDontDestroy<VerifyManager>.Instance._gem);

		SingletonDontDestroy<VerifyManager>.Instance._currentPlanet=Convert.ToInt32((string)n["CurrentPlanet"]);
		PlayerPrefs.SetInt("CurrentPlanet",SingletonDontDestroy<VerifyManager>.Instance._currentPlanet);

		SingletonDontDestroy<VerifyManager>.Instance._energyTimeStamp=Convert.ToInt32((string)n["EnergyTimeStamp"]);
		PlayerPrefs.SetInt("EnergyTimeStamp",SingletonDontDestroy<VerifyManager>.Instance._energyTimeStamp);

		SingletonDontDestroy<VerifyManager>.Instance._zombieKillCount=Convert.ToInt32((string)n["ZombieKillCount"]);
		PlayerPrefs.SetInt("ZombieKillCount",SingletonDontDestroy<VerifyManager>.Instance._zombieKillCount);
		
		SingletonDontDestroy<VerifyManager>.Instance._colleagueCount=Convert.ToInt32((string)n["ColleagueCount"]);
		PlayerPrefs.SetInt("ColleagueCount",SingletonDontDestroy<VerifyManager>.Instance._colleagueCount);

		SingletonDontDestroy<VerifyManager>.Instance._starCont=Convert.ToInt32((string)n["StarCont"]);
		PlayerPrefs.SetInt("StarCont",SingletonDontDestroy<VerifyManager>.Instance._starCont);
		
		SingletonDontDestroy<VerifyManager>.Instance._stageCount=Convert.ToInt32((string)n["StageCount"]);
		PlayerPrefs.SetInt("StageCount",SingletonDontDestroy<VerifyManager>.Instance._stageCount);
		
		SingletonDontDestroy<VerifyManager>.Instance._levelUpCount=Convert.ToInt32((string)n["LevelUpCount"]);
		PlayerPrefs.SetInt("LevelUpCount",SingletonDontDestroy<VerifyManager>.Instance._levelUpCount);

		// Language is stored as an integer code like the other scalars.
		SingletonDontDestroy<VerifyManager>.Instance._language=Convert.ToInt32((string)n["Language"]);
		PlayerPrefs.SetInt("Language",SingletonDontDestroy<VerifyManager>.Instance._language);
		
		// Flag groups are compared as text with "0". The matching branch stores false and writes 0
		// to PlayerPrefs; every other outcome stores true and writes 1. JsonSave writes these
		// flags as "1" or "0".
		var stageClearCouponCheck=n["StageClearCouponCheck"];
		
		for(int i=0;i<stageClearCouponCheck.Count;i++)
		{
			if(stageClearCouponCheck[string.Format("StageClearCouponCheck{0:00}",i)]=="0")
			{
				SingletonDontDestroy<VerifyManager>.Instance._stageClearCouponCheck[i]=false;
				PlayerPrefs.SetInt("StageClearCouponCheck"+i,0);
			}
			else
			{
				SingletonDontDestroy<VerifyManager>.Instance._stageClearCouponCheck[i]=true;
				PlayerPrefs.SetInt("StageClearCouponCheck"+i,1);
			}
		}
		
		// Unlock flags use the same "0"-or-not rule as the coupon flags above.
		var characterUnlock= n["CharacterUnlock"];
		
		for(int i=0;i<characterUnlock.Count;i++)
		{
			if(characterUnlock[string.Format("CharacterUnlock{0:00}",i)]=="0")
			{
				SingletonDontDestroy<VerifyManager>.Instance._characterUnlock[i]=false;
				PlayerPrefs.SetInt("CharacterUnlock"+i,0);
			}
			else
			{
				SingletonDontDestroy<VerifyManager>.Instance._characterUnlock[i]=true;
				PlayerPrefs.SetInt("CharacterUnlock"+i,1);
			}
		} 

		// A second team, loaded the same way as the first: names, ids and classes in separate
		// passes into an existing _takeCharacter2 list.
		var takeCharacterName2=n["TakeCharacterName2"];
		
		for(int i=0;i<takeCharacterName2.Count;i++)
		{
			SingletonDontDestroy<VerifyManager>.Instance._takeCharacter2[i].name=(string)takeCharacterName2[string.Format("TakeCharacterName2{0:00}",i)];
			PlayerPrefs.SetString("TakeCharacterName2"+i,SingletonDontDestroy<VerifyManager>.Instance._takeCharacter2[i].name);
		}
		
		var takeCharacterId2=n["TakeCharacterID2"];
		
		for(int i=0;i<takeCharacterId2.Count;i++)
		{
			SingletonDontDestroy<VerifyManager>.Instance._takeCharacter2[i]._id=Convert.ToInt32((string)takeCharacterId2[string.Format("TakeCharacterID2{0:00}",i)]);
			PlayerPrefs.SetInt("TakeCharacterID2"+i,SingletonDontDestroy<VerifyManager>.Instance._takeCharacter2[i]._id);
		}
		
		var takeCharacterClass2=n["TakeCharacterClass2"];
		
		for(int i=0;i<takeCharacterClass2.Count;i++)
		{
			// Unlike the first team, the class is assigned straight from the cast, without
			// Convert.ToString; for a string the result is the same.
			SingletonDontDestroy<VerifyManager>.Instance._takeCharacter2[i]._class=(string)takeCharacterClass2[string.Format("TakeCharacterClass2{0:00}",i)];
			PlayerPrefs.SetString("TakeCharacterClass2"+i,SingletonDontDestroy<VerifyManager>.Instance._takeCharacter2[i]._class);
		}

		// The item storage follows the same replace-then-rebuild rule described for the character
		// storages.
		var itemStorageId=n["ItemStorageID"];
		
		for(int i=0;i<100;i++)
			PlayerPrefs.DeleteKey("ItemStorageID"+i);
		SingletonDontDestroy<VerifyManager>.Instance._itemStorage.Clear();
		for(int i=0;i<itemStorageId.Count;i++)
		{
			int id=Convert.ToInt32((string)itemStorageId[string.Format("ItemStorageID{0:00}",i)]);
			PlayerPrefs.SetInt("ItemStorageID"+i,id);
			// The item name comes from Language.Instance rather than a character array, so the
			// Language singleton must exist before a load. The stored id is zero-based and the
			// name call gets id + 1: id 0 asks RocketItemName(1).
			SingletonDontDestroy<VerifyManager>.Instance._itemStorage.Add(new VerifyManager.Storage("ItemStorageID"+i,Language.Instance.RocketItemName(id + 1),id));
		}

		// These names differ between the field and the key. _pointLevel is stored under
		// "RocketPointLevel" and _pointSpeedLevel under "RocketPointSpeedLevel". JsonSave uses the
		// same keys, so a save followed by a load lines up.
		SingletonDontDestroy<VerifyManager>.Instance._event24=Convert.ToInt32((string)n["Event24"]);
		PlayerPrefs.SetInt("Event24",SingletonDontDestroy<VerifyManager>.Instance._event24);
		
		SingletonDontDestroy<VerifyManager>.Instance._pointLevel=Convert.ToInt32((string)n["RocketPointLevel"]);
		PlayerPrefs.SetInt("RocketPointLevel",SingletonDontDestroy<VerifyManager>.Instance._pointLevel);
		
		SingletonDontDestroy<VerifyManager>.Instance._pointSpeedLevel=Convert.ToInt32((string)n["RocketPointSpeedLevel"]);
		PlayerPrefs.SetInt("RocketPointSpeedLevel",SingletonDontDestroy<VerifyManager>.Instance._pointSpeedLevel);
		
		SingletonDontDestroy<VerifyManager>.Instance._pickUpCount=Convert.ToInt32((string)n["PickUpCount"]);
		PlayerPrefs.SetInt("PickUpCount",SingletonDontDestroy<VerifyManager>.Instance._pickUpCount);

		// _bossAttackCount is read from and saved to "BossKillCount", and _aboriginalRescueCount
		// to "AboriginalRescue". These keys match what JsonSave writes.
		SingletonDontDestroy<VerifyManager>.Instance._bossAttackCount=Convert.ToInt32((string)n["BossKillCount"]);
		PlayerPrefs.SetInt("BossKillCount",SingletonDontDestroy<VerifyManager>.Instance._bossAttackCount);

		SingletonDontDestroy<VerifyManager>.Instance._aboriginalRescueCount=Convert.ToInt32((string)n["AboriginalRescue"]);
		PlayerPrefs.SetInt("AboriginalRescue",SingletonDontDestroy<VerifyManager>.Instance._aboriginalRescueCount);

		// The remaining achievement flag groups each follow the same pattern: "0" matches false
		// and anything else gives true. Each writes into a fixed bool array by index, so an array
		// must be at least as long as its group.
		var zombieKillCheck=n["ZombieKillCheck"];
		for(int i=0;i<zombieKillCheck.Count;i++)
		{
			if(zombieKillCheck[string.Format("ZombieKillCheck{0:00}",i)]=="0")
			{
				SingletonDontDestroy<VerifyManager>.Instance._zombieKillCheck[i]=false;
				PlayerPrefs.SetInt("ZombieKillCheck"+i,0);
			}
			else
			{
				SingletonDontDestroy<VerifyManager>.Instance._zombieKillCheck[i]=true;
				PlayerPrefs.SetInt("ZombieKillCheck"+i,1);
			}
		}

		var colleagueCheck=n["ColleagueCheck"];
		for(int i=0;i<colleagueCheck.Count;i++)
		{
			if(colleagueCheck[string.Format("ColleagueCheck{0:00}",i)]=="0")
			{
				SingletonDontDestroy<VerifyManager>.Instance._colleagueCheck[i]=false;
				PlayerPrefs.SetInt("ColleagueCheck"+i,0);
			}
			else
			{
				SingletonDontDestroy<VerifyManager>.Instance._colleagueCheck[i]=true;
				PlayerPrefs.SetInt("ColleagueCheck"+i,1);
			}
		}

		var starCheck=n["StarCheck"];
		for(int i=0;i<starCheck.Count;i++)
		{
			if(starCheck[string.Format("StarCheck{0:00}",i)]=="0")
			{
				SingletonDontDestroy<VerifyManager>.Instance._starCheck[i]=false;
				PlayerPrefs.SetInt("StarCheck"+i,0);
			}
			else
			{
				SingletonDontDestroy<VerifyManager>.Instance._starCheck[i]=true;
				PlayerPrefs.SetInt("StarCheck"+i,1);
			}
		}

		var stageCheck=n["StageCheck"];
		for(int i=0;i<stageCheck.Count;i++)
		{
			if(stageCheck[string.Format("StageCheck{0:00}",i)]=="0")
			{
				SingletonDontDestroy<VerifyManager>.Instance._stageCheck[i]=false;
				PlayerPrefs.SetInt("StageCheck"+i,0);
			}
			else
			{
				SingletonDontDestroy<VerifyManager>.Instance._stageCheck[i]=true;
				PlayerPrefs.SetInt("StageCheck"+i,1);
			}
		}

		var levelUpCheck=n["LevelUpCheck"];
		for(int i=0;i<levelUpCheck.Count;i++)
		{
			if(levelUpCheck[string.Format("LevelUpCheck{0:00}",i)]=="0")
			{
				SingletonDontDestroy<VerifyManager>.Instance._levelUpCheck[i]=false;
				PlayerPrefs.SetInt("LevelUpCheck"+i,0);
			}
			else
			{
				SingletonDontDestroy<VerifyManager>.Instance._levelUpCheck[i]=true;
				PlayerPrefs.SetInt("LevelUpCheck"+i,1);
			}
		}

		var pickUpCheck=n["PickUpCheck"];
		for(int i=0;i<pickUpCheck.Count;i++)
		{
			if(pickUpCheck[string.Format("PickUpCheck{0:00}",i)]=="0")
			{
				SingletonDontDestroy<VerifyManager>.Instance._pickUpCheck[i]=false;
				PlayerPrefs.SetInt("PickUpCheck"+i,0);
			}
			else
			{
				SingletonDontDestroy<VerifyManager>.Instance._pickUpCheck[i]=true;
				PlayerPrefs.SetInt("PickUpCheck"+i,1);
			}
		}

		var bossAttackCheck=n["BossAttackCheck"];
		for(int i=0;i<bossAttackCheck.Count;i++)
		{
			if(bossAttackCheck[string.Format("BossAttackCheck{0:00}",i)]=="0")
			{
				SingletonDontDestroy<VerifyManager>.Instance._bossAttackCheck[i]=false;
				PlayerPrefs.SetInt("BossAttackCheck"+i,0);
			}
			else
			{
				SingletonDontDestroy<VerifyManager>.Instance._bossAttackCheck[i]=true;
				PlayerPrefs.SetInt("BossAttackCheck"+i,1);
			}
		}

		var aboriginalRescueCheck=n["AboriginalRescueCheck"];
		for(int i=0;i<aboriginalRescueCheck.Count;i++)
		{
			if(aboriginalRescueCheck[string.Format("AboriginalRescueCheck{0:00}",i)]=="0")
			{
				SingletonDontDestroy<VerifyManager>.Instance._aboriginalRescueCheck[i]=false;
				PlayerPrefs.SetInt("AboriginalRescueCheck"+i,0);
			}
			else
			{
				SingletonDontDestroy<VerifyManager>.Instance._aboriginalRescueCheck[i]=true;
				PlayerPrefs.SetInt("AboriginalRescueCheck"+i,1);
			}
		}
	}

	/// <summary>
	/// Appends rather than replaces, so GameJsonData keeps every text written since it was last
	/// reset elsewhere.
	/// </summary>
	void P(string aText) {
		GameJsonData += aText+"\n";
	}    
	
	/// <summary>
	/// Builds the JSON from VerifyManager alone and never touches PlayerPrefs. Each group's size
	/// comes from the current length or count of its array or list, not from any earlier load. An
	/// empty collection writes no entries, so its group key does not appear in the output.
	/// </summary>
	public void JsonSave()
	{
		// Starts from an empty object. Writing through n["Group"][key] adds the group object on
		// its first write, so no group is created ahead of time.
		var n=SimpleJSON.JSONNode.Parse("{}");
		// Every number is written with ToString, so the JSON holds strings. A level of 12 becomes
		// "12", which JsonLoad's string cast and Convert.ToInt32 read back as 12.
		for(int i=0;i<SingletonDontDestroy<VerifyManager>.Instance._commonCharacter.Length;i++)
		{
			n["CommonCharacterLevel"][string.Format("CommonCharacter{0:00}",i)]=SingletonDontDestroy<VerifyManager>.Instance._commonCharacter[i].level.ToString();     
		}
		
		for(int i=0;i<SingletonDontDestroy<VerifyManager>.Instance._rareCharacter.Length;i++)
		{
			n["RareCharacterLevel"][string.Format("RareCharacter{0:00}",i)]=SingletonDontDestroy<VerifyManager>.Instance._rareCharacter[i].level.ToString();     
		}
		
		for(int i=0;i<SingletonDontDestroy<VerifyManager>.Instance._legendCharacter.Length;i++)
		{
			n["LegendCharacterLevel"][string.Format("LegendCharacter{0:00}",i)]=SingletonDontDestroy<VerifyManager>.Instance._legendCharacter[i].level.ToString();     
		}
		
		// All three fields of a team member are written in the same pass, so the three groups
		// always have the same size in a saved text, even though JsonLoad reads them separately.
		for(int i=0;i<SingletonDontDestroy<VerifyManager>.Instance._takeCharacter.Count;i++)
		{
			n["TakeCharacterName"][string.Format("TakeCharacterName{0:00}",i)]=SingletonDontDestroy<VerifyManager>.Instance._takeCharacter[i].name.ToString();
			n["TakeCharacterID"][string.Format("TakeCharacterID{0:00}",i)]=SingletonDontDestroy<VerifyManager>.Instance._takeCharacter[i]._id.ToString();
			n["TakeCharacterClass"][string.Format("TakeCharacterClass{0:00}",i)]=SingletonDontDestroy<VerifyManager>.Instance._takeCharacter[i]._class.ToString();
		}
		
		for(int i=0;i<SingletonDontDestroy<VerifyManager>.Instance._star.Length;i++)
		{
			n["Star"][string.Format("Star{0:00}",i)]=SingletonDontDestroy<VerifyManager>.Instance._star[i].ToString();     
		}

		// Only the ids of stored cards are saved, not their display names or keys; JsonLoad
		// rebuilds names and keys from the ids. List order becomes the index order: the first
		// entry is saved as "CommonStorageID00".
		for(int i=0;i<SingletonDontDestroy<VerifyManager>.Instance._commonStorage.Count;i++)
		{
			n["CommonStorageID"][string.Format("CommonStorageID{0:00}",i)]=SingletonDontDestroy<VerifyManager>.Instance._commonStorage[i]._id.ToString();
		}
		
		for(int i=0;i<SingletonDontDestroy<VerifyManager>.Instance._rareStorage.Count;i++)
		{
			n["RareStorageID"][string.Format("RareStorageID{0:00}",i)]=SingletonDontDestroy<VerifyManager>.Instance._rareStorage[i]._id.ToString();
		}
		
		for(int i=0;i<SingletonDontDestroy<VerifyManager>.Instance._legendStorage.Count;i++)
		{
			n["LegendStorageID"][string.Format("LegendStorageID{0:00}",i)]=SingletonDontDestroy<VerifyManager>.Instance._legendStorage[i]._id.ToString();
		}

		// Top-level scalars, using the same key names JsonLoad reads, including the ones that
		// differ from their field names.
		n["Today24"]=SingletonDontDestroy<VerifyManager>.Instance._today24.ToString();
		n["RocketLevel"]=SingletonDontDestroy<VerifyManager>.Instance._rocketLevel.ToString();
		n["RocketAttackLevel"]=SingletonDontDestroy<VerifyManager>.Instance._rocketAttackLevel.ToString();
		n["RocketHealingLevel"]=SingletonDontDestroy<VerifyManager>.Instance._rocketHealingLevel.ToString();
		n["RocketAddictionLevel"]=SingletonDontDestroy<VerifyManager>.Instance._rocketAddictionLevel.ToString();
		n["GameCount"]=SingletonDontDestroy<VerifyManager>.Instance._gameCount.ToString();
		n["FreeGemTimeEnd"]=SingletonDontDestroy<VerifyManager>.Instance._freeGemTimeEnd.ToString();
		n["Coin"]=SingletonDontDestroy<VerifyManager>.Instance._coin.ToString();
		n["Coupon"]=SingletonDontDestroy<VerifyManager>.Instance._coupon.ToString();
		n["Gem"]=SingletonDontDestroy<VerifyManager>.Instance._gem.ToString();
		n["CurrentPlanet"]=SingletonDontDestroy<VerifyManager>.Instance._currentPlanet.ToString();
		n["EnergyTimeStamp"]=SingletonDontDestroy<VerifyManager>.Instance._energyTimeStamp.ToString();
		n["ZombieKillCount"]=SingletonDontDestroy<VerifyManager>.Instance._zombieKillCount.ToString();
		n["ColleagueCount"]=SingletonDontDestroy<VerifyManager>.Instance._colleagueCount.ToString();
		n["StarCont"]=SingletonDontDestroy<VerifyManager>.Instance._starCont.ToString();
		n["StageCount"]=SingletonDontDestroy<VerifyManager>.Instance._stageCount.ToString();
		n["LevelUpCount"]=SingletonDontDestroy<VerifyManager>.Instance._levelUpCount.ToString();
		n["Language"]=SingletonDontDestroy<VerifyManager>.Instance._language.ToString();

		// Bools are saved as "1" for true and "0" for false. A saved "1" loads as true because it
		// is not "0".
		for(int i=0;i<SingletonDontDestroy<VerifyManager>.Instance._stageClearCouponCheck.Length;i++)
		{
			if(SingletonDontDestroy<VerifyManager>.Instance._stageClearCouponCheck[i])
				n["StageClearCouponCheck"][string.Format("StageClearCouponCheck{0:00}",i)]=1.ToString();
			else
				n["StageClearCouponCheck"][string.Format("StageClearCouponCheck{0:00}",i)]=0.ToString();
		}
		
		for(int i=0;i<SingletonDontDestroy<VerifyManager>.Instance._characterUnlock.Length;i++)
		{
			if(SingletonDontDestroy<VerifyManager>.Instance._characterUnlock[i])
				n["CharacterUnlock"][string.Format("CharacterUnlock{0:00}",i)]=1.ToString();
			else
				n["CharacterUnlock"][string.Format("CharacterUnlock{0:00}",i)]=0.ToString();
		}
		
		// Second team saved in one pass per member, mirroring the first team above.
		for(int i=0;i<SingletonDontDestroy<VerifyManager>.Instance._takeCharacter2.Count;i++)
		{
			n["TakeCharacterName2"][string.Format("TakeCharacterName2{0:00}",i)]=SingletonDontDestroy<VerifyManager>.Instance._takeCharacter2[i].name.ToString();
			n["TakeCharacterID2"][string.Format("TakeCharacterID2{0:00}",i)]=SingletonDontDestroy<VerifyManager>.Instance._takeCharacter2[i]._id.ToString();
			n["TakeCharacterClass2"][string.Format("TakeCharacterClass2{0:00}",i)]=SingletonDontDestroy<VerifyManager>.Instance._takeCharacter2[i]._class.ToString();
		}
		
		// Item storage saves ids only. On load the names come back from Language.Instance through
		// id + 1.
		for(int i=0;i<SingletonDontDestroy<VerifyManager>.Instance._itemStorage.Count;i++)
		{
			n["ItemStorageID"][string.Format("ItemStorageID{0:00}",i)]=SingletonDontDestroy<VerifyManager>.Instance._itemStorage[i]._id.ToString();
		}

		// Same key-name pairs as the load: _pointLevel as "RocketPointLevel" and _bossAttackCount
		// as "BossKillCount".
		n["Event24"]=SingletonDontDestroy<VerifyManager>.Instance._event24.ToString();
		n["RocketPointLevel"]=SingletonDontDestroy<VerifyManager>.Instance._pointLevel.ToString();
		n["RocketPointSpeedLevel"]=SingletonDontDestroy<VerifyManager>.Instance._pointSpeedLevel.ToString();
		n["PickUpCount"]=SingletonDontDestroy<VerifyManager>.Instance._pickUpCount.ToString();
		n["BossKillCount"]=SingletonDontDestroy<VerifyManager>.Instance._bossAttackCount.ToString();
		n["AboriginalRescue"]=SingletonDontDestroy<VerifyManager>.Instance._aboriginalRescueCount.ToString();

		// Each achievement flag array is saved at its full current length, one "1" or "0" per
		// index.
		for(int i=0;i<SingletonDontDestroy<VerifyManager>.Instance._zombieKillCheck.Length;i++)
		{
			if(SingletonDontDestroy<VerifyManager>.Instance._zombieKillCheck[i])
				n["ZombieKillCheck"][string.Format("ZombieKillCheck{0:00}",i)]=1.ToString();
			else
				n["ZombieKillCheck"][string.Format("ZombieKillCheck{0:00}",i)]=0.ToString();
		}
		
		for(int i=0;i<SingletonDontDestroy<VerifyManager>.Instance._colleagueCheck.Length;i++)
		{
			if(SingletonDontDestroy<VerifyManager>.Instance._colleagueCheck[i])
				n["ColleagueCheck"][string.Format("ColleagueCheck{0:00}",i)]=1.ToString();
			else
				n["ColleagueCheck"][string.Format("ColleagueCheck{0:00}",i)]=0.ToString();
		}
		
		for(int i=0;i<SingletonDontDestroy<VerifyManager>.Instance._starCheck.Length;i++)
		{
			if(SingletonDontDestroy<VerifyManager>.Instance._starCheck[i])
				n["StarCheck"][string.Format("StarCheck{0:00}",i)]=1.ToString();
			else
				n["StarCheck"][string.Format("StarCheck{0:00}",i)]=0.ToString();
		}
		
		for(int i=0;i<SingletonDontDestroy<VerifyManager>.Instance._stageCheck.Length;i++)
		{
			if(SingletonDontDestroy<VerifyManager>.Instance._stageCheck[i])
				n["StageCheck"][string.Format("StageCheck{0:00}",i)]=1.ToString();
			else
				n["StageCheck"][string.Format("StageCheck{0:00}",i)]=0.ToString();
		}
		
		for(int i=0;i<SingletonDontDestroy<VerifyManager>.Instance._levelUpCheck.Length;i++)
		{
			if(SingletonDontDestroy<VerifyManager>.Instance._levelUpCheck[i])
				n["LevelUpCheck"][string.Format("LevelUpCheck{0:00}",i)]=1.ToString();
			else
				n["LevelUpCheck"][string.Format("LevelUpCheck{0:00}",i)]=0.ToString();
		}

		for(int i=0;i<SingletonDontDestroy<VerifyManager>.Instance._pickUpCheck.Length;i++)
		{
			if(SingletonDontDestroy<VerifyManager>.Instance._pickUpCheck[i])
				n["PickUpCheck"][string.Format("PickUpCheck{0:00}",i)]=1.ToString();
			else
				n["PickUpCheck"][string.Format("PickUpCheck{0:00}",i)]=0.ToString();
		}

		for(int i=0;i<SingletonDontDestroy<VerifyManager>.Instance._bossAttackCheck.Length;i++)
		{
			if(SingletonDontDestroy<VerifyManager>.Instance._bossAttackCheck[i])
				n["BossAttackCheck"][string.Format("BossAttackCheck{0:00}",i)]=1.ToString();
			else
				n["BossAttackCheck"][string.Format("BossAttackCheck{0:00}",i)]=0.ToString();
		}
		
		for(int i=0;i<SingletonDontDestroy<VerifyManager>.Instance._aboriginalRescueCheck.Length;i++)
		{
			if(SingletonDontDestroy<VerifyManager>.Instance._aboriginalRescueCheck[i])
				n["AboriginalRescueCheck"][string.Format("AboriginalRescueCheck{0:00}",i)]=1.ToString();
			else
				n["AboriginalRescueCheck"][string.Format("AboriginalRescueCheck{0:00}",i)]=0.ToString();
		}

		// The finished object is turned into text and appended to GameJsonData with a trailing
		// newline. Any earlier save text stays in front of it.
		P(n.ToString());
	}
}
