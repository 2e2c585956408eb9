/*
 * Sets up and drives the card table scene. Start finds UI objects by tag, blanks or hides them,
 * records the device orientation, builds the deck, initializes ads and then starts the PlayGame
 * coroutine. Update opens the game menu on Cancel and re-lays out the cards whenever the screen
 * switches between landscape and portrait, using isPortrait, which Start seeds, to act only once
 * per change. CheckCardAgainstPlayed tests a card against the cards already marked as played.
 */
using System.Collections;
using System.Collections.Generic;
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Advertisements;
using Random = UnityEngine.Random;

public partial class Card_Game : MonoBehaviour
{
	#region Initialization Functions
 
    /// <summary>
    /// Returns true only when c is a 2 and some played card of the same suit has value -1. Because
    /// &amp;&amp; short-circuits and the LINQ query is deferred, any other value returns false
    /// without scanning the deck. For example, a 2 of Hearts is true only if a played Hearts card
    /// carries value -1.
    /// </summary>
    private bool CheckCardAgainstPlayed(Card c, List<Card> currentHand)
    {
        bool foundCard = false;

        // Played state is read from each card's CardModel component, so every card in deck.Cards
        // needs an instantiated gamePiece.
        IEnumerable<Card> played = from s in deck.Cards
                                   where s.gamePiece.GetComponent<CardModel>().isCardPlayed == true
                                   select s;
        if (c.value == 2
           && played.Where(s => s.suit == c.suit && s.value == -1).Any())
            {
                foundCard = true;
            }          
        return foundCard;
    }

    // Use this for initialization
    IEnumerator Start( )
    {
 
        WinningBidText.text = string.Empty;
        TeamATricks.text = string.Empty;
        TeamBTricks.text = string.Empty;
 
        // FindObjectOfType yields null when no such object exists; the null checks below cover
        // that case.
        bidWindow = (BidWindow)FindObjectOfType(typeof( BidWindow ));
        SuitWindow = (SuitWindow)FindObjectOfType(typeof( SuitWindow ));
		bidPanel = GameObject.FindGameObjectWithTag("BidPanel");
		bidPanelNumber = GameObject.FindGameObjectWithTag("BidPanel_Number");
		bidPanelDirection = GameObject.FindGameObjectWithTag("BidPanel_Direction");
		bidButton = GameObject.FindGameObjectWithTag ("BtnBid").GetComponent<Button>();
		p4LabelButton = GameObject.FindGameObjectWithTag("BtnPlayer4label").GetComponent<Button>();
		p3LabelButton = GameObject.FindGameObjectWithTag("BtnPlayer3label").GetComponent<Button>();
		p2LabelButton = GameObject.FindGameObjectWithTag("BtnPlayer2label").GetComponent<Button>();
		p1LabelButton = GameObject.FindGameObjectWithTag("BtnPlayer1label").GetComponent<Button>();
		pKLabelButton = GameObject.FindGameObjectWithTag("BtnPlayerKlabel").GetComponent<Button>();
		exitSummaryButton = GameObject.FindGameObjectWithTag("BtnExitSummary").GetComponent<Button>();
		replayButton = GameObject.FindGameObjectWithTag("BtnReplay").GetComponent<Button>();
		replayLeftButton = GameObject.FindGameObjectWithTag("BtnReplayLeft").GetComponent<Button>();
		replayRightButton = GameObject.FindGameObjectWithTag("BtnReplayRight").GetComponent<Button>();
		Player1BidsText = GameObject.FindGameObjectWithTag("Player1BidsText").GetComponent<Text>();
		Player2BidsText = GameObject.FindGameObjectWithTag("Player2BidsText").GetComponent<Text>();
		Player3BidsText = GameObject.FindGameObjectWithTag("Player3BidsText").GetComponent<Text>();
		Player4BidsText = GameObject.FindGameObjectWithTag("Player4BidsText").GetComponent<Text>();
		ReviewText = GameObject.FindGameObjectWithTag("ReviewText").GetComponent<Text>();
		SpecialText = GameObject.FindGameObjectWithTag("SpecialText").GetComponent<Text>();
		WinningBidIcon = GameObject.FindGameObjectWithTag("WinningBidIcon").GetComponent<Image>();
        // The UI is cleared and hidden here so that PlayGame, started at the end, begins from a
        // blank table.
        if (SpecialText != null)
            SpecialText.text = string.Empty;
 
		if (ReviewText != null) ReviewText.gameObject.SetActive (false);
		if (WinningBidIcon != null) WinningBidIcon.gameObject.SetActive(false);
		if (Player1BidsText != null) Player1BidsText.text = string.Empty;
        if (Player2BidsText != null) Player2BidsText.text = string.Empty;
        if (Player3BidsText != null) Player3BidsText.text = string.Empty;
        if (Player4BidsText != null) Player4BidsText.text = string.Empty;
		if (replayLeftButton != null) replayLeftButton.gameObject.SetActive(false);
		if (replayRightButton != null) replayRightButton.gameObject.SetActive(false);
		if (replayButton != null) replayButton.gameObject.SetActive (false);
		if (exitSummaryButton != null) exitSummaryButton.gameObject.SetActive (false);
		if (p4LabelButton != null) p4LabelButton.gameObject.SetActive (false);
		if (p3LabelButton != null) p3LabelButton.gameObject.SetActive (false);
		if (p2LabelButton != null) p2LabelButton.gameObject.SetActive (false);
		if (p1LabelButton != null) p1LabelButton.gameObject.SetActive (false);
		if (pKLabelButton != null) pKLabelButton.gameObject.SetActive (false);
		if (bidButton != null) bidButton.gameObject.SetActive(false);
		if (bidPanelDirection != null) bidPanelDirection.gameObject.SetActive(false);
 
        if (SuitWindow != null) SuitWindow.gameObject.SetActive(false);
        if (bidPanel != null) bidPanel.gameObject.SetActive(false);

		KittyText.gameObject.SetActive(false);
		// Only Portrait and PortraitUpsideDown count as portrait; FaceUp, Unknown and the
		// landscape values all leave isPortrait false. If that guess is wrong, Update corrects it
		// on the first frame by comparing the screen width and height.
		orientation = Input.deviceOrientation;
		
		switch (orientation) {
		    case (DeviceOrientation.Portrait):
		    case (DeviceOrientation.PortraitUpsideDown):
		       isPortrait = true;
		       break;
		    default:
		        isPortrait = false;
		       break;		    
		}

		Text PracticeModeText = GameObject.FindGameObjectWithTag("PracticeModeHeaderText").GetComponent<Text>();
		// The header reads Practice Mode only when the play mode is not normal; otherwise its text
		// is left as it is.
		if (PracticeModeText != null && !BidOptions.IsPlayModeNormal)
			PracticeModeText.text = "Practice Mode";
		
        // Init creates and instantiates the card objects, so it must run before PlayGame deals.
        deck.Init();

		buttonKitty = GameObject.Find("BtnKitty").GetComponent<Button>();
		if (buttonKitty != null) buttonKitty.gameObject.SetActive(false);
     
        Advertisement.Initialize("YOUR_ADS_GAME_ID"); 
		// PlayGame runs as its own coroutine; Start then yields once and ends.
		StartCoroutine (PlayGame ());
        yield return null;
    }
 
	#endregion
 
	#region Unity events
 
    private void Update()
    {
        if (Input.GetButtonDown("Cancel"))
        {
            this.GameMenu( );
        }
		
		// Each branch fires only on a real change, because isPortrait is flipped inside it. A
		// square screen (width equal to height) triggers neither branch.
		if ((Screen.width > Screen.height) //Landscape
		    && (this.isPortrait))
		{
			this.AdjustCards(false);
			isPortrait = false;
			// Review cards are re-laid out only while the replay button is shown and interactable,
			// meaning review mode is active.
			if (this.replayButton.isActiveAndEnabled && replayButton.interactable)
			{
				OrganizeReviewCards ();
			}			
		}
		else if ((Screen.height > Screen.width)
		   && !(this.isPortrait))
		{
			this.AdjustCards(false);
			isPortrait = true;			
			if (this.replayButton.isActiveAndEnabled && this.replayButton.interactable)
			{
				OrganizeReviewCards ();
			}
		}
    }
 
	#endregion
 
    /// <summary>
    /// Values run upward from Pass: each trick count has High, Low and No in that order, so
    /// 1 + 3 * (n - 3) gives the High entry for n tricks; for n = 5 that is 7, Five_High.
    /// </summary>
    public enum BidDefinitions
    {
        Pass = 0,
        Three_High = 1,
        Three_Low = 2,
        Three_No = 3,
        Four_High = 4,
        Four_Low = 5,
        Four_No = 6,
        Five_High = 7,
        Five_Low = 8,
        Five_No = 9,
        Six_High = 10,
        Six_Low = 11,
        Six_No = 12,
        Seven_High = 13,
        Seven_Low = 14,
        /// <summary>
        /// Seven_No is the highest bid value.
        /// </summary>
        Seven_No = 15
    }
}
