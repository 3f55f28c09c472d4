/*
 * Shows that the title scene prints its version label. It also shows that coins seeded before a
 * Restart reach the lobby, printed with a thousands separator (1234 → "1,234").
 */
using UnityEngine;
using Xunit;

public class StartTests
{
    [Fact]
    public void TitleStartButtonReachesTheLobbyWithTheSavedProgress()
    {
        using (Session s = new Session())
        {
            string title = s.Run("show");
            Assert.Contains("Ver . ", title);
            PlayerPrefs.SetInt("Coin", 1234);
            s.Restart();
            string lobby = s.Run("click Title/StartButton", "wait 3", "show UI/LockPanel/TopRightAnchor");
            Assert.Equal("Lobby", Engine.CurrentScene);
            Assert.Contains("CoinLabel: 1,234", lobby);
        }
    }
}
