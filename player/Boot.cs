// The start: the boot scene as the engine loads it, its GameObjects with their components and inspector values.
using UnityEngine;

public static class Boot
{
    public const string defaultServer = "http://127.0.0.1/";

    // Creates the boot scene's objects: their Awakes run here, their Starts in the first frame.
    // GameConfig (Assets/Resources/GameConfig.prefab, held inactive) gets its platform's data with
    // the game web server's address before its Awake.
    public static void LoadScene(string server)
    {
        GameObject config = (GameObject)UnityEngine.Object.Instantiate(Resources.Load("GameConfig"));
        config.name = "GameConfig";
        GameConfig gameConfig = config.GetComponent<GameConfig>();
        PlatformData data = gameConfig.platformData;
        data.host = data.webUrl = data.versionUrl = server;
        config.SetActive(true);

        new GameObject("SDKHelper").AddComponent<SDKHelper>();
        new GameObject("LogHelp").AddComponent<LogHelp>();
        GameObject engine = new GameObject("Engine");
        engine.AddComponent<Engine>();
        // The main camera draws all but the UI layer; the UI camera, NGUI's, draws the UI layer alone.
        GameObject mainCamera = new GameObject("Main Camera") { tag = "MainCamera" };
        mainCamera.AddComponent<Camera>().cullingMask = ~LayerMask.GetMask("UI");
        mainCamera.AddComponent<Skybox>();
        GameObject uiRoot = new GameObject("UIRootPrefab");
        uiRoot.AddComponent<UIRoot>();
        GameObject uiCamera = new GameObject("Camera") { tag = SplashPanelHelper.UICamera2D };
        uiCamera.transform.parent = uiRoot.transform;
        Camera camera = uiCamera.AddComponent<Camera>();
        camera.orthographic = true;
        camera.orthographicSize = 1;
        camera.cullingMask = LayerMask.GetMask("UI");
        uiCamera.AddComponent<UICamera>();
        new GameObject("Scene").AddComponent<Scene>();
        // On the game root, which Engine keeps across level loads: its Update drives the updater and the asset
        // loads, also after the Loading scene; the scene loader and the file log live as long.
        engine.AddComponent<SplashPanel>();
        engine.AddComponent<SceneLoader>();
        engine.AddComponent<Logger>();
    }
}
