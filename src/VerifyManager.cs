/*
 * Holds the whole player save in one persistent singleton and loads it from PlayerPrefs when the
 * game starts. Awake loads the data tables and keeps the object across scene loads. Start either
 * counts another launch or, when no GameCount key exists, writes a full set of default keys
 * through FirstReset; it then reads every value back into the fields. Character names, attack and
 * hp, and slot cost and time are rebuilt during that load from Language and the data tables.
 * Update recomputes energy and two countdown strings each frame from stored timestamps, while
 * screens such as StarterPack change the public fields and save the matching keys themselves.
 */
using UnityEngine;
using System.Collections.Generic;
using ItsHarshdeep.LoadingScene.Controller;
using UnityEngine.UI;
using UnityEngine.Advertisements;
using UnityEngine.SocialPlatforms;

public class VerifyManager : SingletonDontDestroy<VerifyManager>
{
    //Save Data
    public int _gameCount;
    /// <summary>
    /// 1 selects Korean and 2 English in StarterPack's string lookup; it is read from the Language
    /// key only when that key exists.
    /// </summary>
    public int _language;

    public int _freeGemTimeEnd;
    public int _coin;
    public int _coupon;
    public int _gem;

    /// <summary>
    /// Starts at 1 and keeps that value unless a CurrentPlanet key exists.
    /// </summary>
    public int _currentPlanet = 1;

    /// <summary>
    /// Recomputed every frame in Update from _energyTimeStamp and clamped to 0..200; this class
    /// never loads it from or saves it to PlayerPrefs.
    /// </summary>
    public int _energy;
    public int _energyTimeStamp;

    /// <summary>
    /// Target timestamps; Update subtracts the current timestamp from each to build _time and
    /// _eventTime.
    /// </summary>
    public int _today24;
    public int _event24;

    public string _time;
    public string _eventTime;

    /// <summary>
    /// Slot lists whose length comes from the inspector, not from saved data: Start overwrites
    /// existing entries by index and never adds any, so they need at least as many entries as there
    /// are saved name keys.
    /// </summary>
    public List <TakeCharacter> _takeCharacter;
    public List <TakeCharacter> _takeCharacter2;

    public bool _characterBatchUnlock;
    /// <summary>
    /// Fixed-size arrays indexed by character number; saved levels are read into them by index, so
    /// the array sizes bound how many level keys can be loaded.
    /// </summary>
    public Character[] _commonCharacter = new Character[10];
    public Character[] _rareCharacter = new Character[10];
    public Character[] _legendCharacter = new Character[4];

    /// <summary>
    /// One entry per star slot, loaded from contiguous keys Star0, Star1 and so on.
    /// </summary>
    public int[] _star = new int[44];

    /// <summary>
    /// Loaded over the full fixed length; a missing key or any stored value other than 1 reads as
    /// false.
    /// </summary>
    public bool[] _stageClearCouponCheck = new bool[9];
    
    //Character Upgrade
    public int _pointLevel = 1;
    public int _pointSpeedLevel = 1;

    //Rocket Upgrade
    public int _rocketLevel = 1;
    public int _rocketAttackLevel = 1;
    public int _rocketHealingLevel = 1;
    public int _rocketAddictionLevel = 1;

    //Character Unlock
    public bool[] _characterUnlock = new bool[4];
    /// <summary>
    /// Start appends to these with Add, so they hold any inspector entries followed by the entries
    /// found in saved data.
    /// </summary>
    public List<Storage> _itemStorage;
    public List<Storage> _commonStorage;
    public List<Storage> _rareStorage;
    public List<Storage> _legendStorage;

    //Galaxy Reward
    public int _zombieKillCount;
    /// <summary>
    /// Progress counters, each loaded from its own key when present; _bossAttackCount reads the
    /// BossKillCount key and _aboriginalRescueCount reads AboriginalRescue.
    /// </summary>
    public int _colleagueCount;
    public int _starCont;
    public int _stageCount;
    public int _levelUpCount;
    public int _pickUpCount;
    public int _bossAttackCount;
    public int _aboriginalRescueCount;
    /// <summary>
    /// Claim flags per reward tier. RewardCheck writes as many keys per family as
    /// _aboriginalRescueCheck has slots, and Start loads each family up to the first missing key,
    /// so every one of these arrays needs at least that length.
    /// </summary>
    public bool[] _zombieKillCheck;
    public bool[] _colleagueCheck;
    public bool[] _starCheck;
    public bool[] _stageCheck;
    public bool[] _levelUpCheck;
    public bool[] _pickUpCheck;
    public bool[] _bossAttackCheck;
    public bool[] _aboriginalRescueCheck;

    /// <summary>
    /// Creates the console prefab in Awake and turns on extra logging here and in LobbyLoad.
    /// </summary>
    public bool _debug;

    public List <GoogleProductTemplate> _googleProductTemplate; 
    public List<SA.IOSNative.StoreKit.Product> _appleProductTemplate;

    public string _ver;
    public string _googleID;
    public string _appleID;

    public bool _reset;

	private void Awake ()
    {
        // Called in Awake, so it runs before this object's Start, which reads the data tables.
        InitTable.TableLoad();

        // Keeps the save data alive across scene loads such as the one LobbyLoad starts.
        DontDestroyOnLoad(this.gameObject);

        if (_debug)
        {
            GameObject log = SingletonDontDestroy<Util>.Instance.LoadPrefabInstance("Lobby/Console");
            log.name = "Console";
        }
    }

    private void Start()
    {
        // ZombieKillCheck0 is the first key RewardCheck writes, so its absence means no reward
        // flags were saved; writing zeros lets the flag loops at the end of Start load every slot.
        if (!PlayerPrefs.HasKey("ZombieKillCheck0"))
            RewardCheck();
        
        //Time
        if (Time.timeScale != 1)
        {
            if (_debug)
                Debug.Log("TimeScale : " + Time.timeScale);

            // A time scale other than 1 that is left over is set back to normal speed.
            Time.timeScale = 1;
        }

        //Save Data

        //Game Count
        if (PlayerPrefs.HasKey("GameCount"))
        {
            // On a returning launch the saved count is incremented and written back, so it counts
            // launches including this one.
            _gameCount = PlayerPrefs.GetInt("GameCount");
            _gameCount++;

            PlayerPrefs.SetInt("GameCount", _gameCount);
        }
        else
        {
            // No GameCount key means a first launch: FirstReset writes default keys before any
            // load below, so the reads that follow pick up those defaults instead of field values.
            FirstReset();

            _gameCount++;

            PlayerPrefs.SetInt("GameCount", _gameCount);
        }

        //Language
        if (PlayerPrefs.HasKey("Language"))
            _language = PlayerPrefs.GetInt("Language", _language);

        //Free Gem Time
        if (PlayerPrefs.HasKey("FreeGemTimeEnd"))
            _freeGemTimeEnd = PlayerPrefs.GetInt("FreeGemTimeEnd", _freeGemTimeEnd);

        //Coin
        if (PlayerPrefs.HasKey("Coin"))
            _coin = PlayerPrefs.GetInt("Coin", _coin);

        //Coupon
        if (PlayerPrefs.HasKey("Coupon"))
            _coupon = PlayerPrefs.GetInt("Coupon", _coupon);

        //Gem
        if (PlayerPrefs.HasKey("Gem"))
            _gem = PlayerPrefs.GetInt("Gem", _gem);


        //Planet
        if (PlayerPrefs.HasKey("CurrentPlanet"))
            _currentPlanet = PlayerPrefs.GetInt("CurrentPlanet", _currentPlanet);

        //Energy
        if (PlayerPrefs.HasKey("EnergyTimeStamp"))
            _energyTimeStamp = PlayerPrefs.GetInt("EnergyTimeStamp", _energyTimeStamp);

        

        //Stage Clear Coupon Check
        for (int i = 0; i < _stageClearCouponCheck.Length; i++)
        {
            // A missing key counts as 0, so a flag is true only when exactly 1 was stored; the
            // character unlock loop below works the same way.
            int load = 0;

            if (PlayerPrefs.HasKey("StageClearCouponCheck" + i))
                load = PlayerPrefs.GetInt("StageClearCouponCheck" + i);

            if (load == 1)
                _stageClearCouponCheck[i] = true;
            else
                _stageClearCouponCheck[i] = false;
        }

        //Character Unlock
        for (int i = 0; i < _characterUnlock.Length; i++)
        {
            int load = 0;

            if (PlayerPrefs.HasKey("CharacterUnlock" + i))
                load = PlayerPrefs.GetInt("CharacterUnlock" + i);

            if (load == 1)
                _characterUnlock[i] = true;
            else
                _characterUnlock[i] = false;
        }

        //Character
        for (int i = 0; PlayerPrefs.HasKey("CommonCharacterLevel" + i); i++)
            _commonCharacter[i].level = PlayerPrefs.GetInt("CommonCharacterLevel" + i);
        // These level loops read from index 0 upward and stop at the first missing key, so saved
        // levels must be contiguous; FirstReset writes one key for each array slot.
        for (int i = 0; PlayerPrefs.HasKey("RareCharacterLevel" + i); i++)
            _rareCharacter[i].level = PlayerPrefs.GetInt("RareCharacterLevel" + i);
        for (int i = 0; PlayerPrefs.HasKey("LegendCharacterLevel" + i); i++)
            _legendCharacter[i].level = PlayerPrefs.GetInt("LegendCharacterLevel" + i);

        // Names are reassigned from Language on every launch with 1-based IDs, so slot 0 uses ID
        // 1. Attack and hp are computed only for levels above 0, so characters at level 0 keep
        // their previous values.
        for (int i = 0; i < _commonCharacter.Length; i++)
        {
            _commonCharacter[i].name = Language.Instance.CommonCharacters(i + 1);

            if (_commonCharacter[i].level > 0)
            {
                _commonCharacter[i].attack = DataTableManager.Instance.Attack(CharacterKind.Common, i, _commonCharacter[i].level);
                _commonCharacter[i].hp = DataTableManager.Instance.HP(CharacterKind.Common, i, _commonCharacter[i].level);
            }
        }
        for (int i = 0; i < _rareCharacter.Length; i++)
        {
            _rareCharacter[i].name = Language.Instance.RareCharacters(i + 1);

            if (_rareCharacter[i].level > 0)
            {
                _rareCharacter[i].attack = DataTableManager.Instance.Attack(CharacterKind.Rare, i, _rareCharacter[i].level);
                _rareCharacter[i].hp = DataTableManager.Instance.HP(CharacterKind.Rare, i, _rareCharacter[i].level);
            }
        }
        for (int i = 0; i < _legendCharacter.Length; i++)
        {
            _legendCharacter[i].name = Language.Instance.LegendCharacters(i + 1);

            if (_legendCharacter[i].level > 0)
            {
                _legendCharacter[i].attack = DataTableManager.Instance.Attack(CharacterKind.Legend, i, _legendCharacter[i].level);
                _legendCharacter[i].hp = DataTableManager.Instance.HP(CharacterKind.Legend, i, _legendCharacter[i].level);
            }
        }

        //Star
        for (int i = 0; PlayerPrefs.HasKey("Star" + i); i++)
            _star[i] = PlayerPrefs.GetInt("Star" + i);

        //Take Character
        for (int i = 0; PlayerPrefs.HasKey("TakeCharacterName" + i); i++)
        {
            // Slots fill in order until the first missing name key; entries past that keep their
            // existing values.
            _takeCharacter[i].name = PlayerPrefs.GetString("TakeCharacterName" + i);
            _takeCharacter[i]._id = PlayerPrefs.GetInt("TakeCharacterID" + i);
            _takeCharacter[i]._class = PlayerPrefs.GetString("TakeCharacterClass" + i);
        }

        // Cost and time come from Characters table row _id + 1, e.g. _id 0 reads row 1, and _class
        // picks the Common, Rare or Legend columns; any other class, such as the empty string
        // FirstReset writes for unused slots, leaves point and time unchanged.
        for (int i = 0; i < _takeCharacter.Count; i++)
        {
            if (_takeCharacter[i]._class == "Common")
            {
                _takeCharacter[i].point = TBL.DataTable.Characters.map[_takeCharacter[i]._id+1].CommonCoast;
                _takeCharacter[i].time = TBL.DataTable.Characters.map[_takeCharacter[i]._id + 1].CommonTime;
            }
            else if (_takeCharacter[i]._class == "Rare")
            {
                _takeCharacter[i].point = TBL.DataTable.Characters.map[_takeCharacter[i]._id + 1].RareCoast;
                _takeCharacter[i].time = TBL.DataTable.Characters.map[_takeCharacter[i]._id + 1].RareTime;
            }
            else if (_takeCharacter[i]._class == "Legend")
            {
                _takeCharacter[i].point = TBL.DataTable.Characters.map[_takeCharacter[i]._id + 1].LegendCoast;
                _takeCharacter[i].time = TBL.DataTable.Characters.map[_takeCharacter[i]._id + 1].LegendTime;
            }
        }

        // Marks each character that sits in a slot by comparing names, so a saved name must equal
        // the name just assigned from Language; a character in no slot keeps whatever use value it
        // already had.
        for (int i = 0; i < _takeCharacter.Count; i++)
        {
            if (_takeCharacter[i]._class == "Common")
            {
                for (int k = 0; k < _commonCharacter.Length; k++)
                {
                    if (_takeCharacter[i].name == _commonCharacter[k].name)
                    {
                        _commonCharacter[k].use = true;
                    }
                }
            }
            if (_takeCharacter[i]._class == "Rare")
            {
                for (int k = 0; k < _rareCharacter.Length; k++)
                {
                    if (_takeCharacter[i].name == _rareCharacter[k].name)
                    {
                        _rareCharacter[k].use = true;
                    }
                }
            }
            if (_takeCharacter[i]._class == "Legend")
            {
                for (int k = 0; k < _legendCharacter.Length; k++)
                {
                    if (_takeCharacter[i].name == _legendCharacter[k].name)
                    {
                        _legendCharacter[k].use = true;
                    }
                }
            }
        }

        // The second slot list repeats the same three steps with a 2 after the key prefix, e.g.
        // TakeCharacterName20 for its slot 0.
        for (int i = 0; PlayerPrefs.HasKey("TakeCharacterName2" + i); i++)
        {
            _takeCharacter2[i].name = PlayerPrefs.GetString("TakeCharacterName2" + i);
            _takeCharacter2[i]._id = PlayerPrefs.GetInt("TakeCharacterID2" + i);
            _takeCharacter2[i]._class = PlayerPrefs.GetString("TakeCharacterClass2" + i);
        }

        for (int i = 0; i < _takeCharacter2.Count; i++)
        {
            if (_takeCharacter2[i]._class == "Common")
            {
                _takeCharacter2[i].point = TBL.DataTable.Characters.map[_takeCharacter2[i]._id + 1].CommonCoast;
                _takeCharacter2[i].time = TBL.DataTable.Characters.map[_takeCharacter2[i]._id + 1].CommonTime;
            }
            else if (_takeCharacter2[i]._class == "Rare")
            {
                _takeCharacter2[i].point = TBL.DataTable.Characters.map[_takeCharacter2[i]._id + 1].RareCoast;
                _takeCharacter2[i].time = TBL.DataTable.Characters.map[_takeCharacter2[i]._id + 1].RareTime;
            }
            else if (_takeCharacter2[i]._class == "Legend")
            {
                _takeCharacter2[i].point = TBL.DataTable.Characters.map[_takeCharacter2[i]._id + 1].LegendCoast;
                _takeCharacter2[i].time = TBL.DataTable.Characters.map[_takeCharacter2[i]._id + 1].LegendTime;
            }
        }

        for (int i = 0; i < _takeCharacter2.Count; i++)
        {
            if (_takeCharacter2[i]._class == "Common")
            {
                for (int k = 0; k < _commonCharacter.Length; k++)
                {
                    if (_takeCharacter2[i].name == _commonCharacter[k].name)
                    {
                        _commonCharacter[k].use = true;
                    }
                }
            }
            if (_takeCharacter2[i]._class == "Rare")
            {
                for (int k = 0; k < _rareCharacter.Length; k++)
                {
                    if (_takeCharacter2[i].name == _rareCharacter[k].name)
                    {
                        _rareCharacter[k].use = true;
                    }
                }
            }
            if (_takeCharacter2[i]._class == "Legend")
            {
                for (int k = 0; k < _legendCharacter.Length; k++)
                {
                    if (_takeCharacter2[i].name == _legendCharacter[k].name)
                    {
                        _legendCharacter[k].use = true;
                    }
                }
            }
        }

        //Storage
        for (int i = 0; i < 100; i++)
        {
            // Unlike the level loops, these scan a fixed 100 indices and skip gaps. Each entry
            // keeps its key as saveName and the stored value as _id; item names use
            // RocketItemName(id + 1), while character entries take the name from the matching
            // array slot, so a stored id must be a valid index into that array.
            if (PlayerPrefs.HasKey("ItemStorageID" + i))
            {
                int id = PlayerPrefs.GetInt("ItemStorageID" + i);

                _itemStorage.Add(new Storage("ItemStorageID" + i, Language.Instance.RocketItemName(id + 1), PlayerPrefs.GetInt("ItemStorageID" + i)));
            }
        }

        for (int i = 0; i < 100; i++)
        {
            if (PlayerPrefs.HasKey("CommonStorageID" + i))
            {
                int id = PlayerPrefs.GetInt("CommonStorageID" + i);

                _commonStorage.Add(new Storage("CommonStorageID" + i, _commonCharacter[id].name, PlayerPrefs.GetInt("CommonStorageID" + i)));
            }
        }

        for (int i = 0; i < 100; i++)
        {
            if (PlayerPrefs.HasKey("RareStorageID" + i))
            {
                int id = PlayerPrefs.GetInt("RareStorageID" + i);

                _rareStorage.Add(new Storage("RareStorageID" + i, _rareCharacter[id].name, PlayerPrefs.GetInt("RareStorageID" + i)));
            }
        }

        for (int i = 0; i < 100; i++)
        {
            if (PlayerPrefs.HasKey("LegendStorageID" + i))
            {
                int id = PlayerPrefs.GetInt("LegendStorageID" + i);

                _legendStorage.Add(new Storage("LegendStorageID" + i, _legendCharacter[id].name, PlayerPrefs.GetInt("LegendStorageID" + i)));
            }
        }

        //24
        if (PlayerPrefs.HasKey("Today24"))
            _today24 = PlayerPrefs.GetInt("Today24", _today24);

        // Both countdown targets are loaded here, and Update turns them into _time and _eventTime.
        if (PlayerPrefs.HasKey("Event24"))
            _event24 = PlayerPrefs.GetInt("Event24", _event24);

        //Rocket Upgrade
        if (PlayerPrefs.HasKey("RocketLevel"))
            _rocketLevel = PlayerPrefs.GetInt("RocketLevel", _rocketLevel);
        if (PlayerPrefs.HasKey("RocketAttackLevel"))
            _rocketAttackLevel = PlayerPrefs.GetInt("RocketAttackLevel", _rocketAttackLevel);
        if (PlayerPrefs.HasKey("RocketHealingLevel"))
            _rocketHealingLevel = PlayerPrefs.GetInt("RocketHealingLevel", _rocketHealingLevel);
        if (PlayerPrefs.HasKey("RocketAddictionLevel"))
            _rocketAddictionLevel = PlayerPrefs.GetInt("RocketAddictionLevel", _rocketAddictionLevel);

        //Charecter Upgrade
        if (PlayerPrefs.HasKey("RocketPointLevel"))
            _pointLevel = PlayerPrefs.GetInt("RocketPointLevel", _pointLevel);
        if (PlayerPrefs.HasKey("RocketPointSpeedLevel"))
            _pointSpeedLevel = PlayerPrefs.GetInt("RocketPointSpeedLevel", _pointSpeedLevel);

        //Planet 1 Galaxy
        //Value
        if (PlayerPrefs.HasKey("ZombieKillCount"))
            _zombieKillCount = PlayerPrefs.GetInt("ZombieKillCount", _zombieKillCount);

        if (PlayerPrefs.HasKey("ColleagueCount"))
            _colleagueCount = PlayerPrefs.GetInt("ColleagueCount", _colleagueCount);

        if (PlayerPrefs.HasKey("StarCont"))
            _starCont = PlayerPrefs.GetInt("StarCont", _starCont);

        if (PlayerPrefs.HasKey("StageCount"))
            _stageCount = PlayerPrefs.GetInt("StageCount", _stageCount);

        if (PlayerPrefs.HasKey("LevelUpCount"))
            _levelUpCount = PlayerPrefs.GetInt("LevelUpCount", _levelUpCount);

        if (PlayerPrefs.HasKey("PickUpCount"))
            _pickUpCount = PlayerPrefs.GetInt("PickUpCount", _pickUpCount);

        if (PlayerPrefs.HasKey("BossKillCount"))
            _bossAttackCount = PlayerPrefs.GetInt("BossKillCount", _bossAttackCount);

        if (PlayerPrefs.HasKey("AboriginalRescue"))
            _aboriginalRescueCount = PlayerPrefs.GetInt("AboriginalRescue", _aboriginalRescueCount);

        //Check
        for (int i = 0; PlayerPrefs.HasKey("ZombieKillCheck" + i); i++)
        {
            // Each flag family stops at its first missing key; RewardCheck writes keys 0 through
            // _aboriginalRescueCheck.Length - 1 for every family, and any stored value other than
            // 1 loads as false.
            int load = PlayerPrefs.GetInt("ZombieKillCheck" + i);

            if (load == 1)
                _zombieKillCheck[i] = true;
            else
                _zombieKillCheck[i] = false;
        }
        for (int i = 0; PlayerPrefs.HasKey("ColleagueCheck" + i); i++)
        {
            int load = PlayerPrefs.GetInt("ColleagueCheck" + i);

            if (load == 1)
                _colleagueCheck[i] = true;
            else
                _colleagueCheck[i] = false;
        }
        for (int i = 0; PlayerPrefs.HasKey("StarCheck" + i); i++)
        {
            int load = PlayerPrefs.GetInt("StarCheck" + i);

            if (load == 1)
                _starCheck[i] = true;
            else
                _starCheck[i] = false;
        }
        for (int i = 0; PlayerPrefs.HasKey("StageCheck" + i); i++)
        {
            int load = PlayerPrefs.GetInt("StageCheck" + i);

            if (load == 1)
                _stageCheck[i] = true;
            else
                _stageCheck[i] = false;
        }
        for (int i = 0; PlayerPrefs.HasKey("LevelUpCheck" + i); i++)
        {
            int load = PlayerPrefs.GetInt("LevelUpCheck" + i);

            if (load == 1)
                _levelUpCheck[i] = true;
            else
                _levelUpCheck[i] = false;
        }
        for (int i = 0; PlayerPrefs.HasKey("PickUpCheck" + i); i++)
        {
            int load = PlayerPrefs.GetInt("PickUpCheck" + i);

            if (load == 1)
                _pickUpCheck[i] = true;
            else
                _pickUpCheck[i] = false;
        }
        for (int i = 0; PlayerPrefs.HasKey("BossAttackCheck" + i); i++)
        {
            int load = PlayerPrefs.GetInt("BossAttackCheck" + i);

            if (load == 1)
                _bossAttackCheck[i] = true;
            else
                _bossAttackCheck[i] = false;
        }
        for (int i = 0; PlayerPrefs.HasKey("AboriginalRescueCheck" + i); i++)
        {
            int load = PlayerPrefs.GetInt("AboriginalRescueCheck" + i);
            
            if (load == 1)
                _aboriginalRescueCheck[i] = true;
            else
                _aboriginalRescueCheck[i] = false;
        }
    }

    /// <summary>
    /// Writes 0 at each index in all eight reward-flag families, using
    /// _aboriginalRescueCheck.Length as the count for each; e.g. a length of 5 writes
    /// ZombieKillCheck0 through ZombieKillCheck4 and the same range for the others. It overwrites
    /// existing flags, which is why Start calls it only when the first key is missing.
    /// </summary>
    void RewardCheck()
    {
        for (int i = 0; i < _aboriginalRescueCheck.Length; i++)
        {
            PlayerPrefs.SetInt("ZombieKillCheck" + i, 0);
            PlayerPrefs.SetInt("ColleagueCheck" + i, 0);
            PlayerPrefs.SetInt("StarCheck" + i, 0);
            PlayerPrefs.SetInt("StageCheck" + i, 0);
            PlayerPrefs.SetInt("LevelUpCheck" + i, 0);
            PlayerPrefs.SetInt("PickUpCheck" + i, 0);
            PlayerPrefs.SetInt("BossAttackCheck" + i, 0);
            PlayerPrefs.SetInt("AboriginalRescueCheck" + i, 0);
        }
    }

    /// <summary>
    /// Writes the first-launch save: common character 0 starts at level 1 and take slot 0 holds a
    /// character, while every other level, slot, star, currency and unlock key is written as 0 or
    /// empty, and the energy timestamp is set to now. Apart from _energyTimeStamp it sets only
    /// PlayerPrefs, so the loads in Start bring these values into the fields.
    /// </summary>
    void FirstReset()
    {
        Language.Instance.GameFirstLanguageLoad();

        for (int i = 0; i < _characterUnlock.Length; i++)
        {
            PlayerPrefs.SetInt("CharacterUnlock" + i, 0);
        }

        for (int i = 0; i < _commonCharacter.Length; i++)
        {
            if (i == 0)
                PlayerPrefs.SetInt("CommonCharacterLevel" + 0, 1);
            else
                PlayerPrefs.SetInt(string.Format("CommonCharacterLevel{0:0}", i), 0);
        }
        for (int i = 0; i < _rareCharacter.Length; i++)
            PlayerPrefs.SetInt(string.Format("RareCharacterLevel{0:0}", i), 0);
        for (int i = 0; i < _legendCharacter.Length; i++)
            PlayerPrefs.SetInt(string.Format("LegendCharacterLevel{0:0}", i), 0);

        for (int i = 0; i < _takeCharacter.Count; i++)
        {
            if (i == 0)
            {
                // The starting slot stores the name of common character ID 1 with class Common and
                // _id 0; Start gives _commonCharacter[0] its name from the same call, so that
                // character is marked in use.
                PlayerPrefs.SetString("TakeCharacterName0", Language.Instance.CommonCharacters(1));
                PlayerPrefs.SetInt("TakeCharacterID0", 0);

                PlayerPrefs.SetString("TakeCharacterClass0", "Common");
            }
            else
            {
                PlayerPrefs.SetString(string.Format("TakeCharacterName{0:0}", i), string.Empty);
                PlayerPrefs.SetInt(string.Format("TakeCharacterID{0:0}", i), 0);

                PlayerPrefs.SetString(string.Format("TakeCharacterClass{0:0}", i), string.Empty);
            }
        }
        for (int i = 0; i < _takeCharacter2.Count; i++)
        {
            PlayerPrefs.SetString(string.Format("TakeCharacterName2{0:0}", i), string.Empty);
            PlayerPrefs.SetInt(string.Format("TakeCharacterID2{0:0}", i), 0);

            PlayerPrefs.SetString(string.Format("TakeCharacterClass2{0:0}", i), string.Empty);
        }
        
        for (int i = 0; i < _star.Length; i++)
            PlayerPrefs.SetInt(string.Format("Star{0:0}", i), 0);
        
        PlayerPrefs.SetInt("Coin", 0);
        PlayerPrefs.SetInt("Coupon", 0);
        PlayerPrefs.SetInt("Gem", 0);

        // With the stamp equal to now, Update's difference is 0 and energy starts at the full 200.
        _energyTimeStamp = SingletonDontDestroy<Util>.Instance.GetTimestamp();
        PlayerPrefs.SetInt("EnergyTimeStamp", _energyTimeStamp);

        PlayerPrefs.SetInt("Tutorial", 1);

        // Zeroes the reward flags as part of the first-launch defaults, even when Start's earlier
        // check left them alone.
        RewardCheck();
    }

    void Update()
    {
        // On Android the Escape key, which is the device back button, quits at once and skips the
        // rest of this frame's update.
        if (Application.platform == RuntimePlatform.Android && Input.GetKey(KeyCode.Escape))
        {
            Application.Quit();
            return;
        }

        // Energy is 200 minus one point for every 60 units that _energyTimeStamp lies ahead of
        // now, and the integer division truncates toward zero. For example, 600 ahead gives 10 and
        // so 190 energy, 59 ahead gives 0 and so 200, and a stamp in the past pushes the result
        // above 200 until the clamp brings it back to 200.
        int Energy = (_energyTimeStamp - SingletonDontDestroy<Util>.Instance.GetTimestamp()) / 60;

        _energy = 200 - Energy;

        _energy = Mathf.Clamp(_energy, 0, 200);

        // Raw difference as an unformatted string; it goes negative once the target timestamp has
        // passed.
        _time = (_today24 - SingletonDontDestroy<Util>.Instance.GetTimestamp()).ToString();

        _eventTime = (_event24 - SingletonDontDestroy<Util>.Instance.GetTimestamp()).ToString();
    }

    /// <summary>
    /// Per-character save record: level comes from PlayerPrefs, name, hp and attack are rebuilt in
    /// Start, and use marks a character placed in a take slot.
    /// </summary>
    [System.Serializable]
    public class Character
    {
        public string name;
        public int level;
        public int hp;
        public int attack;
        public bool use;

        public Character(string name, int level, int hp, int attack, bool use)
        {
            this.name = name;
            this.level = level;
            this.hp = hp;
            this.attack = attack;
            this.use = use;
        }
    }

    /// <summary>
    /// A take slot entry: name, _id and _class are saved, while point and time are looked up from
    /// the Characters table in Start.
    /// </summary>
    [System.Serializable]
    public class TakeCharacter
    {
        public string name;
        public int _id;
        public string _class;

        public int point;
        public float time;

        public TakeCharacter(string name, int _id, string _class, int point, float time)
        {
            this.name = name;
            this._id = _id;
            this._class = _class;

            this.point = point;
            this.time = time;
        }
    }

    /// <summary>
    /// An owned item or character entry; saveName keeps the PlayerPrefs key it was read from, and
    /// _id keeps the value stored under that key.
    /// </summary>
    [System.Serializable]
    public class Storage
    {
        public string saveName;
        public string name;
        public int _id;
       
        public Storage(string saveName, string name, int _id)
        {
            this.saveName = saveName;
            this.name = name;
            this._id = _id;
        }
    }
}
