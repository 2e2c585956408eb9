/*
 * Holds the state of a Unity card game component: on-screen text, buttons and audio clips, plus
 * bidding, trump, scoring and replay values and the flags for each stage of play. None of the
 * fields has an initializer, so each starts at its type's default: null references, zero counts
 * and false flags.
 */
#pragma warning disable 414

using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using System.Runtime.CompilerServices;
using UnityEngine.Advertisements;

public partial class Card_Game : MonoBehaviour
{
	/// <summary>
	/// Public fields on a MonoBehaviour are serialized by Unity, so these text references can be
	/// set in the Inspector rather than in code.
	/// </summary>
	public Text WinningBidText;
	public Text KittyText;
	public Text TeamAScore;
	public Text TeamBScore;
	public Text TeamATricks;
	public Text TeamBTricks;
	public Text Player1BidsText;
	public Text Player2BidsText;
	public Text Player3BidsText;
	public Text Player4BidsText;
	public Text ReviewText;
	public Text Player1Text;
	public Text Player2Text;
	public Text Player3Text;
	public Text Player4Text;
	public Text SpecialText;
	/// <summary>
	/// Private, so Unity does not serialize these buttons; they stay null until code assigns them.
	/// </summary>
	private Button p4LabelButton;
	private Button p3LabelButton;
	private Button p2LabelButton;
	private Button p1LabelButton;
	private Button pKLabelButton;
	private Button exitSummaryButton;
	private Button replayButton;
	private Button replayLeftButton;
	private Button replayRightButton;
	private Image WinningBidIcon;
	public AudioClip audioNotification;
	public AudioClip audioCardPlay;
	public AudioClip audioShuffle;
	public BidWindow bidWindow;
	public SuitWindow SuitWindow;
	public Button buttonKitty;
	public GameObject GameOverMenu;
	public GameObject PauseMenu;
	private int numberOfGames;
	private int numberOfNoBostons;

	// public calculation items

	public int DiscardedCardCount;
	public Card playedCard_user;
	/// <summary>
	/// Nullable, so the trump suit can also hold no value at all, and any read of it must allow for
	/// null.
	/// </summary>
	private Card.SuitDefinitions? trumpSuit;
	private int replayIndex;


	// public flags

	public bool IsPlayer4DiscardEnabled;
	public bool IsPlayer4NoDirection;
	public bool IsPlayer4HandEnabled;
	public bool IsPlayer4BidComplete;
	public bool IsPlayer4SuitComplete;
	public bool IsExitSummaryComplete;
	public bool IsCutSceneComplete;
	public bool IsThrownIn;
	private bool isBlinkingBidWinner;

	// calculation items

	public int Player4Sequence;
	public Vector3 MousePositionAfterPlay;
	private BidDefinitions currentHighBid;
	private BidDefinitions player4bid;
	private BidWinner winningBid;
	private bool isLow;
	private bool isNo;
	private bool wonNo_Boston;
	private bool isFirstPlay;
	private int totalTricks;
	private int teamA;
	private int teamB;
	private Vector3 diffV;
	private DeviceOrientation orientation;

	//public

	public float xKittySpan;

	// controls

	private GameObject bidPanel;
	private GameObject bidPanelNumber;
	private GameObject bidPanelDirection;
	public Button bidButton;


	// process flags

	private bool showBid;
	private bool isGameMenuShowing;
	private bool isGameOver;
	private bool isWaitingMsgGame;
	public bool isReplaying;
}
