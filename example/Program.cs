// The host's part: builds scene 0 in code and plays it from commands typed one a line.
using System;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class Program
{
    public static GameObject Title, FrontParts;
    public static Transform Drum, Rim;
    public static GameManager Manager;
    public static ClothMixer Mixer;
    public static AudioSource Music;

    public static void Main()
    {
        // The builder must be registered before LoadScene, which looks scene 0 up in this table
        // and runs it at once.
        Player.scenes[0] = BuildScene;
        SceneManager.LoadScene(0);
        Print();
        // Reading stops at end of input or once Player.quit is set by Application.Quit; the state
        // is printed again only after a command that Run accepted.
        for (string line; !Player.quit && (line = Console.ReadLine()) != null;)
        {
            if (Run(line))
            {
                Print();
            }
        }
    }

    /// <summary>
    /// Returns true for a known command it carried out, and false after printing the usage for
    /// anything else, including a known word with wrong or unparsable arguments: "wait x" fails
    /// TryParse, matches no case and reaches the usage line.
    /// </summary>
    public static bool Run(string line)
    {
        string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        switch (words.FirstOrDefault())
        {
            case "play": Title.SetActive(false); return true;
            // Player.Wait moves the clock in 20 ms steps until the time is reached: wait 1.5 runs
            // 75 steps, each with FixedUpdate and Update.
            case "wait" when words.Length == 2 && float.TryParse(words[1], out float seconds): Player.Wait(seconds); return true;
            // X and Y are screen pixels on an 800 by 600 screen, with y growing upward: with the
            // camera at (0, 0, -10), click 400 300 lands on world (0, 0).
            case "click" when words.Length == 3 && float.TryParse(words[1], out float x) && float.TryParse(words[2], out float y):
                Player.Click(x, y);
                return true;
            case "music": Music.GetComponent<TurnMusicOff>().MusicOff(); return true;
            case "restart": Manager.CanvasWin.GetComponent<Restart>().RestartGame(); return true;
            // Holds escape for one step only.
            case "esc": Player.Press("escape"); return true;
        }
        Console.WriteLine("commands: play | wait S | click X Y | music | restart | esc");
        return false;
    }

    public static void BuildScene()
    {
        // Made first, so it comes first in Player.objects and Camera.main finds it.
        Camera camera = Make<Camera>("Main Camera");
        camera.transform.position = new Vector3(0, 0, -10);
        camera.gameObject.AddComponent<Animator>().enabled = false;
        camera.gameObject.AddComponent<ExitGame>();
        Title = Make<Canvas>("Title Canvas").gameObject;
        FrontParts = new GameObject("Front Parts");
        Manager = Make<GameManager>("Drum Inside");
        Manager.timer = Make<TimeCounter>("Main Canvas");
        GameObject mainCanvas = Manager.timer.gameObject;
        mainCanvas.AddComponent<Canvas>();
        mainCanvas.SetActive(false);
        Manager.timer.timerText = mainCanvas.AddComponent<Text>();
        Manager.timer.timerText.text = "00:00";
        Manager.sockToFindImage = mainCanvas.AddComponent<Image>();
        OpenCamera intro = camera.gameObject.AddComponent<OpenCamera>();
        // Set writes private instance fields by name; a misspelt name gives a null FieldInfo, and
        // the SetValue call then throws NullReferenceException.
        Set(intro, "titleCanvas", Title);
        Set(intro, "mainCanvas", mainCanvas);
        Set(intro, "wmFrontParts", FrontParts);
        Set(intro, "mainCamera", camera);
        Set(intro, "waitTime", 3);
        Music = Make<AudioSource>("Music");
        Set(Music.gameObject.AddComponent<TurnMusicOff>(), "audioS", Music.gameObject);
        Manager.CanvasWin = Make<Restart>("Win Canvas").gameObject;
        Manager.CanvasWin.AddComponent<Canvas>();
        Manager.CanvasWin.SetActive(false);
        Manager.winMessage = Manager.CanvasWin.AddComponent<Text>();

        Drum = Make<ClothRotator>("Drum").transform;
        Drum.position = new Vector3(0, 0, 1);
        Rim = Make<CopyPosition>("Drum Rim").transform;
        Rim.GetComponent<CopyPosition>().FollowThis = Drum;
        // The drum's inside takes every click: it is nearest the camera and drawn behind the clothes.
        Manager.gameObject.AddComponent<ClothClicked>().SockManager = Manager;
        // The 7 by 5 box around the origin covers the whole garment grid, whose outer edges reach
        // only 2.6 across and 1.6 up or down; order 0 keeps it below every garment.
        Place(Manager.gameObject, new Vector3(0, 0, -1), new Vector2(7, 5), 0);
        // 12 socks, then 3 other garments, five a row, one unit apart and 1.2 wide: neighbours overlap.
        string[] names = Enumerable.Range(1, 12).Select(i => "Sock " + i).Concat(new[] { "Shirt", "Towel", "Jeans" }).ToArray();
        Mixer = Drum.gameObject.AddComponent<ClothMixer>();
        // Garment i sits at x = i % 5 - 2 and y = 1 - i / 5 with integer division, so rows lie at
        // y 1, 0 and -1, and Shirt (i = 12) lands at (0, -1); sorting orders start as 1 to 15.
        Mixer.clothes = names.Select((name, i) => Place(new GameObject(name), new Vector3(i % 5 - 2, 1 - i / 5, 0), new Vector2(1.2f, 1.2f), i + 1)).ToList();
        // Socks and their images share an index, so a shown image can be traced back to its sock.
        Manager.socks = Mixer.clothes.Take(12).Select(c => c.transform).ToList();
        Manager.sockImages = Mixer.clothes.Take(12).Select(c => c.sprite).ToList();
    }

    public static void Print()
    {
        GameObject[] parts = { Title, Manager.timer.gameObject, Manager.CanvasWin, FrontParts };
        Console.WriteLine($"shown: {string.Join(", ", parts.Where(o => o.activeSelf).Select(o => o.name))}; camera animates: "
            + $"{Camera.main.GetComponent<Animator>().enabled}; music: {Music.isActiveAndEnabled}; timer {Manager.timer.timerText.text}; sock to find: "
            + $"{Manager.sockToFindImage.sprite?.name}; drum {Drum.rotation.eulerAngles.z:0.#}, rim {Rim.rotation.eulerAngles.z:0.#}");
        Console.WriteLine(Manager.CanvasWin.activeSelf ? Manager.winMessage.text : "");
        // Top-most garment first, at the pixel coordinates a click command takes: Sock 1 at world
        // (-2, 1) prints as 280 360.
        foreach (SpriteRenderer cloth in Mixer.clothes.OrderByDescending(c => c.sortingOrder))
        {
            Vector3 screen = Camera.main.WorldToScreenPoint(cloth.transform.position);
            Console.WriteLine($"  {cloth.name} at {screen.x:0} {screen.y:0}, order {cloth.sortingOrder}");
        }
    }

    private static T Make<T>(string name) where T : Component, new() => new GameObject(name).AddComponent<T>();

    private static void Set(object target, string field, object value) =>
        target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.NonPublic).SetValue(target, value);

    /// <summary>
    /// Each garment gets a collider of the given size and a sprite named after it, which is how
    /// Print names the sock to find.
    /// </summary>
    private static SpriteRenderer Place(GameObject target, Vector3 position, Vector2 size, int order)
    {
        target.transform.position = position;
        target.AddComponent<BoxCollider2D>().size = size;
        SpriteRenderer renderer = target.AddComponent<SpriteRenderer>();
        renderer.sprite = new Sprite { name = target.name };
        renderer.sortingOrder = order;
        return renderer;
    }
}
