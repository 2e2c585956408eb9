using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using DorviRo.Filters2D;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using Object = UnityEngine.Object;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Starts a scene through the example's own Session, with the saved options given, drives it with
/// the example's commands, and reaches Card_Game's members.
/// </summary>
static class Play
{
    const BindingFlags Members = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;

    /// <summary>What the game printed since the scene started.</summary>
    public static StringWriter Log;

    /// <summary>prefs as "IsPlayModeNormal=0"; the others keep their defaults.</summary>
    public static Session Start(string scene, params string[] prefs)
    {
        PlayerPrefs.path = Path.Combine(Path.GetTempPath(), "bidwhist-tests-prefs.txt");
        File.WriteAllLines(PlayerPrefs.path, prefs.Select(p => p.Replace('=', '\t')));
        Console.SetOut(Log = new StringWriter());
        LeanAudio.played.Clear();
        var session = new Session(scene);
        session.Run(Session.Step);
        return session;
    }

    public static Card_Game Game { get { return Card_Game.Instance; } }
    public static T Get<T>(string field) { return (T)typeof(Card_Game).GetField(field, Members).GetValue(Game); }
    public static void Set(string field, object value) { typeof(Card_Game).GetField(field, Members).SetValue(Game, value); }
    public static object Call(string method, params object[] args) { return typeof(Card_Game).GetMethod(method, Members).Invoke(Game, args); }

    public static List<Card> Hand(int seat) { return Get<List<Card>>(new[] { "player1Cards", "player2Cards", "player3Cards", "player4Cards" }[seat]); }
    public static List<Card> Deck() { return Get<Deck>("deck").Cards; }
    public static CardModel Model(Card c) { return c.gamePiece.GetComponent<CardModel>(); }
    public static string Name(Card c) { return c.gamePiece.name.Replace("(Clone)", ""); }
    public static bool Greyed(Card c) { return c.gamePiece.GetComponentsInChildren<ColorMatrixFilter>(true).Any(f => f.adjustments.Count > 0); }
    public static bool Shown(string name) { return GameObject.Find(name) != null; }
    public static string Text(string name) { return GameObject.Find(name).GetComponent<Text>().text; }
    public static T Control<T>(string name) where T : Component { return Object.FindObjectsOfType<T>(true).First(c => c.name == name); }

    /// <summary>Runs frames until the condition holds, or fails.</summary>
    public static void Until(this Session s, Func<bool> condition, float seconds = 60)
    {
        for (float t = 0; !condition(); t += Session.Step)
        {
            Assert.True(t < seconds && !s.Ended, "timed out" + Log.ToString().Substring(System.Math.Max(0, Log.ToString().Length - 3000)));
            s.Run(Session.Step);
        }
    }

    public static void Bid(this Session s, string number, string direction = null)
    {
        s.Until(() => Shown("BidPanel"));
        s.Execute("toggle " + number);
        if (direction != null) s.Execute("toggle " + direction);
        s.Execute("click BtnBid");
    }

    public static void Trump(this Session s, string suit)
    {
        s.Until(() => Shown("SuitWindow"));
        s.Execute("toggle " + suit);
        s.Execute("click BtnSuit");
    }

    /// <summary>Gives the first six cards back and ends the kitty.</summary>
    public static void GiveKitty(this Session s)
    {
        s.Until(() => Shown("KittyText"));
        foreach (Card c in Hand(3).Take(6).ToList()) s.Execute("card " + Name(c));
        s.Execute("click BtnKitty");
    }

    public static bool Playable(Card c)
    {
        CardModel m = Model(c);
        return m.CanPlay && !m.isCardPlayed && !m.isCardSent;
    }

    /// <summary>Plays a playable card at each of your turns until the summary or the cut scene shows.</summary>
    public static void PlayTricks(this Session s, Action atYourTurn = null)
    {
        while (true)
        {
            s.Until(() => Game.IsPlayer4HandEnabled || Shown("BtnExitSummary") || Shown("Regina"));
            if (!Game.IsPlayer4HandEnabled) return;
            atYourTurn?.Invoke();
            s.Execute("card " + Name(Hand(3).First(Playable)));
        }
    }

    /// <summary>Practice mode: you bid and win, name trump and give the kitty back.</summary>
    public static void ToFirstTrick(this Session s, string number = "4")
    {
        s.Bid(number, "High");
        s.Trump("Spades");
        s.GiveKitty();
    }

    public static void PlayHand(this Session s, string number = "4")
    {
        s.ToFirstTrick(number);
        s.PlayTricks();
    }
}
