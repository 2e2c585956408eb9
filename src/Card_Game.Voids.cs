/*
 * Tracks which players are known to hold no cards of a suit. Four per-suit lists of player indices
 * are shared: PlayedOffSuit adds an index to one of them, and hasPlayedOff checks whether an index
 * is in the list for a suit, so a query only reflects earlier recordings.
 */
using UnityEngine;
using System.Linq; 
using UnityEngine.UI; 
using UnityEngine.Advertisements; 

public partial class Card_Game : MonoBehaviour {
    /// <summary>
    /// Registra che il giocatore è a 0 carte di un certo seme.
    /// </summary>
    /// <param name="lSuit">Seme Della Carta</param>
    private void PlayedOffSuit(Card.SuitDefinitions lSuit, int playerN)
    {
        switch (lSuit)
        {
            case Card.SuitDefinitions.Clubs:
                // The membership check keeps each index at most once per list, so repeated
                // off-suit plays by one player add nothing.
                if (!playerNoClubs.Where(s => s == playerN).Any())
                   playerNoClubs.Add(playerN);

                break;
            case Card.SuitDefinitions.Hearts:
                if (!playerNoHearts.Where(s => s == playerN).Any())
                    playerNoHearts.Add(playerN);

                break;
            case Card.SuitDefinitions.Diamonds:
                if (!playerNoDiamonds.Where(s => s == playerN).Any())
                    playerNoDiamonds.Add(playerN);

                break;
            case Card.SuitDefinitions.Spades:
                if (!playerNoSpades.Where(s => s == playerN).Any())
                    playerNoSpades.Add(playerN);

                break;
            // A suit value outside the four named ones records nothing.
            default:
                break;
        }
    }

    /// <summary>
    /// Metodo che ritorna vero se il giocatore è a 0 di un certo seme
    /// </summary>
    /// <param name="suit">Seme della carta</param>
    private bool hasPlayedOff(Card.SuitDefinitions suit, int playerIndex)
    {
        // Starts false, so a suit matching none of the cases reports false.
        bool valueReturn = false;
        switch (suit)
        {
            case Card.SuitDefinitions.Clubs:
                // If playerNoClubs holds {2}, index 2 gives true and index 1 gives false.
                valueReturn = playerNoClubs.Exists(s => s == playerIndex);
                break;

            case Card.SuitDefinitions.Diamonds:
                valueReturn = playerNoDiamonds.Exists(s => s == playerIndex);
                break;

            case Card.SuitDefinitions.Hearts:
                valueReturn = playerNoHearts.Exists(s => s == playerIndex);
                break;

            case Card.SuitDefinitions.Spades:
                valueReturn = playerNoSpades.Exists(s => s == playerIndex);
                break;
        }

        return valueReturn;
    }
}
