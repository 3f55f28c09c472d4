// Stand-in for Google Play Games services (Stan's Assets Android Native: GooglePlayConnection,
// GooglePlayManager, GooglePlaySavedGamesManager). A plain local stand-in: sign-in always succeeds
// with the fixed player id "local-player"; achievement steps and leaderboard scores are recorded
// (latest value per id) in public dictionaries; the achievement and leaderboard screens are printed;
// saved games keep the last saved snapshot on this machine, in the file ".savedgame" next to
// PlayerPrefs' file, so a save followed by a load returns it.
using System.Collections.Generic;
using System.IO;
using SA.Common.Pattern;

public class GooglePlayerTemplate
{
    public GooglePlayerTemplate(string playerId, string name)
    {
        this.playerId = playerId;
        this.name = name;
    }

    public string playerId { get; private set; }
    public string name { get; private set; }
}

public class GooglePlayConnection : Singleton<GooglePlayConnection>
{
    public const string LocalPlayerId = "local-player";

    public bool IsConnected { get; private set; }

    public void Connect()
    {
        IsConnected = true;
        GooglePlayManager.Instance.player = new GooglePlayerTemplate(LocalPlayerId, "Local Player");
    }
}

public class GooglePlayManager : Singleton<GooglePlayManager>
{
    /// <summary>Latest step count reported per achievement id.</summary>
    public static readonly Dictionary<string, int> AchievementSteps = new Dictionary<string, int>();
    /// <summary>Latest score submitted per leaderboard id.</summary>
    public static readonly Dictionary<string, long> LeaderboardScores = new Dictionary<string, long>();

    /// <summary>The signed-in player; null before GooglePlayConnection.Connect.</summary>
    public GooglePlayerTemplate player { get; internal set; }

    public void SetStepsImmediate(string achievementId, int numSteps)
    {
        AchievementSteps[achievementId] = numSteps;
    }

    public void SubmitScoreById(string leaderboardId, long score)
    {
        LeaderboardScores[leaderboardId] = score;
    }

    public void ShowAchievementsUI()
    {
        System.Console.WriteLine("[google play] achievements:");
        foreach (KeyValuePair<string, int> a in AchievementSteps)
            System.Console.WriteLine("  " + a.Key + ": " + a.Value);
    }

    public void ShowLeaderBoardsUI()
    {
        System.Console.WriteLine("[google play] leaderboards:");
        foreach (KeyValuePair<string, long> l in LeaderboardScores)
            System.Console.WriteLine("  " + l.Key + ": " + l.Value);
    }
}

public class GooglePlaySavedGamesManager : Singleton<GooglePlaySavedGamesManager>
{
    /// <summary>The file that holds the last saved snapshot: ".savedgame" beside PlayerPrefs' file.</summary>
    public static string SnapshotPath
    {
        get { return Path.Combine(Path.GetDirectoryName(Path.GetFullPath(UnityEngine.PlayerPrefs.FilePath)), ".savedgame"); }
    }

    /// <summary>Saves data as the snapshot, replacing the last one (only one is kept; the name is not).</summary>
    public void CreateNewSnapshot(string name, string data)
    {
        string path = SnapshotPath;
        Directory.CreateDirectory(Path.GetDirectoryName(path));
        File.WriteAllText(path, data);
    }

    /// <summary>The last saved snapshot's data, or null when nothing was saved on this machine.</summary>
    public string LoadLastSnapshot()
    {
        string path = SnapshotPath;
        return File.Exists(path) ? File.ReadAllText(path) : null;
    }
}
