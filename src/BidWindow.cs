/*
 * Drives the bidding panel, which has two groups of toggles: bid numbers (pass and 3 to 7) and
 * directions (High, Low, No). Start finds every toggle by tag and takes the two ToggleGroups from
 * them, so it must run before any toggle method is called. EnableOptions resets the panel.
 * DisableOptions records the highest bid so far and disables every choice that cannot beat it.
 * GetSelected and IsBidPass turn the active toggles back into a BidDefinitions value. ActiveNo
 * cuts the panel down to High and Low, and GetBidNoDirection reads that choice.
 */
using UnityEngine;
using UnityEngine.UI;
using BidDefinitions = Card_Game.BidDefinitions;

public class BidWindow : MonoBehaviour {
	public GameObject window;
	public Text messageField;

	private Text noHeaderText;
	private Text bidHeaderText;

	private Toggle toggPass;
	private Toggle togg3;
	private Toggle togg4;
	private Toggle togg5;
	private Toggle togg6;
	private Toggle togg7;
	private Toggle toggHigh;
	private Toggle toggLow;
	private Toggle toggNo;

	private ToggleGroup toggGrpNumber;
	private ToggleGroup toggGrpDirection;

    /// <summary>
    /// Null until DisableOptions is first called. EnableOptions does not clear it, so the last
    /// recorded bid keeps limiting every later DisableOptionsSingle call.
    /// </summary>
    private BidDefinitions? highBid;

    public void Show (string message) {
		messageField.text = message;
		window.SetActive (true);
	}

	/// <summary>
	/// Hides the number toggles, the No toggle and the normal header, and shows the No header. Only
	/// High and Low stay visible, both off and clickable.
	/// </summary>
	public void ActiveNo () {
		noHeaderText.gameObject.SetActive (true);
		bidHeaderText.gameObject.SetActive (false);
		toggPass.gameObject.SetActive (false);
		togg3.gameObject.SetActive (false);
		togg4.gameObject.SetActive (false);
		togg5.gameObject.SetActive (false);
		togg6.gameObject.SetActive (false);
		togg7.gameObject.SetActive (false);
		toggNo.gameObject.SetActive (false);
		toggHigh.isOn = false;
		toggHigh.interactable = true;
		toggHigh.gameObject.SetActive (true);
		toggLow.isOn = false;
		toggLow.gameObject.SetActive (true);
		toggLow.interactable = true;
		// Hidden until a direction is chosen; BidDirectionClicked shows it again.
		if (Card_Game.Instance.bidButton != null) {
			Card_Game.Instance.bidButton.gameObject.SetActive (false);
		}
	}

	public void Hide () {
		window.SetActive (false);
	}
	
	/// <summary>
	/// Returns false when no number toggle is on, because GetActive then gives null. Only the
	/// toggle tagged TogglePass counts as a pass.
	/// </summary>
	public bool IsBidPass () {
		
		bool isPass = false;
		// figure out # Toggle selected
		Toggle selectedToggle = toggGrpNumber.GetActive ();
		
		// check if pass is selected
		if (selectedToggle != null) {
			if (selectedToggle.tag == "TogglePass") {
				isPass = true;
			}
		}
		
		return isPass;
	}

    /// <summary>
    /// Returns 1 when High is chosen and 0 otherwise. Throws if no direction toggle is on, since
    /// GetActive then gives null.
    /// </summary>
    public int GetBidNoDirection()
    {
        Toggle selectedToggle = toggGrpDirection.GetActive();

        int isHigh = 0;

        if (selectedToggle.tag == "ToggleHigh")
        {
            isHigh = 1;
        }
        else
        {
            isHigh = 0;
        }

        return isHigh;
    }

	/// <summary>
	/// Works by matching the tags of the active toggle in each group, so the scene's tags must
	/// match these strings exactly. A number toggle must be on, or the switch reads a tag from
	/// null, and for numbers 3 to 7 a direction toggle must also be on. If the direction tag
	/// matches none of the three, the result stays Pass. For example, Toggle5 with ToggleLow gives
	/// Five_Low.
	/// </summary>
	public BidDefinitions GetSelected () {
		BidDefinitions bid = BidDefinitions.Pass;
		// figure out # Toggle selected
		Toggle selectedNumToggle = toggGrpNumber.GetActive ();
				
		// figure out bid direction
		Toggle selectedDirToggle = toggGrpDirection.GetActive ();
		
		switch (selectedNumToggle.tag) {
		case "TogglePass":
			bid = BidDefinitions.Pass;
			break;
		case "Toggle3":
			if (selectedDirToggle.tag == "ToggleHigh") {
				bid = BidDefinitions.Three_High;
			} else if (selectedDirToggle.tag == "ToggleLow") {
				bid = BidDefinitions.Three_Low;
			} else if (selectedDirToggle.tag == "ToggleNo") {
				bid = BidDefinitions.Three_No;
			}
			break;
		case "Toggle4":
			if (selectedDirToggle.tag == "ToggleHigh") {
				bid = BidDefinitions.Four_High;
			} else if (selectedDirToggle.tag == "ToggleLow") {
				bid = BidDefinitions.Four_Low;
			} else if (selectedDirToggle.tag == "ToggleNo") {
				bid = BidDefinitions.Four_No;
			}
			break;
		case "Toggle5":
			if (selectedDirToggle.tag == "ToggleHigh") {
				bid = BidDefinitions.Five_High;
			} else if (selectedDirToggle.tag == "ToggleLow") {
				bid = BidDefinitions.Five_Low;
			} else if (selectedDirToggle.tag == "ToggleNo") {
				bid = BidDefinitions.Five_No;
			}
			break;
		case "Toggle6":
			if (selectedDirToggle.tag == "ToggleHigh") {
				bid = BidDefinitions.Six_High;
			} else if (selectedDirToggle.tag == "ToggleLow") {
				bid = BidDefinitions.Six_Low;
			} else if (selectedDirToggle.tag == "ToggleNo") {
				bid = BidDefinitions.Six_No;
			}
			break;
		case "Toggle7":
			if (selectedDirToggle.tag == "ToggleHigh") {
				bid = BidDefinitions.Seven_High;
			} else if (selectedDirToggle.tag == "ToggleLow") {
				bid = BidDefinitions.Seven_Low;
			} else if (selectedDirToggle.tag == "ToggleNo") {
				bid = BidDefinitions.Seven_No;
			}
			break;
		default:
			bid = BidDefinitions.Pass;
			break;
		}
		
		return bid;
	}

	/// <summary>
	/// Turns every toggle off, makes it clickable again, and shows again the pass and 4 to 7
	/// toggles that ActiveNo hid. togg3 is reset, but its visibility stays as Start set it from the
	/// minimum-bid option. The direction toggles are reset but not shown here; DisableOptionsSingle
	/// shows No again.
	/// </summary>
	public void EnableOptions () {
		togg7.interactable = true;
		togg7.isOn = false;
		togg7.gameObject.SetActive (true);
		togg6.interactable = true;
		togg6.isOn = false;
		togg6.gameObject.SetActive (true);
		togg5.interactable = true;
		togg5.isOn = false;
		togg5.gameObject.SetActive (true);
		togg4.interactable = true;
		togg4.isOn = false;
		togg4.gameObject.SetActive (true);
		togg3.interactable = true;
		togg3.isOn = false;
        
		toggPass.interactable = true;
		toggPass.isOn = false;
		toggPass.gameObject.SetActive (true);
		toggNo.interactable = true;
		toggNo.isOn = false;
		toggLow.interactable = true;
		toggLow.isOn = false;
		toggHigh.interactable = true;
		toggHigh.isOn = false;
		if (Card_Game.Instance.bidButton != null) {
			Card_Game.Instance.bidButton.gameObject.SetActive (false);
		}

		bidHeaderText.gameObject.SetActive (true);
	}

	/// <summary>
	/// Only blocks clicking; the pass toggle stays visible and keeps its on state.
	/// </summary>
	public void DisablePass () {
		toggPass.interactable = false;
	}

	/// <summary>
	/// Works out which toggles can be clicked from highBid and from the number toggle that is
	/// currently on. High, Low and No start each call clickable and off, so the direction limits
	/// follow the present number choice. Number toggles are only ever disabled here; EnableOptions
	/// makes them clickable again.
	/// </summary>
	public void DisableOptionsSingle () {
		toggHigh.interactable = true;
		toggLow.interactable = true;
		toggNo.interactable = true;
		toggHigh.isOn = false;
		toggLow.isOn = false;
		
		toggNo.gameObject.SetActive (true);
		toggNo.isOn = false;
		if (noHeaderText != null) {
			noHeaderText.gameObject.SetActive (false);
		}
        // Pass, or any other value without a case, matches nothing and leaves every toggle as set
        // above.
        if (highBid != null)
        {
            // Each case disables what its own bid rules out, then uses goto to jump to the next
            // lower bid, so a high bid collects the limits of every bid below it. At the same
            // number, a No bid blocks the number itself. A Low bid blocks Low and High. A High bid
            // blocks High, and also Low when BidOptions.IsLowWeight is false. For example, with
            // Five_Low as highBid, 3 and 4 are disabled, only No is clickable when 5 is on, and 6
            // and 7 stay open.
            switch (highBid)
            {
                // Every number from 3 to 7 ends up disabled, and the pass toggle is not touched
                // here.
                case BidDefinitions.Seven_No:
                    togg7.interactable = false;
                    togg6.interactable = false;
                    togg5.interactable = false;
                    togg4.interactable = false;
                    goto case BidDefinitions.Seven_Low;
                case BidDefinitions.Seven_Low:
                    togg6.interactable = false;
                    togg5.interactable = false;
                    togg4.interactable = false;

                    if (togg7.isOn)
                    {
                        toggLow.interactable = false;
                    }
                    goto case BidDefinitions.Seven_High;
                case BidDefinitions.Seven_High:
                    togg6.interactable = false;
                    togg5.interactable = false;
                    togg4.interactable = false;

                    if (togg7.isOn)
                    {
                        toggHigh.interactable = false;
                    }

                    if (togg7.isOn && !BidOptions.IsLowWeight)
                    {
                        toggLow.interactable = false;
                    }

                    goto case BidDefinitions.Six_No;
                case BidDefinitions.Six_No:
                    togg6.interactable = false;
                    togg5.interactable = false;
                    togg4.interactable = false;

                    goto case BidDefinitions.Six_Low;
                case BidDefinitions.Six_Low:
                    togg5.interactable = false;
                    togg4.interactable = false;

                    if (togg6.isOn)
                    {
                        toggLow.interactable = false;
                    }
                    goto case BidDefinitions.Six_High;
                case BidDefinitions.Six_High:
                    togg5.interactable = false;
                    togg4.interactable = false;

                    if (togg6.isOn)
                    {
                        toggHigh.interactable = false;
                    }

                    if (togg6.isOn && !BidOptions.IsLowWeight)
                    {
                        toggLow.interactable = false;
                    }

                    goto case BidDefinitions.Five_No;
                case BidDefinitions.Five_No:
                    togg5.interactable = false;
                    togg4.interactable = false;

                    goto case BidDefinitions.Five_Low;
                case BidDefinitions.Five_Low:
                    togg4.interactable = false;

                    if (togg5.isOn)
                    {
                        toggLow.interactable = false;
                    }
                    goto case BidDefinitions.Five_High;
                case BidDefinitions.Five_High:
                    togg4.interactable = false;

                    if (togg5.isOn)
                    {
                        toggHigh.interactable = false;
                    }

                    if (togg5.isOn && !BidOptions.IsLowWeight)
                    {
                        toggLow.interactable = false;
                    }
                    goto case BidDefinitions.Four_No;
                case BidDefinitions.Four_No:
                    togg4.interactable = false;

                    goto case BidDefinitions.Four_Low;
                case BidDefinitions.Four_Low:
                    if (togg4.isOn)
                    {
                        toggLow.interactable = false;
                    }
                    goto case BidDefinitions.Four_High;
                case BidDefinitions.Four_High:
                    if (togg4.isOn)
                    {
                        toggHigh.interactable = false;
                    }

                    if (togg4.isOn && !BidOptions.IsLowWeight)
                    {
                        toggLow.interactable = false;
                    }
                    goto case BidDefinitions.Three_No;
                case BidDefinitions.Three_No:
                    togg3.interactable = false;

                    goto case BidDefinitions.Three_Low;
                case BidDefinitions.Three_Low:
                    if (togg3.isOn)
                    {
                        toggLow.interactable = false;
                    }
                    goto case BidDefinitions.Three_High;
                case BidDefinitions.Three_High:
                    if (togg3.isOn)
                    {
                        toggHigh.interactable = false;
                    }

                    if (togg3.isOn && !BidOptions.IsLowWeight)
                    {
                        toggLow.interactable = false;
                    }
                    break;
            }
        }
	}

   
	/// <summary>
	/// The bid is stored first because DisableOptionsSingle reads highBid rather than taking a
	/// parameter, so calling it again on its own reapplies the same limits to the current number
	/// choice.
	/// </summary>
	public void DisableOptions (BidDefinitions option) {
        highBid = option;
        DisableOptionsSingle();
    }

    void Start () {
        // FindGameObjectWithTag finds only active objects, so every tagged object must be active
        // when this runs, or GetComponent is called on null.
        noHeaderText = GameObject.FindGameObjectWithTag("NoHeaderText").GetComponent<Text>();
        bidHeaderText = GameObject.FindGameObjectWithTag("BidHeaderText").GetComponent<Text>();

        toggPass = GameObject.FindGameObjectWithTag("TogglePass").GetComponent<Toggle>();
        togg4 = GameObject.FindGameObjectWithTag("Toggle4").GetComponent<Toggle>();
        togg5 = GameObject.FindGameObjectWithTag("Toggle5").GetComponent<Toggle>();
        togg6 = GameObject.FindGameObjectWithTag("Toggle6").GetComponent<Toggle>();
        togg7 = GameObject.FindGameObjectWithTag("Toggle7").GetComponent<Toggle>();
        toggLow = GameObject.FindGameObjectWithTag("ToggleLow").GetComponent<Toggle>();
        toggNo = GameObject.FindGameObjectWithTag("ToggleNo").GetComponent<Toggle>();
        toggHigh = GameObject.FindGameObjectWithTag("ToggleHigh").GetComponent<Toggle>();
        togg3 = GameObject.FindGameObjectWithTag("Toggle3").GetComponent<Toggle>();

        // All number toggles must share togg7's group, and all directions must share toggLow's
        // group, because IsBidPass, GetSelected and GetBidNoDirection read their choices through
        // GetActive on these groups.
        toggGrpNumber = togg7.group;
        toggGrpDirection = toggLow.group;

        // The 3 toggle is visible only when the minimum-bid option is three. It was found above,
        // before it could be hidden, so the tag lookup still worked.
        if (!BidOptions.IsLowBid4 && togg3 != null)
        {
            togg3.gameObject.SetActive(true);
        }
        else if (togg3 != null)
        {
            togg3.gameObject.SetActive(false);
        }

        // Stays hidden until ActiveNo shows it.
        if (noHeaderText != null)
        {
            noHeaderText.gameObject.SetActive(false);
        }

    }
	
	// Update is called once per frame
	void Update () {
	}

	void onGUI () {
	}

}
