/// <summary>
/// The rocket stat that the upgrade confirm panel raises.
/// </summary>
public enum RocketUpgrade
{
    HP,
    Attack,
    Healing,
    Addiction,
    Point,
    PointSpeed
}
