/*
 * Lays out card pieces in world space and runs the trick-by-trick play of a four-seat hand with a
 * kitty. ShowReview spreads every hand and the kitty in rows for a post-hand review, greying cards
 * flagged as sent. PlayShoe drives up to 12 tricks: seats 0–2 play through DetermineBestCard, and
 * seat 3 waits on WaitForUserCardPlay. After each trick it calls DetermineWinner, records the seat
 * order in shoeSequence and the cards in shoePlay, then relays the hands with AdjustCards. The
 * methods share the per-trick playercards array, diffV, isFirstPlay, IsThrownIn and totalTricks.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.SceneManagement;
using System;
using UnityEngine.UI;
using DorviRo.Filters2D;

public partial class Card_Game : MonoBehaviour {

	/// <summary>
	/// Coroutine that stacks all four hands and the kitty in rows (y offsets +3 to +7, z 40 to 120)
	/// and then blocks until WaitForExitSummary finishes. For the seat holding the winning bid, the
	/// row shows bidWinnerCardsOrig instead of that seat's current hand list.
	/// </summary>
	private IEnumerator ShowReview() {
		IsExitSummaryComplete = false;

		//Resize and readjust the cards to be show the player what has been played
		var lowerLeftV = Camera.main.ViewportToWorldPoint (new Vector3 (0, 0, 20));
		// The left edge moves 1.15 world units inward, and the horizontal span from there to the
		// right edge sets the per-card spacing below.
		lowerLeftV.x += 1.15f;
		var lowerRightV = Camera.main.ViewportToWorldPoint (new Vector3 (1, 0, 20));

		// diffV is a field, and AdjustCards and AdjustCardsFanned overwrite it with the same
		// value.
		diffV = lowerRightV - lowerLeftV;

		//Adjust Player 4 cards
		var sorted4cards = from p in player4Cards
						   orderby p.suit, p.value
						   select p;
		// Seat index 3 is player4Cards, so a bid won by seat 3 shows that seat's full original
		// hand, sent cards included.
		if (winningBid.indexPlayer == 3) {
			sorted4cards = from p in bidWinnerCardsOrig
						   orderby p.suit, p.value
						   select p;
		}

		List<Card> sorted4 = sorted4cards.ToList ();

		int xx = 0;
		int cardCount = sorted4.Count;
		// Spacing per card, clamped to the range 0.25 to 2. For example, a span of 18 with 12
		// cards gives 1.5, and 6 cards gives 3, which clamps to 2. With 0 cards the float division
		// gives infinity, which clamps to 2 and the loop never runs.
		float overlapFactor = diffV.x / cardCount;

		if (overlapFactor > 2) {
			overlapFactor = 2;
		} else if (overlapFactor < 0.25) {
			overlapFactor = 0.25f;
		}

		foreach (var c in sorted4) {
			// Each later card's z drops by 0.03, so overlapping cards get distinct depths in
			// left-to-right order.
			c.gamePiece.transform.position = new Vector3 (lowerLeftV.x + (xx * overlapFactor), lowerLeftV.y + 3, 40 - (xx * .03f));
			c.gamePiece.transform.rotation = new Quaternion(0, 180, 0, 1);

			var sr = c.gamePiece.GetComponentsInChildren<SpriteRenderer> ();

			// Only the bid winner's row greys its sent cards. Each call appends another TINT
			// adjustment to an existing filter, and AdjustCards later destroys the whole filter.
			if ((winningBid.indexPlayer == 3 && (c.gamePiece.GetComponent <CardModel> ().isCardSent))) {
				var filter = sr [0].GetComponent<ColorMatrixFilter>() ?? sr [0].gameObject.AddComponent<ColorMatrixFilter>();

				ColorMatrixFilterAdjustment adjustment = new ColorMatrixFilterAdjustment();
				adjustment.type = ColorMatrixAdjustmentType.TINT;
				adjustment.colorValue = Color.gray;
				filter.adjustments.Add(adjustment);
			}

			xx++;
		}

		p4LabelButton.gameObject.SetActive (true);
		p3LabelButton.gameObject.SetActive (true);
		p2LabelButton.gameObject.SetActive (true);
		p1LabelButton.gameObject.SetActive (true);
		pKLabelButton.gameObject.SetActive (true);

		//Adjust Player 3 cards
		var sorted3cards = from p in player3Cards
						   orderby p.suit, p.value
						   select p;
		if (winningBid.indexPlayer == 2) {
			sorted3cards = from p in bidWinnerCardsOrig
						   orderby p.suit, p.value
						   select p;
		}

		List<Card> sorted3 = sorted3cards.ToList ();

		// All rows reuse the spacing computed from the first row's card count, not their own
		// count.
		xx = 0;

		foreach (var c in sorted3) {
			c.gamePiece.transform.position = new Vector3 (lowerLeftV.x + (xx * overlapFactor), lowerLeftV.y + 4, 60 - (xx * .03f));
			c.gamePiece.transform.rotation = new Quaternion(0, 180, 0, 1);
			c.gamePiece.SetActive (true);
		
			var sr = c.gamePiece.GetComponentsInChildren<SpriteRenderer> ();

			if ((winningBid.indexPlayer == 2 && (c.gamePiece.GetComponent <CardModel> ().isCardSent))) {
				var filter = sr [0].GetComponent<ColorMatrixFilter>() ?? sr [0].gameObject.AddComponent<ColorMatrixFilter>();

				ColorMatrixFilterAdjustment adjustment = new ColorMatrixFilterAdjustment();
				adjustment.type = ColorMatrixAdjustmentType.TINT;
				adjustment.colorValue = Color.gray;
				filter.adjustments.Add(adjustment);
			}

			xx++;
		}

		//Adjust Player 2 cards
		var sorted2cards = from p in player2Cards
						   orderby p.suit, p.value
						   select p;
		if (winningBid.indexPlayer == 1) {
			sorted2cards = from p in bidWinnerCardsOrig
						   orderby p.suit, p.value
						   select p;
		}

		List<Card> sorted2 = sorted2cards.ToList ();

		xx = 0;

		foreach (var c in sorted2) {
			c.gamePiece.transform.position = new Vector3 (lowerLeftV.x + (xx * overlapFactor), lowerLeftV.y + 5, 80 - (xx * .03f));
			c.gamePiece.transform.rotation = new Quaternion(0, 180, 0, 1);
			c.gamePiece.SetActive (true);
		
			var sr = c.gamePiece.GetComponentsInChildren<SpriteRenderer> ();

			if ((winningBid.indexPlayer == 1 && (c.gamePiece.GetComponent <CardModel> ().isCardSent))) {
				var filter = sr [0].GetComponent<ColorMatrixFilter>() ?? sr [0].gameObject.AddComponent<ColorMatrixFilter>();

				ColorMatrixFilterAdjustment adjustment = new ColorMatrixFilterAdjustment();
				adjustment.type = ColorMatrixAdjustmentType.TINT;
				adjustment.colorValue = Color.gray;
				filter.adjustments.Add(adjustment);
			}

			xx++;
		}

		//Adjust Player 1 cards
		var sorted1cards = from p in player1Cards
						   orderby p.suit, p.value
						   select p;
		if (winningBid.indexPlayer == 0) {
			sorted1cards = from p in bidWinnerCardsOrig
						   orderby p.suit, p.value
						   select p;
		}

		List<Card> sorted1 = sorted1cards.ToList ();

		xx = 0;

		foreach (var c in sorted1) {
			c.gamePiece.transform.position = new Vector3 (lowerLeftV.x + (xx * overlapFactor), lowerLeftV.y + 6, 100 - (xx * .03f));
			c.gamePiece.transform.rotation = new Quaternion(0, 180, 0, 1);
			c.gamePiece.SetActive (true);

			var sr = c.gamePiece.GetComponentsInChildren<SpriteRenderer> ();

			if ((winningBid.indexPlayer == 0 && (c.gamePiece.GetComponent <CardModel> ().isCardSent))) {
				var filter = sr [0].GetComponent<ColorMatrixFilter>() ?? sr [0].gameObject.AddComponent<ColorMatrixFilter>();

				ColorMatrixFilterAdjustment adjustment = new ColorMatrixFilterAdjustment();
				adjustment.type = ColorMatrixAdjustmentType.TINT;
				adjustment.colorValue = Color.gray;
				filter.adjustments.Add(adjustment);
			}

			xx++;
		}

		// Every kitty card flagged as sent is greyed, whichever seat won the bid.
		var sortedKittycards = from p in kitty
							   orderby p.suit, p.value
							   select p;

		List<Card> sortedKitty = sortedKittycards.ToList ();

		xx = 0;

		foreach (var c in sortedKitty) {
			c.gamePiece.transform.position = new Vector3 (lowerLeftV.x + (xx * overlapFactor), lowerLeftV.y + 7, 120 - (xx * .03f));
			c.gamePiece.transform.rotation = new Quaternion(0, 180, 0, 1);
			c.gamePiece.SetActive (true);

			var sr = c.gamePiece.GetComponentsInChildren<SpriteRenderer> ();

			if ((c.gamePiece.GetComponent <CardModel> ().isCardSent)) {
				var filter = sr [0].GetComponent<ColorMatrixFilter>() ?? sr [0].gameObject.AddComponent<ColorMatrixFilter>();

				ColorMatrixFilterAdjustment adjustment = new ColorMatrixFilterAdjustment();
				adjustment.type = ColorMatrixAdjustmentType.TINT;
				adjustment.colorValue = Color.gray;
				filter.adjustments.Add(adjustment);
			}

			xx++;
		}

		// Replay is enabled only after every row is laid out, and the coroutine then yields until
		// the exit summary completes.
		exitSummaryButton.gameObject.SetActive (true);
		replayButton.gameObject.SetActive (true);
		replayButton.interactable = true;

		yield return StartCoroutine (WaitForExitSummary ());

		yield return null;
	}

	/// <summary>
	/// Relays only cards that are neither sent nor played. The bottom hand (player4Cards) spreads
	/// across the view width and has any grey filters removed. The other three seats use fixed
	/// spots: a column at x = -7, a row at y = 5 starting at x = -4, and a column at x = 7. Passing
	/// true skips those three seats.
	/// </summary>
	void AdjustCards(bool player4Only) {
		//Resize and readjust the cards to be show the player what has been played
		var lowerLeftV = Camera.main.ViewportToWorldPoint (new Vector3 (0, 0, 20));
		lowerLeftV.x += 1.15f;
		var lowerRightV = Camera.main.ViewportToWorldPoint (new Vector3 (1, 0, 20));

		diffV = lowerRightV - lowerLeftV;

		var cardsToAdjust4 = from c in player4Cards
							where !(c.gamePiece.GetComponent <CardModel> ().isCardSent) && !(c.gamePiece.GetComponent <CardModel> ().isCardPlayed)
							orderby c.suit, c.value
							select c;

		List <Card> sorted4 = cardsToAdjust4.ToList ();

		int xx = 0;
		int cardCount = sorted4.Count;
		// When every card has been played the count is 0, the spacing clamps to 2, and nothing is
		// moved.
		float overlapFactor = diffV.x / cardCount;

		if (overlapFactor > 2) {
			overlapFactor = 2;
		} else if (overlapFactor < 0.25) {
			overlapFactor = 0.25f;
		}



		foreach (var c in sorted4) {
			c.gamePiece.transform.position = new Vector3 (lowerLeftV.x + (xx * overlapFactor), lowerLeftV.y, 5 - (xx * .03f));
			c.gamePiece.transform.rotation = new Quaternion (0, 180, 0, 1);
			// Passing true also returns renderers on inactive children, so a filter is found even
			// if its object is hidden.
			var sr = c.gamePiece.GetComponentsInChildren<SpriteRenderer>(true);
			var filter = sr[0].gameObject.GetComponent<ColorMatrixFilter>();
			if (filter != null) {
				// Destroying the filter clears every tint at once, including the follow-suit
				// greying PlayShoe adds during a trick.
				Destroy(filter);
			}

			xx++;
		}

		if (player4Only == false) {
			var cardsToAdjust1 = from c in player1Cards
								 where !(c.gamePiece.GetComponent <CardModel> ().isCardSent) && !(c.gamePiece.GetComponent <CardModel> ().isCardPlayed)
				orderby c.suit, c.value
								 select c;

			List <Card> sorted1 = cardsToAdjust1.ToList ();

			int yy = 0;

			foreach (var c in sorted1) {
				// Cards step 0.6 down the column, so the third card (yy = 2) sits at y = 3.8.
				c.gamePiece.transform.position = new Vector3 (-7, 5 - (yy * .6f), 5 - (yy * .03f));
				yy++;
			}

			var cardsToAdjust2 = from c in player2Cards
								 where !(c.gamePiece.GetComponent <CardModel> ().isCardSent) && !(c.gamePiece.GetComponent <CardModel> ().isCardPlayed)
								 orderby c.suit, c.value
								 select c;

			List <Card> sorted2 = cardsToAdjust2.ToList ();

			yy = 0;

			foreach (var c in sorted2) {
				c.gamePiece.transform.position = new Vector3 (-4 + (yy * .6f), 5, 5 - (yy * .03f));
				yy++;
			}

			var cardsToAdjust3 = from c in player3Cards
								 where !(c.gamePiece.GetComponent <CardModel> ().isCardSent) && !(c.gamePiece.GetComponent <CardModel> ().isCardPlayed)
								 orderby c.suit, c.value
								 select c;

			List <Card> sorted3 = cardsToAdjust3.ToList ();

			yy = 0;

			foreach (var c in sorted3) {
				c.gamePiece.transform.position = new Vector3 (7, 5 - (yy * .6f), 5 - (yy * .03f));
				yy++;
			}
		}
	}

	/// <summary>
	/// Same layout as AdjustCards, except that each bottom-hand card also tilts about z. Card k,
	/// counting from 0, tilts k + 1 degrees, so 10 cards run from 1 to 10 degrees.
	/// </summary>
	void AdjustCardsFanned(bool player4Only) {
		//Resize and readjust the cards to be show the player what has been played
		var lowerLeftV = Camera.main.ViewportToWorldPoint (new Vector3 (0, 0, 20));
		lowerLeftV.x += 1.15f;
		var lowerRightV = Camera.main.ViewportToWorldPoint (new Vector3 (1, 0, 20));

		diffV = lowerRightV - lowerLeftV;

		var cardsToAdjust4 = from c in player4Cards
							 where !(c.gamePiece.GetComponent <CardModel> ().isCardSent) && !(c.gamePiece.GetComponent <CardModel> ().isCardPlayed)
							 orderby c.suit, c.value
		select c;

		List <Card> sorted4 = cardsToAdjust4.ToList ();

		int xx = 0;
		int cardCount = sorted4.Count;
		float overlapFactor = diffV.x / cardCount;

		if (overlapFactor > 2) {
			overlapFactor = 2;
		} else if (overlapFactor < 0.25) {
			overlapFactor = 0.25f;
		}

		//Calculate the rotation:
		float arc = 20;
		int nbObjects = sorted4.Count;
		float angleStep = arc / nbObjects;
		float originAngle = -1 * (arc / 2);
		int yyy = 0;
		float angle = 0;

		foreach (var c in sorted4) {

			c.gamePiece.transform.position = new Vector3 (lowerLeftV.x + (xx * overlapFactor), lowerLeftV.y, 5 - (xx * .03f));
			c.gamePiece.transform.rotation = new Quaternion (0, 180, 0, 1);





			yyy = yyy + 1;
			angle = originAngle + yyy * angleStep;

			// Rotate runs after the base rotation is set and defaults to local space, so the tilt
			// is relative to the flipped card and does not build up across calls.
			c.gamePiece.transform.Rotate(0f, 0f, yyy);
			var sr = c.gamePiece.GetComponentsInChildren<SpriteRenderer>();
			var filter = sr[0].gameObject.GetComponent<ColorMatrixFilter>();
			if (filter != null) {
				Destroy(filter);
			}

			xx++;
		}

		if (player4Only == false) {
			var cardsToAdjust1 = from c in player1Cards
								 where !(c.gamePiece.GetComponent <CardModel> ().isCardSent) && !(c.gamePiece.GetComponent <CardModel> ().isCardPlayed)
				orderby c.suit, c.value
								 select c;

			List <Card> sorted1 = cardsToAdjust1.ToList ();

			int yy = 0;

			foreach (var c in sorted1) {
				c.gamePiece.transform.position = new Vector3 (-7, 5 - (yy * .6f), 5 - (yy * .03f));
				yy++;
			}

			var cardsToAdjust2 = from c in player2Cards
								 where !(c.gamePiece.GetComponent <CardModel> ().isCardSent) && !(c.gamePiece.GetComponent <CardModel> ().isCardPlayed)
								 orderby c.suit, c.value
								 select c;

			List <Card> sorted2 = cardsToAdjust2.ToList ();

			yy = 0;

			foreach (var c in sorted2) {
				c.gamePiece.transform.position = new Vector3 (-4 + (yy * .6f), 5, 5 - (yy * .03f));
				yy++;
			}

			var cardsToAdjust3 = from c in player3Cards
								 where !(c.gamePiece.GetComponent <CardModel> ().isCardSent) && !(c.gamePiece.GetComponent <CardModel> ().isCardPlayed)
								 orderby c.suit, c.value
								 select c;

			List <Card> sorted3 = cardsToAdjust3.ToList ();

			yy = 0;

			foreach (var c in sorted3) {
				c.gamePiece.transform.position = new Vector3 (7, 5 - (yy * .6f), 5 - (yy * .03f));
				yy++;
			}
		}
	}

	/// <summary>
	/// currentSequence lists seats in play order for the first trick, and index 0 leads. tricksA
	/// counts tricks won by seats 0 and 2, tricksB by seats 1 and 3.
	/// </summary>
	IEnumerator PlayShoe(int[] currentSequence) {
		int[] newSequence = currentSequence;
		int tricksA = 0;
		int tricksB = 0;

		//The kitty counts as the first book of the bidding team, which leads the first trick
		if (currentSequence [0] == 0 || currentSequence [0] == 2) {
			tricksA++;
		} else {
			tricksB++;
		};

		TeamATricks.text = string.Empty;
		TeamBTricks.text = string.Empty;
		isFirstPlay = true;

		// At most 12 tricks. The loop exits early when IsThrownIn is already set before a trick
		// starts, or when the set check below sets it.
		for (int j = 0; j < 12; j++) {
			//Break out of loop if the summary has been invoked
			if (IsThrownIn == true) {
				break;
			}
			// playercards is indexed by seat, as the lead lookup playercards[newSequence[0]]
			// shows. Clearing it keeps the previous trick's cards out of the new trick.
			playercards [0] = null;
			playercards [1] = null;
			playercards [2] = null;
			playercards [3] = null;
			for (int i = 0; i < 4; i++) {
				// i is the position within the trick, and newSequence[i] is the seat playing at
				// that position. Seats 0 and 1 pause 1 second after playing. Seat 2 pauses 0.3
				// seconds, or 1 second when it plays last.
				switch (newSequence [i]) {
				case 0:
					DetermineBestCard (0, newSequence, i);
					yield return new WaitForSeconds (1.0f);
					break;
				case 1:
					DetermineBestCard (1, newSequence, i);
					yield return new WaitForSeconds (1.0f);
					break;
				case 2:
					DetermineBestCard (2, newSequence, i);
					if (i == 3) {
						yield return new WaitForSeconds (1.0f);
					} else {
						yield return new WaitForSeconds (.3f);
					}
					break;
				case 3:
					// The query is lazy, so each Count or Where call rereads the current played
					// and sent flags.
					var current4hand = from p in player4Cards
						where p.gamePiece.GetComponent<CardModel>().isCardPlayed == false 
						&& p.gamePiece.GetComponent<CardModel>().isCardSent == false
						select p;

					foreach(var c in current4hand) {
						c.gamePiece.GetComponent<CardModel>().CanPlay = true;
					}

					// When seat 3 does not lead and holds the led suit, cards of every other suit
					// are greyed and marked unplayable. If seat 3 leads or is void in the led
					// suit, all its cards stay playable.
					if (i > 0) {
						var count = current4hand.Count(s => s.suit == playercards[newSequence[0]].suit);
						if (count > 0) {
							foreach(var c in current4hand.Where(s => s.suit != playercards[newSequence[0]].suit)) {
								var sr = c.gamePiece.GetComponentsInChildren<SpriteRenderer>();
								var filter = sr[0].GetComponent<ColorMatrixFilter>() ?? sr[0].gameObject.AddComponent<ColorMatrixFilter>();

								ColorMatrixFilterAdjustment adjustment = new ColorMatrixFilterAdjustment();
								adjustment.type = ColorMatrixAdjustmentType.TINT;
								adjustment.colorValue = Color.gray;					
								filter.adjustments.Add(adjustment);

								c.gamePiece.GetComponent<CardModel>().CanPlay = false;
							}
						}
					}

					//Sets a field will be be used to set if mousedown is acceptable for card selection
					AllowCardUp = false;


					//Remembers the mouse position so that the card just played is not picked up again by the
					//same mouse movement
					MousePositionAfterPlay = Input.mousePosition;

					//Sets a flag which the user card code usses to set if player 4 hand should be enabled or not
					IsPlayer4HandEnabled = true;
					// Records seat 3's position in this trick for the user card code.
					Player4Sequence = i;

					//Waits for the user to select and play
					yield return StartCoroutine(WaitForUserCardPlay());
					break;
				}
			}

			// This check runs only after all four positions have played, so every playercards
			// entry is filled. isFirstPlay stays true until some trick contains trump.
			if (isFirstPlay == true) {
				//Clear is first play once a trump card has been played in the trick
				if (playercards[0].suit == trumpSuit || playercards[1].suit == trumpSuit || playercards[2].suit == trumpSuit || playercards[3].suit == trumpSuit) 
				{
					isFirstPlay = false;
				}
			} 

			//Determine who won the trick and move the cards off the screen
			int winPlayer = DetermineWinner (newSequence, isLow, isNo, 3);
			// DetermineWinner returns a seat index, and sequence[winPlayer] becomes the play order
			// for the next trick, so the winner leads.
			playertricks [winPlayer]++;
			playedCard_user = null;

			//Save the sequence
			shoeSequence.Add (newSequence);
			// shoeSequence keeps the array reference for the trick just played, before newSequence
			// is replaced.
			newSequence = sequence [winPlayer];

			// The trick's cards were flagged as played when they were played, so the hand is relaid
			// without them.
			AdjustCards (false);

			//Move the cards off of the screen and mark them as played
			foreach (Card c in playercards) {
				// Cards are reset to the origin with no rotation and then animated off-screen by
				// team. Entries 0–2 are deactivated, while entry 3 stays active during its tween.
				c.gamePiece.transform.position = new Vector3 (0, 0, 0);
				c.gamePiece.transform.rotation = Quaternion.identity;
				c.gamePiece.GetComponent<CardModel> ().isCardPlayed = true;
			}

			yield return new WaitForSeconds (.5f);
			// Tricks won by seats 0 and 2 go into tricksA, shown as "Them". Tricks won by seats 1
			// and 3 go into tricksB, shown as "Us".
			if (winPlayer == 0 || winPlayer == 2) {
				tricksA++;
				for (int i = 0; i < 4; i++) {
					if (i != 3) {
						playercards[i].gamePiece.SetActive(false);
					}
					LeanTween.moveLocalX (playercards [i].gamePiece, -20f, .5f);
				}
			} else {
				tricksB++;
				for (int i = 0; i < 4; i++) {
					LeanTween.rotate (playercards [i].gamePiece, new Vector3(180f, 30f, 0), .5f);
					if (i != 3) {
						playercards[i].gamePiece.SetActive(false);
					}
					LeanTween.moveLocalY (playercards [i].gamePiece, 50f, 1.5f);
				}
			}

			TeamATricks.text = "Them: " + tricksA;
			TeamBTricks.text = "Us: " + tricksB;
			yield return new WaitForSeconds (2);

			//Capture the last set of plays
			Card[] currentCards = new Card[4];
			int i2 = 0;
			foreach(Card card in playercards) {
				currentCards[i2] = card;
				i2++;
			}

			shoePlay.Add(currentCards);

			//No need to play out the rest of the tricks if player has lost the bid
			if (CheckIfSet () == true && BidOptions.IsBidSet == false)
			{
				// Once CheckIfSet reports true while BidOptions.IsBidSet is false, play stops.
				// replayRightMax takes the zero-based index of the last trick played.
				IsThrownIn = true;
				replayRightMax = j;

				break;
			}

		}



		yield return null;
	}

	/// <summary>
	/// Increments totalTricks and lays out seat 3's unplayed, unsent cards in suit and value order
	/// along y = -5, stepping 0.6 from x = -4.
	/// </summary>
	void ShiftCards() {
		//Shift Player 4s cards and lay out the cards still in hand
		totalTricks++;
		var current4hand = from p in player4Cards
						   where p.gamePiece.GetComponent<CardModel>().isCardPlayed == false
						   && p.gamePiece.GetComponent<CardModel>().isCardSent == false
						   orderby p.suit, p.value
						   select p;

		var list4hand = current4hand.ToList ();

		// The loop expects exactly 12 - totalTricks cards to remain; a shorter list fails on
		// indexing. For example, with totalTricks at 3, nine cards are placed and the last sits at
		// x = 0.8.
		for (int i = 0; i < 12 - totalTricks; i++) {
			list4hand [i].gamePiece.transform.position = new Vector3(-4 + (i * .6f), -5, 5 - (i * .03f));
		}
	}
}
