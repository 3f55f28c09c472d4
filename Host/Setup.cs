// Registers every scene and prefab builder with the engine stand-in.
public static class Setup
{
    public static void RegisterAll()
    {
        LobbyScenes.Register();
        BattleScenes.Register();
    }
}
