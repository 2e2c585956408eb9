/*
 * Runs the bidding pop-up. Start looks up the tagged canvas, its CanvasGroup and thirteen tagged
 * bid toggles. Show and Hide reveal or conceal the pop-up by switching the window, the canvas and
 * the group alpha together. Before a bid, EnableOptions resets the toggles to Pass, and
 * DisableOptions greys out the bids at or below a given level. GetSelected maps the tag of the
 * group's active toggle to a bid value, and Start must have run before any of these, since they
 * use the fields it fills.
 */
using UnityEngine;
using UnityEngine.UI;

public class PopUpWindow : MonoBehaviour {

    public GameObject window;
    public Text messageField;
    private Canvas parentCanvas;
    /// <summary>
    /// Taken from the PopUpCanvas object; its alpha and interactable flag decide whether the pop-up
    /// is seen and clickable.
    /// </summary>
    private CanvasGroup parentCanvasGrp;
    private Toggle toggPass;
    private Toggle togg4High;
    private Toggle togg4Low;
    private Toggle togg4No;
    private Toggle togg5High;
    private Toggle togg5Low;
    private Toggle togg5No;
    private Toggle togg6High;
    private Toggle togg6Low;
    private Toggle togg6No;
    private Toggle togg7High;
    private Toggle togg7Low;
    private Toggle togg7No;
    /// <summary>
    /// Group shared by the bid toggles; GetSelected reads its active member.
    /// </summary>
    private ToggleGroup toggGrp;


    /// <summary>
    /// All three switches matter: an active window still stays unseen while its canvas is disabled
    /// or the group alpha is 0.
    /// </summary>
    public void Show(string message)
    {
        parentCanvasGrp.alpha = 1f;
        parentCanvasGrp.interactable = true;
        messageField.text = message;
        window.SetActive(true);
        parentCanvas.enabled = true;

    }

    /// <summary>
    /// Undoes Show for the window, the canvas and the alpha; the group's interactable flag is not
    /// changed here.
    /// </summary>
    public void Hide()
    {

        window.SetActive(false);
        parentCanvas.enabled = false;
        parentCanvasGrp.alpha = 0f;
    }

    /// <summary>
    /// Expects a toggle in the group to be on, which EnableOptions ensures by switching Pass on;
    /// the toggle's tag, not its name, picks the bid.
    /// </summary>
    public Card_Game.BidDefinitions GetSelected()
    {
        Card_Game.BidDefinitions bid;
        // GetActive is the ToggleGroup extension defined next to SuitWindow; it returns the first
        // active toggle or null.
        Toggle activeT = toggGrp.GetActive();
        switch(activeT.tag)
        {
            
            case "TogglePass":
                bid = Card_Game.BidDefinitions.Pass;
                break;
            case "Toggle4High":
                bid = Card_Game.BidDefinitions.Four_High;
                break;
            case "Toggle4Low":
                bid = Card_Game.BidDefinitions.Four_Low;
                break;
            case "Toggle4No":
                bid = Card_Game.BidDefinitions.Four_No;
                break;
            case "Toggle5High":
                bid = Card_Game.BidDefinitions.Five_High;
                break;
            case "Toggle5Low":
                bid = Card_Game.BidDefinitions.Five_Low;
                break;
            case "Toggle5No":
                bid = Card_Game.BidDefinitions.Five_No;
                break;
            case "Toggle6High":
                bid = Card_Game.BidDefinitions.Six_High;
                break;
            case "Toggle6Low":
                bid = Card_Game.BidDefinitions.Six_Low;
                break;
            case "Toggle6No":
                bid = Card_Game.BidDefinitions.Six_No;
                break;
            case "Toggle7High":
                bid = Card_Game.BidDefinitions.Seven_High;
                break;
            case "Toggle7Low":
                bid = Card_Game.BidDefinitions.Seven_Low;
                break;
            case "Toggle7No":
                bid = Card_Game.BidDefinitions.Seven_No;
                break;
            // Any tag not listed, such as an untagged toggle, falls back to Pass.
            default:
                bid = Card_Game.BidDefinitions.Pass;
                break;
        }
        return bid;
    }

    /// <summary>
    /// Prepares a new round of bidding: every level toggle becomes clickable and unchecked, and
    /// Pass is switched on so GetSelected has an active toggle to read.
    /// </summary>
    public void EnableOptions()
    {
        //Enable all Toggles.  
        togg7No.interactable = true;
        togg7No.isOn = false;
        togg7Low.interactable = true;
        togg7Low.isOn = false;
        togg7High.interactable = true;
        togg7High.isOn = false;
        togg6No.interactable = true;
        togg6No.isOn = false;
        togg6Low.interactable = true;
        togg6Low.isOn = false;
        togg6High.interactable = true;
        togg6High.isOn = false;
        togg5No.interactable = true;
        togg5No.isOn = false;
        togg5Low.interactable = true;
        togg5Low.isOn = false;
        togg5High.interactable = true;
        togg5High.isOn = false;
        togg4No.interactable = true;
        togg4No.isOn = false;
        togg4Low.interactable = true;
        togg4Low.isOn = false;
        togg4High.interactable = true;
        togg4High.isOn = false;
        // Neither this method nor DisableOptions changes Pass's interactable flag, so Pass stays
        // selectable.
        toggPass.isOn = true;
    }

    /// <summary>
    /// Greys out the given bid and every lower one by jumping from case to case with goto, from
    /// seven-no down to four-high. Within a level the order is High, Low, No. For example, Five_Low
    /// disables 5Low, 5High and all three fours, and leaves 5No and every six and seven bid
    /// clickable. Pass, or any value not listed, disables nothing.
    /// </summary>
    public void DisableOptions(Card_Game.BidDefinitions option)
    {
        switch(option)
        {
            
            // Each case disables one toggle and then jumps to the next lower bid, so the chain
            // must keep this order.
            case Card_Game.BidDefinitions.Seven_No: togg7No.interactable = false;            
                goto case Card_Game.BidDefinitions.Seven_Low; 
            case Card_Game.BidDefinitions.Seven_Low: togg7Low.interactable = false; 
                goto case Card_Game.BidDefinitions.Seven_High;
            case Card_Game.BidDefinitions.Seven_High: togg7High.interactable = false;
                goto case Card_Game.BidDefinitions.Six_No;
            case Card_Game.BidDefinitions.Six_No: togg6No.interactable = false;
                goto case Card_Game.BidDefinitions.Six_Low;
            case Card_Game.BidDefinitions.Six_Low: togg6Low.interactable = false;
                goto case Card_Game.BidDefinitions.Six_High;
            case Card_Game.BidDefinitions.Six_High: togg6High.interactable = false;
                goto case Card_Game.BidDefinitions.Five_No;
            case Card_Game.BidDefinitions.Five_No: togg5No.interactable = false;
                goto case Card_Game.BidDefinitions.Five_Low;
            case Card_Game.BidDefinitions.Five_Low: togg5Low.interactable = false;
                goto case Card_Game.BidDefinitions.Five_High;
            case Card_Game.BidDefinitions.Five_High: togg5High.interactable = false;
                goto case Card_Game.BidDefinitions.Four_No;
            case Card_Game.BidDefinitions.Four_No: togg4No.interactable = false;
                goto case Card_Game.BidDefinitions.Four_Low;
            case Card_Game.BidDefinitions.Four_Low: togg4Low.interactable = false;
                goto case Card_Game.BidDefinitions.Four_High;
            // Four_High is the lowest bid and ends the chain.
            case Card_Game.BidDefinitions.Four_High: togg4High.interactable = false;
                break;
            default:
                break;
        }
    }

	// Use this for initialization
	void Start () {
        //find canvas and texts to store into objects/variables in this script.
        parentCanvas = FindObjectOfType<Canvas>();
        //This is the canvas our popup is a child of
        parentCanvas = GameObject.FindGameObjectWithTag("PopUpCanvas").GetComponent<Canvas>();

        //find by their tags
        toggPass = GameObject.FindGameObjectWithTag("TogglePass").GetComponent<Toggle>();
        // Every tag must be defined and carried by an active object; otherwise the lookup or the
        // GetComponent call throws.
        togg4High = GameObject.FindGameObjectWithTag("Toggle4High").GetComponent<Toggle>();
        togg4Low = GameObject.FindGameObjectWithTag("Toggle4Low").GetComponent<Toggle>();
        togg4No = GameObject.FindGameObjectWithTag("Toggle4No").GetComponent<Toggle>();
        togg5High = GameObject.FindGameObjectWithTag("Toggle5High").GetComponent<Toggle>();
        togg5Low = GameObject.FindGameObjectWithTag("Toggle5Low").GetComponent<Toggle>();
        togg5No = GameObject.FindGameObjectWithTag("Toggle5No").GetComponent<Toggle>();
        togg6High = GameObject.FindGameObjectWithTag("Toggle6High").GetComponent<Toggle>();
        togg6Low = GameObject.FindGameObjectWithTag("Toggle6Low").GetComponent<Toggle>();
        togg6No = GameObject.FindGameObjectWithTag("Toggle6No").GetComponent<Toggle>();
        togg7High = GameObject.FindGameObjectWithTag("Toggle7High").GetComponent<Toggle>();
        togg7Low = GameObject.FindGameObjectWithTag("Toggle7Low").GetComponent<Toggle>();
        togg7No = GameObject.FindGameObjectWithTag("Toggle7No").GetComponent<Toggle>();
        // The group comes from one toggle, so every bid toggle, Pass included, must belong to that
        // same group for GetSelected to see it.
        toggGrp = togg7No.group;
        //get canvas group component.
        parentCanvasGrp = parentCanvas.GetComponent<CanvasGroup>();
	}

    public void ButtonClicked()
        {
            
        }
	// Update is called once per frame
	void Update () {

	}

}
