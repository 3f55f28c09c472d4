using UnityEngine;

/// <summary>
/// Localized texts, read from the StringLocal table in the language of VerifyManager._language
/// at each call (1 = Korean, 2 = English, anything else gives an empty string, as in StarterPack).
/// StringLocal(n) reads row n; the other lists read row (block + n), blocks below. Tutorial reads
/// the Tutorial table.
/// </summary>
public class Language : SingletonDontDestroy<Language>
{
    const int CommonCharactersBlock = 1000;
    const int RareCharactersBlock = 1100;
    const int LegendCharactersBlock = 1200;
    const int CommonCharactersInfoBlock = 2000;
    const int RareCharactersInfoBlock = 2100;
    const int LegendCharactersInfoBlock = 2200;
    const int PlanetNameBlock = 3000;
    const int PlanetStageNameBlock = 3100;
    const int RocketItemNameBlock = 4000;
    const int GemMenuBlock = 5000;
    const int CoinMenuBlock = 5100;
    const int SpeechBubbleBlock = 6000;
    const int ArchivementNameBlock = 7000;

    public string StringLocal(int id)
    {
        return Local(id);
    }

    /// <summary>
    /// Character names are also the keys of the saved teams (VerifyManager), so they stay unique.
    /// </summary>
    public string CommonCharacters(int id)
    {
        return Local(CommonCharactersBlock + id);
    }

    public string RareCharacters(int id)
    {
        return Local(RareCharactersBlock + id);
    }

    public string LegendCharacters(int id)
    {
        return Local(LegendCharactersBlock + id);
    }

    public string CommonCharactersInfo(int id)
    {
        return Local(CommonCharactersInfoBlock + id);
    }

    public string RareCharactersInfo(int id)
    {
        return Local(RareCharactersInfoBlock + id);
    }

    public string LegendCharactersInfo(int id)
    {
        return Local(LegendCharactersInfoBlock + id);
    }

    public string PlanetName(int id)
    {
        return Local(PlanetNameBlock + id);
    }

    public string PlanetStageName(int id)
    {
        return Local(PlanetStageNameBlock + id);
    }

    public string RocketItemName(int id)
    {
        return Local(RocketItemNameBlock + id);
    }

    public string GemMenu(int id)
    {
        return Local(GemMenuBlock + id);
    }

    public string CoinMenu(int id)
    {
        return Local(CoinMenuBlock + id);
    }

    public string SpeechBubble(int id)
    {
        return Local(SpeechBubbleBlock + id);
    }

    public string ArchivementName(int id)
    {
        return Local(ArchivementNameBlock + id);
    }

    public string Tutorial(int id)
    {
        TBL.DataTable.Tutorial.Values loc;
        if (TBL.DataTable.Tutorial.map.TryGetValue(id, out loc))
            return Pick(loc.Korean, loc.English);

        return string.Empty;
    }

    /// <summary>
    /// First launch only: Korean system language gives 1, any other gives 2. Saved as "Language".
    /// </summary>
    public void GameFirstLanguageLoad()
    {
        if (Application.systemLanguage == SystemLanguage.Korean)
            VerifyManager.Instance._language = 1;
        else
            VerifyManager.Instance._language = 2;

        PlayerPrefs.SetInt("Language", VerifyManager.Instance._language);
    }

    /// <summary>
    /// A missing row gives an empty string.
    /// </summary>
    string Local(int id)
    {
        TBL.DataTable.StringLocal.Values loc;
        if (TBL.DataTable.StringLocal.map.TryGetValue(id, out loc))
            return Pick(loc.Korean, loc.English);

        return string.Empty;
    }

    string Pick(string korean, string english)
    {
        int language = VerifyManager.Instance._language;

        if (language == 1)
            return korean;
        else if (language == 2)
            return english;

        return string.Empty;
    }
}
