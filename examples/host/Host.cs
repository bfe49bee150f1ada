using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using Assets.game;
using Assets.game.views;
using Assets.game.views.game;
using Assets.game.views.mainMenu;
using TMPro;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Plays the engine's part: makes the object that carries GameLoop and runs frames; between them
/// it reads the screen (the texts and buttons of the active views) and taps buttons by name.
/// </summary>
public static class Host
{
    /// <summary>
    /// Starts the program on its progress in dataDir and runs frames until the main menu is up,
    /// choosing play when the preloader offers play or sign-in.
    /// </summary>
    public static void Start(string dataDir)
    {
        Boot(dataDir);
        for (var i = 0; i < 600 && !Object.FindObjectsOfType<MainMenuView>().Any(); i++)
        {
            if (!Tap("preloader/m_playButton"))
            {
                Frame();
            }
        }
    }

    /// <summary>
    /// Starts the program and runs its first frames: the preloader is up.
    /// </summary>
    public static void Boot(string dataDir)
    {
        Frames.Reset();
        Application.persistentDataPath = dataDir;
        var loop = new GameObject("GameLoop");
        loop.AddComponent<GameLoop>();
        Object.DontDestroyOnLoad(loop);
        Wait(0.1f);
    }

    public static void Frame()
    {
        Frames.Run();
    }

    public static void Wait(float seconds)
    {
        for (var t = 0f; t < seconds; t += Frames.step)
        {
            Frame();
        }
    }

    /// <summary>
    /// While a level is loaded, first its name and its objects with their parts, each at its
    /// position (x, y); then one block per active view,
    /// oldest first (the top one last): its name, then "path: text" for each text and "[path]" for
    /// each button; a path is relative to the view.
    /// </summary>
    public static string Screen()
    {
        var screen = new StringBuilder();
        if (SceneManager.GetActiveScene().buildIndex > 0)
        {
            screen.AppendLine(SceneManager.GetActiveScene().name);
            foreach (var obj in LevelObjects())
            {
                Place(screen, obj.transform, "  ");
            }
        }
        foreach (var view in Views())
        {
            screen.AppendLine(Name(view.transform));
            foreach (var text in view.gameObject.GetComponentsInChildren<TMP_Text>().Where(t => t.text != ""))
            {
                screen.AppendLine("  " + Path(text.transform, view) + ": " + text.text);
            }
            foreach (var button in view.gameObject.GetComponentsInChildren<Button>())
            {
                screen.AppendLine("  [" + Path(button.transform, view) + "]");
            }
        }
        return screen.ToString();
    }

    /// <summary>
    /// Taps the button whose "view/path" is buttonName or ends with "/" + buttonName, the top view's
    /// first or, with "#n" in the name (as "item#2/button"), the n-th match; then runs a frame.
    /// False if none matches.
    /// </summary>
    public static bool Tap(string buttonName)
    {
        var number = Regex.Match(buttonName, "#([0-9]+)");
        var name = "/" + Regex.Replace(buttonName, "#[0-9]+", "");
        var button = Views().Reverse().SelectMany(view => view.gameObject.GetComponentsInChildren<Button>()
            .Where(b => ("/" + Name(view.transform) + "/" + Path(b.transform, view)).EndsWith(name)))
            .ElementAtOrDefault(number.Success ? int.Parse(number.Groups[1].Value) - 1 : 0);
        if (button == null)
        {
            return false;
        }
        button.OnPointerClick(new PointerEventData());
        Frame();
        return true;
    }

    public static void Escape()
    {
        Frames.ReleaseKey(KeyCode.Escape);
        Frame();
    }

    /// <summary>
    /// The character meets the level's object of that name ("#n" as in Tap): its trigger-enter
    /// message, or with enter false its trigger-exit; then runs a frame. False if there is none.
    /// </summary>
    public static bool Touch(string objectName, bool enter = true)
    {
        var number = Regex.Match(objectName, "#([0-9]+)");
        var name = Regex.Replace(objectName, "#[0-9]+", "");
        var obj = LevelObjects().Where(o => o.name == name).ElementAtOrDefault(number.Success ? int.Parse(number.Groups[1].Value) - 1 : 0);
        if (obj == null)
        {
            return false;
        }
        obj.SendMessage(enter ? "OnTriggerEnter2D" : "OnTriggerExit2D", Character().GetComponent<Collider2D>());
        Frame();
        return true;
    }

    /// <summary>
    /// The character meets the ground.
    /// </summary>
    public static void Land()
    {
        Character().gameObject.SendMessage("OnCollisionEnter2D", new Collision2D());
        Frame();
    }

    /// <summary>
    /// Drags the level's joystick from the middle of its background by (x, y) and holds it there;
    /// with no point it lets it go. False if no joystick is shown.
    /// </summary>
    public static bool Drag(Vector2? by)
    {
        var joystick = Object.FindObjectOfType<GameJoystickView>();
        if (joystick == null)
        {
            return false;
        }
        var background = joystick.gameObject.GetComponentsInChildren<Image>().First(i => i.name == "joystickBG");
        var data = new PointerEventData { position = (Vector2)background.transform.position + by.GetValueOrDefault() };
        if (by.HasValue) ((IDragHandler)joystick).OnDrag(data);
        else ((IPointerUpHandler)joystick).OnPointerUp(data);
        Frame();
        return true;
    }

    /// <summary>
    /// The finger touches the screen at (x, y) for a frame.
    /// </summary>
    public static void Press(float x, float y)
    {
        Frames.Press(new Vector2(x, y));
        Frame();
    }

    private static void Place(StringBuilder screen, Transform transform, string indent)
    {
        screen.AppendLine(System.FormattableString.Invariant($"{indent}{transform.gameObject.name} ({transform.position.x:0.##}, {transform.position.y:0.##})"));
        for (var i = 0; i < transform.childCount; i++)
        {
            Place(screen, transform.GetChild(i), indent + "  ");
        }
    }

    private static CharacterControl Character()
    {
        return Object.FindObjectOfType<GameControl>().m_characterControl;
    }

    /// <summary>
    /// The root objects of the loaded level, from its scene file; the views shown over it are not.
    /// </summary>
    private static GameObject[] LevelObjects()
    {
        return SceneManager.GetActiveScene().GetRootGameObjects().Where(o => o.GetComponent<IView>() == null).ToArray();
    }

    private static MonoBehaviour[] Views()
    {
        return Object.FindObjectsOfType<MonoBehaviour>().Where(b => b is IView && b.transform.parent == null).ToArray();
    }

    private static string Name(Transform transform)
    {
        return transform.gameObject.name.Replace("(Clone)", "");
    }

    private static string Path(Transform transform, Component root)
    {
        return transform == root.transform ? "" : transform.parent == root.transform ? Name(transform) : Path(transform.parent, root) + "/" + Name(transform);
    }
}
