/*
 * Drives the game end to end through a text command interface. Start resets the static engine
 * state and the saved-data folder, and then builds a model. Run passes command strings to
 * Host.Command and captures everything written to the console, so tests can check log lines such
 * as sound playback or scene loads. Find and Children read scene state by object name. Tests run
 * one at a time because Start and Run change shared statics such as Application.persistentDataPath
 * and Console.Out.
 */
using System.Buffers.Binary;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Each test starts the game as the host does and types the host's commands.</summary>
public class GameTests
{
    /// <summary>
    /// Saved-data folder of the current run. Passing it to a second Start relaunches with what the
    /// first run saved.
    /// </summary>
    string dir;

    /// <summary>A new run of the program, keeping its settings folder when given.</summary>
    void Start(int model, string settings = null)
    {
        // A null settings argument gives a fresh temporary folder, so each test begins with
        // nothing saved.
        dir = settings ?? Directory.CreateTempSubdirectory().FullName;
        // Clears the engine and both static references before building, so the new run does not
        // pick up objects left by the previous test.
        Engine.Clear();
        GameManager.control = null;
        DontDestroyIt.ddol = null;
        // Set before Host.Build, since ControlModeIsSavedAndHoldsInTheNextRun reads a saved value
        // right after Start without sending any command.
        Application.persistentDataPath = dir;
        Host.Build(model);
    }

    /// <summary>
    /// Sends each line to Host.Command in order, empty lines included. Returns all console text
    /// written meanwhile; the finally block restores the console even when a command throws.
    /// </summary>
    static string Run(params string[] lines)
    {
        StringWriter output = new StringWriter();
        TextWriter console = Console.Out;
        Console.SetOut(output);
        try
        {
            foreach (string line in lines)
            {
                Host.Command(line);
            }
        }
        finally
        {
            Console.SetOut(console);
        }
        return output.ToString();
    }

    /// <summary>
    /// Presses at (6,0), spawns the item through the drag button, moves to `to` and releases. For
    /// example, Drag("ZenskaInstancier1", 2) sends "move 6 0", "down",
    /// "ZenskaInstancier1.SpawnInstanceDrag 2", "move 0 0", "up".
    /// </summary>
    static string Drag(string instancier, int item, string to = "move 0 0") =>
        Run("move 6 0", "down", instancier + ".SpawnInstanceDrag " + item, to, "up");

    /// <summary>
    /// Returns the first object whose name matches exactly, among the active scene's roots and what
    /// Tree yields for each, or null when none matches; tests use the null result to check that an
    /// item was destroyed.
    /// </summary>
    static GameObject Find(string name) => SceneManager.GetActiveScene().GetRootGameObjects().SelectMany(g => g.Tree()).FirstOrDefault(g => g.name == name);

    /// <summary>
    /// Lists the names of the direct children in index order. A name that Find cannot resolve
    /// throws here.
    /// </summary>
    static string[] Children(string name)
    {
        Transform t = Find(name).transform;
        return Enumerable.Range(0, t.childCount).Select(i => t.GetChild(i).gameObject.name).ToArray();
    }

    [Theory]
    [InlineData(1, "ZenskaInstancier1", 0, 2, 8, "bordohaljina(Clone)", "torba1(Clone)")]
    [InlineData(2, "ZenskaInstancier2", 5, 7, 24, "haljina8(Clone)", "tasna2(Clone)")]
    [InlineData(3, "Zenska3Instancier", 0, 12, 13, "VrloNarandzasta(Clone)", "torba1(Clone)")]
    public void DragPutsEachItemInItsSlotAndTheOlderOneGoes(int model, string instancier, int dress, int newerDress, int bag, string wornDress, string wornBag)
    {
        // SetControls true selects drag mode, which the Drag helper relies on.
        Start(model);
        Run("SettingsControl.SetControls true");
        // The first drop must log a "(Clone): sound plays" line.
        Assert.Contains("(Clone): sound plays", Drag(instancier, dress));
        Drag(instancier, newerDress);
        // The second dress replaces the first, leaving one child in "Haljine" at (0,-2,0).
        Assert.Equal(new[] { wornDress }, Children("Haljine"));
        Assert.Equal(new Vector3(0, -2, 0), Find(wornDress).transform.position);

        Drag(instancier, bag);
        Assert.Equal(new[] { wornBag }, Children("Torbe"));
    }

    [Theory]
    [InlineData(2, "ZenskaInstancier2", 35, 36, 38, "ogrlica2(Clone)", "naocare1(Clone)")]
    [InlineData(3, "Zenska3Instancier", 21, 22, 27, "ogrlica2(Clone)", "naocare1(Clone)")]
    public void DragPutsJewelleryAndGlassesInTheirOwnSlots(int model, string instancier, int necklace, int newerNecklace, int glasses, string wornNecklace, string wornGlasses)
    {
        Start(model);
        Run("SettingsControl.SetControls true");
        Drag(instancier, necklace);
        Drag(instancier, newerNecklace);
        Assert.Equal(new[] { wornNecklace }, Children("Nakit"));
        Drag(instancier, glasses);

        Assert.Equal(new[] { wornGlasses }, Children("Naocare"));
        // Jewellery and glasses leave the "Haljine" slot empty.
        Assert.Empty(Children("Haljine"));
    }

    [Fact]
    public void DragReleasedOffTheModelDestroysTheItem_AndTheTapButtonDoesNothing()
    {
        Start(2);
        Run("SettingsControl.SetControls true");
        // Releasing at (6,6) instead of the origin destroys the dragged item.
        Drag("ZenskaInstancier2", 38, "move 6 6");
        // In drag mode the tap button spawns nothing, so no clone appears and "Pointer" stays
        // empty.
        Run("ZenskaInstancier2.SpawnInstance 0");

        Assert.Null(Find("naocare1(Clone)"));
        Assert.Null(Find("haljina1(Clone)"));
        Assert.Empty(Children("Pointer"));
    }

    [Fact]
    public void TapPutsItemsOnAtOnce_TheFingerTakesThemOff_AndTheDragButtonDoesNothing()
    {
        Start(1);
        // In tap mode each SpawnInstance puts the item on at once, and the drag button does
        // nothing, so no "haljinazuta(Clone)" appears.
        Run("SettingsControl.SetControls false", "move 6 0", "ZenskaInstancier1.SpawnInstance 0", "ZenskaInstancier1.SpawnInstance 2", "ZenskaInstancier1.SpawnInstance 9", "ZenskaInstancier1.SpawnInstanceDrag 3");

        Assert.Equal(new[] { "bordohaljina(Clone)" }, Children("Haljine"));
        Assert.Equal(new[] { "torba2(Clone)" }, Children("Torbe"));
        Assert.Null(Find("haljinazuta(Clone)"));

        // Pointing at the worn dress at (0,-2) and sending an empty line takes it off; (1.3,-1)
        // does the same for the bag.
        Run("move 0 -2", "");
        Assert.Empty(Children("Haljine"));
        Run("move 1.3 -1", "");
        Assert.Empty(Children("Torbe"));
    }

    [Fact]
    public void TapPutsJewelleryInItsOwnSlot_AndTheFingerTakesItOff()
    {
        Start(2);
        Run("SettingsControl.SetControls false", "move 6 0", "ZenskaInstancier2.SpawnInstance 35", "ZenskaInstancier2.SpawnInstance 36");
        Assert.Equal(new[] { "ogrlica2(Clone)" }, Children("Nakit"));

        Run("move 0 2", "");
        Assert.Empty(Children("Nakit"));
    }

    [Fact]
    public void TouchingAWornItemSendsItToTheContainerAndTouchingItThereBringsItBack()
    {
        Start(1);
        Run("SettingsControl.SetControls true");
        Drag("ZenskaInstancier1", 2);

        // Touching the worn dress moves it into "Kontejner" at (6,0,0). Touching it at (6,0) puts
        // it back in "Haljine".
        Run("move 0 -2", "");
        Assert.Equal(new[] { "bordohaljina(Clone)" }, Children("Kontejner"));
        Assert.Equal(new Vector3(6, 0, 0), Find("bordohaljina(Clone)").transform.position);

        Run("move 6 0", "");
        Assert.Equal(new[] { "bordohaljina(Clone)" }, Children("Haljine"));
        Assert.Empty(Children("Kontejner"));
    }

    [Fact]
    public void EscapeAndTheSceneButtonsLoadScenes()
    {
        Start(3);
        // Splitting on the text and subtracting one counts its occurrences: two matches give three
        // pieces, so escape must log "load scene mainscene" twice.
        Assert.Equal(2, Run("escape").Split("load scene mainscene").Length - 1);
        Run("SettingsControl.LoadScene Zenska2");
        Assert.Equal("Zenska2", SceneManager.GetActiveScene().name);
        Run("PostPlaySceneScript.LoadScene mainscene");
        Assert.Equal("mainscene", SceneManager.GetActiveScene().name);
    }

    [Fact]
    public void ControlModeIsSavedAndHoldsInTheNextRun()
    {
        Start(1);
        Run("SettingsControl.OpenControlsSettings");
        Assert.True(Find("PanelControl").activeSelf);
        Run("SettingsControl.SetControls true");
        Assert.False(Find("PanelControl").activeSelf);

        // Relaunches with the same folder, so the control mode must come back from saved data.
        Start(1, dir);
        Assert.True(GameManager.control.Kontrole);
    }

    [Fact]
    public void SoundSettingsStartFromTheSavedValuesAndHoldInTheNextRun()
    {
        Start(2);
        Run("SettingsControl.OpenSoundSettings true");
        Assert.True(Find("PanelSound").activeSelf);
        Assert.Equal(1, Find("MusicSl").GetComponent<Slider>().value);
        // Sets the music slider to 0.3, saves, then turns music and sound off.
        Run("SoundScript.MusicSl 0.3", "SoundScript.Saveit", "SoundScript.MusicButton", "SoundScript.ZvukButton");
        Assert.Equal("Music : OFF", Find("MusicText").GetComponent<Text>().text);
        Assert.Equal("Sound : OFF", Find("SoundText").GetComponent<Text>().text);
        Run("SettingsControl.OpenSoundSettings false");
        Assert.False(Find("PanelSound").activeSelf);

        // After relaunch the music source must start at the saved volume and muted.
        Start(2, dir);
        AudioSource music = Find("GameManager").GetComponent<AudioSource>();
        Assert.Equal(0.3f, music.volume);
        Assert.True(music.mute);
        Run("SettingsControl.OpenSoundSettings true");
        Assert.Equal(0.3f, Find("MusicSl").GetComponent<Slider>().value);
        Assert.Equal("Sound : OFF", Find("SoundText").GetComponent<Text>().text);
    }

    [Fact]
    public void ClickPlaysAtTheSoundVolumeAndIsSilentWithSoundOff()
    {
        Start(1);
        // The click log reports the sound slider's value. After ZvukButton turns sound off, the
        // click logs nothing.
        Assert.Contains("DontDestroyIt: sound plays, volume 0.5", Run("SettingsControl.OpenSoundSettings true", "SoundScript.SoundSl 0.5", "ZvukKontrola.PlaySound"));
        Assert.DoesNotContain("sound plays", Run("SoundScript.ZvukButton", "ZvukKontrola.PlaySound"));
    }

    [Fact]
    public void PrivacyButtonOpensThePage()
    {
        Start(1);
        Assert.Contains("open page: https://privacy.example/website/blank-page", Run("SettingsControl.OpenURL"));
    }

    [Fact]
    public void WallpaperShowsOnBothImages()
    {
        Start(1);
        // Both background images must receive the same sprite.
        Run("WallpaperControlScript.SetBackground beach");
        Assert.Equal("beach", Find("Back1").GetComponent<Image>().sprite.name);
        Assert.Equal("beach", Find("Back2").GetComponent<Image>().sprite.name);
    }

    [Theory]
    [InlineData("ScreenShotScript.TakeHiResShot")]
    [InlineData("ScreenShotScript.TakeHiResScreen")]
    public void ScreenshotIsPreviewedAndSavedAsA680x1000Png(string button)
    {
        Start(1);
        Run(button);

        Assert.True(Find("Flash").activeSelf);
        Assert.True(Find("ShareAbleObject").activeSelf);
        Texture2D preview = Find("Preview").GetComponent<Image>().sprite.texture;
        Assert.Equal((680, 1000), (preview.width, preview.height));
        // Single throws unless exactly one screenshot exists, which the fresh temporary folder
        // allows.
        byte[] png = File.ReadAllBytes(Directory.GetFiles(Path.Combine(dir, "Gallery", "AmazingGirlsShots"), "LightningScreenshot*.png").Single());
        // In a PNG the IHDR width and height are big-endian 32-bit integers at byte offsets 16 and
        // 20, after the 8-byte signature and the chunk's length and type.
        Assert.Equal((680, 1000), (BinaryPrimitives.ReadInt32BigEndian(png.AsSpan(16)), BinaryPrimitives.ReadInt32BigEndian(png.AsSpan(20))));
    }

    [Fact]
    public void ShareHandsTheTextAndThePicturesPathToTheShareSheet()
    {
        Start(1);
        Run("ScreenShotScript.TakeHiResScreen");
        string name = Path.GetFileName(Directory.GetFiles(Path.Combine(dir, "Gallery", "AmazingGirlsShots")).Single());

        string shared = Run("ScreenShotScript.Share");
        Assert.Contains("Dress up amazing girls!", shared);
        // The shared path must end in the file name saved in Gallery/AmazingGirlsShots.
        Assert.Contains("/storage/emulated/0/DCIM/AmazingGirlsShots/" + name, shared);
        Assert.Contains("image/png", shared);
    }

    [Fact]
    public void SwingTurnsBetweenItsTwoAngles()
    {
        Start(1);
        List<double> angles = new List<double>();
        for (int i = 0; i < 4; i++)
        {
            // Waits between samples so the swing has time to turn before the empty command
            // advances the game.
            Thread.Sleep(150);
            Run("");
            Quaternion q = Find("Njihanje").transform.localRotation;
            // For a turn of θ about z, q.z = sin(θ/2) and q.w = cos(θ/2), so atan2 gives θ/2 in
            // radians and ×360/π converts it to degrees. For example, θ = 15° gives 0.1309 rad ×
            // 360/π = 15.
            angles.Add(Math.Atan2(q.z, q.w) * 360 / Math.PI);
        }
        Assert.All(angles, a => Assert.InRange(a, -15.01, 15.01));
        // Four different angles show the swing is still moving; the ±15.01 range leaves room for
        // float rounding.
        Assert.Equal(4, angles.Distinct().Count());
    }
}
