/// <summary>
/// Rocket item ids 0..5, in the order of the RocketItem rows and CharacterTexture._ItemTexture.
/// </summary>
public enum ItemState
{
    Rocket,
    Attack,
    Healing,
    Addiction,
    Point,
    PointSpeed
}
