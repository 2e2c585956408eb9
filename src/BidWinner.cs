/*
 * Holds the winning bid: its suit, bid level and the bidding player's index.
 */
using UnityEngine;

public class BidWinner
{
    public Card.SuitDefinitions suit;
	public Card_Game.BidDefinitions bid;
	public int indexPlayer;	
}
