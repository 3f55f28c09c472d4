/*
 * Checks that one text id gives different text under two language settings, and that the first
 * launch turns the system language into a setting that it also saves to PlayerPrefs.
 */
using UnityEngine;
using Xunit;

public class LanguageTests
{
    [Fact]
    public void OneStringIdGivesEachLanguagesText()
    {
        using (Session s = new Session())
        {
            // Only the manager's setting changes between the two lookups, so id 7 must give two
            // different, non-empty texts.
            VerifyManager.Instance._language = 1;
            string korean = Language.Instance.StringLocal(7);
            VerifyManager.Instance._language = 2;
            string english = Language.Instance.StringLocal(7);
            Assert.False(string.IsNullOrEmpty(korean));
            Assert.False(string.IsNullOrEmpty(english));
            Assert.NotEqual(korean, english);
        }
    }

    [Theory]
    [InlineData(SystemLanguage.Korean, 1)]
    [InlineData(SystemLanguage.German, 2)]
    public void FirstLaunchPicksTheLanguageFromTheSystem(SystemLanguage system, int expected)
    {
        using (Session s = new Session(system))
        {
            // The short wait lets startup pick and save the language before both places are read.
            s.Run("wait 0.1");
            Assert.Equal(expected, VerifyManager.Instance._language);
            Assert.Equal(expected, PlayerPrefs.GetInt("Language"));
        }
    }
}
