/// <summary>
/// What a battle action button does. None places units.
/// </summary>
public enum Action
{
    PositionPlace,
    Healing,
    Infection,
    Attack,
    Max,
    None
}
