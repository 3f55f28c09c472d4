/// <summary>
/// Battle state. Ready is the default before the rocket lands; Stop is paused.
/// </summary>
public enum GameState
{
    Ready,
    Select,
    Play,
    Stop,
    VictoryEnd,
    FailEnd
}
