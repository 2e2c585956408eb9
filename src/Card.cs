/*
 * A playing card's numeric value, suit, resource path and scene object; suits include LJ and BJ
 * alongside the four plain suits.
 */
using UnityEngine;

public class Card 
{
    public int value;
    public Card.SuitDefinitions suit;
    public string resourceId;
    public GameObject gamePiece;
 
    public enum SuitDefinitions
    {
        Hearts  = 0,
        Clubs = 1,
        Diamonds = 2,
        Spades = 3,
        LJ = 4,
        BJ = 5
    }
 
}
