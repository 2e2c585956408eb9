/*
 * Drives the game from standard input with no Unity player. Session resets the host, routes scene
 * loading to Scenes.Build and loads the first scene; Main then runs one second and passes each
 * input line to Execute. Each command that acts on the game is followed by Run, which steps
 * Host.Frame in fixed 1/30 s steps and prints texts that are new or have changed. Buttons and
 * toggles are found by name or tag and clicked directly. Cards are worked through the pointer and
 * mouse button that the host passes on to their scripts, and Look and State read card positions
 * and filters to describe the hand and the table.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using DorviRo.Filters2D;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Object = UnityEngine.Object;

/// <summary>
/// Does Unity's part in a console: loads a scene's objects, runs the frames in fixed steps of game
/// time, passes typed commands on as input, and prints what the screen shows.
/// </summary>
public class Session
{
    public const float Step = 1f / 30;
    /// <summary>
    /// For each Text, the words last printed and the game time it was last seen non-empty;
    /// ShowChanges uses both to decide whether to print it again.
    /// </summary>
    readonly Dictionary<Text, string> shown = new Dictionary<Text, string>();
    readonly Dictionary<Text, float> seen = new Dictionary<Text, float>();

    public bool Ended { get; private set; }

    public Session(string scene)
    {
        Host.Reset();
        // Runs for every scene the game asks for, the first one included; an unknown name sets
        // Ended, so Run and Main stop at their next check.
        Host.SceneLoader = (name, mode) =>
        {
            Console.WriteLine("scene: " + name);
            if (Scenes.Build(name)) return;
            Console.WriteLine(name + " is not held here: the run ends");
            Ended = true;
        };
        Host.Load(scene);
    }

    /// <summary>Runs frames for the given game time, printing each shown text that changes.</summary>
    public void Run(float seconds)
    {
        // Fixed steps make each run repeatable: Run(0.2f) is about six frames and Run(1) about
        // thirty. The loop stops early once a scene is missing, a quit is requested, or a command
        // has ended the session.
        for (float t = 0; t < seconds && !Ended; t += Step)
        {
            Host.Frame(Step);
            Ended |= Host.QuitRequested;
            ShowChanges();
        }
    }

    /// <summary>One command; about a second of game time runs after it.</summary>
    public void Execute(string line)
    {
        string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        if (words.Length == 0) return;
        // A command with no second word gets an empty name, which matches no control.
        string arg = words.Length > 1 ? words[1] : "";
        switch (words[0])
        {
            case "click": Click<Button>(arg); break;
            case "toggle": Click<Toggle>(arg); break;
            case "card": PointAndClick(arg); break;
            case "key": Input.PressButton(arg); break;
            // screen W H sets Screen.width and Screen.height, which Look also uses to bound the
            // table.
            case "screen":
                Screen.width = int.Parse(words[1]);
                Screen.height = int.Parse(words[2]);
                break;
            // wait, look and quit return before the closing Run, so they add no second of their
            // own; the invariant culture makes wait 2.5 read the dot as a decimal point.
            case "wait": Run(float.Parse(arg, CultureInfo.InvariantCulture)); return;
            case "look": Look(); return;
            case "quit": Ended = true; return;
            default: Console.WriteLine("commands: click, toggle, card, key, screen, wait, look, quit"); return;
        }
        Run(1);
    }

    void Click<T>(string name) where T : Selectable, IPointerClickHandler
    {
        // Inactive controls are searched too so that a hidden one can be reported. Ordering by
        // !isActiveAndEnabled puts active matches first (false sorts before true), so when two
        // menus each hold an Exit button, the visible one is chosen. The click goes straight to
        // OnPointerClick.
        T control = Object.FindObjectsOfType<T>(true).Where(c => c.name == name || c.tag == name).OrderBy(c => !c.isActiveAndEnabled).FirstOrDefault();
        if (control == null) Console.WriteLine("no " + name + " here");
        else if (!control.isActiveAndEnabled) Console.WriteLine(name + " is hidden");
        else if (!control.interactable) Console.WriteLine(name + " is locked");
        else control.OnPointerClick(new PointerEventData(null));
    }

    /// <summary>The pointer moves onto the card and stays while it rises, then a frame with the button down; then it leaves.</summary>
    void PointAndClick(string name)
    {
        // Cards in play are copies, which Instantiate names with a (Clone) suffix; inactive ones
        // are skipped, so a hidden card counts as not shown.
        CardModel card = Object.FindObjectsOfType<CardModel>().FirstOrDefault(c => c.name == name + "(Clone)");
        if (card == null)
        {
            Console.WriteLine("no card " + name + " is shown");
            return;
        }
        string before = State(card);
        Input.mousePosition = card.transform.position;
        // While PointerOver is set, each frame sends OnMouseOver to the card's scripts; the 0.2 s
        // run gives the card time to rise before the press.
        Host.PointerOver = card.gameObject;
        Run(0.2f);
        // The press lasts a single frame, because the host clears input at the end of every frame.
        Input.PressMouseButton(0);
        Run(Step);
        Host.PointerOver = null;
        // The State string from before the pointer came is compared with the current one; no
        // change at all is reported as refused.
        if (State(card) == before) Console.WriteLine("card " + name + ": refused");
    }

    static string Name(Component c) { return c.name.Replace("(Clone)", ""); }

    /// <summary>
    /// A card counts as grey when some ColorMatrixFilter under it holds at least one adjustment; an
    /// empty list counts as not greyed.
    /// </summary>
    static bool Greyed(CardModel c) { return c.GetComponentsInChildren<ColorMatrixFilter>().Any(f => f.adjustments.Count > 0); }

    static string State(CardModel c)
    {
        // Played and sent cards return at once, so they are never also described as raised or
        // greyed.
        if (c.isCardPlayed) return "played";
        if (c.isCardSent) return "given to the kitty";
        var states = new List<string>();
        // rise is the card's height above its resting currentPosition. From y -5 to -4.7 gives
        // 0.3, which reads as raised; a rise of 0.5 or more is not counted as raised.
        float rise = c.transform.position.y - c.currentPosition.y;
        if (rise > 0.01f && rise < 0.5f) states.Add("raised");
        // Greyed takes precedence over playable, and playable also needs the player's hand to be
        // enabled.
        if (Greyed(c)) states.Add("greyed");
        else if (Card_Game.Instance.IsPlayer4HandEnabled && c.CanPlay) states.Add("playable");
        return states.Count == 0 ? "in hand" : string.Join(" ", states);
    }

    void ShowChanges()
    {
        foreach (Text t in Object.FindObjectsOfType<Text>())
        {
            // An empty text is skipped without renewing seen, so blanking a text counts the same
            // as the text being gone.
            if (t.text == "") continue;
            // A text prints when first met, when its words change, or when it was last seen more
            // than a second ago. Because seen is renewed on every frame the text shows, a text
            // that stays up prints once, while one hidden for two seconds and then shown again
            // prints again.
            if (!shown.TryGetValue(t, out string last) || last != t.text || Time.time - seen[t] > 1)
                Console.WriteLine(t.name + ": " + t.text.Replace("\r", ""));
            shown[t] = t.text;
            seen[t] = Time.time;
        }
    }

    /// <summary>The texts, buttons and toggles shown, your hand, and the face-up cards on the table by row.</summary>
    void Look()
    {
        foreach (Text t in Object.FindObjectsOfType<Text>().Where(t => t.text != "")) Console.WriteLine(t.name + ": " + t.text.Replace("\r", ""));
        Console.WriteLine("buttons: " + string.Join(", ", Object.FindObjectsOfType<Button>().Select(b => b.name + (b.interactable ? "" : " (locked)"))));
        Console.WriteLine("toggles: " + string.Join(", ", Object.FindObjectsOfType<Toggle>().Select(t => t.name + (t.isOn ? " on" : " off") + (t.interactable ? "" : " (locked)"))));
        if (Card_Game.Instance == null) return;
        CardModel[] cards = Object.FindObjectsOfType<CardModel>();
        // The hand is every card whose resting currentPosition.y is exactly -5, including cards
        // already played or sent.
        CardModel[] hand = cards.Where(c => c.currentPosition.y == -5).ToArray();
        // Played cards sort after the rest, then sent cards, and within each group cards read left
        // to right.
        Console.WriteLine("your hand: " + string.Join(", ", hand.OrderBy(c => c.isCardPlayed).ThenBy(c => c.isCardSent).ThenBy(c => c.transform.position.x).Select(c => Name(c) + " " + State(c))));
        // A half-width scaled from a half-height of 5 by the screen's aspect ratio: at 1280 by 720
        // it is 5 × 1280 / 720 ≈ 8.9, so a card at x 9 is left out.
        float halfWidth = 5f * Screen.width / Screen.height;
        // Table cards are cards not resting in the hand, or hand cards already played or sent,
        // whose rotation has a nonzero y component and which lie inside that width and within 5 of
        // the centre in y.
        var table = cards.Where(c => (!hand.Contains(c) || c.isCardPlayed || c.isCardSent) && c.transform.rotation.y != 0 && Math.Abs(c.transform.position.x) < halfWidth && Math.Abs(c.transform.position.y) <= 5);
        // Rows group cards by y rounded to a whole number, with the top row first.
        foreach (var row in table.GroupBy(c => Math.Round(c.transform.position.y)).OrderByDescending(r => r.Key))
            Console.WriteLine("table row " + row.Key + ": " + string.Join(" ", row.OrderBy(c => c.transform.position.x).Select(c => Name(c) + (Greyed(c) ? "(grey)" : ""))));
    }
}

public static class Program
{
    /// <summary>dotnet run --project example -- [game|options|help]; commands on standard input.</summary>
    public static int Main(string[] args)
    {
        // The first argument names the scene, game by default; one second runs before any input is
        // read, so the opening texts print first.
        var session = new Session(args.Length > 0 ? args[0] : "game");
        session.Run(1);
        string line;
        while (!session.Ended && (line = Console.ReadLine()) != null)
        {
            // Each line is echoed so that a transcript shows the commands among the output.
            Console.WriteLine("> " + line);
            session.Execute(line);
        }
        return 0;
    }
}
