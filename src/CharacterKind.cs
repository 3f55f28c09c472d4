/// <summary>
/// Rarity of a unit. Common is the default.
/// </summary>
public enum CharacterKind
{
    Common,
    Rare,
    Legend
}
