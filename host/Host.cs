/*
 * Turns text commands into engine frames: Start registers a builder for each of the three scenes,
 * loads one and runs a first frame, and Do parses a command and feeds it to the scripts as a
 * button call, touches, elapsed time, a physics message or a change of connection, then returns
 * Show's text of the screen. The builders wire each scene's objects and inspector fields by hand.
 * Prefab keeps the templates out of Engine.objects so that only their clones take part in the
 * scene. Commands act through Engine.Frame in 0.02 s frames, so a click or a hit also moves the
 * game on by one frame.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Text;
using GoogleMobileAds.Api;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Plays the engine's part: builds the scenes from the scripts, runs the frames and takes a
/// player's actions, one command a line.
/// </summary>
public static class Host
{
    /// <summary>
    /// Seconds per frame before scaling; the game time of a frame is this times Time.timeScale, so
    /// 0 while paused.
    /// </summary>
    const float frame = 0.02f;

    /// <summary>
    /// Registers the scenes, loads the first and runs its first frame.
    /// </summary>
    public static string Start(string scene = "Menu")
    {
        // Indexer assignment, so calling Start again, as each test does, registers the builders
        // anew without error.
        SceneManager.builders["Menu"] = BuildMenu;
        SceneManager.builders["SelectBird"] = BuildSelectBird;
        SceneManager.builders["pajarito"] = BuildPajarito;
        // LoadScene destroys every object in Engine.objects, builds the scene and calls Awake; the
        // frame after it runs Start and the first Update before the screen is read.
        SceneManager.LoadScene(scene);
        Engine.Frame(frame);
        return Show();
    }

    public static void BuildMenu()
    {
        Menu menu = new GameObject("Menu").AddComponent<Menu>();
        menu.bestPuntaje = Label("bestPuntaje");
        menu.coinText = Label("coinText");
        menu.internet = new GameObject("internet");
        GameObject bird = new GameObject("bird");
        bird.AddComponent<FloatEfect>();
        bird.AddComponent<AutoRotate>().speed = 45;
    }

    public static void BuildSelectBird()
    {
        General general = new GameObject("General").AddComponent<General>();
        general.candado = new GameObject("candado").AddComponent<Image>();
        general.slide = new GameObject("slide").AddComponent<Image>();
        for (int i = 1; i <= 6; i++)
        {
            // Filled from index 1, so the index matches the bird number.
            general.pajaro[i] = new GameObject("pajaro" + i);
            general.pajaro[i].AddComponent<livingBirdsDemoScript>();
        }
        general.botonComprar = new GameObject("botonComprar");
        general.Unlocks = Label("Unlocks");
        general.Best = Label("Best");
        general.coins = Label("coins");
        general.precioPorPajaroRojo = 100;
        general.precioPorPajaroDorado = 200;
        // A private serialized field, filled as the engine's inspector does: the best time that
        // unlocks birds 2, 3 and 5.
        typeof(General).GetField("nivelesGanarPajaros", BindingFlags.Instance | BindingFlags.NonPublic)
            .SetValue(general, new int[] { 0, 0, 30, 60, 0, 90, 0 });
    }

    public static void BuildPajarito()
    {
        new GameObject("President").AddComponent<President>();
        GameObject player = new GameObject("player");
        Move move = player.AddComponent<Move>();
        player.AddComponent<Animator>();
        move.target = new Transform[4];
        for (int i = 0; i < 4; i++)
        {
            move.target[i] = new GameObject("target" + i).transform;
            // Targets sit at x = -4, -2, 0 and 2; the player starts on target 2, at x = 0.
            move.target[i].position = new Vector3(2 * i - 4, 0, 0);
        }
        player.transform.position = move.target[2].position;
        // The prefabs are assets, outside the scene.
        GameObject road = Prefab("road", "Untagged");
        road.AddComponent<MoverAlFrente>().speed = 8;
        GameObject car = Prefab("car", "auto");
        car.AddComponent<MoveCar>();
        GameObject pickup = Prefab("pickup", "Potenciador");
        pickup.AddComponent<MoverAlFrente>().speed = 8;
        pickup.AddComponent<AutoRotate>().speed = 90;
        pickup.AddComponent<AutoDestruction>();
        Pads pads = new GameObject("Pads").AddComponent<Pads>();
        // Both sides get the same four prefabs, with road listed twice.
        pads.PadDer = new UnityEngine.Object[] { road, road, car, pickup };
        pads.PadIzq = new UnityEngine.Object[] { road, road, car, pickup };
        logicaAds ads = new GameObject("pausa").AddComponent<logicaAds>();
        ads.oferta = new GameObject("oferta");
        ads.tomarRecompensa = new GameObject("tomarRecompensa");
        ads.internetRequerido = new GameObject("internetRequerido");
        ads.coins = Label("coins");
        ads.internet = Label("internet");
    }

    static Text Label(string name)
    {
        return new GameObject(name).AddComponent<Text>();
    }

    static GameObject Prefab(string name, string tag)
    {
        GameObject prefab = new GameObject(name) { tag = tag };
        prefab.AddComponent<Collider>();
        // Out of Engine.objects, the template is not woken by LoadScene, updated, shown, clicked
        // or hit, and gets no OnDestroy on the next load; Instantiate still copies it into clones
        // that are in the scene and keep its tag.
        Engine.objects.Remove(prefab);
        return prefab;
    }

    /// <summary>
    /// Carries out one command and returns the screen; an unknown one changes nothing.
    /// </summary>
    public static string Do(string line)
    {
        // Repeated spaces are harmless; on an empty line FirstOrDefault gives null, and the
        // default case answers.
        string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        string arg = words.Length > 1 ? words[1] : "";
        // Start height of a swipe when the command gives none.
        float y = 1200;
        switch (words.FirstOrDefault())
        {
            case "click":
                // Live yields only the first MonoBehaviour of each active object, so only that
                // script is searched, and the first match in object order wins; an empty arg
                // matches no method.
                MonoBehaviour script = Live<MonoBehaviour>().FirstOrDefault(b => Button(b, arg) != null);
                // A miss returns before any frame runs, so game time does not advance.
                if (script == null)
                    return "no script here has " + arg + "\n";
                Button(script, arg).Invoke(script, null);
                break;
            // Needs a numeric dx and, if a third word is given, a numeric start height; otherwise
            // the default case reports an unknown command. Example: swipe -100 500 touches down at
            // (540, 500) and lifts at (440, 500).
            case "swipe" when Number(arg, out float dx) && (words.Length < 3 || Number(words[2], out y)):
                // Each phase gets its own frame, so Update sees Began, Moved and Ended in turn.
                Finger(TouchPhase.Began, new Vector2(540, y));
                Finger(TouchPhase.Moved, new Vector2(540 + dx, y));
                Finger(TouchPhase.Ended, new Vector2(540 + dx, y));
                // Clearing keeps later frames from seeing the ended touch again; the return skips
                // the closing frame below.
                Input.touches = new Touch[0];
                return Show();
            case "wait" when Number(arg, out float seconds):
                // seconds / 0.02 rounded to nearest with ties to even: wait 1 runs 50 frames, wait
                // 0.01 rounds 0.5 to 0 frames, and a negative wait runs none.
                for (int i = 0; i < Math.Round(seconds / frame); i++)
                    Engine.Frame(frame);
                return Show();
            case "hit":
                Move move = Live<Move>().FirstOrDefault();
                // Templates are not in Engine.objects, so this finds a spawned clone carrying the
                // template's tag.
                GameObject other = Engine.objects.FirstOrDefault(o => o.activeSelf && o.tag == arg);
                if (move == null || other == null)
                    return "nothing tagged " + arg + " to hit\n";
                // The engine's physics would report this: a car collides, a pickup is a trigger.
                if (arg == "auto")
                    move.gameObject.SendMessage("OnCollisionEnter", new Collision(other));
                else
                    move.gameObject.SendMessage("OnTriggerEnter", other.GetComponent<Collider>());
                break;
            case "offline":
                Application.internetReachability = NetworkReachability.NotReachable;
                break;
            case "online":
                Application.internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
                break;
            default:
                return "unknown command: " + line + "\n";
        }
        // Every command that gets here advances one frame before the screen is read.
        Engine.Frame(frame);
        return Show();
    }

    static MethodInfo Button(MonoBehaviour script, string name)
    {
        // Only parameterless public instance methods declared on the script's own class count as
        // buttons; inherited methods do not.
        return script.GetType().GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.DeclaredOnly, Type.EmptyTypes);
    }

    static bool Number(string word, out float value)
    {
        // Invariant culture, so 0.5 parses with a point whatever the machine's locale; a sign and
        // an exponent are accepted.
        return float.TryParse(word, NumberStyles.Float, CultureInfo.InvariantCulture, out value);
    }

    static void Finger(TouchPhase phase, Vector2 position)
    {
        // Replaces rather than adds, so exactly one touch is down in each frame.
        Input.touches = new[] { new Touch { position = position, phase = phase } };
        Engine.Frame(frame);
    }

    public static IEnumerable<T> Live<T>()
    {
        // Skips inactive objects and objects without a T; at most one T per object, the first.
        return Engine.objects.Where(o => o.activeSelf).Select(o => o.GetComponent<T>()).Where(c => c != null);
    }

    /// <summary>
    /// What the screen shows, and the state that the scripts keep.
    /// </summary>
    public static string Show()
    {
        StringBuilder screen = new StringBuilder("scene " + SceneManager.GetActiveScene().name + "\n");
        // Active objects grouped by name in list order: three road(Clone) print as road(Clone) x3,
        // and only the first of a group shows its text.
        foreach (var same in Engine.objects.Where(o => o.activeSelf).GroupBy(o => o.name))
        {
            Text text = same.First().GetComponent<Text>();
            screen.Append("  " + same.Key + (same.Count() > 1 ? " x" + same.Count() : ""));
            screen.Append(text == null ? "\n" : " \"" + text.text + "\" " + text.color + "\n");
        }
        foreach (Move move in Live<Move>())
        {
            Animator anim = move.GetComponent<Animator>();
            // Expects an Animator on the player, as BuildPajarito adds one.
            screen.Append($"player x {move.transform.position.x:F2}, animation {anim.state} at speed {anim.speed}\n");
        }
        // These statics print in every scene, including those with no President.
        screen.Append($"tempo {President.tempo:F2}, nivel {President.nivel}, player {President.player}, timeScale {Time.timeScale}\n");
        screen.Append($"top {PlayerPrefs.GetFloat("top"):F2}, coins {PlayerPrefs.GetInt("coins")}, oferta {PlayerPrefs.GetInt("oferta")}, skip {PlayerPrefs.GetInt("skip")}, ROJO {PlayerPrefs.GetInt("ROJO")}, DORADO {PlayerPrefs.GetInt("DORADO")}\n");
        screen.Append($"interstitials shown {InterstitialAd.shown}, banners {BannerView.onScreen.Count}, address opened {Application.openedURL}\n");
        return screen.ToString();
    }
}
