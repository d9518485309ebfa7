public enum SceneType
{
    Level,
    Game
}
