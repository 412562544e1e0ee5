// The start's scene builders: each scene holds the game's real classes wired as the code
// requires, with the inspector values the code reads, placeholder text and blank placeholder art
// (zero-byte files under src/Resources). GameScene is built in GameScene.cs.
//
// The engine holds Awake and OnEnable back until a builder ends (EngineHost.Build), so every field
// is set before any Awake runs, as when Unity loads a scene.
//
// MenuScene: the camera stands at (0, 0, -10) looking along +z with a 60 degree field of view
// (Screen 1280x720), the entries' box colliders are 4 x 0.8 units at y = 1, 0, -1, z = 0.
// The pointer (screen pixels, origin bottom left) is over
//   "Start"   (OpeningScene) at 640 422   (x 515..765, y 397..447)
//   "Credits" (CreditScene)  at 640 360   (x 515..765, y 335..385)
//   "Exit"    (quits)        at 640 298   (x 515..765, y 273..323)
using UnityEngine;
using UnityEngine.UI;

public static class Scenes
{
    public static void RegisterAll()
    {
        EngineHost.RegisterScene("SplashScene", Splash);
        EngineHost.RegisterScene("MenuScene", Menu);
        EngineHost.RegisterScene("OpeningScene", Opening);
        EngineHost.RegisterScene("GameScene", GameScene.Build);
        EngineHost.RegisterScene("EpilogueScene", Epilogue);
        EngineHost.RegisterScene("CreditScene", Credit);
        EngineHost.RegisterScene("GameOverScene", GameOver);
    }

    /// <summary>A new object, optionally a child at a local position.</summary>
    internal static GameObject Make(string name, GameObject parent = null, Vector3 position = default(Vector3))
    {
        GameObject go = new GameObject(name);
        if (parent != null) go.transform.SetParent(parent.transform, false);
        go.transform.localPosition = position;
        return go;
    }

    internal static Sprite LoadSprite(string path)
    {
        Sprite sprite = Resources.Load<Sprite>(path);
        if (sprite == null) Debug.LogWarning("missing placeholder sprite Resources/" + path);
        return sprite;
    }

    static Camera MainCamera(Vector3 position)
    {
        GameObject go = Make("Main Camera", null, position);
        go.tag = "MainCamera";
        Camera camera = go.AddComponent<Camera>();
        camera.fieldOfView = 60;
        return camera;
    }

    /// <summary>The full-screen cover SceneManager fades; it starts black so a new scene fades in.</summary>
    internal static ScreenFader Fader()
    {
        GameObject go = Make("ScreenFader");
        go.AddComponent<GUITexture>().color = Color.black;
        return go.AddComponent<ScreenFader>();
    }

    static TextMesh TextObject(string name, GameObject parent, Vector3 position, Color color)
    {
        TextMesh mesh = Make(name, parent, position).AddComponent<TextMesh>();
        mesh.color = color;
        return mesh;
    }

    static void Splash()
    {
        MainCamera(new Vector3(0, 0, -10));
        Fader();
        GameObject splash = Make("SplashScreen");
        SplashScreenController controller = splash.AddComponent<SplashScreenController>();
        controller.Sprites = new[] { LoadSprite("Sprites/Splash/studio_logo"), LoadSprite("Sprites/Splash/game_logo") };
        controller.WaitDuration = 2;
        controller.FadeDuration = 1;
        Image image = Make("SplashImage", splash).AddComponent<Image>();
        image.color = new Color(1, 1, 1, 0);
    }

    static void Menu()
    {
        MainCamera(new Vector3(0, 0, -10));
        Fader();
        GameObject menu = Make("Menu");
        MenuSceneController controller = menu.AddComponent<MenuSceneController>();
        controller.MaxScale = 1.2f;
        controller.ScaleDuration = 0.2f;
        controller.AnimateDelay = 0.1f;
        controller.MenuItems = new[]
        {
            MenuEntry(menu, "Start", "OpeningScene", 1),
            MenuEntry(menu, "Credits", "CreditScene", 0),
            MenuEntry(menu, "Exit", "Exit", -1),
        };
    }

    static MenuItems MenuEntry(GameObject menu, string label, string target, float y)
    {
        TextMesh mesh = TextObject(label, menu, new Vector3(0, y, 0), new Color(1, 1, 1, 0.3f));
        mesh.text = label;
        BoxCollider box = mesh.gameObject.AddComponent<BoxCollider>();
        box.size = new Vector3(4, 0.8f, 0.2f);
        MenuItems item = mesh.gameObject.AddComponent<MenuItems>();
        item.SceneTarget = target;
        return item;
    }

    static void Opening()
    {
        StoryController story = StoryScene("OPENING");
        story.Opening = new[] { "Opening line 1", "Opening line 2", "Opening line 3 (a voice)",
                                "Opening line 4", "Opening line 5 (the starter)", "Opening line 6 (the starter again)" };
        story.OpeningDuration = new[] { 2f, 2f, 2f, 2f, 2f, 2f };
        story.OpeningAudio = new[] { "", "", "opening_voice", "", "", "" };
        story.OpeningColor = new[] { Color.white, Color.white, Color.red, Color.white, Color.white, Color.white };
    }

    static void Epilogue()
    {
        StoryController story = StoryScene("");
        story.TrueEnding = new[] { "True ending line 1", "True ending line 2", "True ending line 3" };
        story.TrueEndingDuration = new[] { 2f, 2f, 2f };
        story.TrueEndingAudio = new[] { "", "ending_voice", "" };
        story.TrueEndingColor = new[] { Color.white, Color.red, Color.white };
        story.BadEnding = new[] { "Bad ending line 1", "Bad ending line 2", "Bad ending line 3" };
        story.BadEndingDuration = new[] { 2f, 2f, 2f };
        story.BadEndingAudio = new[] { "", "ending_voice", "" };
        story.BadEndingColor = new[] { Color.white, Color.red, Color.white };
    }

    /// <summary>Camera, fader, event manager, the story's popup text and its controllers.</summary>
    static StoryController StoryScene(string storyName)
    {
        MainCamera(new Vector3(0, 0, -10));
        Fader();
        Make("EventManager").AddComponent<EventManager>();
        GameObject root = Make("Story");
        PopUpText popup = TextObject("StoryText", root, Vector3.zero, Color.white).gameObject.AddComponent<PopUpText>();
        popup.ListenToEvent = false;
        StoryController story = root.AddComponent<StoryController>();
        story._StoryDialogue = popup;
        StorySceneController scene = root.AddComponent<StorySceneController>();
        scene.StoryController = story;
        scene.Story = storyName;
        return story;
    }

    static void Credit()
    {
        MainCamera(new Vector3(0, 0, -10));
        Fader();
        GameObject root = Make("Credits");
        CreditSceneController controller = root.AddComponent<CreditSceneController>();
        controller.Credits = new[] { "Credit line 1;second row", "Credit line 2", "Credit line 3" };
        controller.Durations = new[] { 2f, 2f, 2f };
        controller.MinPosition = new Vector2(-3, -2);
        controller.MaxPosition = new Vector2(3, 2);
        controller._CreditText = TextObject("CreditText", root, Vector3.zero, Color.white).gameObject.AddComponent<FadeInText>();
        SpriteRenderer logo = Make("LogoMaxi", root, new Vector3(0, 0, 0)).AddComponent<SpriteRenderer>();
        logo.sprite = LoadSprite("Sprites/Credit/logo_maxi");
        logo.color = new Color(1, 1, 1, 0);
        controller.LogoMaxi = logo;
        controller.LogoDuration = 4;
    }

    static void GameOver()
    {
        MainCamera(new Vector3(0, 0, -10));
    }
}
