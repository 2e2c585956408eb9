/*
 * Drives one card's on-screen behaviour: lifting it on hover, sending it to a trick spot, and
 * moving it into or back out of the six-slot kitty during the discard. Initialize resets the
 * card's flags, and Awake or InitialPosition record the resting position that hover and
 * discard-undo compare against and return to. OnMouseOver, which Unity runs as a coroutine while
 * the cursor is over the card, branches on shared Card_Game.Instance flags: play when the hand is
 * enabled and CanPlay is set, discard when discarding is enabled, and undo a discard once shoePlay
 * is empty. PlayCard and the user's click both end their moves in MoveCompleted, which plays the
 * card sound.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;
using Random = UnityEngine.Random;

public class CardModel : MonoBehaviour {

	public Vector3 currentPosition;
	/// <summary>
	/// True while the card is raised 0.3 above currentPosition; the first hover frame raises it,
	/// and a click only acts on a raised card.
	/// </summary>
	private bool isCardUp;
	public bool isCardPlayed;
	public bool isCardSent;

	public int value {get; set;}
	public Card.SuitDefinitions suit {get; set;}
	/// <summary>
	/// Only cards whose recorded y is exactly -5 react to hover or clicks, so cards resting
	/// elsewhere ignore the mouse.
	/// </summary>
	private int Player0_Y = -5;
	public bool CanPlay {get; set;}
	/// <summary>
	/// Clears the played, sent, lifted and kitty-slot state so a reused card starts a deal fresh.
	/// </summary>
	public void Initialize (int tmpValue, Card.SuitDefinitions tmpSuit) {
		isCardPlayed = false;
		isCardSent = false;
		isCardUp = false;
		kittyIndex = -1;
		value = tmpValue;
		suit = tmpSuit;
	}

	/// <summary>
	/// Kitty slot 0 to 5 that this card fills in IsKittyPlaceFull, or -1 when it is not in the
	/// kitty; undo uses it to free the slot.
	/// </summary>
	int kittyIndex = -1;

	public void Update ()
	{
	}

	public void Awake()
	{
		currentPosition = gameObject.transform.position;
	}
	
	public void InitialPosition()
	{
		currentPosition = gameObject.transform.position;
	}
	
	/// <summary>
	/// Index 0, 1 or 2 selects the seat's target, and any other index does nothing and leaves
	/// isCardPlayed false. In landscape outside a replay z is 0; otherwise z is -sequence, so
	/// sequence 2 lands at z -2 and each later card in a trick sits at a more negative z.
	/// </summary>
	public void PlayCard(int index, int sequence)
	{
		float time = 0.3f;
		switch (index)
		{
		case 0:
			transform.rotation = new Quaternion (0, 180, 0, 1);
			if (!Card_Game.Instance.isPortrait && !Card_Game.Instance.isReplaying)
			{
				LeanTween.move(gameObject, new Vector3(-2.5f, -0.03f, 0), time).setOnComplete(MoveCompleted);
			}
			else
			{
				LeanTween.move(gameObject, new Vector3(-1f, -0.03f, -1 * sequence), time).setOnComplete(MoveCompleted);
			}
			isCardPlayed = true;
			break;
		case 1:
			transform.rotation = new Quaternion (0, 180, 0, 1);
			if (!Card_Game.Instance.isPortrait && !Card_Game.Instance.isReplaying)
			{
				LeanTween.move(gameObject, new Vector3(0.08f, 2, 0), time).setOnComplete(MoveCompleted);
			}
			else
			{
				LeanTween.move(gameObject, new Vector3(0.08f, 2, -1 * sequence), time).setOnComplete(MoveCompleted);
			}
			isCardPlayed = true;
			break;
		case 2:
			transform.rotation = new Quaternion (0, 180, 0, 1);
			if (!Card_Game.Instance.isPortrait && !Card_Game.Instance.isReplaying)
			{
				LeanTween.move(gameObject, new Vector3(2.5f, -0.06f, 0), time).setOnComplete(MoveCompleted);
			}
			else
			{
				LeanTween.move(gameObject, new Vector3(1f, -0.06f, -1 * sequence), time).setOnComplete (MoveCompleted);
			}
			isCardPlayed = true;
			break;
		}
	}

	void MoveCompleted()
	{
		if (BidOptions.IsSoundOn)
		{
			LeanAudio.play(Card_Game.Instance.audioCardPlay, Vector3.zero, 6f, 1f);
		}
	}

	public IEnumerator OnMouseOver () {
		if (Card_Game.Instance != null && Card_Game.Instance.IsPlayer4HandEnabled && CanPlay) {
			if(currentPosition.y == Player0_Y) {
				// Keeps a card that was left under a still cursor after a play from rising until
				// the mouse moves.
				if(!isCardUp && Input.mousePosition!=Card_Game.Instance.MousePositionAfterPlay) {
					LeanTween.moveLocalY(gameObject, currentPosition.y + 0.3f, 0.1f);
					isCardUp = true;
				}
				else {
					if(Input.GetMouseButtonDown(0)) {
						isCardPlayed = true;
						// Disabling the hand before the wait keeps other cards from taking a
						// second click meanwhile.
						Card_Game.Instance.IsPlayer4HandEnabled = false;
						if (!Card_Game.Instance.isPortrait)
						{
							LeanTween.move(gameObject, new Vector3(0.08f, -2, 0), 0.2f).setOnComplete(MoveCompleted);
						}
						else
						{
							LeanTween.move(gameObject, new Vector3 (0.08f, -2, -1 * Card_Game.Instance.Player4Sequence), 0.2f).setOnComplete (MoveCompleted);
						}
						// For the fourth card (sequence 3), the 0.3 s wait outlasts the 0.2 s move
						// before the game is told of the play.
						if (Card_Game.Instance.Player4Sequence == 3)
						{
							yield return new WaitForSeconds(0.3f);
						}
						// playedCard_user is set before Player4CardPlayed runs, so the handler can
						// read it.
						Card_Game.Instance.playedCard_user = new Card {
							value = value,
							suit = suit,
							gamePiece = gameObject
						};
						Card_Game.Instance.Player4CardPlayed(value, suit);
					}
				}
			}
		}
		
		else if (Card_Game.Instance.IsPlayer4DiscardEnabled && (!isCardSent)) {
			if(currentPosition.y == Player0_Y) {
				if(!isCardUp) {
					LeanTween.moveLocalY(gameObject, currentPosition.y + 0.3f, 0.1f);
					isCardUp = true;
				}
				else {
					if(Input.GetMouseButtonDown(0)) {
						// Scans slots 0 to 5 in order and takes the first free one; the isCardSent
						// check stops after one placement. If every slot is full, the card stays
						// put, but the count check below still runs.
						for (int i = 0; i <= 5; i++)
						{
							if (!Card_Game.Instance.IsKittyPlaceFull[i])
							{
								switch (i)
								{
								case 0:
									if (!Card_Game.Instance.isPortrait)
									{
										LeanTween.move(gameObject, new Vector3(-2.5f, 2, 0), 0);
									}
									else
									{
										LeanTween.move(gameObject, new Vector3 (-1f, 2, 0), 0);
									}
									isCardSent = true;
									Card_Game.Instance.DiscardedCardCount++;
									Card_Game.Instance.IsKittyPlaceFull[i] = true;
									kittyIndex = i;
									break;
								case 1:
									if (!Card_Game.Instance.isPortrait)
									{
										LeanTween.move(gameObject, new Vector3(0.08f, 2, 0), 0);
									}
									else
									{
										LeanTween.move (gameObject, new Vector3 (0.08f, 2, -1f), 0);
									}
									isCardSent = true;
									Card_Game.Instance.DiscardedCardCount++;
									Card_Game.Instance.IsKittyPlaceFull[i] = true;
									kittyIndex = i;
									break;
								case 2:
									if (!Card_Game.Instance.isPortrait)
									{
										LeanTween.move(gameObject, new Vector3(2.5f, 2, 0), 0);
									}
									else
									{
										LeanTween.move(gameObject, new Vector3(1f, 2, -2), 0);
									}
									isCardSent = true;
									Card_Game.Instance.DiscardedCardCount++;
									Card_Game.Instance.IsKittyPlaceFull[i] = true;
									kittyIndex = i;
									break;
								case 3:
									if (!Card_Game.Instance.isPortrait)
									{
										LeanTween.move(gameObject, new Vector3(-2.5f, -1, 0), 0);
									}
									else
									{
										LeanTween.move(gameObject, new Vector3(-1, -1, 0), 0);
									}
									isCardSent = true;
									Card_Game.Instance.DiscardedCardCount++;
									Card_Game.Instance.IsKittyPlaceFull[i] = true;
									kittyIndex = i;
									break;
								case 4:
									if (!Card_Game.Instance.isPortrait)
									{
										LeanTween.move(gameObject, new Vector3(0.08f, -1, 0), 0);
									}
									else
									{
										LeanTween.move(gameObject, new Vector3(0.08f, -1, -1), 0);
									}
									isCardSent = true;
									Card_Game.Instance.DiscardedCardCount++;
									Card_Game.Instance.IsKittyPlaceFull[i] = true;
									kittyIndex = i;
									break;
								case 5:
									if (!Card_Game.Instance.isPortrait)
									{
										LeanTween.move(gameObject, new Vector3(2.5f, -1, 0), 0);
									}
									else
									{
										LeanTween.move(gameObject, new Vector3(1, -1, -2), 0);
									}
									isCardSent = true;
									Card_Game.Instance.DiscardedCardCount++;
									Card_Game.Instance.IsKittyPlaceFull[i] = true;
									kittyIndex = i;
									break;
								}
							}
							if (isCardSent)
							{
								break;
							}
						}
						Debug.Log("Discard card count:" + Card_Game.Instance.DiscardedCardCount);
						// Once six cards are discarded, discarding stops and the kitty prompt text
						// gives way to the kitty button.
						if (Card_Game.Instance.DiscardedCardCount >= 6)
						{
							Card_Game.Instance.IsPlayer4DiscardEnabled = false;
							Card_Game.Instance.KittyText.gameObject.SetActive(false);
							Card_Game.Instance.buttonKitty.gameObject.SetActive(true);
						}
					}
				}
			}
		}
		else if (isCardSent && Card_Game.Instance.shoePlay.Count == 0)
		{
			// Clicking a card already in the kitty snaps it back to its resting position and
			// reverses each discard step, re-enabling discarding and hiding the button again.
			if (Input.GetMouseButtonDown(0))
			{
				LeanTween.move(gameObject, currentPosition, 0f);
				if (BidOptions.IsSoundOn)
				{
					LeanAudio.play(Card_Game.Instance.audioCardPlay, Vector3.zero, 6f, 1f);
				}
				isCardSent = false;
				isCardUp = false;
				Card_Game.Instance.DiscardedCardCount--;
				Card_Game.Instance.IsPlayer4DiscardEnabled = true;
				Card_Game.Instance.buttonKitty.gameObject.SetActive(false);
				Card_Game.Instance.KittyText.gameObject.SetActive(true);
				// The range check keeps the -1 no-slot value from being used as an index.
				if (kittyIndex >= 0 && kittyIndex < 6)
				{
					Card_Game.Instance.IsKittyPlaceFull[kittyIndex] = false;
				}
				kittyIndex = -1;
			}
		}
	}
	
	void OnMouseExit() {
		// Played or discarded cards stay where they were moved; only a raised card still in the
		// hand drops back down.
		if(currentPosition.y == Player0_Y && isCardUp && !isCardPlayed && !isCardSent) {
			LeanTween.moveLocalY(gameObject, currentPosition.y, 0.1f);
			isCardUp = false;
		}
	}
}
