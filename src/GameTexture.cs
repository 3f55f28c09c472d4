/*
 * Scene-wide holder of texture arrays grouped by tier, each with a gray counterpart, reached
 * through the static Instance that each Awake overwrites.
 */
using UnityEngine;

public class GameTexture : MonoBehaviour
{
    public Texture2D[] _commonTexture;
    public Texture2D[] _rareTexture;
    public Texture2D[] _legendTexture;
    public Texture2D[] _itemTexture;
    public Texture2D[] _commonGrayTexture;
    public Texture2D[] _rareGrayTexture;
    public Texture2D[] _legendGrayTexture;
    public Texture2D[] _itemGrayTexture;
    public static GameTexture Instance = null;

    void Awake()
    {
        Instance = this;
    }
}
