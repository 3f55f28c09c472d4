/// <summary>
/// The kind of object an ApproachId marks.
/// </summary>
public enum KindPlayer
{
    Player,
    People,
    Zombie,
    MudHut
}
