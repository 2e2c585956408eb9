/*
 * Each test resets Host, builds only the objects one part needs, parented as a scene would hold
 * them, runs a frame where the part needs one, and then checks what is visible: active flags,
 * alpha, locked toggles, animator triggers and positions. Static fields such as
 * Regina_call.gameCount and extra6 carry over between runs, so they are set before use and put
 * back after. A scene is loaded only where surviving a scene load is what is tested.
 */
using System.Collections.Generic;
using System.Linq;
using DorviRo.Filters2D;
using DorviRo.Filters2D.Demo;
using UnityEngine;
using UnityEngine.Audio;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;
using Object = UnityEngine.Object;
using Bid = Card_Game.BidDefinitions;

/// <summary>The parts that scenes use, each on objects made as a scene would hold them.</summary>
public class PartsTests
{
    /// <summary>
    /// Tags the object with its own name and parents it only when a parent is given, so a null
    /// parent leaves it at the root.
    /// </summary>
    static GameObject Make(string name, Transform parent = null)
    {
        var g = new GameObject(name) { tag = name };
        g.transform.parent = parent;
        return g;
    }

    [Fact]
    public void PopUpWindowShowsItsMessageAndLocksTheBidGivenAndEveryLowerOne()
    {
        // Tests share static state, so each one resets Host first, and Play turns parallel test
        // runs off.
        Host.Reset();
        GameObject canvas = Make("PopUpCanvas");
        canvas.AddComponent<Canvas>();
        CanvasGroup fade = canvas.AddComponent<CanvasGroup>();
        ToggleGroup group = canvas.AddComponent<ToggleGroup>();
        var toggles = new Dictionary<string, Toggle>();
        // Thirteen bids in rank order with Pass first; the interactable check below expects the
        // keys in this order.
        foreach (string bid in new[] { "Pass", "4High", "4Low", "4No", "5High", "5Low", "5No", "6High", "6Low", "6No", "7High", "7Low", "7No" })
        {
            toggles[bid] = Make("Toggle" + bid, canvas.transform).AddComponent<Toggle>();
            // Grouping makes the toggles exclusive, which is why turning 6Low on later turns Pass
            // off.
            toggles[bid].group = group;
        }
        PopUpWindow popUp = canvas.AddComponent<PopUpWindow>();
        popUp.window = Make("Window", canvas.transform);
        popUp.messageField = popUp.window.AddComponent<Text>();
        // Lets PopUpWindow run its frame-time setup before it is hidden and shown.
        Host.Frame(Session.Step);

        popUp.Hide();
        Assert.False(popUp.window.activeSelf);
        // Hide clears the canvas group's alpha as well as deactivating the window, and Show sets
        // the alpha back to 1.
        Assert.Equal(0, fade.alpha);
        popUp.Show("Your bid");
        Assert.Equal("Your bid", popUp.messageField.text);
        Assert.True(popUp.window.activeSelf && canvas.GetComponent<Canvas>().enabled);
        Assert.Equal(1, fade.alpha);

        popUp.EnableOptions();
        // Right after EnableOptions the selection reads as Pass.
        Assert.Equal(Bid.Pass, popUp.GetSelected());
        popUp.DisableOptions(Bid.Five_Low);
        // Five_Low locks 4High through 5Low, the bid given and each lower one, while Pass and
        // everything from 5No upward stay open.
        Assert.Equal(new[] { "Pass", "5No", "6High", "6Low", "6No", "7High", "7Low", "7No" }, toggles.Where(t => t.Value.interactable).Select(t => t.Key));
        toggles["6Low"].isOn = true;
        Assert.Equal(Bid.Six_Low, popUp.GetSelected());
        Assert.False(toggles["Pass"].isOn);
    }

    [Fact]
    public void TheCutSceneTakesItsAnimationFromItsFlagsOrInTurnFromTheCountOfGamesAndItsEndLetsTheGameGoOn()
    {
        Host.Reset();
        // gameCount picks the animation, so it starts at zero here to make the sequence below the
        // same on every run of the test.
        Regina_call.gameCount = 0;
        Regina_call cut = null;
        // Builds a new cut-scene object and runs one frame, then returns the animator's trigger,
        // followed by the clip name when sound is playing; cut keeps the last object for
        // AnimationEnded below.
        string Run()
        {
            GameObject g = Make("Regina");
            Animator animator = g.AddComponent<Animator>();
            AudioSource sound = g.AddComponent<AudioSource>();
            cut = g.AddComponent<Regina_call>();
            cut.extraClip1 = new AudioClip("extra");
            Host.Frame(Session.Step);
            return animator.trigger + (sound.isPlaying ? " " + sound.clip.name : "");
        }
        // With the flag off, four runs give extra0, extra4, extra5 and then extra0 again, so the
        // animation cycles through three steps and no clip plays.
        Assert.Equal(new[] { "extra0", "extra4", "extra5", "extra0" }, new[] { Run(), Run(), Run(), Run() });
        // The flag overrides the count: the trigger becomes extra6 and extraClip1 plays. It is
        // cleared again because it is static.
        Regina_call.extra6 = true;
        Assert.Equal("extra6 extra", Run());
        Regina_call.extra6 = false;

        Card_Game game = Make("Game").AddComponent<Card_Game>();
        // AnimationEnded marks the cut scene complete on the Card_Game just created.
        cut.AnimationEnded();
        Assert.True(game.IsCutSceneComplete);
    }

    [Fact]
    public void DialogCallOpensItsDialogAndCloseHidesIt()
    {
        Host.Reset();
        GameObject menu = Make("Menu");
        DialogCall call = menu.AddComponent<DialogCall>();
        Dialog dialog = Make("Dialog", menu.transform).AddComponent<Dialog>();
        CloseButton close = Make("Close", dialog.transform).AddComponent<CloseButton>();
        close.dialog = dialog;
        // Closing first means the following Open is what reactivates the close button, which is a
        // child of the dialog.
        dialog.Close();
        call.Open();
        Assert.True(close.gameObject.activeInHierarchy);
        close.dialog.Close();
        Assert.False(close.gameObject.activeInHierarchy);
        call.Open();
        Assert.True(close.gameObject.activeInHierarchy);

        Make("Quit").AddComponent<QuitApplication>().Quit();
        // The quit request is read back through Host.QuitRequested.
        Assert.True(Host.QuitRequested);
    }

    [Fact]
    public void AfterASceneLoadDontDestroyKeepsItsObjectAndEventSystemCheckerAddsAnEventSystemOnlyWhenNoneIsThere()
    {
        Host.Reset();
        // Loading the scene named "with" adds an EventSystem object, and any other name adds
        // nothing.
        Host.SceneLoader = (scene, mode) => { if (scene == "with") Make("Events").AddComponent<EventSystem>(); };
        GameObject kept = Make("Kept");
        kept.AddComponent<DontDestroy>();
        kept.AddComponent<EventSystemChecker>();
        GameObject other = Make("Other");
        Host.Frame(Session.Step);
        SceneManager.LoadScene("without");
        Host.Frame(Session.Step);
        // After "without" loads, the DontDestroy object survives and Other is gone; the checker
        // found no EventSystem and added one whose StandaloneInputModule is forced active.
        Assert.True(kept && !other);
        Assert.True(Object.FindObjectOfType<StandaloneInputModule>().forceModuleActive);
        SceneManager.LoadScene("with");
        Host.Frame(Session.Step);
        // After "with" loads, exactly one EventSystem exists, the one that scene brought.
        Assert.Equal("Events", Object.FindObjectsOfType<EventSystem>().Single().name);
    }

    [Fact]
    public void MixerLevelsSwitchStatesAndScrollsHandedOnToTheMainView()
    {
        Host.Reset();
        SetAudioLevels levels = Make("Levels").AddComponent<SetAudioLevels>();
        levels.mainMixer = new AudioMixer();
        levels.SetMusicLevel(-10);
        levels.SetSfxLevel(-20);
        levels.mainMixer.GetFloat("musicVol", out float music);
        levels.mainMixer.GetFloat("sfxVol", out float sfx);
        // The levels reach the mixer parameters musicVol and sfxVol unchanged.
        Assert.Equal((-10f, -20f), (music, sfx));

        SwitchBlock block = Make("Block").AddComponent<SwitchBlock>();
        block.stateOn = Make("On");
        block.stateOff = Make("Off");
        block.particle = block.gameObject.AddComponent<ParticleSystem>();
        // Disabling the block stops its particles and shows stateOff, and enabling reverses both.
        block.enabled = false;
        Assert.False(block.enabled || block.particle.isPlaying);
        Assert.True(block.stateOff.activeSelf);
        block.enabled = true;
        Assert.True(block.enabled && block.particle.isPlaying && !block.stateOff.activeSelf);

        FixScrollRect inner = Make("Inner").AddComponent<FixScrollRect>();
        inner.MainScroll = Make("Main").AddComponent<ScrollRect>();
        var drag = new PointerEventData(null) { delta = new Vector2(0, 0.25f), scrollDelta = new Vector2(0, 0.5f) };
        inner.OnBeginDrag(drag);
        inner.OnDrag(drag);
        inner.OnEndDrag(drag);
        inner.OnScroll(drag);
        // Each drag and scroll call on the inner rect reaches MainScroll; because the drag was
        // ended, MainScroll is not left dragging.
        Assert.False(inner.MainScroll.dragging);
        // 0.75 is the 0.25 drag delta plus the 0.5 scroll delta, so both moved the main view.
        Assert.Equal(0.75f, inner.MainScroll.normalizedPosition.y);
    }

    [Fact]
    public void PresetsCloneTheirAdjustmentsTheCharacterFacesItsWayAndTheCameraFollowsWithinItsBounds()
    {
        Host.Reset();
        var from = new List<ColorMatrixFilterAdjustment> { new ColorMatrixFilterAdjustment { colorValue = Color.gray } };
        var to = new List<ColorMatrixFilterAdjustment> { new ColorMatrixFilterAdjustment(), new ColorMatrixFilterAdjustment() };
        // The target list ends with the source's length, two entries cut to one, holding new
        // objects that carry the copied values.
        ColorMatrixPreset.CloneAdjustmentsList(from, to);
        Assert.NotSame(from[0], to.Single());
        Assert.Equal(Color.gray, to[0].colorValue);

        GameObject hero = Make("Hero");
        SpriteRenderer sprite = hero.AddComponent<SpriteRenderer>();
        Character character = hero.AddComponent<Character>();
        // Facing left sets flipX and facing right clears it.
        character.GoingRight = false;
        Assert.True(sprite.flipX);
        character.GoingRight = true;
        Assert.False(sprite.flipX);

        GameObject eye = Make("Camera");
        eye.AddComponent<Camera>();
        CameraPlatformer follow = eye.AddComponent<CameraPlatformer>();
        follow.target = hero.transform;
        follow.easing = new Vector2(0.5f, 0.5f);
        // The camera moves half way to the target each frame and is held within -4 to 4 on both
        // axes. From 0,0 toward 6,2 it reaches 3,1. On the next frame x would be 4.5 but stops at
        // 4, while y moves on to 1.5.
        follow.bounds = new Rect(-4, -4, 8, 8);
        hero.transform.position = new Vector3(6, 2, 0);
        Host.Frame(Session.Step);
        Assert.Equal(new Vector3(3, 1, 0), eye.transform.position);
        Host.Frame(Session.Step);
        Assert.Equal(new Vector3(4, 1.5f, 0), eye.transform.position);
    }
}
