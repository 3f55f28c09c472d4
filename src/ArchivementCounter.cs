/*
 * Counts archive mission steps whose progress has reached the step's threshold but whose check
 * flag is still unset, and reports that total to the main panel at start. Counter reads progress
 * counters and per-step check arrays from VerifyManager.Instance, and per-step thresholds StepMax1
 * to StepMax5 from TBL.DataTable.Archive.map, with one entry for each of the keys 1 to 8. Awake
 * publishes the instance, then Start runs Counter and hands _count to
 * MainPanelManager.Instance.ArchiveCount. VerifyManager, MainPanelManager and the data table must
 * therefore be ready before this object's Start.
 */
using UnityEngine;

public class ArchivementCounter : MonoBehaviour

{
    /// <summary>
    /// Counter only ever increments this field, and nothing in this class resets it, so calling
    /// Counter again adds onto the earlier total rather than recounting.
    /// </summary>
    public int _count;

    /// <summary>
    /// Holds whichever ArchivementCounter woke most recently.
    /// </summary>
    public static ArchivementCounter Instance;

    void Awake()
    {
        // Setting the instance in Awake lets other scripts use it from their own Start, since
        // Unity runs Awake on active objects before any Start in the same load.
        Instance = this;
    }

	// Use this for initialization
	void Start ()
    {
        // Counter has to finish before the report, or the panel would receive only the starting
        // value of _count.
        Counter();
        MainPanelManager.Instance.ArchiveCount(_count);
	}
	
	//아카이브 미션 카운트
	public void Counter()
    {
        //----좀비 사냥꾼------

        if (!VerifyManager.Instance._zombieKillCheck[0] && TBL.DataTable.Archive.map[1].StepMax1 <= VerifyManager.Instance._zombieKillCount)
            _count++;
        // A step counts only when its check flag at the same index is false and the progress has
        // reached its threshold. The comparison is inclusive: with StepMax2 of 50, a kill count of
        // 50 counts the step and 49 does not.
        if (!VerifyManager.Instance._zombieKillCheck[1] && TBL.DataTable.Archive.map[1].StepMax2 <= VerifyManager.Instance._zombieKillCount)
            _count++;
        if (!VerifyManager.Instance._zombieKillCheck[2] && TBL.DataTable.Archive.map[1].StepMax3 <= VerifyManager.Instance._zombieKillCount)
            _count++;
        if (!VerifyManager.Instance._zombieKillCheck[3] && TBL.DataTable.Archive.map[1].StepMax4 <= VerifyManager.Instance._zombieKillCount)
            _count++;
        if (!VerifyManager.Instance._zombieKillCheck[4] && TBL.DataTable.Archive.map[1].StepMax5 <= VerifyManager.Instance._zombieKillCount)
            _count++;

        //------동료의 도움-------

        if (!VerifyManager.Instance._colleagueCheck[0] && TBL.DataTable.Archive.map[2].StepMax1 <= VerifyManager.Instance._colleagueCount)
            _count++;
        // Map key 2 is paired with _colleagueCount and _colleagueCheck. Steps are tested
        // independently, so with thresholds 10, 20, 30, 40 and 50, a count of 35 and no flags set,
        // steps one to three add 3.
        if (!VerifyManager.Instance._colleagueCheck[1] && TBL.DataTable.Archive.map[2].StepMax2 <= VerifyManager.Instance._colleagueCount)
            _count++;
        if (!VerifyManager.Instance._colleagueCheck[2] && TBL.DataTable.Archive.map[2].StepMax3 <= VerifyManager.Instance._colleagueCount)
            _count++;
        if (!VerifyManager.Instance._colleagueCheck[3] && TBL.DataTable.Archive.map[2].StepMax4 <= VerifyManager.Instance._colleagueCount)
            _count++;
        if (!VerifyManager.Instance._colleagueCheck[4] && TBL.DataTable.Archive.map[2].StepMax5 <= VerifyManager.Instance._colleagueCount)
            _count++;

        //------별의 아이들------

        if (!VerifyManager.Instance._starCheck[0] && TBL.DataTable.Archive.map[3].StepMax1 <= VerifyManager.Instance._starCont)
            _count++;
        // Map key 3 is compared against VerifyManager's _starCont field.
        if (!VerifyManager.Instance._starCheck[1] && TBL.DataTable.Archive.map[3].StepMax2 <= VerifyManager.Instance._starCont)
            _count++;
        if (!VerifyManager.Instance._starCheck[2] && TBL.DataTable.Archive.map[3].StepMax3 <= VerifyManager.Instance._starCont)
            _count++;
        if (!VerifyManager.Instance._starCheck[3] && TBL.DataTable.Archive.map[3].StepMax4 <= VerifyManager.Instance._starCont)
            _count++;
        if (!VerifyManager.Instance._starCheck[4] && TBL.DataTable.Archive.map[3].StepMax5 <= VerifyManager.Instance._starCont)
            _count++;

        //------스테이지 클리어------

        if (!VerifyManager.Instance._stageCheck[0] && TBL.DataTable.Archive.map[4].StepMax1 <= VerifyManager.Instance._stageCount)
            _count++;
        // Map key 4 is paired with _stageCount and _stageCheck.
        if (!VerifyManager.Instance._stageCheck[1] && TBL.DataTable.Archive.map[4].StepMax2 <= VerifyManager.Instance._stageCount)
            _count++;
        if (!VerifyManager.Instance._stageCheck[2] && TBL.DataTable.Archive.map[4].StepMax3 <= VerifyManager.Instance._stageCount)
            _count++;
        if (!VerifyManager.Instance._stageCheck[3] && TBL.DataTable.Archive.map[4].StepMax4 <= VerifyManager.Instance._stageCount)
            _count++;
        if (!VerifyManager.Instance._stageCheck[4] && TBL.DataTable.Archive.map[4].StepMax5 <= VerifyManager.Instance._stageCount)
            _count++;

        //------강해졌다------

        if (!VerifyManager.Instance._levelUpCheck[0] && TBL.DataTable.Archive.map[5].StepMax1 <= VerifyManager.Instance._levelUpCount)
            _count++;
        // Map key 5 is paired with _levelUpCount and _levelUpCheck.
        if (!VerifyManager.Instance._levelUpCheck[1] && TBL.DataTable.Archive.map[5].StepMax2 <= VerifyManager.Instance._levelUpCount)
            _count++;
        if (!VerifyManager.Instance._levelUpCheck[2] && TBL.DataTable.Archive.map[5].StepMax3 <= VerifyManager.Instance._levelUpCount)
            _count++;
        if (!VerifyManager.Instance._levelUpCheck[3] && TBL.DataTable.Archive.map[5].StepMax4 <= VerifyManager.Instance._levelUpCount)
            _count++;
        if (!VerifyManager.Instance._levelUpCheck[4] && TBL.DataTable.Archive.map[5].StepMax5 <= VerifyManager.Instance._levelUpCount)
            _count++;

        //------탐욕의 제물------

        if (!VerifyManager.Instance._pickUpCheck[0] && TBL.DataTable.Archive.map[6].StepMax1 <= VerifyManager.Instance._pickUpCount)
            _count++;
        // Map key 6 is paired with _pickUpCount and _pickUpCheck.
        if (!VerifyManager.Instance._pickUpCheck[1] && TBL.DataTable.Archive.map[6].StepMax2 <= VerifyManager.Instance._pickUpCount)
            _count++;
        if (!VerifyManager.Instance._pickUpCheck[2] && TBL.DataTable.Archive.map[6].StepMax3 <= VerifyManager.Instance._pickUpCount)
            _count++;
        if (!VerifyManager.Instance._pickUpCheck[3] && TBL.DataTable.Archive.map[6].StepMax4 <= VerifyManager.Instance._pickUpCount)
            _count++;
        if (!VerifyManager.Instance._pickUpCheck[4] && TBL.DataTable.Archive.map[6].StepMax5 <= VerifyManager.Instance._pickUpCount)
            _count++;

        //------아주 약한 것------

        if (!VerifyManager.Instance._bossAttackCheck[0] && TBL.DataTable.Archive.map[7].StepMax1 <= VerifyManager.Instance._bossAttackCount)
            _count++;
        // Map key 7 is paired with _bossAttackCount and _bossAttackCheck.
        if (!VerifyManager.Instance._bossAttackCheck[1] && TBL.DataTable.Archive.map[7].StepMax2 <= VerifyManager.Instance._bossAttackCount)
            _count++;
        if (!VerifyManager.Instance._bossAttackCheck[2] && TBL.DataTable.Archive.map[7].StepMax3 <= VerifyManager.Instance._bossAttackCount)
            _count++;
        if (!VerifyManager.Instance._bossAttackCheck[3] && TBL.DataTable.Archive.map[7].StepMax4 <= VerifyManager.Instance._bossAttackCount)
            _count++;
        if (!VerifyManager.Instance._bossAttackCheck[4] && TBL.DataTable.Archive.map[7].StepMax5 <= VerifyManager.Instance._bossAttackCount)
            _count++;

        //-------무리의 구출--------

        if (!VerifyManager.Instance._aboriginalRescueCheck[0] && TBL.DataTable.Archive.map[8].StepMax1 <= VerifyManager.Instance._aboriginalRescueCount)
            _count++;
        // Map key 8 is paired with _aboriginalRescueCount and _aboriginalRescueCheck.
        if (!VerifyManager.Instance._aboriginalRescueCheck[1] && TBL.DataTable.Archive.map[8].StepMax2 <= VerifyManager.Instance._aboriginalRescueCount)
            _count++;
        if (!VerifyManager.Instance._aboriginalRescueCheck[2] && TBL.DataTable.Archive.map[8].StepMax3 <= VerifyManager.Instance._aboriginalRescueCount)
            _count++;
        if (!VerifyManager.Instance._aboriginalRescueCheck[3] && TBL.DataTable.Archive.map[8].StepMax4 <= VerifyManager.Instance._aboriginalRescueCount)
            _count++;
        // Every check array needs at least five elements and map must resolve keys 1 to 8.
        // Otherwise the indexing throws, and Start never reaches the panel update.
        if (!VerifyManager.Instance._aboriginalRescueCheck[4] && TBL.DataTable.Archive.map[8].StepMax5 <= VerifyManager.Instance._aboriginalRescueCount)
            _count++;
    }
}
