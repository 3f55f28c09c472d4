/*
 * Holds one purchasable gem entry's id, price, gem amount and UI widgets, linked to a GemManager.
 */
using UnityEngine;

public class GemItem : MonoBehaviour {

    public int _id;
    public int _price;

    public int _gem;
    public UILabel _name;
    public UILabel _gemNumber;

    public UITexture _itemTexture;
    public UILabel _gemLabel;

    public UIButton _buyButton;
    public GemManager _gemManager;

    public void Price()
    {
    }
}
