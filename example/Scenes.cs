using UnityEngine.SceneManagement;

/// <summary>
/// Registers the scenes of a build in build order, as the engine's build settings would.
/// </summary>
public static class Scenes
{
    public static void RegisterDesktop()
    {
        SceneManager.AddScene("Main Menu", MainMenuScene.Build);
        SceneManager.AddScene("Easy", () => LevelScene.Build(DifficultyLevel.Easy));
        SceneManager.AddScene("Medium", () => LevelScene.Build(DifficultyLevel.Medium));
        SceneManager.AddScene("Hell", () => LevelScene.Build(DifficultyLevel.Hell));
        SceneManager.AddScene("Multiplayer", MultiplayerScene.Build);
        SceneManager.AddScene("End Screen", EndScreenScene.Build);
    }

    public static void RegisterMobile()
    {
        SceneManager.AddScene("Level", MobileScenes.BuildLevel);
        SceneManager.AddScene("End Screen", MobileScenes.BuildEndScreen);
    }
}
