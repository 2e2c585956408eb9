/*
 * Builds each scene's objects in code for the console host. Build picks a scene by name, and the
 * helpers make named, tagged objects whose Text, Button and Toggle parts are wired to the game's
 * handlers. Objects are made while the host is loading that scene, so they belong to it and are
 * removed when it is replaced. The host's AddComponent runs Awake at once, while Start waits for
 * the first frame, so Card_Game's fields are filled after the component is added but before any
 * frame runs. The game scene also registers one card object per card value, under the path the
 * deck asks for.
 */
using System;
using System.Collections;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

/// <summary>
/// The objects that each scene holds, made in code where Unity would load them, with the tags,
/// names and handlers that the scripts look up.
/// </summary>
public static class Scenes
{
    /// <summary>Builds a scene; false for a scene this host does not hold.</summary>
    public static bool Build(string scene)
    {
        switch (scene)
        {
            case "game": Game(); return true;
            case "GameOverAnim": GameOverAnim(); return true;
            case "options": Options(); return true;
            case "help": Help(); return true;
            default: return false;
        }
    }

    /// <summary>
    /// The parent is set after creation, and the host's parent setter keeps the world position, so
    /// a new object sits at the origin whatever its parent; with no tag given, the host's default
    /// tag stays.
    /// </summary>
    static GameObject Make(string name, Transform parent = null, string tag = null)
    {
        var g = new GameObject(name);
        g.transform.parent = parent;
        if (tag != null) g.tag = tag;
        return g;
    }

    static Text Label(string name, Transform parent, string text, string tag = null)
    {
        Text t = Make(name, parent, tag).AddComponent<Text>();
        t.text = text;
        return t;
    }

    static Button Press(string name, Transform parent, UnityAction onClick, string label = null)
    {
        // Each button is tagged with its own name, so Session's click finds it by either one; no
        // listener is added when onClick is null, as for the seat labels.
        Button b = Make(name, parent, name).AddComponent<Button>();
        if (onClick != null) b.onClick.AddListener(onClick);
        if (label != null) Label(name + "Text", b.transform, label);
        return b;
    }

    static void Toggles(ToggleGroup group, UnityAction<bool> onChange, params string[] names)
    {
        foreach (string name in names)
        {
            // Toggles are tagged Toggle plus their name, such as TogglePass or ToggleHearts, and
            // every toggle in one call shares a single change handler.
            Toggle t = Make(name, group.transform, "Toggle" + name).AddComponent<Toggle>();
            t.group = group;
            t.onValueChanged.AddListener(onChange);
        }
    }

    /// <summary>A menu: a DialogCall over a Dialog whose window holds a title and two buttons.</summary>
    static GameObject Menu(string name, string title, UnityAction onContinue, UnityAction onExit)
    {
        GameObject menu = Make(name);
        menu.AddComponent<DialogCall>();
        Dialog dialog = Make(name + "Dialog", menu.transform).AddComponent<Dialog>();
        Label(name + "Title", dialog.transform, title);
        Press("Continue", dialog.transform, onContinue, "Continue");
        Press("Exit", dialog.transform, onExit, "Exit");
        // Close hides the window's children, so the menu's title and buttons start hidden; because
        // both menus have buttons named Continue and Exit, a click picks whichever one is visible.
        dialog.Close();
        return menu;
    }

    static void Game()
    {
        GameObject camera = Make("Main Camera", null, "MainCamera");
        camera.AddComponent<Camera>();
        camera.AddComponent<AudioListener>();
        camera.transform.position = new Vector3(0, 0, -10);

        // The windows start before Card_Game, whose Start hides them.
        GameObject bidPanel = Make("BidPanel", null, "BidPanel");
        bidPanel.AddComponent<BidWindow>().window = bidPanel;
        Label("BidHeaderText", bidPanel.transform, "Your bid: a number, then High, Low or No", "BidHeaderText");
        Label("NoHeaderText", bidPanel.transform, "Your No bid: High or Low?", "NoHeaderText");
        // Number toggles pass their new on state to the game, while direction toggles drop it.
        Toggles(Make("BidPanel_Number", bidPanel.transform, "BidPanel_Number").AddComponent<ToggleGroup>(),
            on => Card_Game.Instance.BidNumberClicked(on), "Pass", "3", "4", "5", "6", "7");
        Toggles(Make("BidPanel_Direction", bidPanel.transform, "BidPanel_Direction").AddComponent<ToggleGroup>(),
            on => Card_Game.Instance.BidDirectionClicked(), "High", "Low", "No");
        Press("BtnBid", bidPanel.transform, () => Card_Game.Instance.BidClicked(), "Bid");

        GameObject suitPanel = Make("SuitWindow");
        SuitWindow suitWindow = suitPanel.AddComponent<SuitWindow>();
        suitWindow.window = suitPanel;
        suitWindow.messageField = Label("SuitText", suitPanel.transform, "Choose trump");
        // Suit toggles report to the suit window, while the Choose button reports the choice to
        // Card_Game.
        Toggles(suitPanel.AddComponent<ToggleGroup>(), on => suitWindow.ButtonClicked(), "Hearts", "Clubs", "Diamonds", "Spades");
        Press("BtnSuit", suitPanel.transform, () => Card_Game.Instance.SuitSelected(), "Choose");

        // Card_Game's Awake has already run when the next lines fill its fields; its Start comes
        // on the first frame, after all of them are set.
        Card_Game game = Make("Card_Game").AddComponent<Card_Game>();
        game.WinningBidText = Label("WinningBidText", null, "");
        game.KittyText = Label("KittyText", null, "Choose 6 cards for the kitty");
        game.TeamAScore = Label("TeamAScore", null, "Them: 0");
        game.TeamBScore = Label("TeamBScore", null, "Us: 0");
        game.TeamATricks = Label("TeamATricks", null, "");
        game.TeamBTricks = Label("TeamBTricks", null, "");
        game.audioNotification = new AudioClip("notification");
        game.audioCardPlay = new AudioClip("card");
        game.audioShuffle = new AudioClip("shuffle");
        game.GameOverMenu = Menu("GameOverMenu", "Game over", game.GameMenuContinue, game.GameMenuExit);
        game.PauseMenu = Menu("PauseMenu", "Paused", game.PauseMenuContinue, game.PauseMenuExit);

        // These labels are found by tag, so each gets a tag equal to its name.
        for (int seat = 1; seat <= 4; seat++) Label("Player" + seat + "BidsText", null, "", "Player" + seat + "BidsText");
        Label("ReviewText", null, "", "ReviewText");
        Label("SpecialText", null, "", "SpecialText");
        Label("PracticeModeHeaderText", null, "", "PracticeModeHeaderText");
        Make("WinningBidIcon", null, "WinningBidIcon").AddComponent<Image>();
        string[] seats = { "West", "North", "East", "You", "Kitty" };
        // Seat buttons are named BtnPlayer1label to BtnPlayer4label and BtnPlayerKlabel, show
        // West, North, East, You and Kitty, and have no click handler.
        for (int i = 0; i < seats.Length; i++) Press("BtnPlayer" + (i < 4 ? (i + 1).ToString() : "K") + "label", null, null, seats[i]);
        Press("BtnExitSummary", null, game.ExitSummary, "Exit summary");
        Press("BtnReplay", null, game.ReplaySequence, "Replay");
        Press("BtnReplayLeft", null, game.ReplayLeft, "<");
        Press("BtnReplayRight", null, game.ReplayRight, ">");
        Press("BtnKitty", null, game.RemoveKitty, "Done with the kitty");
        Press("BtnMenu", null, game.GameMenu, "Menu");
        Press("BtnThrowIn", null, game.ThrowIn, "Throw in");
        Press("BtnAd", null, game.ShowAd, "Ad");
        Press("BtnVoice", null, game.PlayVoice, "Voice");

        // The card prefabs that Deck.Init loads: a card with a blank sprite (no art).
        var deck = new Deck();
        foreach (Card.SuitDefinitions suit in Enum.GetValues(typeof(Card.SuitDefinitions)))
        {
            // The jokers LJ and BJ each have a single value, 15 and 16; every other suit runs from
            // 2 to 14.
            int first = suit == Card.SuitDefinitions.LJ ? 15 : suit == Card.SuitDefinitions.BJ ? 16 : 2;
            // Math.Max makes the loop run once for a joker: for LJ, first is 15 and the bound is
            // max(15, 14) = 15.
            for (int value = first; value <= Math.Max(first, 14); value++)
            {
                string path = deck.GetResourceName(suit, value);
                // The object is named after the path's last segment, so Instantiate's copies take
                // that name plus (Clone), which is what Session searches for.
                GameObject card = Make(path.Substring(path.LastIndexOf('/') + 1));
                card.AddComponent<CardModel>();
                card.AddComponent<SpriteRenderer>();
                Resources.Register(path, card);
            }
        }
    }

    /// <summary>The cut scene, which the game loads additively at the end of a game.</summary>
    static void GameOverAnim()
    {
        GameObject cut = Make("Regina");
        cut.AddComponent<Animator>();
        cut.AddComponent<AudioSource>().clip = new AudioClip("regina");
        cut.AddComponent<Regina_call>().extraClip1 = new AudioClip("regina extra");
        // Added last, so Regina_call is already on the object when CutSceneAnimation's Start looks
        // it up.
        cut.AddComponent<CutSceneAnimation>();
    }

    static void Options()
    {
        BidOptions options = Make("BidOptions").AddComponent<BidOptions>();
        Transform page = options.transform;
        // Option buttons start with empty labels; each click goes to its BidOptions handler.
        options.btnBidWeight = Press("BidWeight", page, options.BidWeightClicked, "");
        options.btnShowReview = Press("ShowReview", page, options.ShowReviewClicked, "");
        options.btnScoreMethod = Press("ScoreMethod", page, options.ScoreMethondClicked, "");
        options.btnMinimumBid = Press("MinimumBid", page, options.MinBidClicked, "");
        options.btnSound = Press("Sound", page, options.SoundClicked, "");
        options.btnPlay2Score = Press("Play2Score", page, options.EndScoreClicked, "");
        options.btnMode = Press("Mode", page, options.ModeClicked, "");
        options.btnBidSet = Press("BidSet", page, options.BidSetClicked, "");
        // The purchase button has no click handler.
        options.btnIAP1 = Press("IAP1", page, null, "Remove ads");
        options.sliderPlaySpeed = Make("PlaySpeed", page).AddComponent<Slider>();
        options.MainScrollRect = Make("ScrollView", page).AddComponent<ScrollRect>();
        Press("Save", page, options.Save, "Save");
        Press("Cancel", page, options.Cancel, "Cancel");
    }

    static void Help()
    {
        BidHelp help = Make("BidHelp").AddComponent<BidHelp>();
        help.HelpText = Label("HelpText", help.transform, "");
        Press("MainMenu", help.transform, help.MainMenu, "Main Menu");
    }
}

/// <summary>The cut scene's animation: it runs a few seconds after its trigger, then fires its end event.</summary>
public class CutSceneAnimation : MonoBehaviour
{
    /// <summary>
    /// The host runs the IEnumerator that Start returns as a coroutine. WaitForSeconds counts game
    /// time scaled by Time.timeScale, so at scale 1 AnimationEnded comes about 120 frames of 1/30 s
    /// later.
    /// </summary>
    IEnumerator Start()
    {
        yield return new WaitForSeconds(4);
        GetComponent<Regina_call>().AnimationEnded();
    }
}
