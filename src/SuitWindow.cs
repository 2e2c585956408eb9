/*
 * Lets the player pick a suit from four tagged toggles in one group. A confirm button is shown
 * only while a suit is checked. The small ToggleGroup extension here is also used by the bid
 * pop-up. Start must run before the other methods, because it looks up the toggles, the button and
 * the group.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Linq;
public static class ToggleGroupExtension {

    /// <summary>
    /// Returns the first toggle that is on, or null when none is, since FirstOrDefault yields null
    /// for an empty sequence.
    /// </summary>
    public static Toggle GetActive(this ToggleGroup aGroup) {
        return aGroup.ActiveToggles().FirstOrDefault();
    }
}
public class SuitWindow : MonoBehaviour {

    public GameObject window;
    public Text messageField;
    private Toggle toggSpades;
    private Toggle toggHearts;
    private Toggle toggClubs;
    private Toggle toggDiamonds;
    private ToggleGroup toggGrp;
    /// <summary>
    /// Hidden in Start and Hide; ButtonClicked shows it again once a suit is on.
    /// </summary>
    private Button btnSuitPick;

    public void Show(string message)
    {

        messageField.text = message;
        window.SetActive(true);
    }

    /// <summary>
    /// Unchecks all four suits, so no toggle is active until the player picks one; the button is
    /// left as it is.
    /// </summary>
    public void EnableOptions()
    {
            //Enable all Toggles.  
            toggClubs.isOn = false;
            toggDiamonds.isOn = false;
            toggHearts.isOn = false;
            toggSpades.isOn = false;
    }
    public void Hide()
    {
        if (btnSuitPick != null)
        {
            btnSuitPick.gameObject.SetActive(false);
        }
        window.SetActive(false);
    }
    /// <summary>
    /// Expects a suit toggle to be on; a tag not listed keeps the Spades default.
    /// </summary>
    public Card.SuitDefinitions GetSuit()
    {
        Card.SuitDefinitions suit = Card.SuitDefinitions.Spades;
        Toggle activeT = toggGrp.GetActive();
        switch (activeT.tag)
        {
            
            case "ToggleClubs":
                suit = Card.SuitDefinitions.Clubs;
                break;
            case "ToggleHearts":
                suit = Card.SuitDefinitions.Hearts;
                break;
            case "ToggleDiamonds":
                suit = Card.SuitDefinitions.Diamonds;
                break;
            case "ToggleSpades":
                suit = Card.SuitDefinitions.Spades;
                break;
        }
        return suit;
    }

    // Use this for initialization
    void Start () {
        toggDiamonds = GameObject.FindGameObjectWithTag("ToggleDiamonds").GetComponent<Toggle>();
        toggSpades = GameObject.FindGameObjectWithTag("ToggleSpades").GetComponent<Toggle>();
        toggClubs = GameObject.FindGameObjectWithTag("ToggleClubs").GetComponent<Toggle>();
        toggHearts = GameObject.FindGameObjectWithTag("ToggleHearts").GetComponent<Toggle>();
        btnSuitPick = GameObject.FindGameObjectWithTag("BtnSuit").GetComponent<Button>();
        if (btnSuitPick != null)
        {
            btnSuitPick.gameObject.SetActive(false);
        }
        // Taken from the hearts toggle; the other suits must share this group for GetSuit and
        // ButtonClicked to see them.
        toggGrp = toggHearts.group;

    }

    /// <summary>
    /// A suit toggle changed: the button that confirms the suit shows while one is on.
    /// </summary>
    public void ButtonClicked()
    {
        btnSuitPick.gameObject.SetActive(toggGrp.GetActive() != null);
    }
        // Update is called once per frame
        void Update () {

    }

}
