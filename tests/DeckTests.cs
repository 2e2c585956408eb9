/*
 * Checks that Deck.Init builds 54 cards with distinct resource names once every name
 * GetResourceName gives for values 2 to 16 in each suit is registered, that Shuffle keeps the same
 * card objects, and that twenty shuffles of one starting order give twenty different deals.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class DeckTests
{
    [Fact]
    public void InitBuildsTheFiftyFourNamedCardsAndShuffleKeepsThemAll()
    {
        Host.Reset();
        var deck = new Deck();
        var names = new System.Collections.Generic.List<string>();
        foreach (Card.SuitDefinitions suit in System.Enum.GetValues(typeof(Card.SuitDefinitions)))
            for (int value = 2; value <= 16; value++)
                names.Add(deck.GetResourceName(suit, value));
        foreach (string name in names.Distinct()) Resources.Register(name, new GameObject(name));

        deck.Init();
        Assert.Equal(54, deck.Cards.Select(c => c.resourceId).Distinct().Count());
        Assert.Contains("Heart/Heart_A", deck.Cards.Select(c => c.resourceId));
        Assert.Equal("BlackJoker", deck.Cards.Single(c => c.suit == Card.SuitDefinitions.LJ).resourceId);

        // Joining each name with its game piece's hash and sorting checks that the very same
        // objects survive, whatever their new order.
        var before = deck.Cards.Select(c => c.resourceId + c.gamePiece.GetHashCode()).OrderBy(s => s).ToList();
        deck.Shuffle();
        Assert.Equal(before, deck.Cards.Select(c => c.resourceId + c.gamePiece.GetHashCode()).OrderBy(s => s).ToList());

        // The same cards shuffled one right after another give different deals.
        var start = deck.Cards.ToList();
        var deals = new System.Collections.Generic.HashSet<string>();
        for (int i = 0; i < 20; i++)
        {
            // Each round restarts from the same order, so a repeated deal would mean two shuffles
            // made the same permutation.
            deck.Cards = start.ToList();
            deck.Shuffle();
            deals.Add(string.Join(",", deck.Cards.Select(c => c.resourceId)));
        }
        Assert.Equal(20, deals.Count);
    }
}
