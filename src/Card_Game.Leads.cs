using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using System.Linq;
#if UNITY_ADS
using UnityEngine.Advertisements;
#endif

public partial class Card_Game : MonoBehaviour {
	private int KnownCardsBetter(List<Card> currentHand, Card currentWinner) {
		int betterCount = 0;

		List<Card> player1KnownCards;
		List<Card> player2KnownCards;
		List<Card> player3KnownCards;
		List<Card> player4KnownCards;

		player1KnownCards = player1Cards.Where(s => s.gamePiece.GetComponent<CardModel>().isCardPlayed == true).ToList();
		player2KnownCards = player2Cards.Where(s => s.gamePiece.GetComponent<CardModel>().isCardPlayed == true).ToList();
		player3KnownCards = player3Cards.Where(s => s.gamePiece.GetComponent<CardModel>().isCardPlayed == true).ToList();
		player4KnownCards = player4Cards.Where(s => s.gamePiece.GetComponent<CardModel>().isCardPlayed == true).ToList();

		List<Card> knownCards = new List<Card>();
		knownCards.AddRange(player1KnownCards);
		knownCards.AddRange(player2KnownCards);
		knownCards.AddRange(player3KnownCards);
		knownCards.AddRange(player4KnownCards);

		if (isLow) {
			//hearts - count of hearts below 8 that I don't have
			int knockOut = knownCards.Where(c => (c.suit == currentWinner.suit && c.value < currentWinner.value)).Count();
			//a 8 would be better - 7 hearts to be better
			betterCount = (currentWinner.value-1) - knockOut;
		}
		else {
			//hearts - count of hearts above jack that I don't have
			int knockOut = knownCards.Where(c => (c.suit == currentWinner.suit && c.value > currentWinner.value)).Count();
			//a jack would be better - 16-11-knockout hearts to be better
			int maxValue = 14;
			if (currentWinner.suit == trumpSuit)
				maxValue = 16;

			betterCount = maxValue - 
				currentWinner.value - knockOut;
		}
		return betterCount;
	}


	private Card ChooseSafeLead(List<Card> currentHand, bool includeTrump, int indexPlayer) {

		bool shouldNotPlay = false;
		Card selectedCard = null;


		List<Card> player1KnownCards;
		List<Card> player2KnownCards;
		List<Card> player3KnownCards;
		List<Card> player4KnownCards;


		player1KnownCards = player1Cards.Where(s => s.gamePiece.GetComponent<CardModel>().isCardPlayed == true).ToList();
		player2KnownCards = player2Cards.Where(s => s.gamePiece.GetComponent<CardModel>().isCardPlayed == true).ToList();
		player3KnownCards = player3Cards.Where(s => s.gamePiece.GetComponent<CardModel>().isCardPlayed == true).ToList();
		player4KnownCards = player4Cards.Where(s => s.gamePiece.GetComponent<CardModel>().isCardPlayed == true).ToList();

		List<Card> knownCards = new List<Card>();
		knownCards.AddRange(player1KnownCards);
		knownCards.AddRange(player2KnownCards);
		knownCards.AddRange(player3KnownCards);
		knownCards.AddRange(player4KnownCards);


		if (includeTrump) {
			currentHand = currentHand.Where(s => s.suit == this.trumpSuit).ToList();
		}

		if (isLow) {
			for (int i = 0; i < currentHand.Count(); i++) {
				shouldNotPlay = false;
				Card currCard = currentHand.OrderBy(s => s.value).ElementAt(i);
				if (!includeTrump) {
					switch (currCard.suit) {
					    case Card.SuitDefinitions.Clubs:
						    if (indexPlayer == 0 || indexPlayer == 2) {
							    //he's still got clubs??
							    if ((winningBid.indexPlayer == 1 && hasPlayedOff(Card.SuitDefinitions.Clubs, 1)) || (winningBid.indexPlayer == 3 && hasPlayedOff(Card.SuitDefinitions.Clubs, 3))) {
								    shouldNotPlay = true;
							    }
						    }
						    else {
							    if ((winningBid.indexPlayer == 0 && hasPlayedOff(Card.SuitDefinitions.Clubs, 0)) || (winningBid.indexPlayer == 2 && hasPlayedOff(Card.SuitDefinitions.Clubs, 2))) {
								    shouldNotPlay = true;
							    }
						    }
						    break;
					    case Card.SuitDefinitions.Diamonds:
						    if (indexPlayer == 0 || indexPlayer == 2) {
							    if ((winningBid.indexPlayer == 1 && hasPlayedOff(Card.SuitDefinitions.Diamonds, 1)) || (winningBid.indexPlayer == 3 && hasPlayedOff(Card.SuitDefinitions.Diamonds, 3))) {
								    shouldNotPlay = true;
							    }
						    }
						    else {
							    if ((winningBid.indexPlayer == 0 && hasPlayedOff(Card.SuitDefinitions.Diamonds, 0)) || (winningBid.indexPlayer == 2 && hasPlayedOff(Card.SuitDefinitions.Diamonds, 2))) {
								    shouldNotPlay = true;
							    }
						    }
						    break;
					    case Card.SuitDefinitions.Hearts:
						    if (indexPlayer == 0 || indexPlayer == 2) {
							    if ((winningBid.indexPlayer == 1 && hasPlayedOff(Card.SuitDefinitions.Hearts, 1)) || (winningBid.indexPlayer == 3 && hasPlayedOff(Card.SuitDefinitions.Hearts, 3))) {
								    shouldNotPlay = true;
							    }
						    }
						    else {
							    if ((winningBid.indexPlayer == 0 && hasPlayedOff(Card.SuitDefinitions.Hearts, 0)) || (winningBid.indexPlayer == 2 && hasPlayedOff(Card.SuitDefinitions.Hearts, 2))) {
								    shouldNotPlay = true;
							    }
						    }
						    break;
					    case Card.SuitDefinitions.Spades:
						    if (indexPlayer == 0 || indexPlayer == 2) {
							    if ((winningBid.indexPlayer == 1 && hasPlayedOff(Card.SuitDefinitions.Spades, 1)) || (winningBid.indexPlayer == 3 && hasPlayedOff(Card.SuitDefinitions.Spades, 3))) {
								    shouldNotPlay = true;
							    }
						    }
						    else {
							    if ((winningBid.indexPlayer == 0 && hasPlayedOff(Card.SuitDefinitions.Spades, 0)) || (winningBid.indexPlayer == 2 && hasPlayedOff(Card.SuitDefinitions.Spades, 2))) {
								    shouldNotPlay = true;
							    }
						    }
						    break;
					}
				}

				if (!shouldNotPlay) {
					if ((!includeTrump && ((currCard.value == 2) || (currCard.value == 3))) 
					    || (includeTrump && ((currCard.value == -2) || (currCard.value == -1)))) {
						int knockOut = knownCards.Where (c => (c.suit == currCard.suit && c.value < currCard.value)).Count ();
						if (currCard.suit == this.trumpSuit && (currCard.value - knockOut) > -3)
							shouldNotPlay = true;
						else if ((currCard.value -1 - knockOut) > 0)
							shouldNotPlay = true;
					}
				}

				if (!shouldNotPlay) {
					selectedCard = currCard;
					break;
				}
			}

			if (selectedCard == null) {
				if (includeTrump) {
					int middleIndex = (currentHand.Count () / 2);
					selectedCard = currentHand.ElementAt (middleIndex);
				} else {
					selectedCard = currentHand.OrderBy (s => s.value).FirstOrDefault ();
					if (selectedCard != null) {
						if (selectedCard.value == 2) {
							selectedCard = currentHand.OrderByDescending (s => s.value).FirstOrDefault ();
						}
					}
				}
			}
		}
		else {
			for (int i = 0; i < currentHand.Count(); i++) {
				shouldNotPlay = false;
				Card currCard = currentHand.OrderByDescending(s => s.value).ElementAt(i);

				if (!includeTrump) {
					switch (currCard.suit) {
					case Card.SuitDefinitions.Clubs:
						if (indexPlayer == 0 || indexPlayer == 2) {
							//he's still got clubs??
							if ((winningBid.indexPlayer == 1 && hasPlayedOff(Card.SuitDefinitions.Clubs, 1)) || (winningBid.indexPlayer == 3 && hasPlayedOff(Card.SuitDefinitions.Clubs, 3))) {
								shouldNotPlay = true;
							}
						}
						else {
							if ((winningBid.indexPlayer == 0 && hasPlayedOff(Card.SuitDefinitions.Clubs, 0)) || (winningBid.indexPlayer == 2 && hasPlayedOff(Card.SuitDefinitions.Clubs, 2))) {
								shouldNotPlay = true;
							}
						}
						break;
					case Card.SuitDefinitions.Diamonds:
						if (indexPlayer == 0 || indexPlayer == 2) {
							if ((winningBid.indexPlayer == 1 && hasPlayedOff(Card.SuitDefinitions.Diamonds, 1)) || (winningBid.indexPlayer == 3 && hasPlayedOff(Card.SuitDefinitions.Diamonds, 3))) {
								shouldNotPlay = true;
							}
						}
						else {
							if ((winningBid.indexPlayer == 0 && hasPlayedOff(Card.SuitDefinitions.Diamonds, 0)) || (winningBid.indexPlayer == 2 && hasPlayedOff(Card.SuitDefinitions.Diamonds, 2))) {
								shouldNotPlay = true;
							}
						}
						break;
					case Card.SuitDefinitions.Hearts:
						if (indexPlayer == 0 || indexPlayer == 2) {
							if ((winningBid.indexPlayer == 1 && hasPlayedOff(Card.SuitDefinitions.Hearts, 1)) || (winningBid.indexPlayer == 3 && hasPlayedOff(Card.SuitDefinitions.Hearts, 3))) {
								shouldNotPlay = true;
							}
						}
						else {
							if ((winningBid.indexPlayer == 0 && hasPlayedOff(Card.SuitDefinitions.Hearts, 0)) || (winningBid.indexPlayer == 2 && hasPlayedOff(Card.SuitDefinitions.Hearts, 2))) {
								shouldNotPlay = true;
							}
						}
						break;
					case Card.SuitDefinitions.Spades:
						if (indexPlayer == 0 || indexPlayer == 2) {
							if ((winningBid.indexPlayer == 1 && hasPlayedOff(Card.SuitDefinitions.Spades, 1)) || (winningBid.indexPlayer == 3 && hasPlayedOff(Card.SuitDefinitions.Spades, 3))) {
								shouldNotPlay = true;
							}
						}
						else {
							if ((winningBid.indexPlayer == 0 && hasPlayedOff(Card.SuitDefinitions.Spades, 0)) || (winningBid.indexPlayer == 2 && hasPlayedOff(Card.SuitDefinitions.Spades, 2))) {
								shouldNotPlay = true;
							}
						}
						break;
					}
				}

				if (!shouldNotPlay) {
					if ((!includeTrump && ((currCard.value == 12) || (currCard.value == 13))) 
					    || (includeTrump && ((currCard.value == 13) || (currCard.value == 14) || (currCard.value == 15)))) {
						int knockOut = knownCards.Where (c => (c.suit == currCard.suit && c.value > currCard.value)).Count ();
						int maxValue = 14;
						if (currCard.suit == this.trumpSuit)
							maxValue = 16;
						if (((maxValue - currCard.value) - knockOut) > 0)
							shouldNotPlay = true;
					}
				}

				if (!shouldNotPlay) {
					selectedCard = currCard;
					break;
				}
			}

			if (selectedCard == null) {
				if (includeTrump) {
					int middleIndex = (currentHand.Count () / 2);
					selectedCard = currentHand.ElementAt (middleIndex);
				} else {
					selectedCard = currentHand.OrderByDescending (s => s.value).FirstOrDefault ();
					if (selectedCard != null) {
						if (selectedCard.value == 13) {
							selectedCard = currentHand.OrderBy (s => s.value).FirstOrDefault ();
						}
					}
				}
			}
		}


		return selectedCard;

	}



	private Card ChooseTopCardLead(List<Card> currentHand, bool includeTrump, int playerIndex) {

	
		Card.SuitDefinitions? lastPartnerPlay;

		bool shouldNotPlay = false;
		Card selectedCard = null;


		List<Card> player1KnownCards;
		List<Card> player2KnownCards;
		List<Card> player3KnownCards;
		List<Card> player4KnownCards;

		player1KnownCards = player1Cards.Where(s => s.gamePiece.GetComponent<CardModel>().isCardPlayed == true).ToList();
		player2KnownCards = player2Cards.Where(s => s.gamePiece.GetComponent<CardModel>().isCardPlayed == true).ToList();
		player3KnownCards = player3Cards.Where(s => s.gamePiece.GetComponent<CardModel>().isCardPlayed == true).ToList();
		player4KnownCards = player4Cards.Where(s => s.gamePiece.GetComponent<CardModel>().isCardPlayed == true).ToList();

		List<Card> knownCards = new List<Card>();
		knownCards.AddRange(player1KnownCards);
		knownCards.AddRange(player2KnownCards);
		knownCards.AddRange(player3KnownCards);
		knownCards.AddRange(player4KnownCards);

		if (includeTrump) {
			currentHand = currentHand.Where(s => s.suit == this.trumpSuit).ToList();
		}


		lastPartnerPlay = null;
		//did the winner play the first trick? use that as the lead suit
		if (shoePlay.Count > 0 && winningBid.indexPlayer == 3) {
			for (int i = shoePlay.Count - 1; i >= 0; i--) {
				int[] historySequence = (int[])shoeSequence [i];
				if (historySequence [0] == winningBid.indexPlayer) {
					Card[] hand = (Card[])shoePlay [i];
					lastPartnerPlay = hand [0].suit;
				}
			}
		}


		if (isLow) {
			for (int i = 0; i < currentHand.Count(); i++) {
				shouldNotPlay = false;
				Card currCard = currentHand.OrderBy(s => s.value).ElementAt(i);


				int knockOut = knownCards.Where (c => (c.suit == currCard.suit && c.value < currCard.value)).Count ();
				if (currCard.suit == this.trumpSuit && (currCard.value - knockOut) > -3)
					shouldNotPlay = true;
				else if ((currCard.value -1 - knockOut) > 0)
					shouldNotPlay = true;
				


				if (!shouldNotPlay) {
					selectedCard = currCard;
					break;
				}
			}

			if (selectedCard == null) {
				if (includeTrump) {
					int middleIndex = (currentHand.Count () / 2);
					selectedCard = currentHand.ElementAt (middleIndex);
				} else {
					if (lastPartnerPlay != null) {
						//is there a card in the same suit as lastPartnerPlay?
						selectedCard = currentHand.Where (s => s.suit == lastPartnerPlay && lastPartnerPlay != null && s.value != 2).OrderBy (b => b.value).FirstOrDefault ();

						
						if (selectedCard == null) {
							//is there a card in the same suit as lastPartnerPlay?
							selectedCard = currentHand.Where (s => s.suit == lastPartnerPlay && lastPartnerPlay != null).OrderBy (b => b.value).FirstOrDefault ();
						}
					}

					if (selectedCard == null) {
						selectedCard = currentHand.Where (v => v.value != 2).OrderBy (s => s.value).FirstOrDefault ();


						if (playerIndex == 1 && winningBid.indexPlayer == 3) {
							List<Card> defendingHand = currentHand;

							if (hasPlayedOff (Card.SuitDefinitions.Clubs, 3)) {
								defendingHand = defendingHand.Where (s => s.suit != Card.SuitDefinitions.Clubs).ToList ();
							}
							if (hasPlayedOff (Card.SuitDefinitions.Diamonds, 3)) {
								defendingHand = defendingHand.Where (s => s.suit != Card.SuitDefinitions.Diamonds).ToList ();
							}
							if (hasPlayedOff (Card.SuitDefinitions.Hearts, 3)) {
								defendingHand = defendingHand.Where (s => s.suit != Card.SuitDefinitions.Hearts).ToList ();
							}
							if (hasPlayedOff (Card.SuitDefinitions.Spades, 3)) {
								defendingHand = defendingHand.Where (s => s.suit != Card.SuitDefinitions.Spades).ToList ();
							}
							selectedCard = defendingHand.OrderBy (s => s.value).FirstOrDefault ();
						}

						if (playerIndex == 0 && winningBid.indexPlayer == 2) {
							List<Card> defendingHand = currentHand;

							if (hasPlayedOff (Card.SuitDefinitions.Clubs, 2)) {
								defendingHand = defendingHand.Where (s => s.suit != Card.SuitDefinitions.Clubs).ToList ();
							}
							if (hasPlayedOff (Card.SuitDefinitions.Diamonds, 2)) {
								defendingHand = defendingHand.Where (s => s.suit != Card.SuitDefinitions.Diamonds).ToList ();
							}
							if (hasPlayedOff (Card.SuitDefinitions.Hearts, 2)) {
								defendingHand = defendingHand.Where (s => s.suit != Card.SuitDefinitions.Hearts).ToList ();
							}
							if (hasPlayedOff (Card.SuitDefinitions.Spades, 2)) {
								defendingHand = defendingHand.Where (s => s.suit != Card.SuitDefinitions.Spades).ToList ();
							}
							selectedCard = defendingHand.OrderBy (s => s.value).FirstOrDefault ();
						}

						if (playerIndex == 2 && winningBid.indexPlayer == 0) {
							List<Card> defendingHand = currentHand;

							if (hasPlayedOff (Card.SuitDefinitions.Clubs, 0)) {
								defendingHand = defendingHand.Where (s => s.suit != Card.SuitDefinitions.Clubs).ToList ();
							}
							if (hasPlayedOff (Card.SuitDefinitions.Diamonds, 0)) {
								defendingHand = defendingHand.Where (s => s.suit != Card.SuitDefinitions.Diamonds).ToList ();
							}
							if (hasPlayedOff (Card.SuitDefinitions.Hearts, 0)) {
								defendingHand = defendingHand.Where (s => s.suit != Card.SuitDefinitions.Hearts).ToList ();
							}
							if (hasPlayedOff (Card.SuitDefinitions.Spades, 0)) {
								defendingHand = defendingHand.Where (s => s.suit != Card.SuitDefinitions.Spades).ToList ();
							}
							selectedCard = defendingHand.OrderBy (s => s.value).FirstOrDefault ();
						}

						//now that spots are excluded, all ones count
						if (selectedCard == null) {
							selectedCard = currentHand.OrderBy (s => s.value).FirstOrDefault ();
						}
					
					}

				}
			}
		}
		else {
			for (int i = 0; i < currentHand.Count(); i++) {
				shouldNotPlay = false;
				Card currCard = currentHand.OrderByDescending(s => s.value).ElementAt(i);

				int knockOut = knownCards.Where (c => (c.suit == currCard.suit && c.value > currCard.value)).Count ();
				int maxValue = 14;
				if (currCard.suit == this.trumpSuit)
					maxValue = 16;
				if (((maxValue - currCard.value) - knockOut) > 0)
					shouldNotPlay = true;

				
				if (!shouldNotPlay) {
					selectedCard = currCard;
					break;
				}
			}

			if (selectedCard == null) {
				if (includeTrump) {
					int middleIndex = (currentHand.Count () / 2);
					selectedCard = currentHand.ElementAt (middleIndex);
				} else {
					if (lastPartnerPlay != null) {
						//is there a card in the same suit as lastPartnerPlay?
						selectedCard = currentHand.Where (s => s.suit == lastPartnerPlay && lastPartnerPlay != null && s.value != 13).OrderByDescending (b => b.value).FirstOrDefault ();
						if (selectedCard == null) {
							selectedCard = currentHand.Where (s => s.suit == lastPartnerPlay && lastPartnerPlay != null).OrderByDescending (b => b.value).FirstOrDefault ();
						}
					}
					if (selectedCard == null) {
						selectedCard = currentHand.Where (v => v.value != 13).OrderByDescending (s => s.value).FirstOrDefault ();
						if (selectedCard == null) {
							selectedCard = currentHand.OrderByDescending (s => s.value).FirstOrDefault ();
						}
					}
				}
			}
		}


		return selectedCard;

	}




}
