/*
 * Registers the builder of each of the five scenes with SceneManager under its scene name; Main
 * calls this before loading LoadingScene.
 */
using UnityEngine.SceneManagement;

public static class SceneViews
{
    public static void registerAll()
    {
        SceneManager.register("LoadingScene", LoadingSceneView.build);
        SceneManager.register("LobbyScene", LobbySceneView.build);
        SceneManager.register("PlayerScene", PlayerSceneView.build);
        SceneManager.register("MessengerScene", MessengerSceneView.build);
        SceneManager.register("SlotMachineScene", SlotMachineSceneView.build);
    }
}
