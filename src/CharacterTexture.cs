/*
 * Holds texture arrays assigned in the Inspector and publishes itself as Instance;
 * CharacterBatchManager indexes the three character arrays by character index.
 */
using UnityEngine;

public class CharacterTexture : MonoBehaviour
{
    public Texture2D[] _commonCharacters;
    public Texture2D[] _rareCharacters;
    public Texture2D[] _legendCharacters;
    public Texture2D[] _coinTexture;
    public Texture2D[] _couponTexture;
    public Texture2D[] _gemTexture;
    public Texture2D[] _planetTexture;
    public Texture2D[] _ItemTexture;

	public static CharacterTexture Instance;

    void Awake()
    {
        Instance = this;
    }
}
