/*
 * Holds one shop entry's values; Price plays a click sound and passes id, kind, number and gem
 * cost to ItemManager.ConfirmPanel.
 */
using UnityEngine;

public class ShopItem : MonoBehaviour {
    public int _id;
    public string _kind;
    public int _number;
    public int _gem;
    public UILabel _name;
    public UILabel _mainNumber;
    public UITexture _itemTexture;
    public UILabel _gemLabel;
    public UIButton _buyButton;
    public ItemManager _itemManager;

    public void Price()
    {
        SoundManager.Instance.PlaySound("UI/FX0149", 0, Vector3.zero, false);
        _itemManager.ConfirmPanel(_id, _kind, _number, _gem);
    }
}
