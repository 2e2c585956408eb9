/*
 * Deals each hand, runs one round of bidding and decides who wins each trick, and also replays the
 * recorded tricks for a summary screen. DealCards splits a shuffled deck into four 12-card hands
 * for seats 0 to 3 (West, North, East and you) plus a 6-card kitty. GetBids asks the three
 * automatic seats and then waits for your seat, and sets winningBid at the end. The coroutines
 * poll a flag every waitTime seconds, so the game loop pauses until a button handler such as
 * BidClicked, SuitSelected, RemoveKitty or ExitSummary sets that flag. The replay methods read
 * shoePlay and shoeSequence, which are kept in step, with one entry per trick.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;
using System.Linq;
using UnityEngine;
using System;
using UnityEngine.Advertisements;

public partial class Card_Game : MonoBehaviour
{
    /// <summary>
    /// Awake sets this, so it points at whichever Card_Game woke most recently.
    /// </summary>
    public static Card_Game Instance { get; private set; }

    private void Awake()
    {
        Instance = this;
        // Bid settings must be loaded before any Start reads them (IsPlayModeNormal in Start,
        // IsLowBid4 in BidWindow.Start); Unity runs every Awake of a scene before any Start.
        BidOptions.ReadBidSettings ();
    }

    /// <summary>
    /// Each row is the seat order for one round, starting at the row's index and wrapping around.
    /// GetBids takes row (lastBidder + 1) % 4, so if lastBidder is 3 it uses row 0, which is
    /// 0,1,2,3.
    /// </summary>
    private int[][] sequence = {
                                new [] { 0, 1, 2, 3 },
                                new [] { 1, 2, 3, 0 },
                                new [] { 2, 3, 0, 1 },
                                new [] { 3, 0, 1, 2 }
                              };
    


    /// <summary>
    /// DealCards reads indices 0 to 53 of deck.Cards, so the deck must hold at least 54 cards.
    /// </summary>
    private Deck deck = new Deck();
    /// <summary>
    /// Indexed by seat. GetHighBid and GetHighBidWinner compare these by their integer enum values.
    /// </summary>
    private BidDefinitions[] playerbids = new BidDefinitions[4];
    private Card.SuitDefinitions[] playerbidsuits = new Card.SuitDefinitions[4];
    /// <summary>
    /// Holds the card each seat has played in the current trick, indexed by seat. DetermineWinner
    /// reads it.
    /// </summary>
    private Card[] playercards = new Card[4];
    /// <summary>
    /// Each entry is a Card[] indexed by seat. The shoeSequence entry at the same index is the
    /// int[] play order for that trick, and Replay casts both back.
    /// </summary>
    public ArrayList shoePlay = new ArrayList();
    private ArrayList shoeSequence = new ArrayList();

    private int[] playertricks = new int[4];
    public bool AllowCardUp = true;

    /// <summary>
    /// DealCards empties these at the start of every deal. It replaces kitty with a new list from
    /// GetRange, so any list kept from an earlier deal is left holding the old cards.
    /// </summary>
    List<Card>
        player1Cards = new List<Card>(),
        player2Cards = new List<Card>(),
        player3Cards = new List<Card>(),
        player4Cards = new List<Card>(),
        bidWinnerCardsOrig = new List<Card>(),
        kitty = new List<Card>();


    // Define when this person can't play cards of a certain suit
    List<int> playerNoHearts = new List<int>(), playerNoClubs = new List<int>(), playerNoDiamonds = new List<int>(), playerNoSpades = new List<int>();

    public bool[] IsKittyPlaceFull = new bool[6];
    public bool isPortrait = true;
    private float delayBidTime = 1.25f;
    private float waitTime = 0.2f;

    /// <summary>
    /// This is the last replay index, so 12 tricks run from 0 to 11. ReviewText shows replayIndex +
    /// 1 out of replayRightMax + 1, for example "12/12".
    /// </summary>
    int replayRightMax = 11;

    /// <summary>
    /// This and the other Wait and Get coroutines below poll one flag every waitTime (0.2 s). They
    /// return only after a UI handler changes that flag.
    /// </summary>
    IEnumerator WaitForEndGameMessage()
    {
        while (isWaitingMsgGame == true)
        {
            yield return new WaitForSeconds(waitTime);
        }
        yield return null;
    }

    /// <summary>
    /// After your card arrives, your hand is locked before AdjustCards(true) runs, so a second card
    /// can't be played into the same trick.
    /// </summary>
    IEnumerator WaitForUserCardPlay()
    {
        while (this.playedCard_user == null)
        {
            yield return new WaitForSeconds(waitTime);
        }
        IsPlayer4HandEnabled = false;
        AdjustCards(true);
        yield return null;
    }

    IEnumerator WaitForUserBid()
    {
        while (IsPlayer4BidComplete == false)
        {
            yield return new WaitForSeconds(waitTime);
        }
        yield return null;
    }

    IEnumerator WaitForNoDirection()
    {
        while (IsPlayer4NoDirection == false)
        {
            yield return new WaitForSeconds(waitTime);
        }
        yield return null;
    }

    /// <summary>
    /// Ends when RemoveKitty sets IsPlayer4HandEnabled to true as its last step.
    /// </summary>
    IEnumerator WaitForKittyDiscard()
    {
        while (IsPlayer4HandEnabled == false)
        {
            yield return new WaitForSeconds(waitTime);
        }
        yield return null;
    }

    IEnumerator WaitForExitSummary()
    {
        while (IsExitSummaryComplete == false)
        {
            yield return new WaitForSeconds(waitTime);
        }
        yield return null;
    }

    /// <summary>
    /// Each call flips the visibility once, so the text blinks only while something keeps calling
    /// this.
    /// </summary>
    void BlinkBidWinner()
    {
        if (WinningBidText.gameObject.activeSelf == true)
            WinningBidText.gameObject.SetActive(false);
        else
            WinningBidText.gameObject.SetActive(true);
    }

    /// <summary>
    /// After 3 seconds this sets the text back to visible, so a blink never leaves it hidden.
    /// </summary>
    IEnumerator StopBlinkingBidWinner()
    {
        yield return new WaitForSeconds(3.0f);
        isBlinkingBidWinner = false;
        WinningBidText.gameObject.SetActive(true);
    }

    /// <summary>
    /// This hides the four cards of the trick on show, steps back one trick, and lays that trick
    /// out. The upper bound of 12 here matches replayRightMax + 1. The left button is turned off
    /// once index 0 is reached.
    /// </summary>
    public void ReplayLeft()
    {
        if (replayIndex > 0 && replayIndex < 12)
        {
            for (int x = 0; x < 4; x++)
            {
                Card[] shownCards = (Card[])shoePlay[replayIndex];
                shownCards[x].gamePiece.SetActive(false);
            }
            replayIndex--;
            Replay((Card[])shoePlay[replayIndex], (int[])shoeSequence[replayIndex]);
            ReviewText.text = (replayIndex + 1).ToString() + "/" + (replayRightMax + 1).ToString();
            replayRightButton.interactable = true;
        }
        if (replayIndex == 0)
            replayLeftButton.interactable = false;
    }

    /// <summary>
    /// Works like ReplayLeft but steps forward, and turns the right button off at replayRightMax
    /// (11).
    /// </summary>
    public void ReplayRight()
    {
        if (replayIndex >= 0 && replayIndex < replayRightMax)
        {
            for (int x = 0; x < 4; x++)
            {
                Card[] shownCards = (Card[])shoePlay[replayIndex];
                shownCards[x].gamePiece.SetActive(false);
            }
            replayIndex++;
            Replay((Card[])shoePlay[replayIndex], (int[])shoeSequence[replayIndex]);
            ReviewText.text = (replayIndex + 1).ToString() + "/" + (replayRightMax + 1).ToString();
            replayLeftButton.interactable = true;
        }
        if (replayIndex == replayRightMax)
            replayRightButton.interactable = false;
    }

    /// <summary>
    /// x is the play position within the trick and j is the seat that played at that position. The
    /// z depth steps by -x, so cards played later sit at a different depth from earlier ones.
    /// </summary>
    public void Replay(Card[] currentCards, int[] currentSequence)
    {
        for (int x = 0; x < 4; x++)
        {
            int j = currentSequence[x];
            // Your card (seat 3) has no PlayCard move, so it is placed directly.
            if (j == 3)
            {
                currentCards[j].gamePiece.transform.position = new Vector3(0.08f, -2.0f, -1 * x);
            }
            else
            {
                currentCards[j].gamePiece.GetComponent<CardModel>().PlayCard(j, x);
            }
            currentCards[j].gamePiece.SetActive(true);
        }
    }

    public void ThrowIn()
    {
        try
        {
            IsThrownIn = true;
        }
        catch (Exception e)
        {
        }
    }

    /// <summary>
    /// Hides the seat labels, every hand card and the kitty, and moves them to the origin, so only
    /// the replayed trick is visible. It then shows trick 0 and the arrow buttons.
    /// </summary>
    public void ReplaySequence()
    {
        isReplaying = true;

        try
        {
            p1LabelButton.gameObject.SetActive(false);
            p2LabelButton.gameObject.SetActive(false);
            p3LabelButton.gameObject.SetActive(false);
            p4LabelButton.gameObject.SetActive(false);
            pKLabelButton.gameObject.SetActive(false);
            replayButton.interactable = false;
            replayIndex = 0;


            foreach (Card c in player1Cards)
            {
                c.gamePiece.SetActive(false);
                c.gamePiece.transform.position = new Vector3(0, 0, 0);
            }
            foreach (Card c in player2Cards)
            {
                c.gamePiece.SetActive(false);
                c.gamePiece.transform.position = new Vector3(0, 0, 0);
            }
            foreach (Card c in player3Cards)
            {
                c.gamePiece.SetActive(false);
                c.gamePiece.transform.position = new Vector3(0, 0, 0);
            }
            foreach (Card c in player4Cards)
            {
                c.gamePiece.SetActive(false);
                c.gamePiece.transform.position = new Vector3(0, 0, 0);
            }
            foreach (Card c in kitty)
            {
                c.gamePiece.SetActive(false);
                c.gamePiece.transform.position = new Vector3(0, 0, 0);
            }

            ReviewText.text = "1/" + (replayRightMax + 1).ToString();

            Card[] currentCards = (Card[])shoePlay[replayIndex];
            int[] currentSequence = (int[])shoeSequence[replayIndex];
            Replay(currentCards, currentSequence);

            ReviewText.gameObject.SetActive(true);
            replayLeftButton.gameObject.SetActive(true);
            replayRightButton.gameObject.SetActive(true);
        }
        catch (Exception e)
        {
        }
    }

    /// <summary>
    /// Turns the replay buttons back to interactable so the next summary starts in a usable state.
    /// It sets IsExitSummaryComplete in both paths, so WaitForExitSummary always ends even if
    /// hiding a control throws.
    /// </summary>
    public void ExitSummary()
    {
        try
        {
            p4LabelButton.gameObject.SetActive(false);
            p3LabelButton.gameObject.SetActive(false);
            p2LabelButton.gameObject.SetActive(false);
            p1LabelButton.gameObject.SetActive(false);
            pKLabelButton.gameObject.SetActive(false);
            ReviewText.gameObject.SetActive(false);
            replayLeftButton.interactable = true;
            replayRightButton.interactable = true;
            replayButton.interactable = true;
            replayLeftButton.gameObject.SetActive(false);
            replayRightButton.gameObject.SetActive(false);
            exitSummaryButton.gameObject.SetActive(false);
            replayButton.gameObject.SetActive(false);
            IsExitSummaryComplete = true;
            isReplaying = false;
        }
        catch (Exception e)
        {
            IsExitSummaryComplete = true;
            isReplaying = false;
        }
    }

    /// <summary>
    /// Lays out again the cards you still hold after the kitty step. Cards not yet sent are sorted
    /// by suit and then value and spread along the bottom edge. Cards already sent are moved away
    /// to x = -20.
    /// </summary>
    public void RemoveKitty()
    {
        IsPlayer4DiscardEnabled = false;

        KittyText.gameObject.SetActive(false);
        buttonKitty.gameObject.SetActive(false);

        // Grab all cards that haven't been played yet for player 4; put it at the start of hand with IsCardSent == false
        List<Card> tmpGood = player4Cards.Where(c => c.gamePiece.GetComponent<CardModel>().isCardSent == false).OrderBy(p => p.suit).ThenBy(v => v.value).ToList();
        int counterCard = 0;
        Vector3 posCard = Camera.main.ViewportToWorldPoint(new Vector3(0, 0, 20));
        posCard.x += 1.05f;
        Vector3 posEnd = Camera.main.ViewportToWorldPoint(new Vector3(1, 0, 20));
        diffV = posEnd - posCard;
        // The spacing is the visible width divided by 12 and clamped to [0.25, 2]. A width of 18
        // units gives 1.5, while 30 units would give 2.5 and is clamped to 2.
        float incrementer = diffV.x / 12.0f;

        if (incrementer > 2.0f)
            incrementer = 2.0f;
        else if (incrementer < 0.25)
            incrementer = 0.25f;

        foreach (Card c in tmpGood)
        {
            c.gamePiece.transform.position = new Vector3(posCard.x + counterCard * incrementer, posCard.y, 5.0f - counterCard * 0.03f);
            c.gamePiece.transform.rotation = new Quaternion(0, 180, 0, 1);

            counterCard++;
        }

        // Grab all cards that have been played for player 4; put it at the end of hand with IsCardSent == true
        List<Card> tmpBad = player4Cards.Where(s => s.gamePiece.GetComponent<CardModel>().isCardSent == true).OrderBy(p => p.suit).ThenBy(v => v.value).ToList();
        foreach (Card c in tmpBad)
        {
            c.gamePiece.transform.position = new Vector3(-20, 0.0f, 0.0f);
        }

        IsPlayer4HandEnabled = true;
    }

    public void BidClicked()
    {
        // During a No bid the panel is asking for a direction. A direction value of 1 means high
        // and any other value means low, and then IsPlayer4NoDirection releases
        // WaitForNoDirection.
        if (isNo == true)
        {
            if (bidWindow.GetBidNoDirection() == 1)
                isLow = false;
            else
                isLow = true;

            IsPlayer4NoDirection = true;
            bidPanel.SetActive(false);
        }
        else
        {
            // Stores your bid in seat 3, then IsPlayer4BidComplete releases GetUserInput and
            // WaitForUserBid.
            player4bid = bidWindow.GetSelected();
            IsPlayer4BidComplete = true;
            playerbids[3] = player4bid;
            bidPanel.SetActive(false);
        }
    }

    public void BidNumberClicked(bool state)
    {
        // Acts only when a toggle turns on. A bid other than Pass needs a direction before the Bid
        // button appears, while Pass shows the Bid button straight away.
        if (state == true)
        {
            bidWindow.DisableOptionsSingle();

            if (bidWindow.IsBidPass() == false)
            {
                bidButton.gameObject.SetActive(false);
                bidPanelDirection.SetActive(true);
            }
            else
            {
                bidPanelDirection.SetActive(false);
                bidButton.gameObject.SetActive(true);
            }
        }
    }

    public void BidDirectionClicked()
    {
        bidButton.gameObject.SetActive(true);
    }

    public void SuitSelected()
    {
        // Stores the chosen suit for seat 3, releases GetSuitInput and then allows discarding to
        // the kitty.
        playerbidsuits[3] = SuitWindow.GetSuit();
        IsPlayer4SuitComplete = true;
        this.SuitWindow.gameObject.SetActive(false);
        IsPlayer4DiscardEnabled = true;
    }

    public void Player4CardPlayed(int value, Card.SuitDefinitions suit)
    {
        // The card comes from playedCard_user, and value and suit are not read.
        playercards[3] = this.playedCard_user;
    }

    private void DealCards()
    {
        // First, do the shuffle
        deck.Shuffle();
        player1Cards.Clear();
        player2Cards.Clear();
        player3Cards.Clear();
        player4Cards.Clear();
        bidWinnerCardsOrig.Clear();
        kitty.Clear();

        // Cards are dealt in turn, so card x goes to seat x % 4. Seat 0 gets cards 0, 4, …, 44,
        // each seat gets 12, and cards 48 to 53 form the kitty.
        for (int x = 0; x < 48; x++)
        {
            switch (x % 4)
            {
                case 0: player1Cards.Add(deck.Cards[x]); break;
                case 1: player2Cards.Add(deck.Cards[x]); break;
                case 2: player3Cards.Add(deck.Cards[x]); break;
                case 3: player4Cards.Add(deck.Cards[x]); break;
                default:
                    break;
            }
        }

        kitty = deck.Cards.GetRange(48, 6);

        // Sorting by suit and then value sets the display order only, and the hand lists keep the
        // dealt order.
        List<Card> sortedPlayer1 = player1Cards.OrderBy(p => p.suit).ThenBy(v => v.value).ToList();
        List<Card> sortedPlayer2 = player2Cards.OrderBy(p => p.suit).ThenBy(v => v.value).ToList();
        List<Card> sortedPlayer3 = player3Cards.OrderBy(p => p.suit).ThenBy(v => v.value).ToList();
        List<Card> sortedPlayer4 = player4Cards.OrderBy(p => p.suit).ThenBy(v => v.value).ToList();
        // Screen pixels (0,0) to (Screen.width,0) cover the same bottom edge that RemoveKitty gets
        // from viewport 0 to 1. Here the offset is 1.15, and the spacing diffV.x / 12 is not
        // clamped.
        Vector3 posCard = Camera.main.ScreenToWorldPoint(new Vector3(0, 0, 20));
        Vector3 posEnd = Camera.main.ScreenToWorldPoint(new Vector3(Screen.width, 0, 20));
        posCard.x += 1.15f;
        diffV = posEnd - posCard;
        for (int x = 0; x < 12; x++)
        {
            // West is a column at x = -7 and East a column at x = 7, both turned -90° about z.
            // North is a row at y = 5. Each step is 0.6 units.
            sortedPlayer1[x].gamePiece.transform.position = new Vector3(-7.0f, 5.0f - x * 0.6f, 5.0f);
            sortedPlayer1[x].gamePiece.transform.rotation = Quaternion.identity;
            sortedPlayer1[x].gamePiece.transform.Rotate(Vector3.forward * -90);
            sortedPlayer1[x].gamePiece.GetComponent<CardModel>().Initialize(sortedPlayer1[x].value, sortedPlayer1[x].suit);

            sortedPlayer2[x].gamePiece.transform.position = new Vector3(-4.0f + x * 0.6f, 5.0f, 5.0f);
            sortedPlayer2[x].gamePiece.transform.rotation = Quaternion.identity;
            sortedPlayer2[x].gamePiece.GetComponent<CardModel>().Initialize(sortedPlayer2[x].value, sortedPlayer2[x].suit);

            sortedPlayer3[x].gamePiece.transform.position = new Vector3(7.0f, 5.0f - x * 0.6f, 5.0f);
            sortedPlayer3[x].gamePiece.transform.rotation = Quaternion.identity;
            sortedPlayer3[x].gamePiece.transform.Rotate(Vector3.forward * -90);
            sortedPlayer3[x].gamePiece.GetComponent<CardModel>().Initialize(sortedPlayer3[x].value, sortedPlayer3[x].suit);

            // The z of each of your cards drops by 0.03, so cards further right sit at a different
            // depth from their left neighbours.
            sortedPlayer4[x].gamePiece.transform.position = new Vector3(posCard.x + x * (diffV.x / 12.0f), posCard.y, 5.0f - x * 0.03f);
            sortedPlayer4[x].gamePiece.transform.rotation = new Quaternion(0, 180, 0, 1);
            sortedPlayer4[x].gamePiece.GetComponent<CardModel>().Initialize(sortedPlayer4[x].value, sortedPlayer4[x].suit);

            sortedPlayer4[x].gamePiece.GetComponent<CardModel>().InitialPosition();
        }
        foreach (Card c in kitty)
        {
            // The kitty is parked at x = -40 until it is used.
            c.gamePiece.transform.position = new Vector3(-40, 0, 0);
            c.gamePiece.GetComponent<CardModel>().Initialize(c.value, c.suit);
        }
    }

    /// <summary>
    /// Returns the highest bid among positions before index, which excludes the seat now bidding.
    /// Because it starts at 0, a bid whose enum value is 0 or lower never counts. GetBids uses this
    /// to disable options for your seat that don't beat the current high bid.
    /// </summary>
    private int GetHighBid(int[] sequence, int index)
    {
        int highBid = 0;
        for (int x = 0; x < index; x++)
        {
            if ((int)playerbids[sequence[x]] > highBid)
                highBid = (int)playerbids[sequence[x]];
        }

        return highBid;
    }

    /// <summary>
    /// Unlike GetHighBid, this includes index. A later bid wins only if it is strictly greater, so
    /// ties go to the earlier bidder. For example, bids of 0, 5, 5, 3 in order give position 1. If
    /// no bid is above 0, indexPtr stays 0 and the first seat in the sequence wins with bid 0.
    /// </summary>
    private BidWinner GetHighBidWinner(int[] sequence, int index)
    {
        int highBid = 0, indexPtr = 0;

        for (int x = 0; x <= index; x++)
        {
            if ((int)playerbids[sequence[x]] > highBid)
            {
                highBid = (int)playerbids[sequence[x]];
                indexPtr = x;
            }
        }

        return new BidWinner() { bid = (BidDefinitions)highBid, indexPlayer = sequence[indexPtr], suit = playerbidsuits[sequence[indexPtr]] };
    }

    IEnumerator GetUserInput()
    {
        while (this.IsPlayer4BidComplete == false)
        {
            yield return new WaitForSeconds(waitTime);
        }
    }

    IEnumerator GetSuitInput()
    {
        while (this.IsPlayer4SuitComplete == false)
        {
            yield return new WaitForSeconds(waitTime);
        }
    }

    IEnumerator GetBidSuit()
    {
        this.SuitWindow.gameObject.SetActive(true);
        yield return StartCoroutine(GetSuitInput());
        yield return null;
    }

    IEnumerator GetBids(int lastBidder)
    {
        // Bidding starts with the seat after lastBidder and goes on in the sequence order.
        int[] currentSequence = sequence[(lastBidder + 1) % 4];

        for (int x = 0; x < 4; x++)
        {
            switch (currentSequence[x])
            {
                case 0:
                    {
                        BidWinner tmpWinner = DetermineAutoBid(player1Cards, x, 0);
                        playerbids[0] = tmpWinner.bid;
                        if (BidOptions.IsPlayModeNormal == false) playerbids[0] = BidDefinitions.Pass;
                        playerbidsuits[0] = tmpWinner.suit;
                        Player1BidsText.text = "⇐ West bid: " + playerbids[0].ToString().Replace('_', '/');

                        if (BidOptions.IsSoundOn)
                            LeanAudio.play(audioNotification, Vector3.zero, 6.0f);
                    }
                    break;
                case 1:
                    {
                        BidWinner tmpWinner = DetermineAutoBid(player2Cards, x, 1);
                        // When North bids last and the winner check over all four positions points
                        // at your seat, North passes instead of using its automatic bid.
                        if (x == 3 && GetHighBidWinner(currentSequence, 3).indexPlayer == 3)
                        {
                            playerbids[1] = BidDefinitions.Pass;
                            playerbidsuits[1] = tmpWinner.suit;
                        }
                        else
                        {
                            playerbids[1] = tmpWinner.bid;
                            playerbidsuits[1] = tmpWinner.suit;
                        }
                        // Outside normal play mode every automatic seat passes.
                        if (BidOptions.IsPlayModeNormal == false) playerbids[1] = BidDefinitions.Pass;
                        Player2BidsText.text = "⇑ North (Partner) bid: " + playerbids[1].ToString().Replace('_', '/');

                        if (BidOptions.IsSoundOn)
                            LeanAudio.play(audioNotification, Vector3.zero, 6.0f);
                    }
                    break;
                case 2:
                    {
                        BidWinner tmpWinner = DetermineAutoBid(player3Cards, x, 2);
                        playerbids[2] = tmpWinner.bid;
                        playerbidsuits[2] = tmpWinner.suit;
                        if (BidOptions.IsPlayModeNormal == false) playerbids[2] = BidDefinitions.Pass;
                        Player3BidsText.text = "⇒ East bid: " + playerbids[2].ToString().Replace('_', '/');

                        if (BidOptions.IsSoundOn)
                            LeanAudio.play(audioNotification, Vector3.zero, 6.0f);
                    }
                    break;
                case 3:
                    {
                        int highBid = GetHighBid(currentSequence, x);
                        bidWindow.DisableOptions((BidDefinitions)highBid);
                        // Pass is taken away from your seat when you bid last and nobody has bid
                        // above 0, or when play mode is not normal. Either way you are made to
                        // bid.
                        if ((x == 3 && highBid == 0) || BidOptions.IsPlayModeNormal == false)
                        {
                            bidWindow.DisablePass();
                        }
                        bidPanel.SetActive(true);

                        if (BidOptions.IsSoundOn)
                            LeanAudio.play(audioNotification, Vector3.zero, 6.0f);
                        // Bidding stops here until BidClicked sets IsPlayer4BidComplete.
                        yield return StartCoroutine(GetUserInput());

                        if (playerbids[3] > currentHighBid)
                            currentHighBid = playerbids[3];

                        Player4BidsText.text = "⇓ You: " + playerbids[3].ToString().Replace('_', '/');
                    }
                    break;
                default:
                    break;
            }

            // Waits delayBidTime (1.25 s) after every seat, so the bids appear one at a time.
            yield return new WaitForSeconds(delayBidTime);
        }

        // Works out the winner over all four positions.
        winningBid = GetHighBidWinner(currentSequence, 3);
        yield return null;
    }

    // Determine the winner of the correlated card index based on some generic rules.
    private int DetermineWinner(int[] sequence, bool isLow, bool isNo, int lastIndex)
    {
        // Returns the seat that wins the trick. It compares positions 1 to lastIndex against a
        // running winner that starts with the lead card. The isLow and isNo parameters are read
        // here, not the fields with the same names.
        int currIndex = sequence[0];
        Card winningCard = playercards[currIndex];
        Card.SuitDefinitions leadSuit = winningCard.suit;

        if (isLow == true)
        {
            // Start at 1 so we can start comparing with the 0 index
            for (int i = 1; i <= lastIndex; i++)
            {
                // First, compare the leadSuit with the player card suit; if it's the same, check the value, low is true means lowest
                if (playercards[sequence[i]].suit == leadSuit && winningCard.suit != trumpSuit)
                {
                    if (playercards[sequence[i]].value < winningCard.value)
                    {
                        winningCard = playercards[sequence[i]];
                        currIndex = sequence[i];
                    }
                }
                // Second, check if the card played is a trump suit
                else if (playercards[sequence[i]].suit == trumpSuit)
                {
                    // Third, check if the card played is a trump suit, and it's currently the trump suit
                    if (winningCard.suit == trumpSuit)
                    {
                        // In low mode a lower trump beats a trump that is already winning. Any
                        // trump beats a winning card that is not trump.
                        if (playercards[sequence[i]].value < winningCard.value)
                        {
                            winningCard = playercards[sequence[i]];
                            currIndex = sequence[i];
                        }
                    }
                    // Fourth, check if the card played is a trump suit, and it's not currently a trump suit
                    else
                    {
                        winningCard = playercards[sequence[i]];
                        currIndex = sequence[i];
                    }
                }
                // Finally, check ifs big joker or if so, little joker is played.  When little joker is played, Opponents Know is on (isNo == true).
                else if (leadSuit == Card.SuitDefinitions.BJ || (leadSuit == Card.SuitDefinitions.LJ && isNo == true))
                {
                    // Yes, this is required for the sake of logic; there may be more than one joker played
                    if (playercards[sequence[i]].suit != Card.SuitDefinitions.LJ && playercards[sequence[i]].suit != Card.SuitDefinitions.BJ)
                    {
                        leadSuit = playercards[sequence[i]].suit;
                        winningCard = playercards[sequence[i]];
                        currIndex = sequence[i];
                    }
                }
            }
        }
        else
        {
            // High mode follows the same steps with the comparisons reversed. For example, with
            // spades trump and a lead of heart 10: heart Q takes over, then spade 2 takes over as
            // trump, then heart A can't beat the trump.
            for (int i = 1; i <= lastIndex; i++)
            {
                if (playercards[sequence[i]].suit == leadSuit && winningCard.suit != trumpSuit)
                {
                    if (playercards[sequence[i]].value > winningCard.value)
                    {
                        winningCard = playercards[sequence[i]];
                        currIndex = sequence[i];
                    }
                }
                else if (playercards[sequence[i]].suit == trumpSuit)
                {
                    if (winningCard.suit == trumpSuit)
                    {
                        if (playercards[sequence[i]].value > winningCard.value)
                        {
                            winningCard = playercards[sequence[i]];
                            currIndex = sequence[i];
                        }
                    }
                    else
                    {
                        winningCard = playercards[sequence[i]];
                        currIndex = sequence[i];
                    }
                }
                else if (leadSuit == Card.SuitDefinitions.BJ || (leadSuit == Card.SuitDefinitions.LJ && isNo == true))
                {
                    if (playercards[sequence[i]].suit != Card.SuitDefinitions.LJ && playercards[sequence[i]].suit != Card.SuitDefinitions.BJ)
                    {
                        leadSuit = playercards[sequence[i]].suit;
                        winningCard = playercards[sequence[i]];
                        currIndex = sequence[i];
                    }
                }
            }
        }

        return currIndex;
    }
}
