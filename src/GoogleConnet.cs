using UnityEngine;

/// <summary>
/// The game's bridge to Google Play Games: signs in at start, reports the VerifyManager totals as
/// achievement steps and leaderboard scores, and saves or loads the progress as a saved-game
/// snapshot through Json. Kept across scenes; placed with the persistent objects of the Title scene
/// (SingletonDontDestroy creates it on first use otherwise).
/// </summary>
public class GoogleConnet : SingletonDontDestroy<GoogleConnet>
{
    //Achievement
    public const string ACHIEVEMENT_ZOMBIE_KILL = "achievement_zombie_kill";
    public const string ACHIEVEMENT_BOSS_ATTACK = "achievement_boss_attack";
    public const string ACHIEVEMENT_ABORIGINAL_RESCUE = "achievement_aboriginal_rescue";
    public const string ACHIEVEMENT_STAR = "achievement_star";
    public const string ACHIEVEMENT_STAGE = "achievement_stage";
    public const string ACHIEVEMENT_LEVEL_UP = "achievement_level_up";
    public const string ACHIEVEMENT_PICKUP = "achievement_pickup";
    public const string ACHIEVEMENT_COLLEAGUE = "achievement_colleague";

    //Leaderboard
    public const string LEADERBOARD_KILL_ZOMBIE = "leaderboard_kill_zombie";
    public const string LEADERBOARD_BOSS_KILL = "leaderboard_boss_kill";
    public const string LEADERBOARD_ABORIGINAL_RESCUE = "leaderboard_aboriginal_rescue";

    //Saved Game
    public const string SNAPSHOT_NAME = "SaveData";

    /// <summary>
    /// Start rather than Awake, so the base Awake keeps this object across scene loads. The
    /// Settings screen shows _googleID, so sign-in has to happen before the Lobby starts.
    /// </summary>
    void Start()
    {
        GooglePlayConnection.Instance.Connect();
        VerifyManager.Instance._googleID = GooglePlayManager.Instance.player.playerId;
    }

    #region Achievement

    /// <summary>
    /// Each *_IncrementAchievement reports the whole running total as the step count, not +1: the
    /// callers have already added this battle's or this action's amount to VerifyManager.
    /// </summary>
    public void ZombieKill_IncrementAchievement()
    {
        GooglePlayManager.Instance.SetStepsImmediate(ACHIEVEMENT_ZOMBIE_KILL, VerifyManager.Instance._zombieKillCount);
    }

    public void BossAttack_IncrementAchievement()
    {
        GooglePlayManager.Instance.SetStepsImmediate(ACHIEVEMENT_BOSS_ATTACK, VerifyManager.Instance._bossAttackCount);
    }

    public void AboriginalRescue_IncrementAchievement()
    {
        GooglePlayManager.Instance.SetStepsImmediate(ACHIEVEMENT_ABORIGINAL_RESCUE, VerifyManager.Instance._aboriginalRescueCount);
    }

    public void Star_IncrementAchievement()
    {
        GooglePlayManager.Instance.SetStepsImmediate(ACHIEVEMENT_STAR, VerifyManager.Instance._starCont);
    }

    public void Stage_IncrementAchievement()
    {
        GooglePlayManager.Instance.SetStepsImmediate(ACHIEVEMENT_STAGE, VerifyManager.Instance._stageCount);
    }

    public void LevelUp_IncrementAchievement()
    {
        GooglePlayManager.Instance.SetStepsImmediate(ACHIEVEMENT_LEVEL_UP, VerifyManager.Instance._levelUpCount);
    }

    public void Pickup_IncrementAchievement()
    {
        GooglePlayManager.Instance.SetStepsImmediate(ACHIEVEMENT_PICKUP, VerifyManager.Instance._pickUpCount);
    }

    public void Colleague_IncrementAchievement()
    {
        GooglePlayManager.Instance.SetStepsImmediate(ACHIEVEMENT_COLLEAGUE, VerifyManager.Instance._colleagueCount);
    }

    #endregion

    #region Leaderboard

    public void KillZombieLeaderboard()
    {
        GooglePlayManager.Instance.SubmitScoreById(LEADERBOARD_KILL_ZOMBIE, VerifyManager.Instance._zombieKillCount);
    }

    public void BossKillLeaderboard()
    {
        GooglePlayManager.Instance.SubmitScoreById(LEADERBOARD_BOSS_KILL, VerifyManager.Instance._bossAttackCount);
    }

    public void AboriginalRescueLeaderboard()
    {
        GooglePlayManager.Instance.SubmitScoreById(LEADERBOARD_ABORIGINAL_RESCUE, VerifyManager.Instance._aboriginalRescueCount);
    }

    #endregion

    #region Saved Game

    /// <summary>
    /// JsonSave appends to GameJsonData, so it is emptied first and the snapshot holds only this
    /// save. The loading overlay that SettingManager turned on is hidden when done.
    /// </summary>
    public void CreateNewSnapshot()
    {
        Json.Instance.GameJsonData = string.Empty;
        Json.Instance.JsonSave();
        GooglePlaySavedGamesManager.Instance.CreateNewSnapshot(SNAPSHOT_NAME, Json.Instance.GameJsonData);

        if (VerifyManager.Instance._debug)
        {
            Debug.Log("Snapshot saved: " + Json.Instance.GameJsonData);
        }
        UIManager.Instance._loading.SetActive(false);
    }

    /// <summary>
    /// Puts the last snapshot into ServerJsonData and applies it with JsonLoad. With no snapshot
    /// saved, the progress is left as it is. The loading overlay is hidden either way.
    /// </summary>
    public void LoadSavedGames()
    {
        string data = GooglePlaySavedGamesManager.Instance.LoadLastSnapshot();
        if (data != null)
        {
            Json.Instance.ServerJsonData = data;
            Json.Instance.JsonLoad();
        }
        else if (VerifyManager.Instance._debug)
        {
            Debug.Log("No saved game");
        }
        UIManager.Instance._loading.SetActive(false);
    }

    #endregion
}
