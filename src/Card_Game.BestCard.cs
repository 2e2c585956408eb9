/*
 * Picks and plays a card for a computer seat (0, 1 or 2) in the current trick, as one method of
 * the partial Card_Game class. When sequenceIndex is above zero the seat is following. It filters
 * its hand down to cards not yet played or sent, reads the lead card from playercards, and for the
 * third and fourth positions asks DetermineWinner which seat holds the trick. It then walks a
 * fixed chain of preferences that depends on its position and on isLow. When sequenceIndex is zero
 * the seat leads, guided by winningBid, earlier tricks in shoePlay and shoeSequence, hasPlayedOff,
 * and the ChooseSafeLead and ChooseTopCardLead helpers. The chosen card is played through its
 * CardModel and stored in playercards[player], where seats that play later in the trick find it.
 */
using System.Collections.Generic;
using UnityEngine;
using System.Linq;
using System;

public partial class Card_Game : MonoBehaviour
{
    /// <summary>
    /// sequenceIndex is this seat's position in currentSequence, which lists seat numbers in play
    /// order: 0 means it leads, 1 to 3 mean it follows. currentSequence[0] is therefore the leader,
    /// and currentSequence[1] is the seat two places before the fourth player.
    /// </summary>
    private void DetermineBestCard(int player, int[] currentSequence, int sequenceIndex)
	{
		// card stays null until a branch picks one. Several branches test for null afterwards and
		// fall back to a wider choice.
		Card card = null;
		// playableCards will hold the seat's cards whose CardModel is marked neither played nor
		// sent. followSuitCards is the part of that list in the lead card's suit.
		List<Card> playableCards = new List<Card>();
		List<Card> followSuitCards = new List<Card>();
		if (sequenceIndex > 0)
		{
			// The leader's card is read from playercards under the leader's seat number, where the
			// earlier call for that seat stored it.
			Card leadPlayerCard = playercards[currentSequence[0]];
			// Seat 0 reads player1Cards, seat 1 reads player2Cards and seat 2 reads player3Cards.
			// Any other seat leaves both lists empty.
			switch (player)
			{
			case 0:
				playableCards = player1Cards.Where(s => !s.gamePiece.GetComponent<CardModel>().isCardPlayed && !s.gamePiece.GetComponent<CardModel>().isCardSent).ToList();
				followSuitCards = playableCards.Where(s => s.gamePiece.GetComponent<CardModel>().suit == leadPlayerCard.suit).ToList();
				break;
			case 1:
				playableCards = player2Cards.Where(s => !s.gamePiece.GetComponent<CardModel>().isCardPlayed && !s.gamePiece.GetComponent<CardModel>().isCardSent).ToList();
				followSuitCards = playableCards.Where(s => s.gamePiece.GetComponent<CardModel>().suit == leadPlayerCard.suit).ToList();
				break;
			case 2:
				playableCards = player3Cards.Where(s => !s.gamePiece.GetComponent<CardModel>().isCardPlayed && !s.gamePiece.GetComponent<CardModel>().isCardSent).ToList();
				followSuitCards = playableCards.Where(s => s.gamePiece.GetComponent<CardModel>().suit == leadPlayerCard.suit).ToList();
				break;
			}
			// With isLow set, each position below mirrors the later block without isLow, with the
			// sort directions mostly swapped: where one side takes the highest card of a group,
			// the other takes the lowest.
			if (isLow)
			{
				switch (sequenceIndex)
				{
				case 1:
				{
					// Second to play. When the lead card is trump and isFirstPlay is set, a follow
					// card above the lead comes first, and the highest such card is taken.
					if (trumpSuit == leadPlayerCard.suit && trumpSuit.HasValue && isFirstPlay && followSuitCards.Where(l => l.value > leadPlayerCard.value).Any())
					{
						card = (from l in followSuitCards
							where l.value > leadPlayerCard.value
							orderby l.value descending
							select l).FirstOrDefault();
					}
					else if (trumpSuit == leadPlayerCard.suit && trumpSuit.HasValue && isFirstPlay && followSuitCards.Where(l => l.value < leadPlayerCard.value).Any())
					{
						// With two or more follow cards under the lead, the highest of them is
						// kept. With exactly one, the ascending sort simply returns it. Example:
						// lead 9 and follow cards 3 and 7 give 7.
						if (followSuitCards.Where(l => l.value < leadPlayerCard.value).Count() > 1)
						{
							card = (from l in followSuitCards
								where l.value < leadPlayerCard.value
								orderby l.value descending
								select l).FirstOrDefault();
						}
						else
						{
							card = (from l in followSuitCards
								where l.value < leadPlayerCard.value
								orderby l.value ascending
								select l).FirstOrDefault();
						}
					}
					else if (followSuitCards.Where(l => l.value < leadPlayerCard.value).Any())
					{
						// No trump-lead rule applied. The lowest follow card under the lead is
						// taken first, and failing that the highest follow card above it.
						card = (from l in followSuitCards
							where l.value < leadPlayerCard.value
							orderby l.value ascending
							select l).FirstOrDefault();
					}
					else if (followSuitCards.Where(l => l.value > leadPlayerCard.value).Any())
					{
						card = (from l in followSuitCards
							where l.value > leadPlayerCard.value
							orderby l.value descending
							select l).FirstOrDefault();
					}
					else if (playableCards.Where(l => l.suit == trumpSuit).Any())
					{
						// The seat holds trump but no usable follow card. If hasPlayedOff is true
						// for the lead suit and false for trump at the seat that plays third, a
						// middle trump is played. Otherwise the highest trump is played.
						if (hasPlayedOff(leadPlayerCard.suit, currentSequence[2]) && !hasPlayedOff(trumpSuit.Value, currentSequence[2]))
						{
							// Example: trumps 2, 4, 6, 9 and 11 give middleIndex 5 / 2 = 2, so the
							// ascending sort picks 6. With four trumps 3, 5, 8 and 10 it picks 8.
							// With two or fewer trumps the highest is taken instead.
							int middleIndex = playableCards.Where(s => s.suit == trumpSuit).Count() / 2;
							card = ((playableCards.Where(s => s.suit == trumpSuit).Count() > 2) ? playableCards.Where(s => s.suit == trumpSuit).OrderBy(v => v.value).ElementAt(middleIndex) : playableCards.Where(s => s.suit == trumpSuit).OrderByDescending(v => v.value).FirstOrDefault());
						}
						else
						{
							card = (from s in playableCards
								where s.suit == trumpSuit
								orderby s.value descending
								select s).FirstOrDefault();
						}
						// Each branch reached once followSuitCards offered nothing passes the lead
						// suit and this seat to PlayedOffSuit.
						PlayedOffSuit(leadPlayerCard.suit, player);
					}
					else
					{
						// No follow card and no trump. With isNo set and a BJ or LJ card held, the
						// first such card is played. Otherwise the highest card outside both trump
						// and the lead suit is played.
						card = ((!isNo || !playableCards.Where(l => l.suit == Card.SuitDefinitions.BJ || l.suit == Card.SuitDefinitions.LJ).Any()) ? (from s in playableCards
							where s.suit != trumpSuit && s.suit != leadPlayerCard.suit
							orderby s.value descending
							select s).FirstOrDefault() : playableCards.Where(l => l.suit == Card.SuitDefinitions.BJ || l.suit == Card.SuitDefinitions.LJ).FirstOrDefault());
						PlayedOffSuit(leadPlayerCard.suit, player);
					}
					// PlayCard receives the seat and its position in the trick.
					card.gamePiece.GetComponent<CardModel>().PlayCard(player, sequenceIndex);
					playercards[player] = card;
					break;
				}
				case 2:
				{
					// Third to play. DetermineWinner gets 1 here and 2 for the fourth position.
					// The seat it returns indexes playercards to read the card that currently
					// holds the trick.
					int winPlayer = DetermineWinner(currentSequence, isLow: true, isNo, 1);
					if (followSuitCards.Any())
					{
						if (playercards[winPlayer].suit == leadPlayerCard.suit)
						{
							// The leader holds the trick. KnownCardsBetter, given the follow cards
							// and the winning card, decides: a result of 1 or less plays the
							// highest follow card, and anything more plays the lowest.
							if (winPlayer == currentSequence[0])
							{
								card = ((KnownCardsBetter(followSuitCards, playercards[winPlayer]) <= 1) ? (from v in followSuitCards
									orderby v.value descending
									select v).FirstOrDefault() : (from v in followSuitCards
									orderby v.value
									select v).FirstOrDefault());
							}
							else
							{
								// The second seat holds the trick. Start from the lowest follow
								// card, and if even that is above the winning card, switch to the
								// highest. Example: winning 8 with follow cards 9 and 12 gives 12.
								card = (from v in followSuitCards
									orderby v.value
									select v).FirstOrDefault();
								if (card.value > playercards[winPlayer].value)
								{
									card = (from v in followSuitCards
										orderby v.value descending
										select v).FirstOrDefault();
								}
							}
						}
						else
						{
							// The winning card is off the lead suit, so the highest follow card is
							// played.
							card = (from v in followSuitCards
								orderby v.value descending
								select v).FirstOrDefault();
						}
					}
					else
					{
						if (currentSequence[0] == winPlayer)
						{
							// hasPlayedOff is read for currentSequence[3], the seat that plays
							// last. If it is true for the lead suit and false for trump, the
							// lowest trump is played, or the highest non-trump when no trump is
							// held.
							if (!isNo && hasPlayedOff(leadPlayerCard.suit, currentSequence[3]) && !hasPlayedOff(trumpSuit.Value, currentSequence[3]))
							{
								if (playableCards.Where(s => s.suit == trumpSuit).Any())
								{
									card = (from s in playableCards
										where s.suit == trumpSuit
										orderby s.value
										select s).FirstOrDefault();
								}
								else if (playableCards.Where(s => s.suit != trumpSuit).Any())
								{
									card = (from s in playableCards
										where s.suit != trumpSuit
										orderby s.value descending
										select s).FirstOrDefault();
								}
							}
							else if (isNo && playableCards.Where(l => l.suit == Card.SuitDefinitions.BJ || l.suit == Card.SuitDefinitions.LJ).Any())
							{
								card = playableCards.Where(l => l.suit == Card.SuitDefinitions.BJ || l.suit == Card.SuitDefinitions.LJ).FirstOrDefault();
							}
							else if (playableCards.Where(s => s.suit != trumpSuit).Any())
							{
								card = (from s in playableCards
									where s.suit != trumpSuit
									orderby s.value descending
									select s).FirstOrDefault();
							}
						}
						else if (playercards[winPlayer].suit == trumpSuit && playableCards.Where(s => s.suit == trumpSuit && s.value < playercards[winPlayer].value).Any())
						{
							// The winning card is trump: the highest trump still under its value
							// is played.
							card = (from s in playableCards
								where s.suit == trumpSuit && s.value < playercards[winPlayer].value
								orderby s.value descending
								select s).FirstOrDefault();
						}
						else if (playercards[winPlayer].suit != trumpSuit && playableCards.Where(s => s.suit == trumpSuit).Any())
						{
							// The winning card is not trump and this seat holds trump: the highest
							// trump is played.
							card = (from s in playableCards
								where s.suit == trumpSuit
								orderby s.value descending
								select s).FirstOrDefault();
						}
						else
						{
							if (isNo && playableCards.Where(l => l.suit == Card.SuitDefinitions.BJ || l.suit == Card.SuitDefinitions.LJ).Any())
							{
								card = playableCards.Where(l => l.suit == Card.SuitDefinitions.BJ || l.suit == Card.SuitDefinitions.LJ).FirstOrDefault();
							}
							else
							{
								card = (from s in playableCards
									where s.suit != trumpSuit
									orderby s.value descending
									select s).FirstOrDefault();
							}
						}
						// A path that found nothing, such as a hand of only trump where a
						// non-trump was wanted, ends on the highest playable card of any suit.
						if (card == null)
						{
							card = (from v in playableCards
								orderby v.value descending
								select v).FirstOrDefault();
						}
						PlayedOffSuit(leadPlayerCard.suit, player);
					}
					card.gamePiece.GetComponent<CardModel>().PlayCard(player, sequenceIndex);
					playercards[player] = card;
					break;
				}
				case 3:
				{
					// Fourth to play. DetermineWinner now covers the three cards already down.
					int winPlayer = DetermineWinner(currentSequence, isLow: true, isNo, 2);
					if (followSuitCards.Any())
					{
						if (playercards[winPlayer].suit == leadPlayerCard.suit)
						{
							// The seat two places earlier holds the trick with a lead-suit card,
							// so the highest follow card is played.
							if (winPlayer == currentSequence[1])
							{
								card = (from v in followSuitCards
									orderby v.value descending
									select v).FirstOrDefault();
							}
							else
							{
								// Another seat holds it. The highest follow card under the winning
								// value is played if one exists, otherwise the highest above it.
								// Example: winning 10 with 4, 7 and 12 gives 7. With only 12 and
								// 13 it gives 13.
								card = (followSuitCards.Where(s => s.value < playercards[winPlayer].value).Any() ? (from s in followSuitCards
									where s.value < playercards[winPlayer].value
									orderby s.value descending
									select s).FirstOrDefault() : (from s in followSuitCards
									where s.value > playercards[winPlayer].value
									orderby s.value descending
									select s).FirstOrDefault());
							}
						}
						else
						{
							// The winning card is off the lead suit: the highest follow card is
							// played.
							card = (from v in followSuitCards
								orderby v.value descending
								select v).FirstOrDefault();
						}
					}
					else
					{
						// Cannot follow while the seat two places earlier holds the trick. A BJ or
						// LJ card under isNo comes first, then the highest non-trump, then the
						// highest trump.
						if (currentSequence[1] == winPlayer)
						{
							if (isNo && playableCards.Where(l => l.suit == Card.SuitDefinitions.BJ || l.suit == Card.SuitDefinitions.LJ).Any())
							{
								card = playableCards.Where(l => l.suit == Card.SuitDefinitions.BJ || l.suit == Card.SuitDefinitions.LJ).FirstOrDefault();
							}
							else if (playableCards.Where(s => s.suit != trumpSuit).Any())
							{
								card = (from s in playableCards
									where s.suit != trumpSuit
									orderby s.value descending
									select s).FirstOrDefault();
							}
							else
							{
								card = (from s in playableCards
									where s.suit == trumpSuit
									orderby s.value descending
									select s).FirstOrDefault();
							}
						}
						else
						{
							// Another seat holds the trick. A BJ or LJ card under isNo still comes
							// first, and only then do the trump comparisons against the winning
							// card apply.
							if (isNo && playableCards.Where(l => l.suit == Card.SuitDefinitions.BJ || l.suit == Card.SuitDefinitions.LJ).Any())
							{
								card = playableCards.Where(l => l.suit == Card.SuitDefinitions.BJ || l.suit == Card.SuitDefinitions.LJ).FirstOrDefault();
							}
							else if (playercards[winPlayer].suit == trumpSuit && playableCards.Where(s => s.suit == trumpSuit && s.value < playercards[winPlayer].value).Any())
							{
								// The winning card is trump: the highest trump under its value is
								// played.
								card = (from s in playableCards
									where s.suit == trumpSuit && s.value < playercards[winPlayer].value
									orderby s.value descending
									select s).FirstOrDefault();
							}
							else if (playercards[winPlayer].suit != trumpSuit)
							{
								// The winning card is not trump: the highest trump is played, or
								// the highest card of any suit when no trump is held.
								if (playableCards.Where(s => s.suit == trumpSuit).Any())
								{
									card = (from s in playableCards
										where s.suit == trumpSuit
										orderby s.value descending
										select s).FirstOrDefault();
								}
								else
								{
									card = (from v in playableCards
										orderby v.value descending
										select v).FirstOrDefault();
								}
							}
							else
							{
								// The winning card is trump and no lower trump is held. The
								// highest non-trump is played, or the highest card overall when
								// only trump is left.
								card = (from s in playableCards
									where s.suit != trumpSuit
									orderby s.value descending
									select s).FirstOrDefault() ?? playableCards.OrderByDescending(v => v.value).FirstOrDefault();
							}
						}
						PlayedOffSuit(leadPlayerCard.suit, player);
					}
					card.gamePiece.GetComponent<CardModel>().PlayCard(player, sequenceIndex);
					playercards[player] = card;
					break;
				}
				}
				// The isLow path ends here, so the block below runs only when isLow is false.
				return;
			}
			switch (sequenceIndex)
			{
			case 1:
			{
				// Second to play without isLow. On a trump lead with isFirstPlay set, the lowest
				// follow card under the lead comes first, then the highest above it.
				if (trumpSuit == leadPlayerCard.suit && trumpSuit.HasValue && isFirstPlay && followSuitCards.Where(l => l.value < leadPlayerCard.value).Any())
				{
					card = (from l in followSuitCards
						where l.value < leadPlayerCard.value
						orderby l.value
						select l).FirstOrDefault();
				}
				else if (trumpSuit == leadPlayerCard.suit && trumpSuit.HasValue && isFirstPlay && followSuitCards.Where(l => l.value > leadPlayerCard.value).Any())
				{
					card = (from l in followSuitCards
						where l.value > leadPlayerCard.value
						orderby l.value descending
						select l).FirstOrDefault();
				}
				else if (followSuitCards.Where(l => l.value > leadPlayerCard.value).Any())
				{
					// Otherwise the highest follow card above the lead is taken, then the lowest
					// under it.
					card = (from l in followSuitCards
						where l.value > leadPlayerCard.value
						orderby l.value descending
						select l).FirstOrDefault();
				}
				else if (followSuitCards.Where(l => l.value < leadPlayerCard.value).Any())
				{
					card = (from l in followSuitCards
						where l.value < leadPlayerCard.value
						orderby l.value
						select l).FirstOrDefault();
				}
				else if (playableCards.Where(l => l.suit == trumpSuit).Any())
				{
					// Same hasPlayedOff test on the seat that plays third as in the isLow block.
					// The choice now leans low, taking the lowest trump on the plain path.
					if (hasPlayedOff(leadPlayerCard.suit, currentSequence[2]) && !hasPlayedOff(trumpSuit.Value, currentSequence[2]))
					{
						int middleIndex = playableCards.Where(s => s.suit == trumpSuit).Count() / 2;
						// Here the middle is counted from the top. Four trumps 3, 5, 8 and 10 sort
						// to 10, 8, 5, 3, and index 2 gives 5, where the isLow block gives 8. With
						// two or fewer trumps the lowest is taken.
						card = ((playableCards.Where(s => s.suit == trumpSuit).Count() > 2) ? playableCards.Where(s => s.suit == trumpSuit).OrderByDescending(v => v.value).ElementAt(middleIndex) : playableCards.Where(s => s.suit == trumpSuit).OrderBy(v => v.value).FirstOrDefault());
					}
					else
					{
						card = (from s in playableCards
							where s.suit == trumpSuit
							orderby s.value
							select s).FirstOrDefault();
					}
					PlayedOffSuit(leadPlayerCard.suit, player);
				}
				else
				{
					// No follow card and no trump. A BJ or LJ card is played under isNo, otherwise
					// the lowest card outside both trump and the lead suit.
					card = ((!isNo || !playableCards.Where(l => l.suit == Card.SuitDefinitions.BJ || l.suit == Card.SuitDefinitions.LJ).Any()) ? (from s in playableCards
						where s.suit != trumpSuit && s.suit != leadPlayerCard.suit
						orderby s.value
						select s).FirstOrDefault() : playableCards.Where(l => l.suit == Card.SuitDefinitions.BJ || l.suit == Card.SuitDefinitions.LJ).FirstOrDefault());
					PlayedOffSuit(leadPlayerCard.suit, player);
				}
				card.gamePiece.GetComponent<CardModel>().PlayCard(player, sequenceIndex);
				playercards[player] = card;
				break;
			}
			case 2:
			{
				// Third to play without isLow. The winner is found the same way as in the isLow
				// block.
				int winPlayer = DetermineWinner(currentSequence, isLow: false, isNo, 1);
				if (followSuitCards.Any())
				{
					if (playercards[winPlayer].suit == leadPlayerCard.suit)
					{
						if (winPlayer == currentSequence[0])
						{
							// The leader holds the trick. A KnownCardsBetter result above 1 plays
							// the highest follow card, and anything else plays the lowest.
							card = ((KnownCardsBetter(followSuitCards, playercards[winPlayer]) > 1) ? (from v in followSuitCards
								orderby v.value descending
								select v).FirstOrDefault() : (from v in followSuitCards
								orderby v.value
								select v).FirstOrDefault());
						}
						else
						{
							// The second seat holds the trick. Try the highest follow card, and if
							// it is still under the winning value, drop to the lowest. Example:
							// winning 11 with follow cards 3 and 9 gives 3.
							card = (from v in followSuitCards
								orderby v.value descending
								select v).FirstOrDefault();
							if (card.value < playercards[winPlayer].value)
							{
								card = (from v in followSuitCards
									orderby v.value
									select v).FirstOrDefault();
							}
						}
					}
					else
					{
						// The winning card is off the lead suit: the lowest follow card is played.
						card = (from v in followSuitCards
							orderby v.value
							select v).FirstOrDefault();
					}
				}
				else
				{
					if (currentSequence[0] == winPlayer)
					{
						// When the last seat meets the hasPlayedOff test, the highest trump is
						// played, or the lowest non-trump when no trump is held.
						if (!isNo && hasPlayedOff(leadPlayerCard.suit, currentSequence[3]) && !hasPlayedOff(trumpSuit.Value, currentSequence[3]))
						{
							if (playableCards.Where(s => s.suit == trumpSuit).Any())
							{
								card = (from s in playableCards
									where s.suit == trumpSuit
									orderby s.value descending
									select s).FirstOrDefault();
							}
							else if (playableCards.Where(s => s.suit != trumpSuit).Any())
							{
								card = (from s in playableCards
									where s.suit != trumpSuit
									orderby s.value
									select s).FirstOrDefault();
							}
						}
						else if (isNo && playableCards.Where(l => l.suit == Card.SuitDefinitions.BJ || l.suit == Card.SuitDefinitions.LJ).Any())
						{
							card = playableCards.Where(l => l.suit == Card.SuitDefinitions.BJ || l.suit == Card.SuitDefinitions.LJ).FirstOrDefault();
						}
						else if (playableCards.Where(s => s.suit != trumpSuit).Any())
						{
							card = (from s in playableCards
								where s.suit != trumpSuit
								orderby s.value
								select s).FirstOrDefault();
						}
					}
					else if (playercards[winPlayer].suit == trumpSuit && playableCards.Where(s => s.suit == trumpSuit && s.value > playercards[winPlayer].value).Any())
					{
						// The winning card is trump: the lowest trump above its value is played.
						card = (from s in playableCards
							where s.suit == trumpSuit && s.value > playercards[winPlayer].value
							orderby s.value
							select s).FirstOrDefault();
					}
					else if (playercards[winPlayer].suit != trumpSuit && playableCards.Where(s => s.suit == trumpSuit).Any())
					{
						// The winning card is not trump and this seat holds trump: the lowest
						// trump is played.
						card = (from s in playableCards
							where s.suit == trumpSuit
							orderby s.value
							select s).FirstOrDefault();
					}
					else
					{
						if (isNo && playableCards.Where(l => l.suit == Card.SuitDefinitions.BJ || l.suit == Card.SuitDefinitions.LJ).Any())
						{
							card = playableCards.Where(l => l.suit == Card.SuitDefinitions.BJ || l.suit == Card.SuitDefinitions.LJ).FirstOrDefault();
						}
						else
						{
							card = (from s in playableCards
								where s.suit != trumpSuit
								orderby s.value
								select s).FirstOrDefault();
						}
					}
					// Nothing picked above: the lowest playable card of any suit is played.
					if (card == null)
					{
						card = (from v in playableCards
							orderby v.value
							select v).FirstOrDefault();
					}
					PlayedOffSuit(leadPlayerCard.suit, player);
				}
				card.gamePiece.GetComponent<CardModel>().PlayCard(player, sequenceIndex);
				playercards[player] = card;
				break;
			}
			case 3:
			{
				// Fourth to play without isLow.
				int winPlayer = DetermineWinner(currentSequence, isLow: false, isNo, 2);
				if (followSuitCards.Any())
				{
					if (playercards[winPlayer].suit == leadPlayerCard.suit)
					{
						if (winPlayer == currentSequence[1])
						{
							// The seat two places earlier holds the trick: the lowest follow card
							// is played.
							card = (from v in followSuitCards
								orderby v.value
								select v).FirstOrDefault();
						}
						else
						{
							// If no follow card is above the winner, the lowest one under it is
							// played. Otherwise the lowest one above it. Example: winning 9 with
							// 5, 10 and 13 gives 10.
							card = ((!followSuitCards.Where(s => s.value > playercards[winPlayer].value).Any()) ? (from s in followSuitCards
								where s.value < playercards[winPlayer].value
								orderby s.value
								select s).FirstOrDefault() : (from s in followSuitCards
								where s.value > playercards[winPlayer].value
								orderby s.value
								select s).FirstOrDefault());
						}
					}
					else
					{
						card = (from v in followSuitCards
							orderby v.value
							select v).FirstOrDefault();
					}
				}
				else
				{
					// Cannot follow while the seat two places earlier holds the trick. A BJ or LJ
					// card under isNo comes first, then the lowest non-trump, then the lowest
					// trump.
					if (currentSequence[1] == winPlayer)
					{
						if (isNo && playableCards.Where(l => l.suit == Card.SuitDefinitions.BJ || l.suit == Card.SuitDefinitions.LJ).Any())
						{
							card = playableCards.Where(l => l.suit == Card.SuitDefinitions.BJ || l.suit == Card.SuitDefinitions.LJ).FirstOrDefault();
						}
						else if (playableCards.Where(s => s.suit != trumpSuit).Any())
						{
							card = (from s in playableCards
								where s.suit != trumpSuit
								orderby s.value
								select s).FirstOrDefault();
						}
						else
						{
							card = (from s in playableCards
								where s.suit == trumpSuit
								orderby s.value
								select s).FirstOrDefault();
						}
					}
					else
					{
						if (isNo && playableCards.Where(l => l.suit == Card.SuitDefinitions.BJ || l.suit == Card.SuitDefinitions.LJ).Any())
						{
							card = playableCards.Where(l => l.suit == Card.SuitDefinitions.BJ || l.suit == Card.SuitDefinitions.LJ).FirstOrDefault();
						}
						else if (playercards[winPlayer].suit == trumpSuit && playableCards.Where(s => s.suit == trumpSuit && s.value > playercards[winPlayer].value).Any())
						{
							// The winning card is trump: the lowest trump above it is played.
							card = (from s in playableCards
								where s.suit == trumpSuit && s.value > playercards[winPlayer].value
								orderby s.value
								select s).FirstOrDefault();
						}
						else if (playercards[winPlayer].suit != trumpSuit)
						{
							// The winning card is not trump: the lowest trump is played, or the
							// lowest card overall when no trump is held.
							if (playableCards.Where(s => s.suit == trumpSuit).Any())
							{
								card = (from s in playableCards
									where s.suit == trumpSuit
									orderby s.value
									select s).FirstOrDefault();
							}
							else
							{
								card = (from v in playableCards
									orderby v.value
									select v).FirstOrDefault();
							}
						}
						else
						{
							// The winning card is trump and no higher trump is held. The lowest
							// non-trump is played, or the lowest card overall when only trump is
							// left.
							card = (from s in playableCards
								where s.suit != trumpSuit
								orderby s.value
								select s).FirstOrDefault() ?? playableCards.OrderBy(v => v.value).FirstOrDefault();
						}
					}
					PlayedOffSuit(leadPlayerCard.suit, player);
				}
				card.gamePiece.GetComponent<CardModel>().PlayCard(player, sequenceIndex);
				playercards[player] = card;
				break;
			}
			}
			// Following is finished. The code below runs only when this seat leads.
			return;
		}
		// Leading. The catch below covers exceptions raised while choosing, such as from
		// trumpSuit.Value when no trump is set. In that case the fallback picks a card with
		// includeTrump set to true.
		try
		{
			switch (player)
			{
			case 0:
				{
					playableCards = player1Cards.Where(s => !s.gamePiece.GetComponent<CardModel>().isCardPlayed && !s.gamePiece.GetComponent<CardModel>().isCardSent).ToList();
					// Under isNo, when any card outside BJ and LJ remains, the lead is chosen only
					// from those cards.
					if (isNo && playableCards.Where(j => j.suit != Card.SuitDefinitions.BJ && j.suit != Card.SuitDefinitions.LJ).Any())
					{
						List<Card> nonJokerCards = playableCards.Where(j => j.suit != Card.SuitDefinitions.BJ && j.suit != Card.SuitDefinitions.LJ).ToList();
						Card.SuitDefinitions? lastPartnerPlay = null;
						// shoePlay and shoeSequence are read as parallel lists. Entry i holds a
						// trick's Card[] and its int[] seat order, so element 0 of each is that
						// trick's led card and its leader.
						if (shoePlay.Count > 0)
						{
							// Seat 2 is the partner of seat 0, i.e. player + 2. The scan looks for
							// a trick that seat led and takes the suit of its first card, from the
							// most recent such trick.
							if (winningBid.indexPlayer == 2)
							{
								for (int i = shoePlay.Count - 1; i >= 0; i--)
								{
									if (((int[])shoeSequence[i])[0] == winningBid.indexPlayer)
									{
										lastPartnerPlay = ((Card[])shoePlay[i])[0].suit;
										break;
									}
								}
							}
							if (lastPartnerPlay.HasValue)
							{
								// ChooseSafeLead is first limited to the partner's last led suit.
								// A null result counts as no pick, so the search widens to all of
								// nonJokerCards.
								card = ChooseSafeLead(nonJokerCards.Where(s => s.suit == lastPartnerPlay).ToList(), includeTrump: false, player);
							}
							if (card == null)
							{
								card = ChooseSafeLead(nonJokerCards, includeTrump: false, player);
							}
						}
						else
						{
							// With no trick recorded yet, seat 0 uses ChooseTopCardLead here.
							// Seats 1 and 2 use ChooseSafeLead in the same spot.
							card = ChooseTopCardLead(nonJokerCards, includeTrump: false, player);
						}
					}
					else
					{
						// This seat won the bid. If hasPlayedOff is true for trump at both seats 1
						// and 3, trump is kept out of the lead. Failing that, two or more trumps
						// allow a trump lead.
						if (trumpSuit.HasValue && winningBid.indexPlayer == player)
						{
							int trumpCount = playableCards.Where(s => s.suit == trumpSuit).Count();
							if (playableCards.Where(s => s.suit == trumpSuit).Any() && !isNo && hasPlayedOff(trumpSuit.Value, 1) && hasPlayedOff(trumpSuit.Value, 3))
							{
								card = ChooseSafeLead(playableCards, includeTrump: false, player);
							}
							else if (trumpCount >= 2)
							{
								card = ChooseSafeLead(playableCards, includeTrump: true, player);
							}
						}
						else if (trumpSuit.HasValue && winningBid.indexPlayer == 2)
						{
							// Seat 2 won the bid. The same test on seats 1 and 3 applies, but a
							// single trump is enough to allow a trump lead.
							if (playableCards.Where(s => s.suit == trumpSuit).Any() && !isNo && hasPlayedOff(trumpSuit.Value, 1) && hasPlayedOff(trumpSuit.Value, 3))
							{
								card = ChooseSafeLead(playableCards, includeTrump: false, player);
							}
							else if (playableCards.Where(s => s.suit == trumpSuit).Any())
							{
								card = ChooseSafeLead(playableCards, includeTrump: true, player);
							}
						}
						// Still no card: a safe lead among non-trump cards is tried first, then a
						// top-card lead over the whole hand.
						if (card == null)
						{
							card = ChooseSafeLead(playableCards.Where(s => s.suit != trumpSuit).ToList(), includeTrump: false, player);
							if (card == null)
							{
								card = ChooseTopCardLead(playableCards, includeTrump: false, player);
							}
						}
					}
					break;
				}
			case 1:
				{
					playableCards = player2Cards.Where(s => !s.gamePiece.GetComponent<CardModel>().isCardPlayed && !s.gamePiece.GetComponent<CardModel>().isCardSent).ToList();
					if (isNo && playableCards.Where(j => j.suit != Card.SuitDefinitions.BJ && j.suit != Card.SuitDefinitions.LJ).Any())
					{
						List<Card> nonJokerCards = playableCards.Where(j => j.suit != Card.SuitDefinitions.BJ && j.suit != Card.SuitDefinitions.LJ).ToList();
						Card.SuitDefinitions? lastPartnerPlay = null;
						if (shoePlay.Count > 0)
						{
							// Seat 3 is the partner checked for seat 1.
							if (winningBid.indexPlayer == 3)
							{
								// As for seats 0 and 2, this loop stops at the most recent trick
								// led by the partner.
								for (int i = shoePlay.Count - 1; i >= 0; i--)
								{
									if (((int[])shoeSequence[i])[0] == winningBid.indexPlayer)
									{
										lastPartnerPlay = ((Card[])shoePlay[i])[0].suit;
									}
									if (lastPartnerPlay.HasValue)
									{
										break;
									}
								}
							}
							if (lastPartnerPlay.HasValue)
							{
								card = ChooseSafeLead(nonJokerCards.Where(s => s.suit == lastPartnerPlay).ToList(), includeTrump: false, player);
							}
							if (card == null)
							{
								card = ChooseSafeLead(nonJokerCards, includeTrump: false, player);
							}
						}
						else
						{
							card = ChooseSafeLead(nonJokerCards, includeTrump: false, player);
						}
					}
					else
					{
						// This seat won the bid. Here the hasPlayedOff test looks at seats 0 and
						// 2, the seats outside the pair of 1 and 3.
						if (trumpSuit.HasValue && winningBid.indexPlayer == player)
						{
							int trumpCount = playableCards.Where(s => s.suit == trumpSuit).Count();
							if (playableCards.Where(s => s.suit == trumpSuit).Any() && !isNo && hasPlayedOff(trumpSuit.Value, 0) && hasPlayedOff(trumpSuit.Value, 2))
							{
								card = ChooseSafeLead(playableCards, includeTrump: false, player);
							}
							else if (trumpCount >= 2)
							{
								card = ChooseSafeLead(playableCards, includeTrump: true, player);
							}
						}
						else if (trumpSuit.HasValue && winningBid.indexPlayer == 3)
						{
							// Seat 3 won the bid and hasPlayedOff is true for trump at seats 0 and
							// 2. The lead then follows seat 3's most recent led suit when one is
							// found.
							if (!isNo && hasPlayedOff(trumpSuit.Value, 0) && hasPlayedOff(trumpSuit.Value, 2))
							{
								Card.SuitDefinitions? lastPartnerPlay = null;
								if (shoePlay.Count > 0)
								{
									// This is always true here, because the enclosing branch
									// already required winningBid.indexPlayer == 3.
									if (winningBid.indexPlayer == 3)
									{
										for (int i = shoePlay.Count - 1; i >= 0; i--)
										{
											if (((int[])shoeSequence[i])[0] == winningBid.indexPlayer)
											{
												lastPartnerPlay = ((Card[])shoePlay[i])[0].suit;
											}
											if (lastPartnerPlay.HasValue)
											{
												break;
											}
										}
									}
									if (lastPartnerPlay.HasValue)
									{
										// This search draws from playableCards, BJ and LJ
										// included, not from a list filtered by suit type.
										card = ChooseSafeLead(playableCards.Where(s => s.suit == lastPartnerPlay).ToList(), includeTrump: false, player);
									}
									if (card == null)
									{
										// The seat argument is the literal 1, which matches player
										// in this case.
										card = ChooseTopCardLead(playableCards.Where(s => s.suit != trumpSuit).ToList(), includeTrump: false, 1);
									}
									if (card == null)
									{
										card = ChooseTopCardLead(playableCards, includeTrump: false, 1);
									}
								}
								else
								{
									// With no trick recorded, top-card leads are tried over the
									// non-trump cards first, then over the whole hand.
									card = ChooseTopCardLead(playableCards.Where(s => s.suit != trumpSuit).ToList(), includeTrump: false, 1);
									if (card == null)
									{
										card = ChooseTopCardLead(playableCards, includeTrump: false, 1);
									}
								}
							}
							else if (playableCards.Where(s => s.suit == trumpSuit).Any())
							{
								// The hasPlayedOff test failed and trump is held, so a safe lead
								// may include trump.
								card = ChooseSafeLead(playableCards, includeTrump: true, player);
							}
						}
						// Same fallback pair as seat 2 uses: safe non-trump, then safe over the
						// whole hand.
						if (card == null)
						{
							card = ChooseSafeLead(playableCards.Where(s => s.suit != trumpSuit).ToList(), includeTrump: false, player);
							if (card == null)
							{
								card = ChooseSafeLead(playableCards, includeTrump: false, player);
							}
						}
					}
					// This only logs. A led card of value 13 or 2 is written to the Unity console,
					// and the choice is not changed.
					if (card.value == 13 || card.value == 2)
					{
						if (card.value == 13)
						{
							Debug.Log("Led with King");
						}
						else
						{
							Debug.Log("Led with 2");
						}
					}
					break;
				}
			case 2:
				{
					playableCards = player3Cards.Where(s => !s.gamePiece.GetComponent<CardModel>().isCardPlayed && !s.gamePiece.GetComponent<CardModel>().isCardSent).ToList();
					// Seat 2 follows the same pattern as seat 0, with seat 0 as the partner and
					// seats 1 and 3 as the hasPlayedOff targets.
					if (isNo && playableCards.Where(j => j.suit != Card.SuitDefinitions.BJ && j.suit != Card.SuitDefinitions.LJ).Any())
					{
						List<Card> nonJokerCards = playableCards.Where(j => j.suit != Card.SuitDefinitions.BJ && j.suit != Card.SuitDefinitions.LJ).ToList();
						Card.SuitDefinitions? lastPartnerPlay = null;
						if (shoePlay.Count > 0)
						{
							// Seat 0 is the partner of seat 2. As with seat 0, the most recent
							// matching trick decides the suit.
							if (winningBid.indexPlayer == 0)
							{
								for (int i = shoePlay.Count - 1; i >= 0; i--)
								{
									if (((int[])shoeSequence[i])[0] == winningBid.indexPlayer)
									{
										lastPartnerPlay = ((Card[])shoePlay[i])[0].suit;
										break;
									}
								}
							}
							if (lastPartnerPlay.HasValue)
							{
								card = ChooseSafeLead(nonJokerCards.Where(s => s.suit == lastPartnerPlay).ToList(), includeTrump: false, player);
							}
							if (card == null)
							{
								card = ChooseSafeLead(nonJokerCards, includeTrump: false, player);
							}
						}
						else
						{
							// With no trick recorded yet, this seat uses ChooseSafeLead, not
							// ChooseTopCardLead as seat 0 does.
							card = ChooseSafeLead(nonJokerCards, includeTrump: false, player);
						}
					}
					else
					{
						if (trumpSuit.HasValue && winningBid.indexPlayer == player)
						{
							int trumpCount = playableCards.Where(s => s.suit == trumpSuit).Count();
							if (playableCards.Where(s => s.suit == trumpSuit).Any() && !isNo && hasPlayedOff(trumpSuit.Value, 1) && hasPlayedOff(trumpSuit.Value, 3))
							{
								card = ChooseSafeLead(playableCards, includeTrump: false, player);
							}
							else if (trumpCount >= 2)
							{
								card = ChooseSafeLead(playableCards, includeTrump: true, player);
							}
						}
						else if (trumpSuit.HasValue && winningBid.indexPlayer == 0)
						{
							if (playableCards.Where(s => s.suit == trumpSuit).Any() && !isNo && hasPlayedOff(trumpSuit.Value, 1) && hasPlayedOff(trumpSuit.Value, 3))
							{
								card = ChooseSafeLead(playableCards, includeTrump: false, player);
							}
							else if (playableCards.Where(s => s.suit == trumpSuit).Any())
							{
								card = ChooseSafeLead(playableCards, includeTrump: true, player);
							}
						}
						// Same fallback order as seat 1: safe non-trump, then safe over the whole
						// hand.
						if (card == null)
						{
							card = ChooseSafeLead(playableCards.Where(s => s.suit != trumpSuit).ToList(), includeTrump: false, player);
							if (card == null)
							{
								card = ChooseSafeLead(playableCards, includeTrump: false, player);
							}
						}
					}
					break;
				}
			}
			// If the seat's branch left card null, a safe lead over its whole playable hand is
			// used.
			if (card == null)
			{
				card = ChooseSafeLead(playableCards, includeTrump: false, player);
			}
			// As when following, the card is played and then stored so that later seats read it as
			// the lead card.
			card.gamePiece.GetComponent<CardModel>().PlayCard(player, sequenceIndex);
			playercards[player] = card;
		}
		catch (Exception)
		{
			// Fallback after any exception: a top-card lead with trump allowed, over whatever
			// playableCards held when the exception was raised.
			card = ChooseTopCardLead(playableCards, includeTrump: true, player);
			card.gamePiece.GetComponent<CardModel>().PlayCard(player, sequenceIndex);
			playercards[player] = card;
		}
	}
}
