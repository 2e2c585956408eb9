/*
 * Drives the game screen end to end. Each test starts the game scene with Play.Start, passing
 * key=value settings where needed, advances frames with Session.Until and gives typed commands
 * (click, toggle, card, key, screen) through Session.Execute. It then reads labels, controls and
 * the game's private fields through Play's helpers. Seat 3 is your hand and seat 1 your partner;
 * Session's Bid, Trump, ToFirstTrick, PlayTricks and PlayHand move a hand forward to the point a
 * test needs.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.UI;
using Xunit;

/// <summary>What the game screen does, through the example's game scene and typed commands.</summary>
public class GameTests
{
    [Fact]
    public void StartFindsItsObjectsAndDealsTwelveCardsASeatAndSixToTheKitty()
    {
        Session s = Play.Start("game");
        Assert.NotNull(Play.Get<BidWindow>("bidWindow"));
        Assert.False(Play.Shown("BtnKitty"));
        Assert.False(Play.Shown("SuitWindow"));
        Assert.Equal("shuffle", LeanAudio.played[0].name);
        Assert.All(Enumerable.Range(0, 4), seat => Assert.Equal(12, Play.Hand(seat).Count));
        var dealt = Enumerable.Range(0, 4).SelectMany(Play.Hand).Concat(Play.Get<List<Card>>("kitty"));
        // Four seats of 12 plus a kitty of 6 make 54, so 54 distinct pieces means no card was
        // dealt twice or left undealt.
        Assert.Equal(54, dealt.Select(c => c.gamePiece).Distinct().Count());
    }

    [Fact]
    public void InPracticeModeTheComputerPassesAndYouMustBidEvenThree()
    {
        Session s = Play.Start("game", "IsPlayModeNormal=0", "IsLowBid4=0");
        s.Until(() => Play.Shown("BidPanel"));
        Assert.Equal("Practice Mode", Play.Text("PracticeModeHeaderText"));
        Assert.Equal("⇑ North (Partner) bid: Pass", Play.Text("Player2BidsText"));
        // With your partner passing and Pass locked, you must bid, and with IsLowBid4 off that bid
        // can be three.
        Assert.False(Play.Control<Toggle>("Pass").interactable);
        Assert.True(Play.Shown("3"));
        s.Bid("3", "Low");
        Assert.Equal("⇓ You: Three/Low", Play.Text("Player4BidsText"));
        s.Until(() => Play.Shown("SuitWindow"));
        Assert.Equal("You won the bid: Three/Low", Play.Text("WinningBidText"));
    }

    [Fact]
    public void TheWinningBidBlinksThenYouNameTrumpAndTheJokersJoinIt()
    {
        Session s = Play.Start("game", "IsPlayModeNormal=0");
        s.Bid("4", "High");
        GameObject announcement = Play.Game.WinningBidText.gameObject;
        bool blinked = false;
        // The |= runs every frame before the && is weighed, so the wait only ends once the
        // announcement has been seen hidden at least once and the suit window is up.
        s.Until(() => (blinked |= !announcement.activeSelf) && Play.Shown("SuitWindow"));
        Assert.True(announcement.activeSelf);
        Assert.False(Play.Shown("BtnSuit"));
        s.Trump("Diamonds");
        Assert.Equal("You won the bid: Four/High, trump Diamonds", Play.Text("WinningBidText"));
        // Each card valued above 14, the jokers by the test's name, must now carry the named trump
        // suit in its model.
        Assert.All(Play.Deck().Where(c => c.value > 14), c => Assert.Equal(Card.SuitDefinitions.Diamonds, Play.Model(c).suit));
    }

    [Fact]
    public void ANoBidWonByYouAsksHighOrLowAndLowTurnsAcesAndJokersLowest()
    {
        Session s = Play.Start("game", "IsPlayModeNormal=0");
        s.Bid("4", "No");
        s.Until(() => Play.Shown("NoHeaderText"));
        Assert.False(Play.Shown("No"));
        s.Execute("toggle Low");
        s.Execute("click BtnBid");
        Assert.Equal("You won the bid: Four/No, Low", Play.Text("WinningBidText"));
        Assert.Null(Play.Get<Card.SuitDefinitions?>("trumpSuit"));
        Assert.All(Play.Deck().Where(c => c.resourceId.EndsWith("_A")), c => Assert.Equal(-1, c.value));
        // In a low no-trump, aces drop to -1 and the jokers to -3 and -2, so all of them rank
        // below a deuce's 2.
        Assert.Equal(new[] { -3, -2 }, Play.Deck().Where(c => c.suit >= Card.SuitDefinitions.LJ).Select(c => c.value).OrderBy(v => v));
    }

    [Fact]
    public void AComputerWinnerNamesItsSuitAndGivesBackItsWeakestCardsThatAreNotTrump()
    {
        Session s = Play.Start("game");
        s.Bid("Pass");
        // Having passed, you wait until the computer seat that won has marked its six kitty cards
        // as sent.
        s.Until(() => Play.Get<BidWinner>("winningBid") != null && Play.Hand(Play.Get<BidWinner>("winningBid").indexPlayer).Count(c => Play.Model(c).isCardSent) == 6);
        BidWinner winner = Play.Get<BidWinner>("winningBid");
        Assert.NotEqual(3, winner.indexPlayer);
        Assert.Equal(winner.suit, Play.Get<Card.SuitDefinitions?>("trumpSuit"));
        // The sign makes "weakest" follow the hand's direction. Played high, sent cards must be at
        // most the lowest kept non-trump, so with 5 and 9 kept only values up to 5 may go; played
        // low, the sign flips and sent cards must be at least the highest kept. If every non-trump
        // was sent, there is nothing to compare.
        int sign = Play.Get<bool>("isLow") ? -1 : 1;
        List<Card> cards = Play.Hand(winner.indexPlayer);
        var sent = cards.Where(c => Play.Model(c).isCardSent).ToList();
        var keptOthers = cards.Except(sent).Where(c => c.suit != winner.suit).ToList();
        Assert.True(keptOthers.Count == 0 || sent.All(c => c.suit != winner.suit && sign * c.value <= keptOthers.Min(k => sign * k.value)));
    }

    [Fact]
    public void YouGiveBackSixCardsAndATakenBackCardFreesItsSlot()
    {
        Session s = Play.Start("game", "IsPlayModeNormal=0");
        s.Bid("4", "High");
        s.Trump("Hearts");
        s.Until(() => Play.Shown("KittyText"));
        List<Card> hand = Play.Hand(3);
        Assert.Equal(18, hand.Count);
        foreach (Card c in hand.Take(6)) s.Execute("card " + Play.Name(c));
        Assert.True(Play.Shown("BtnKitty") && Play.Game.IsKittyPlaceFull.All(full => full));
        // Clicking a sent card takes it back and frees its slot: the count drops to 5 and the
        // button hides.
        s.Execute("card " + Play.Name(hand[2]));
        Assert.False(Play.Model(hand[2]).isCardSent);
        Assert.False(Play.Shown("BtnKitty"));
        Assert.True(Play.Shown("KittyText"));
        Assert.Equal(5, Play.Game.DiscardedCardCount);
        s.Execute("card " + Play.Name(hand[6]));
        s.Execute("click BtnKitty");
        Assert.Equal(12, hand.Count(c => !Play.Model(c).isCardSent));
        // Cards 0, 1 and 3 to 6 end up sent; card 2, taken back, does not, and card 6 filled its
        // slot.
        Assert.Equal(new[] { 0, 1, 3, 4, 5, 6 }, hand.Select((c, i) => Play.Model(c).isCardSent ? i : -1).Where(i => i >= 0));
    }

    [Fact]
    public void YouMustFollowSuitAndEachTrickWinnerLeadsTheNext()
    {
        Session s = Play.Start("game", "IsPlayModeNormal=0");
        s.ToFirstTrick();
        s.PlayTricks(() =>
        {
            // Player4Sequence is your place in the trick; 0 means you lead, so there is no suit to
            // follow.
            int i = Play.Game.Player4Sequence;
            if (i == 0) return;
            // The leader sits i seats before seat 3: i = 1 gives seat 2, and i = 3 gives (7 - 3) %
            // 4 = seat 0.
            Card led = Play.Get<Card[]>("playercards")[(7 - i) % 4];
            var mine = Play.Hand(3).Where(c => !Play.Model(c).isCardPlayed && !Play.Model(c).isCardSent).ToList();
            bool follows = mine.Any(c => c.suit == led.suit);
            // Holding the led suit greys every other suit; holding none of it greys nothing.
            Assert.All(mine, c => Assert.Equal(follows && c.suit != led.suit, Play.Greyed(c)));
            Card other = mine.FirstOrDefault(Play.Greyed);
            if (other != null) s.Execute("card " + Play.Name(other));
            Assert.True(other == null || !Play.Model(other).isCardPlayed);
        });
        var plays = Play.Get<System.Collections.ArrayList>("shoePlay");
        var orders = Play.Get<System.Collections.ArrayList>("shoeSequence");
        Assert.Equal(12, plays.Count);
        // Each trick's cards and play order are fed back to DetermineWinner, whose answer must be
        // the seat that leads the next trick, the first entry of the next order.
        for (int t = 1; t < 12; t++)
        {
            Play.Set("playercards", plays[t - 1]);
            Assert.Equal(((int[])orders[t])[0], (int)Play.Call("DetermineWinner", orders[t - 1], false, false, 3));
        }
        int them = int.Parse(Play.Text("TeamATricks").Split(' ')[1]), us = int.Parse(Play.Text("TeamBTricks").Split(' ')[1]);
        Assert.Equal(13, them + us);
        Assert.DoesNotContain("Exception", Play.Log.ToString());
    }

    [Fact]
    public void UnderGameEndsAfterBidSetTheHandStopsAtTheSettingTrick()
    {
        Session s = Play.Start("game", "IsPlayModeNormal=0", "IsBidSet=0");
        s.PlayHand("7");
        int[] tricks = Play.Get<int[]>("playertricks");
        // A seven must take every trick, so the first trick seats 0 and 2 win sets it and ends the
        // hand, leaving them at most one.
        Assert.True(tricks[0] + tricks[2] <= 1);
        Assert.Equal(tricks.Sum(), Play.Get<System.Collections.ArrayList>("shoePlay").Count);
        Assert.Equal(tricks.Sum() - 1, Play.Get<int>("replayRightMax"));
    }

    [Fact]
    public void ThrowingInEndsTheHandAfterTheTrickInPlay()
    {
        Session s = Play.Start("game", "IsPlayModeNormal=0");
        s.ToFirstTrick();
        s.Execute("click BtnThrowIn");
        s.PlayTricks();
        // Throwing in during the first trick leaves only that trick recorded.
        Assert.Single(Play.Get<System.Collections.ArrayList>("shoePlay"));
    }

    [Fact]
    public void AGameEndsWithTheCutSceneAndTheGameOverMenuWhoseContinueAndExitWork()
    {
        Session s = Play.Start("game", "IsPlayModeNormal=0", "IsShowReview=0", "Play2Score=7");
        s.PlayHand("7");
        Assert.True(Play.Shown("Regina"));
        s.Until(() => Play.Shown("GameOverMenuTitle"));
        Assert.Null(GameObject.Find("Regina"));
        // One hand ends the game here, so one team shows 7 and the other 0, whichever side took
        // it.
        Assert.Contains(Play.Text("TeamAScore") + Play.Text("TeamBScore"), new[] { "Them: 7Us: 0", "Them: 0Us: 7" });
        s.Execute("click Continue");
        Assert.Equal("Them: 0Us: 0", Play.Text("TeamAScore") + Play.Text("TeamBScore"));
        s.PlayHand("7");
        s.Until(() => Play.Shown("GameOverMenuTitle"));
        s.Execute("click Exit");
        Assert.True(s.Ended);
        Assert.Contains("scene: BidScreen", Play.Log.ToString());
    }

    [Fact]
    public void TheSummaryGreysTheCardsGivenBackAndReplaysTheTricksWithinBounds()
    {
        Session s = Play.Start("game", "IsPlayModeNormal=0");
        s.PlayHand();
        var greyed = Play.Deck().Where(Play.Greyed).ToList();
        Assert.Equal(6, greyed.Count);
        Assert.All(greyed, c => Assert.True(Play.Model(c).isCardSent));
        s.Execute("click BtnReplay");
        // Left from the first trick stays at 1/12, and twelve right clicks from there would pass
        // 12 if unbounded, so the text stopping at 12/12 shows that both ends hold and lock their
        // buttons.
        s.Execute("click BtnReplayLeft");
        Assert.Equal("1/12", Play.Text("ReviewText"));
        Assert.False(Play.Control<Button>("BtnReplayLeft").interactable);
        for (int i = 0; i < 12; i++) s.Execute("click BtnReplayRight");
        Assert.Equal("12/12", Play.Text("ReviewText"));
        Assert.False(Play.Control<Button>("BtnReplayRight").interactable);
        s.Execute("click BtnExitSummary");
        Assert.False(Play.Shown("BtnExitSummary"));
        s.Until(() => Play.Shown("BidPanel"));
    }

    [Fact]
    public void TheCancelKeyOpensThePauseMenu()
    {
        Session s = Play.Start("game");
        s.Execute("key Cancel");
        Assert.True(Play.Shown("PauseMenuTitle"));
        s.Execute("click Continue");
        Assert.False(Play.Shown("PauseMenuTitle"));
        s.Execute("key Cancel");
        s.Execute("click Exit");
        Assert.True(s.Ended);
    }

    [Fact]
    public void TurningTheScreenLaysYourHandAcrossTheNewWidth()
    {
        Session s = Play.Start("game");
        Assert.True(Play.Hand(3).Min(c => c.gamePiece.transform.position.x) < -7);
        s.Execute("screen 720 1280");
        Assert.True(Play.Game.isPortrait);
        // 2.82 is just past 5 * 720 / 1280 = 2.81, half the width a size-5 camera shows on this
        // portrait screen.
        Assert.All(Play.Hand(3), c => Assert.InRange(c.gamePiece.transform.position.x, -1.7f, 2.82f));
    }

    [Fact]
    public void TheAdButtonFindsNoAdAndTheVoiceButtonPlaysTheNotification()
    {
        Session s = Play.Start("game");
        s.Execute("click BtnAd");
        s.Execute("click BtnVoice");
        Assert.Equal("YOUR_ADS_GAME_ID", Advertisement.gameId);
        Assert.Equal("notification", LeanAudio.played.Last().name);
        Assert.DoesNotContain("Exception", Play.Log.ToString());
    }
}
