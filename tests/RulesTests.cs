/*
 * Exercises the bidding, trick-taking and scoring rules by calling Card_Game's non-public members
 * through Play's reflection helpers on a fresh game, setting only the fields each rule reads.
 * NewGame resets Host and gives the game the two score Text fields that ScoreHand writes to. Seats
 * run from 0 to 3, and partners sit two seats apart. BidOptions statics are set inside each test
 * before use. Only the bid panel test starts the game scene in practice mode, so that it works
 * real toggles.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using Bid = Card_Game.BidDefinitions;
using Suit = Card.SuitDefinitions;

/// <summary>The rules that play rests on, called on a Card_Game of their own.</summary>
public class RulesTests
{
    static Card_Game NewGame()
    {
        Host.Reset();
        Card_Game game = new GameObject("Game").AddComponent<Card_Game>();
        game.TeamAScore = game.gameObject.AddComponent<Text>();
        game.TeamBScore = new GameObject("B").AddComponent<Text>();
        return game;
    }

    static Card C(Suit suit, int value) { return new Card { suit = suit, value = value }; }

    /// <summary>
    /// Sets trump and the four played cards by seat, then asks DetermineWinner for the winning
    /// seat, with seats 0 to 3 in play order.
    /// </summary>
    static int Winner(Suit? trump, bool isLow, bool isNo, params Card[] bySeat)
    {
        NewGame();
        Play.Set("trumpSuit", trump);
        Play.Set("playercards", bySeat);
        return (int)Play.Call("DetermineWinner", new[] { 0, 1, 2, 3 }, isLow, isNo, 3);
    }

    [Fact]
    public void DetermineWinnerTakesTheLedSuitATrumpOverItTheLowestOnALowBidAndTheSuitAfterAJokerLeadOnANoBid()
    {
        // Hearts are led: seat 1's 13 beats the 5 and the 9, and seat 2's club 14 is off suit.
        Assert.Equal(1, Winner(Suit.Spades, false, false, C(Suit.Hearts, 5), C(Suit.Hearts, 13), C(Suit.Clubs, 14), C(Suit.Hearts, 9)));
        // Seat 2's spade 2 is trump, so it beats every heart.
        Assert.Equal(2, Winner(Suit.Spades, false, false, C(Suit.Hearts, 5), C(Suit.Hearts, 13), C(Suit.Spades, 2), C(Suit.Hearts, 9)));
        // On a low bid the lowest value in the led suit wins: seat 3's -1 beats the 2 and the 5,
        // and seat 2's club is off suit.
        Assert.Equal(3, Winner(null, true, true, C(Suit.Hearts, 5), C(Suit.Hearts, 2), C(Suit.Clubs, -1), C(Suit.Hearts, -1)));
        // A BJ lead sets no suit, so the next card's hearts count as led; seat 2's 9 beats the 5.
        Assert.Equal(2, Winner(null, false, true, C(Suit.BJ, 16), C(Suit.Hearts, 5), C(Suit.Hearts, 9), C(Suit.Clubs, 14)));
    }

    [Fact]
    public void TheLastSeatHoldingOnlyTrumpsThatCannotBeatTheTrumpingWinnerPlaysItsLeastUsefulOne()
    {
        // Seat 0 plays last after seat 3 has trumped with the 10 and holds two spades that cannot
        // beat it, so it drops the least useful one: the 4 on a high bid, the 13 on a low bid.
        foreach (bool isLow in new[] { false, true })
        {
            NewGame();
            Card Held(int value)
            {
                Card c = C(Suit.Spades, value);
                c.gamePiece = new GameObject("Spade_" + value);
                // Unlike the played cards, the held cards carry a game piece with an initialized
                // CardModel.
                c.gamePiece.AddComponent<CardModel>().Initialize(value, Suit.Spades);
                return c;
            }
            Play.Set("trumpSuit", (Suit?)Suit.Spades);
            Play.Set("isLow", isLow);
            Play.Set("playercards", new[] { null, C(Suit.Hearts, 5), C(Suit.Hearts, 9), C(Suit.Spades, 10) });
            Play.Set("player1Cards", isLow ? new List<Card> { Held(12), Held(13) } : new List<Card> { Held(4), Held(7) });
            Play.Call("DetermineBestCard", 0, new[] { 1, 2, 3, 0 }, 3);
            Assert.Equal(isLow ? 13 : 4, Play.Get<Card[]>("playercards")[0].value);
        }
    }

    /// <summary>
    /// toSet is the number of defender tricks that sets the bid, 5 for a three bid down to 1 for a
    /// seven, so the bid number plus toSet is always 8.
    /// </summary>
    [Theory]
    [InlineData(Bid.Three_High, 5)]
    [InlineData(Bid.Four_Low, 4)]
    [InlineData(Bid.Five_No, 3)]
    [InlineData(Bid.Six_High, 2)]
    [InlineData(Bid.Seven_Low, 1)]
    public void CheckIfSetCountsTheDefendersTricksAgainstTheBid(Bid bid, int toSet)
    {
        NewGame();
        foreach (int bidder in new[] { 3, 0 })
        {
            Play.Set("winningBid", new BidWinner { bid = bid, indexPlayer = bidder });
            // Bidder 3 is defended by seats 0 and 2, and bidder 0 by seats 1 and 3. The partner's
            // single trick pushes the defenders' total from toSet - 1 to toSet.
            int defender = bidder == 3 ? 0 : 1;
            Play.Set("playertricks", new[] { 0, 0, 0, 0 });
            Play.Get<int[]>("playertricks")[defender] = toSet - 1;
            Assert.False((bool)Play.Call("CheckIfSet"));
            Play.Get<int[]>("playertricks")[defender + 2] = 1;
            Assert.True((bool)Play.Call("CheckIfSet"));
        }
    }

    [Fact]
    public void AGameEndsAtTheEndScoreAndUnderConventionalScoringAlsoAtItsNegative()
    {
        NewGame();
        BidOptions.Play2Score = 7;
        bool Over(bool conventional, int teamA, int teamB)
        {
            BidOptions.IsConvScoring = conventional;
            Play.Set("teamA", teamA);
            Play.Set("teamB", teamB);
            return (bool)Play.Call("CheckIfGameOver");
        }
        // With an end score of 7, plain scoring ends only when a side reaches 7 and ignores -9.
        // Conventional scoring also ends at -7, though not at -6 or 6.
        Assert.False(Over(false, 6, -9));
        Assert.True(Over(false, 2, 7));
        Assert.False(Over(true, -6, 6));
        Assert.True(Over(true, 0, -7));
    }

    [Fact]
    public void ScoringGivesAMadeBidItsNumberAndASetOneToTheOtherSideOrAwayFromTheBidders()
    {
        string Score(bool conventional, int defenderTricks)
        {
            NewGame();
            BidOptions.IsConvScoring = conventional;
            Play.Set("winningBid", new BidWinner { bid = Bid.Five_Low, indexPlayer = 1 });
            Play.Get<int[]>("playertricks")[2] = defenderTricks;
            Play.Call("ScoreHand");
            return Play.Game.TeamAScore.text + " " + Play.Game.TeamBScore.text;
        }
        // Bidder seat 1 on Five_Low scores under Us. Two defender tricks make the bid; three (8
        // minus 5) set it, giving 5 to Them, or -5 to Us under conventional scoring.
        Assert.Equal("Them: 0 Us: 5", Score(false, 2));
        Assert.Equal("Them: 5 Us: 0", Score(false, 3));
        Assert.Equal("Them: 0 Us: 5", Score(true, 2));
        Assert.Equal("Them: 0 Us: -5", Score(true, 3));
    }

    [Fact]
    public void AutoBidForcesTheDealerWhenAllPassedAndPassesAtOrBelowTheHighBid()
    {
        NewGame();
        BidOptions.IsLowWeight = true;
        var weak = new[] { Suit.Hearts, Suit.Clubs, Suit.Diamonds, Suit.Spades }.SelectMany(s => new[] { C(s, 5), C(s, 6), C(s, 7) }).ToList();
        BidWinner AutoBid(List<Card> hand, int sequenceNumber, Bid high)
        {
            Play.Set("currentHighBid", high);
            return (BidWinner)Play.Call("DetermineAutoBid", hand, sequenceNumber, 0);
        }
        // The weak hand passes at sequence 2. At sequence 3, with every bid a pass, it is forced
        // to the minimum, which IsLowBid4 sets to Three_High or Four_High.
        Assert.Equal(Bid.Pass, AutoBid(weak, 2, Bid.Pass).bid);
        BidOptions.IsLowBid4 = false;
        Assert.Equal(Bid.Three_High, AutoBid(weak, 3, Bid.Pass).bid);
        BidOptions.IsLowBid4 = true;
        Assert.Equal(Bid.Four_High, AutoBid(weak, 3, Bid.Pass).bid);

        var strong = new List<Card> { C(Suit.LJ, 15), C(Suit.BJ, 16), C(Suit.Spades, 14), C(Suit.Spades, 13), C(Suit.Spades, 12), C(Suit.Spades, 9), C(Suit.Spades, 8) };
        strong.AddRange(weak.Take(5));
        // Both jokers with five spades bid Five_High in spades and raise currentHighBid. The same
        // hand passes when Five_High already stands.
        BidWinner bid = AutoBid(strong, 0, Bid.Pass);
        Assert.Equal((Bid.Five_High, Suit.Spades), (bid.bid, bid.suit));
        Assert.Equal(Bid.Five_High, Play.Get<Bid>("currentHighBid"));
        Assert.Equal(Bid.Pass, AutoBid(strong, 0, Bid.Five_High).bid);
    }

    [Fact]
    public void TheBidPanelLocksWhatCannotBeatTheHighBidAndReadsTheChosenBid()
    {
        Session s = Play.Start("game", "IsPlayModeNormal=0");
        s.Until(() => Play.Shown("BidPanel"));
        BidWindow panel = Play.Get<BidWindow>("bidWindow");
        Toggle T(string name) { return Play.Control<Toggle>(name); }

        BidOptions.IsLowWeight = true;
        // With low weighted over high, Five_Low locks the 4 toggle, and once 5 is chosen only No
        // stays open.
        panel.DisableOptions(Bid.Five_Low);
        Assert.False(T("4").interactable);
        s.Execute("toggle 5");
        Assert.Equal(new[] { false, false, true }, new[] { "High", "Low", "No" }.Select(d => T(d).interactable));
        panel.DisableOptions(Bid.Five_High);
        // At Five_High, Low still outranks High under low weighting and opens; with equal weights
        // it stays locked.
        Assert.True(T("Low").interactable && !T("High").interactable);
        BidOptions.IsLowWeight = false;
        panel.DisableOptions(Bid.Five_High);
        Assert.False(T("Low").interactable);

        s.Execute("toggle 6");
        s.Execute("toggle No");
        // A number toggle followed by a direction toggle reads back as one combined bid.
        Assert.Equal(Bid.Six_No, panel.GetSelected());
    }
}
