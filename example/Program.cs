// Пример: работа Unity (сцена, поля, кадры) и игрока (действия из stdin).
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.Audio;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityEngine.XR.Interaction.Toolkit;
using UnityEngine.XR.Interaction.Toolkit.Interactables;

// Builds the whole scene once, then runs one action per input line and prints what each action
// changed, until the quit flag is set.
var game = new Game();
Console.WriteLine(Game.Actions);
while (!game.quit)
{
    var line = Console.ReadLine();
    // End of input calls Application.Quit, whose quitting event sets quit through the
    // constructor's handler, ending the loop.
    if (line == null)
        Application.Quit();
    else
        Console.WriteLine(game.Run(line));
}

/// <summary>
/// Holds every object of the example scene and maps each text action onto a script method, an event
/// or a run of frames.
/// </summary>
public class Game
{
    public const string Actions = "actions: settings back volume <0..1> sound <0|1> ball pins knock <i>... hit <i>... " +
        "wait <seconds> reset hover unhover grab release color box teleport hello hello1 [seconds] play quit";

    public bool quit;
    public MenuController menu;
    public SceneAudioManager audio;
    public BallSpawner ballSpawner;
    public PinSpawner pinSpawner;
    /// <summary>
    /// Fixed at construction; destroyed pins stay in the array but convert to false, hence the p
    /// =&gt; p filters.
    /// </summary>
    public GameObject[] pins;
    Collider zone;
    public ScoreDisplay display;
    ScoreReset scoreReset;
    public GameObject grabbable;
    XRGrabInteractable interactable;
    public ColorChanger colorChanger;
    public CreateBox createBox;
    public Teleport teleport;
    public HelloScript hello;
    public HelloScript1 hello1;
    GameLoader loader;
    SceneExitManager exit;

    public Game()
    {
        // Loading first destroys the active scene's roots, so a new Game never sees an earlier
        // one's objects, and all objects created below become roots of the Menu scene.
        SceneManager.LoadScene("Menu");
        Application.quitting += () => quit = true;
        var prefabs = Hidden("Prefabs"); // шаблоны неактивны, как ассеты
        var scripts = new GameObject("Scripts");

        menu = scripts.AddComponent<MenuController>();
        menu.mainMenu = new GameObject("MainMenu");
        menu.settingsMenu = Hidden("SettingsMenu");

        audio = scripts.AddComponent<SceneAudioManager>();
        audio.audioMixer = new AudioMixer();
        audio.volumeSlider = new GameObject("VolumeSlider").AddComponent<Slider>();
        audio.volumeSlider.value = 1f;
        audio.muteDropdown = new GameObject("SoundDropdown").AddComponent<Dropdown>();

        ballSpawner = scripts.AddComponent<BallSpawner>();
        // Parented to the inactive Prefabs object, so its components never wake; Instantiate
        // clones it as an active root whose components do wake.
        ballSpawner.ballPrefab = Place("Ball", prefabs, 0, 0, 0);
        ballSpawner.ballPrefab.AddComponent<Rigidbody>();
        ballSpawner.spawnPoint = Place("BallSpawnPoint", null, 0, 0.2f, 0).transform;

        pinSpawner = scripts.AddComponent<PinSpawner>();
        pinSpawner.pinsPrefab = PinSet("Pins", prefabs, 0);
        pinSpawner.spawnPoint = Place("PinsSpawnPoint", null, 3, 0, 18).transform;

        var pinManager = scripts.AddComponent<PinManager>();
        pinManager.pinsRoot = PinSet("PinSet", null, 18);
        // The search is depth first from the set, so index i is the pin named "Pin i".
        pins = pinManager.pinsRoot.GetComponentsInChildren<Pin>().Select(p => p.gameObject).ToArray();
        // HitZone sits at z 20, past the back row at 19.2; hit passes this Collider to pins, and
        // its HitPath tag is what the tests' untagged Floor collider lacks.
        zone = Place("HitZone", null, 0, 0, 20).AddComponent<Collider>();
        zone.gameObject.tag = "HitPath";
        display = scripts.AddComponent<ScoreDisplay>();
        display.scoreText = new GameObject("ScoreText").AddComponent<Text>();
        scoreReset = scripts.AddComponent<ScoreReset>();

        grabbable = Place("Grabbable", null, 0, 1, 1);
        grabbable.AddComponent<Rigidbody>();
        grabbable.AddComponent<Renderer>();
        interactable = grabbable.AddComponent<XRGrabInteractable>();
        grabbable.AddComponent<Phys>();
        grabbable.AddComponent<ScaleOnHover>();
        grabbable.AddComponent<ColorChangeOnXRGrab>();

        colorChanger = scripts.AddComponent<ColorChanger>();
        // CreatePrimitive names it Cube; renaming keeps it out of the boxes readout, which counts
        // roots named Cube.
        colorChanger.cubeRenderer = GameObject.CreatePrimitive(PrimitiveType.Cube).GetComponent<Renderer>();
        colorChanger.cubeRenderer.gameObject.name = "ColorCube";
        createBox = scripts.AddComponent<CreateBox>();
        createBox.spawnPoint = Place("BoxSpawnPoint", null, 1, 1.5f, 1).transform;

        teleport = scripts.AddComponent<Teleport>();
        teleport.xrOrigin = new GameObject("XR Origin");
        Place("Main Camera", teleport.xrOrigin, 0.3f, 1.6f, -0.2f).AddComponent<Camera>();
        teleport.targetPoint = Place("TeleportTarget", null, 5, 0, 7).transform;

        hello = scripts.AddComponent<HelloScript>();
        hello.messagePanel = Hidden("MessagePanel");
        hello1 = scripts.AddComponent<HelloScript1>();
        hello1.messagePanel = Hidden("MessagePanel1");
        loader = scripts.AddComponent<GameLoader>();
        exit = scripts.AddComponent<SceneExitManager>();
        // Runs Start on every active behaviour now, so setup changes don't show up as changes in
        // the reply to the first Run.
        Host.Frame();
    }

    static GameObject Hidden(string name)
    {
        var gameObject = new GameObject(name);
        gameObject.SetActive(false);
        return gameObject;
    }

    /// <summary>
    /// Parent is set before position, so x, y, z are world coordinates and the local offset is
    /// derived from the parent; a null parent makes a scene root.
    /// </summary>
    static GameObject Place(string name, GameObject parent, float x, float y, float z)
    {
        var gameObject = new GameObject(name);
        gameObject.transform.parent = parent?.transform;
        gameObject.transform.position = new Vector3(x, y, z);
        return gameObject;
    }

    /// <summary>
    /// Five rows, row r holding r + 1 pins, give 15 pins named Pin 0 to Pin 14; x centres each row,
    /// e.g. row 2 at -0.3, 0, 0.3, and row r sits at z + 0.3r, so with z 18 the back row is at
    /// 19.2.
    /// </summary>
    static GameObject PinSet(string name, GameObject parent, float z)
    {
        var set = Place(name, parent, 0, 0, z);
        for (int row = 0, i = 0; row < 5; row++)
            for (int k = 0; k <= row; k++, i++)
            {
                var pin = Place("Pin " + i, set, (k - row / 2f) * 0.3f, 0, z + row * 0.3f);
                pin.AddComponent<Pin>();
                pin.AddComponent<BowlingScriptBehavior>();
            }
        return set;
    }

    public GameObject[] Roots(string name) => SceneManager.GetActiveScene().GetRootGameObjects().Where(g => g.name == name).ToArray();

    public float Volume() => audio.audioMixer.GetFloat("MasterVolume", out var volume) ? volume : 0;

    /// <summary>
    /// Invariant culture parses "0.5" the same on any locale; bad text throws FormatException,
    /// which Run catches.
    /// </summary>
    static float Number(string word) => float.Parse(word, CultureInfo.InvariantCulture);

    /// <summary>
    /// Words after the action are pin indices; a non-number, an index outside 0..14 or one too big
    /// for int throws inside ToArray, before any pin is touched.
    /// </summary>
    GameObject[] Pins(string[] words) => words.Skip(1).Select(w => pins[int.Parse(w)]).Where(p => p).ToArray();

    static string On(GameObject gameObject) => gameObject.activeSelf ? "on" : "off";

    static string Describe(GameObject gameObject)
    {
        var body = gameObject.GetComponent<Rigidbody>();
        var renderer = gameObject.GetComponent<Renderer>();
        return $"at {gameObject.transform.position}, localScale {gameObject.transform.localScale}" +
            (body ? $", mass {body.mass}, linearDamping {body.linearDamping}" : "") +
            (renderer ? $", colour {renderer.material.color}" : "");
    }

    string Spawned(string name)
    {
        var spawned = Roots(name);
        return spawned.Length + (spawned.Any() ? ", the last " + Describe(spawned.Last()) : "");
    }

    // После действия печатается то, что изменилось
    string[] Readouts() => new[]
    {
        $"main menu: {On(menu.mainMenu)}, settings menu: {On(menu.settingsMenu)}",
        $"MasterVolume: {Volume():F2} dB",
        $"balls: {Spawned("Ball(Clone)")}",
        $"pin sets: {Spawned("Pins(Clone)")}",
        $"tipped pins: {pins.Count(p => p && p.transform.up.y < 1)}",
        $"score text: {display.scoreText.text}; pins left in the set: {pins.Count(p => p)}",
        $"grabbable: {Describe(grabbable)}",
        $"cube colour: {colorChanger.cubeRenderer.material.color}",
        $"boxes: {Spawned("Cube")}",
        $"XR origin at {teleport.xrOrigin.transform.position}, its camera at {teleport.xrOrigin.GetComponentInChildren<Camera>().transform.position}, target at {teleport.targetPoint.position}",
        $"message panel: {On(hello.messagePanel)}, message panel 1: {On(hello1.messagePanel)}",
        $"active scene: {SceneManager.GetActiveScene().name}",
        $"application: {(quit ? "quit" : "running")}",
    };

    /// <summary>
    /// Snapshots all readouts, runs the action, advances a frame, and replies with only the lines
    /// that differ from the snapshot, or "no change".
    /// </summary>
    public string Run(string line)
    {
        // Repeated spaces make no empty words; an empty line makes FirstOrDefault return null, so
        // the default case answers.
        var words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        var before = Readouts();
        try
        {
            switch (words.FirstOrDefault())
            {
                case "settings": menu.OpenSettingsMenu(); break;
                case "back": menu.BackToMainMenu(); break;
                // Assigning raises the slider's onValueChanged as a UI drag would; assigning the
                // current value again raises nothing.
                case "volume": audio.volumeSlider.value = Number(words[1]); break;
                case "sound": audio.muteDropdown.value = int.Parse(words[1]); break;
                case "ball": ballSpawner.SpawnBall(); break;
                case "pins": pinSpawner.SpawnPins(); break;
                case "knock": // 90° вокруг X
                    // This turns the up vector from (0, 1, 0) to (0, 0, 1), so its y falls to 0
                    // and the tipped pins readout counts the pin.
                    Array.ForEach(Pins(words), pin => pin.transform.rotation = new Quaternion(0.7071068f, 0, 0, 0.7071068f));
                    break;
                case "hit": Array.ForEach(Pins(words), pin => pin.SendMessage("OnTriggerEnter", zone)); break;
                // Host.Run advances 1/64-second frames until the time has passed, e.g. wait 1 runs
                // 64 frames; zero or a negative time runs none.
                case "wait": Host.Run(Number(words[1])); break;
                case "reset": scoreReset.ResetScore(); break;
                case "hover": interactable.hoverEntered.Invoke(new HoverEnterEventArgs()); break;
                case "unhover": interactable.hoverExited.Invoke(new HoverExitEventArgs()); break;
                case "grab": interactable.selectEntered.Invoke(new SelectEnterEventArgs()); break;
                case "release": interactable.selectExited.Invoke(new SelectExitEventArgs()); break;
                case "color": colorChanger.ChangeColor(); break;
                case "box": createBox.SpawnRandomBox(); break;
                case "teleport": teleport.TeleportPlayer(); break;
                case "hello": hello.ShowMessage(); break;
                // Must precede the plain hello1 case; with a number the temporary message is shown
                // for that many seconds.
                case "hello1" when words.Length > 1: hello1.ShowMessageTemporary(Number(words[1])); break;
                case "hello1": hello1.ShowMessage(); break;
                case "play": loader.StartGame(); break;
                case "quit": exit.QuitApplication(); break;
                default: return Actions;
            }
        }
        catch (Exception e) when (e is FormatException or IndexOutOfRangeException or OverflowException)
        {
            // A bad number, a missing argument or a bad pin index returns here without a frame;
            // other exceptions reach the caller.
            return Actions;
        }
        // wait has already run its frames; words[0] exists here because an empty line returned in
        // the default case.
        if (words[0] != "wait")
            Host.Frame();
        // Except keeps the new lines absent from the snapshot, in their order, e.g. the balls line
        // after ball.
        var changed = Readouts().Except(before);
        return changed.Any() ? string.Join("\n", changed) : "no change";
    }
}
