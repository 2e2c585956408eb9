/*
 * Builds and shuffles the 54-card deck. Init adds values 2 to 14 for each of the four plain suits
 * (52 cards), then one LJ (15) and one BJ (16), and instantiates a scene object for every card
 * from Resources. Shuffle reorders Cards, and GetResourceName turns a suit and value into the
 * Resources path that Init loads.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

internal class Deck
{
	#region Public Variables
	public List<Card> Cards = new List<Card> ();
	#endregion

	/// <summary>
	/// Cards is appended to and never cleared here, so each call adds a full set.
	/// </summary>
	public void Init ()
	{
		foreach (Card.SuitDefinitions suit in Enum.GetValues(typeof(Card.SuitDefinitions)))
		{
			switch (suit)
			{
			case Card.SuitDefinitions.LJ:
				Cards.Add (new Card{value=15, suit=Card.SuitDefinitions.LJ, resourceId=GetResourceName(suit, 15)});
				break;
			case Card.SuitDefinitions.BJ:
				Cards.Add (new Card{value=16, suit=Card.SuitDefinitions.BJ, resourceId=GetResourceName(suit, 16)});
				break;
			default:
                for (int value = 2; value <= 14; value++)
				{
					Cards.Add(new Card() { value = value, suit = suit, resourceId = this.GetResourceName(suit, value)});
				}
				break;
			}
		}
 
		foreach (var card in this.Cards)
		{
			card.gamePiece = (GameObject)UnityEngine.Object.Instantiate(Resources.Load (card.resourceId));
		}
	}
 
	public void Shuffle(  )
	{
		System.Random rng = new System.Random();

		int n = Cards.Count;
		Card [] temp = Cards.ToArray();
		// Fisher–Yates: slot n-1 receives a uniform pick from the first n cards. With 3 cards,
		// slot 2 is filled from 0..2, then slot 1 from 0..1, and the loop stops at n = 1.
		while (n > 1)
		{
			int k = rng.Next (0, n);
			Card value = temp[k];
			temp[k] = temp[n-1];
			temp[n-1] = value;
			n--;
			
		}
		// Cards is refilled with new Card objects that copy each field and share the same
		// gamePiece. Card references held elsewhere therefore no longer appear in the list.
		Cards.Clear ();
		foreach (Card tempCard in temp)
		{
			Cards.Add (new Card(){value=tempCard.value,
				                  suit=tempCard.suit,
				                  resourceId=tempCard.resourceId,
				                  gamePiece=tempCard.gamePiece});
		}
	}
 
    public string GetResourceName(Card.SuitDefinitions suit, int value)
    {
		string directory = string.Empty;
		switch (suit)
		{
		case Card.SuitDefinitions.Clubs:
			directory = "Club/Club_";
			break;
		case Card.SuitDefinitions.Diamonds:
			directory = "Diamond/Diamond_";
			break;
		case Card.SuitDefinitions.Hearts:
			directory = "Heart/Heart_";
			break;
		case Card.SuitDefinitions.Spades:
			directory = "Spade/Spade_";
			break;
		case Card.SuitDefinitions.LJ:
			//This is the black joker
			directory = "BlackJoker";
			break;
		case Card.SuitDefinitions.BJ:
			directory = "RedJoker";
			break;

		}
		// Values 2 to 10 append their digits and 11 to 14 append J, Q, K or A. For example, Spades
		// with 12 gives "Spade/Spade_Q". Joker values 15 and 16 match no case, so the path is just
		// the folder name.
		switch (value)
		{
		    case 2:
		    case 3:
		    case 4:
		    case 5:  
		    case 6:
		    case 7:
		    case 8:
		    case 9:
		    case 10:
		        directory += value.ToString();
                  break;
		    case 11:
                directory += "J";
                break;
		    case 12:
                directory += "Q";
                break;
		    case 13:
                directory += "K";
                break;
		    case 14:
                directory += "A";
                break;
		}
		return directory;
    }
}
