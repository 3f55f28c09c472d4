/*
 * Shows a starter-pack offer panel and applies its reward. Start fills the labels from the
 * StarterPackStringLocal table in the language VerifyManager holds and, when _check is set, shows
 * the product's store price. StarterPackPrice starts the purchase, StarterPackEvent credits the
 * contents into VerifyManager and PlayerPrefs, and either Close or the reward hides the panel.
 */
using UnityEngine;
using UnityEngine.UI;
using TBL;
using DataTable = TBL.DataTable;

public class StarterPack : MonoBehaviour
{
    public bool _check;

    /// <summary>
    /// Set in Awake, so it points at the most recently awakened panel.
    /// </summary>
    public static StarterPack Instance;

    void Awake()
    {
        Instance = this;
    }

    void Start()
    {
        transform.FindChild("BackSprite/StarterPackLabel").GetComponent<UILabel>().text = StarterPackLanguage(1);
        transform.FindChild("StarterLabel").GetComponent<UILabel>().text = StarterPackLanguage(2);

        transform.FindChild("BackSprite/PriceLabel").GetComponent<UILabel>().text = StarterPackLanguage(3);
        transform.FindChild("Item1/NameLabel").GetComponent<UILabel>().text = StarterPackLanguage(4);
        transform.FindChild("Item2/NameLabel").GetComponent<UILabel>().text = StarterPackLanguage(5);
        transform.FindChild("Item3/NameLabel").GetComponent<UILabel>().text = StarterPackLanguage(6);
        transform.FindChild("Item4/NameLabel").GetComponent<UILabel>().text = StarterPackLanguage(7);
        transform.FindChild("Item5/NameLabel").GetComponent<UILabel>().text = StarterPackLanguage(8);

        transform.FindChild("ConfirmButton/Label").GetComponent<UILabel>().text = StarterPackLanguage(9);

        // Reads element 8 of the product list, so that list must hold at least nine entries.
        if (_check)
        {
            transform.FindChild("BuyLabel").GetComponent<UILabel>().text = SingletonDontDestroy<VerifyManager>.Instance._googleProductTemplate[8].LocalizedPrice;
        }
    }

    public void Close()
    {
        SoundManager.Instance.PlaySound("UI/FX0178");
        
        gameObject.SetActive(false);
    }
    public void StarterPackPrice()
    {
        SoundManager.Instance.PlaySound("UI/FX0149");
        
        GoogleBillingManager.purchase("starterpack_20170201");
    }

    public void StarterPackEvent()
    {
        // Currency amounts come from StarterPack table rows 1 to 3 and are saved right away under
        // the keys VerifyManager loads at start.
        SingletonDontDestroy<VerifyManager>.Instance._coin += DataTable.StarterPack.map[1].Number;
        PlayerPrefs.SetInt("Coin", SingletonDontDestroy<VerifyManager>.Instance._coin);

        SingletonDontDestroy<VerifyManager>.Instance._coupon += DataTable.StarterPack.map[2].Number;
        PlayerPrefs.SetInt("Coupon", SingletonDontDestroy<VerifyManager>.Instance._coupon);

        SingletonDontDestroy<VerifyManager>.Instance._gem += DataTable.StarterPack.map[3].Number;
        PlayerPrefs.SetInt("Gem", SingletonDontDestroy<VerifyManager>.Instance._gem);

        // Rare characters 0 and 3 gain one level each; their attack and hp are not recomputed
        // here.
        SingletonDontDestroy<VerifyManager>.Instance._rareCharacter[0].level += 1;
        PlayerPrefs.SetInt("RareCharacterLevel0", SingletonDontDestroy<VerifyManager>.Instance._rareCharacter[0].level);

        SingletonDontDestroy<VerifyManager>.Instance._rareCharacter[3].level += 1;
        PlayerPrefs.SetInt("RareCharacterLevel3", SingletonDontDestroy<VerifyManager>.Instance._rareCharacter[3].level);

        gameObject.SetActive(false);
    }

    /// <summary>
    /// Scans all rows, so among duplicate IDs the last one iterated wins; language 1 gives Korean,
    /// 2 English, and any other language or an unknown ID gives an empty string.
    /// </summary>
    public string StarterPackLanguage(int id)
    {
        string st = string.Empty;
        int language = SingletonDontDestroy<VerifyManager>.Instance._language;

        foreach (var loc in DataTable.StarterPackStringLocal.map)
        {
            if (loc.Value.ID == id)
            {
                if (language == 1)
                    st = loc.Value.Korean;
                else if (language == 2)
                    st = loc.Value.English;
            }
        }

        return st;
    }
}
