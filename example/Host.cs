// The start of the game. It plays the engine's part: it builds the one scene that holds every
// script, with the objects that the game's scenes and prefabs would hold, then reads commands
// from standard input, one a line, and runs a frame after each.
using System.Globalization;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Host class: Build is called once to make the scene, then each command line ends with
/// Engine.Frame, so scripts see the input a command sets in that same frame's Update.
/// </summary>
public static class Host
{
    // Where each slot's items sit on the model: inside its 4 x 8 box, apart from each other and
    // from the model's centre.
    static Dictionary<string, Vector3> Places = new Dictionary<string, Vector3>
    {
        ["Haljine"] = new Vector3(0, -2, 0),
        ["Torbe"] = new Vector3(1.3f, -1, 0),
        ["Nakit"] = new Vector3(0, 2, 0),
        ["Naocare"] = new Vector3(0, 3.3f, 0),
    };

    /// <summary>
    /// The first argument chooses the model and defaults to 1 when none is given. Commands are read
    /// until standard input ends, so a piped file of commands runs and then exits.
    /// </summary>
    public static void Main(string[] args)
    {
        Build(args.Length > 0 ? int.Parse(args[0]) : 1);
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            Command(line);
        }
    }

    /// <summary>Builds the scene with model 1, 2 or 3 and runs its first frame.</summary>
    public static void Build(int model)
    {
        // Camera.main finds the object tagged MainCamera, so this tag is what lets scripts reach
        // this camera.
        GameObject camera = Make("Main Camera", null, "MainCamera");
        camera.transform.position = new Vector3(0, 0, -10);
        camera.AddComponent<Camera>();
        ScreenShotScript shot = camera.AddComponent<ScreenShotScript>();
        // AddComponent has already run any Awake of ScreenShotScript, so fields assigned from here
        // on are only seen from Start, which runs at the first Frame.
        shot.Flash = Make("Flash");
        shot.ShareAbleObject = Make("ShareAbleObject");
        Make("Close", shot.ShareAbleObject);
        Make("Preview", shot.ShareAbleObject).AddComponent<Image>();
        // Both objects are hidden after their children are made, so Frame skips them and
        // FindGameObjectWithTag cannot find them until something activates them.
        shot.Flash.SetActive(false);
        shot.ShareAbleObject.SetActive(false);

        // The AudioSource must come before GameManager, because GameManager's Awake runs inside
        // AddComponent and its SetMuzika reads the AudioSource there.
        Make("GameManager").AddComponent<AudioSource>().gameObject.AddComponent<GameManager>();
        Make("DontDestroyIt").AddComponent<AudioSource>().gameObject.AddComponent<DontDestroyIt>();

        GameObject zenska = Make("Zenska", null, "Zenska");
        // The 4 x 8 box is centred on the model, so it spans -2 to 2 in x and -4 to 4 in y. Every
        // offset in Places falls inside it.
        zenska.AddComponent<BoxCollider2D>().size = new Vector2(4, 8);
        foreach (string slot in Places.Keys)
        {
            Make(slot, zenska);
        }
        // The pointer's 0.2 box is what Frame tests for overlap against the model's box and the
        // item boxes.
        GameObject pointer = Make("Pointer", null, "Player");
        pointer.AddComponent<BoxCollider2D>().size = new Vector2(0.2f, 0.2f);
        Kontroler kontroler = pointer.AddComponent<Kontroler>();
        kontroler.Kontejner = Make("Kontejner");
        kontroler.Zenskatrans = zenska;

        GameObject spawner = Make("Instancier");
        // Any number other than 1 or 2 selects Zenska3Instancier, for example 0 or 7.
        MonoBehaviour instancier = model == 1 ? spawner.AddComponent<ZenskaInstancier1>()
            : model == 2 ? spawner.AddComponent<ZenskaInstancier2>() : spawner.AddComponent<Zenska3Instancier>();
        // The variable is typed MonoBehaviour, so the public field named pointer is set by
        // reflection on whichever of the three classes was chosen.
        instancier.GetType().GetField("pointer").SetValue(instancier, pointer.transform);

        SettingsControl settings = Make("Settings").AddComponent<SettingsControl>();
        settings.PanelControl = Make("PanelControl");
        settings.PanelSound = Make("PanelSound");
        SoundScript sound = settings.PanelSound.AddComponent<SoundScript>();
        sound.MusicSl = Make("MusicSl", settings.PanelSound).AddComponent<Slider>();
        sound.MusicText = Make("MusicText", settings.PanelSound).AddComponent<Text>();
        sound.SoundSl = Make("SoundSl", settings.PanelSound).AddComponent<Slider>();
        sound.SoundText = Make("SoundText", settings.PanelSound).AddComponent<Text>();
        settings.PanelControl.SetActive(false);
        settings.PanelSound.SetActive(false);

        WallpaperControlScript wallpaper = Make("Wallpaper").AddComponent<WallpaperControlScript>();
        wallpaper.Back1 = Make("Back1", wallpaper.gameObject).AddComponent<Image>();
        wallpaper.Back2 = Make("Back2", wallpaper.gameObject).AddComponent<Image>();
        Make("PostPlay").AddComponent<PostPlaySceneScript>();
        Make("ZvukKontrola").AddComponent<ZvukKontrola>();
        Make("Njihanje").AddComponent<Njihanje>();

        // This first frame runs every Start. The prefabs are registered only afterwards, so a
        // Resources.Load made during this frame would find no prefab for its path.
        Engine.Frame();
        // A prefab for every path that the instancier named in its Start.
        string[] paths = (string[])instancier.GetType().GetField("Odeca", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(instancier);
        // Empty (null) slots of the array are skipped.
        foreach (string path in paths.Where(p => p != null))
        {
            Engine.AddPrefab(path, Prefab(path));
        }
    }

    /// <summary>
    /// For example, the path "Zenska1/plava_torba" gives the name "plava_torba". That name contains
    /// "torba", so it gets the tag Torbe, an Odeca component and the offset (1.3, -1, 0). The
    /// checks are case-sensitive and run in order, and a name that matches none of them becomes
    /// Haljine.
    /// </summary>
    static GameObject Prefab(string path)
    {
        string name = path.Split('/').Last();
        string tag = name.Contains("torba") || name.Contains("tasna") ? "Torbe"
            : name.Contains("ogrlica") ? "Nakit" : name.Contains("naocare") ? "Naocare" : "Haljine";
        GameObject item = Make(name, null, tag);
        item.AddComponent<BoxCollider2D>();
        item.AddComponent<AudioSource>();
        if (path.StartsWith("Zenska1/"))
        {
            // Odeca's Awake has already run at this point, so it sees ZenskiPozicija unset.
            item.AddComponent<Odeca>().ZenskiPozicija = Places[tag];
        }
        else
        {
            item.AddComponent<Odeca2>().ZenskiPozicija = Places[tag];
        }
        return item;
    }

    /// <summary>
    /// Setting the parent keeps the world position. A child made under a parent away from the
    /// origin would therefore get the parent's negated position as its localPosition.
    /// </summary>
    static GameObject Make(string name, GameObject parent = null, string tag = "Untagged")
    {
        GameObject made = new GameObject(name) { tag = tag };
        made.transform.parent = parent?.transform;
        return made;
    }

    /// <summary>Carries out one command line, then runs a frame.</summary>
    public static void Command(string line)
    {
        // Empty entries are dropped, so extra spaces do not matter. A blank line leaves first as
        // "" and only runs a frame.
        string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        string first = words.FirstOrDefault() ?? "";
        if (first == "move")
        {
            // Input is given as x and y. The stub camera's ScreenToWorldPoint keeps x and y
            // unchanged, so these numbers are world units.
            Input.mousePosition = new Vector3(Number(words[1]), Number(words[2]), 0);
        }
        else if (first == "down" || first == "up")
        {
            // "up" sets released, and Frame clears it at its end, so GetMouseButtonUp is true for
            // one frame only.
            Input.held = first == "down";
            Input.released = first == "up";
        }
        else if (first == "escape")
        {
            Input.keyDown = KeyCode.Escape;
        }
        else if (first == "show")
        {
            foreach (GameObject root in SceneManager.GetActiveScene().GetRootGameObjects())
            {
                Show(root, 0);
            }
        }
        else if (first.Contains('.'))
        {
            // The form is Type.Member with an optional argument, e.g. "SoundScript.MusicSl 0.5".
            // Only the first word after it is passed, and in "A.B.C" the member is B.
            Press(first.Split('.')[0], first.Split('.')[1], words.ElementAtOrDefault(1));
        }
        else if (first != "")
        {
            // An unknown command still runs a frame.
            Console.WriteLine("unknown command: " + line);
        }
        Engine.Frame();
    }

    /// <summary>What a UI button or slider does: a public method or a Slider field of a component.</summary>
    static void Press(string type, string member, string argument)
    {
        // Roots are searched in joining order, and each tree depth first, so the first component
        // with a matching type name wins. Inactive objects are included in the search. Prefabs are
        // not searched, because they have left the scene.
        Component target = SceneManager.GetActiveScene().GetRootGameObjects().SelectMany(g => g.Tree())
            .SelectMany(g => g.GetComponents<Component>()).First(c => c.GetType().Name == type);
        FieldInfo field = target.GetType().GetField(member);
        if (field != null)
        {
            ((Slider)field.GetValue(target)).value = Number(argument);
            return;
        }
        MethodInfo method = target.GetType().GetMethod(member);
        // Every parameter receives the same argument converted to its own type; a method with no
        // parameters receives none.
        method.Invoke(target, method.GetParameters().Select(p => Argument(p.ParameterType, argument)).ToArray());
    }

    static object Argument(Type type, string text)
    {
        if (type == typeof(Sprite))
        {
            // A Sprite argument becomes a 1 x 1 texture named after the text, so show then prints
            // "sprite name 1x1".
            Sprite placeholder = Sprite.Create(new Texture2D(1, 1, TextureFormat.RGB24, false), new Rect(0, 0, 1, 1), new Vector2(0.5f, 0.5f), 100);
            placeholder.name = text;
            return placeholder;
        }
        // Invariant culture makes "0.5" parse as one half whatever the machine's locale is.
        return Convert.ChangeType(text, type, CultureInfo.InvariantCulture);
    }

    static float Number(string text) => float.Parse(text, CultureInfo.InvariantCulture);

    static void Show(GameObject g, int depth)
    {
        // An inactive object is skipped together with its whole subtree.
        if (g.activeSelf == false)
        {
            return;
        }
        string line = new string(' ', depth * 2) + g.name;
        foreach (Component c in g.GetComponents<Component>())
        {
            line += c switch
            {
                Text t => " text \"" + t.text + "\"",
                Image i when i.sprite != null => " sprite " + i.sprite.name + " " + i.sprite.texture.width + "x" + i.sprite.texture.height,
                Slider s => " value " + s.value,
                AudioSource a => " volume " + a.volume + " mute " + a.mute,
                _ => "",
            };
        }
        if (g.transform.localRotation.w != 1)
        {
            // A turn of θ about z is stored as z = sin(θ/2) and w = cos(θ/2), so atan2 gives θ/2
            // in radians. For example, 90° gives atan2(0.7071, 0.7071) = π/4, and π/4 × 360/π =
            // 90.0.
            line += " turned " + (Math.Atan2(g.transform.localRotation.z, g.transform.localRotation.w) * 360 / Math.PI).ToString("0.0") + " degrees";
        }
        Console.WriteLine(line);
        for (int i = 0; i < g.transform.childCount; i++)
        {
            Show(g.transform.GetChild(i).gameObject, depth + 1);
        }
    }
}
