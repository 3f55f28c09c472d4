/*
 * Holds per-match state and feeds stage settings from the TBL data table into scene objects,
 * always using the entry at map[_stage + 1] for the current UISetting stage. Start sizes every
 * MudHut-tagged object's HP, starts the music and reads the people count; RockectSpawn then
 * configures the zombie HQs and, one second later, switches the match to Play. Update declares
 * victory once the _zombieHQ list is empty. Instance is overwritten by each Awake, so the last
 * manager to wake is the one others reach.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class GameManager : MonoBehaviour
{
    public GameState _gameState;
    public int _killZombie;
    public int _bossKill;
    public int _saveHuman;
    public int _people;
    /// <summary>
    /// Entry i decides whether HQ i takes RepeatRate(i+1); RockectSpawn reads indices 0 to 4, so
    /// the array needs at least five entries.
    /// </summary>
    public bool[] _zombieChek;
    public List<ZombieHQ> _zombieHQ;
    public static GameManager Instance = null;
    private bool _check = true;

    void Awake()
    {
        Instance = this;
    }

    void Start()
    {
        GameObject[] tags = GameObject.FindGameObjectsWithTag("MudHut");

        for (int i = 0; i < tags.Length; i++)
        {
            // Both maximum and current HP are set, so each mud hut starts the stage at full
            // energy.
            tags[i].GetComponent<HP>()._maxHP = TBL.DataTable.Planet.map[UISetting.Instance._stage + 1].MudhutEnergy;
            tags[i].GetComponent<HP>()._hp = TBL.DataTable.Planet.map[UISetting.Instance._stage + 1].MudhutEnergy;
        }
        SoundManager.Instance.PlayBGM("BGM/057233931-epic-battle-looping-game-music");
        _people = TBL.DataTable.Planet.map[UISetting.Instance._stage + 1].PeopleNumber;
    }

    void Update()
    {
        // _check stays false once cleared, so GameVictory runs at most once per manager even
        // though the list stays empty.
        if (_zombieHQ.Count == 0 && _check)
        {
            _check = false;
            _gameState = GameState.VictoryEnd;
            UISetting.Instance.GameVictory();
        }
    }

    public void RockectSpawn()
    {
        // A true flag at index i requires _zombieHQ to hold an element at i; a false flag leaves
        // that HQ's repeat rate unchanged.
        if (_zombieChek[0])
        {
            _zombieHQ[0]._repeatRate = TBL.DataTable.Planet.map[UISetting.Instance._stage + 1].RepeatRate1;
        }
        if (_zombieChek[1])
        {
            _zombieHQ[1]._repeatRate = TBL.DataTable.Planet.map[UISetting.Instance._stage + 1].RepeatRate2;
        }
        if (_zombieChek[2])
        {
            _zombieHQ[2]._repeatRate = TBL.DataTable.Planet.map[UISetting.Instance._stage + 1].RepeatRate3;
        }
        if (_zombieChek[3])
        {
            _zombieHQ[3]._repeatRate = TBL.DataTable.Planet.map[UISetting.Instance._stage + 1].RepeatRate4;
        }
        if (_zombieChek[4])
        {
            _zombieHQ[4]._repeatRate = TBL.DataTable.Planet.map[UISetting.Instance._stage + 1].RepeatRate5;
        }

        // HP and limit are applied to every HQ in the list, whatever the flags say.
        for (int i = 0; i < _zombieHQ.Count; i++)
        {
            _zombieHQ[i].GetComponent<HP>()._maxHP = TBL.DataTable.Planet.map[UISetting.Instance._stage + 1].EnemyHQ;
            _zombieHQ[i].GetComponent<HP>()._hp = TBL.DataTable.Planet.map[UISetting.Instance._stage + 1].EnemyHQ;
            _zombieHQ[i].limit = TBL.DataTable.Planet.map[UISetting.Instance._stage + 1].Limit;
        }

        StartCoroutine(WaitSpawn());
    }

    IEnumerator WaitSpawn()
    {
        yield return new WaitForSeconds(1f);
        // ItemActionProgress.ActionButton acts only in this state, so action buttons stay inert
        // during the one-second delay.
        _gameState = GameState.Play;
        UISetting.Instance.TweenButton();
        // Requires a child named Collision_grp directly under the main camera's transform.
        Camera.main.transform.FindChild("Collision_grp").gameObject.SetActive(true);
    }

    /// <summary>
    /// Maps the stage to a ten-stage band name: stage 0 to 9 gives SideMoon1, stage 23 gives
    /// SideMoon3; a stage below 0 or above 99 returns an empty string.
    /// </summary>
    private string MoonAdd()
    {
        string moonAdd = string.Empty;

        if ((UISetting.Instance._stage >= 0) && (UISetting.Instance._stage <= 9))
        {
            moonAdd = "SideMoon1";
        }
        else if ((UISetting.Instance._stage >= 10) && (UISetting.Instance._stage <= 19))
        {
            moonAdd = "SideMoon2";
        }
        else if ((UISetting.Instance._stage >= 20) && (UISetting.Instance._stage <= 29))
        {
            moonAdd = "SideMoon3";
        }
        else if ((UISetting.Instance._stage >= 30) && (UISetting.Instance._stage <= 39))
        {
            moonAdd = "SideMoon4";
        }
        else if ((UISetting.Instance._stage >= 40) && (UISetting.Instance._stage <= 49))
        {
            moonAdd = "SideMoon5";
        }
        else if ((UISetting.Instance._stage >= 50) && (UISetting.Instance._stage <= 59))
        {
            moonAdd = "SideMoon6";
        }
        else if ((UISetting.Instance._stage >= 60) && (UISetting.Instance._stage <= 69))
        {
            moonAdd = "SideMoon7";
        }
        else if ((UISetting.Instance._stage >= 70) && (UISetting.Instance._stage <= 79))
        {
            moonAdd = "SideMoon8";
        }
        else if ((UISetting.Instance._stage >= 80) && (UISetting.Instance._stage <= 89))
        {
            moonAdd = "SideMoon9";
        }
        else if ((UISetting.Instance._stage >= 90) && (UISetting.Instance._stage <= 99))
        {
            moonAdd = "SideMoon10";
        }
        return moonAdd;
    }
}
