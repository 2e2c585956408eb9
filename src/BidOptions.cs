/*
 * Holds the game's settings as static fields that other scenes read directly, loads them from
 * PlayerPrefs, and drives an options screen where each button flips one setting and swaps its
 * label. ReadBidSettings must run before the statics reflect the stored values. Start calls it and
 * then sets the slider and every label from the statics. Clicks change the statics at once, only
 * Save writes them back to PlayerPrefs, and both Save and Cancel return to the BidScreen scene.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class BidOptions : MonoBehaviour {
	public Slider sliderPlaySpeed;
	public Button btnShowReview;
	public Button btnBidWeight;
	public Button btnScoreMethod;
	public Button btnMinimumBid;
	public Button btnSound;
	public Button btnPlay2Score;
	public Button btnMode;
	public Button btnIAP1;
	public Button btnBidSet;
	public ScrollRect MainScrollRect;

	/// <summary>
	/// These defaults hold only until ReadBidSettings runs; after that, the fallback values passed
	/// to PlayerPrefs in that method decide the starting state.
	/// </summary>
	public static float playSpeed = 1.0f;
	/// <summary>
	/// EndScoreClicked only ever sets 7 or 14. IsPlay2Score7 is rebuilt from this number on load
	/// and is not stored separately.
	/// </summary>
	public static int Play2Score = 7;
	public static bool IsShowReview = true;
	public static bool IsLowWeight = true;
	public static bool IsConvScoring = false;
	public static bool IsLowBid4 = true;

	public static bool IsSoundOn = true;
	public static bool IsPlay2Score7 = true;
	public static bool IsPlayModeNormal = true;

	/// <summary>
	/// Not read from or written to PlayerPrefs in this class; when it is false, Start hides
	/// btnIAP1.
	/// </summary>
	public static bool IsShowAds = true;
	public static bool IsBidSet = true;

	public static string IAP1 = "anim_noads_1_paid";

	private string lowBid4 = "Minimum Bid:\nFour";
	private string lowBid3 = "Minimum Bid:\nThree";
	private string scoringConv = "Scoring Method:\nConventional";
	private string scoringProgressive = "Scoring Method:\nProgressive";
	private string summaryYes = "Show Play Summary:\nYes";
	private string summaryNo = "Show Play Summary:\nNo";
	private string bidWeightLow = "Bid Weighting:\nLow beats High";
	private string bidWeight = "Bid Weighting:\nLow and High are equal";

	private string soundOn = "Sound On";
	private string soundOff = "Sound Off";
	private string play2Score7 = "End Game Score:\n7";
	private string play2Score14 = "End Game Score:\n14";
	private string playModeNormal = "Play Mode\nNormal";
	private string playModePractice = "Play Mode\nPractice";

	private string setBidNormal = "Game continues after Bid Set";
	private string setBidEnd = "Game ends after Bid Set";

	/// <summary>
	/// Each boolean is stored as an int, and only the value 1 reads as true, so any other stored
	/// number counts as false. Keys that were never saved fall back to these defaults: conventional
	/// scoring off, every other flag on, and speed 1.0.
	/// </summary>
	public static void ReadBidSettings () {
		IsConvScoring = PlayerPrefs.GetInt("IsConvScoring", 0) == 1 ? true : false;

		IsLowWeight = PlayerPrefs.GetInt("IsLowWeight", 1) == 1 ? true : false;
		IsLowBid4 = PlayerPrefs.GetInt("IsLowBid4", 1) == 1 ? true : false;
		IsShowReview = PlayerPrefs.GetInt("IsShowReview", 1) == 1 ? true : false;
		IsSoundOn = PlayerPrefs.GetInt("IsSoundOn", 1) == 1 ? true : false;
		IsPlayModeNormal = PlayerPrefs.GetInt("IsPlayModeNormal", 1) == 1 ? true : false;
		// The current static value serves as the fallback, so with no saved key Play2Score keeps
		// its value, 7 at startup. For example, a saved 14 gives IsPlay2Score7 false, and so would
		// any value other than 7.
		Play2Score = PlayerPrefs.GetInt("Play2Score", Play2Score);
		IsPlay2Score7 = Play2Score == 7;
		IsBidSet = PlayerPrefs.GetInt ("IsBidSet", 1) == 1 ? true : false;
		playSpeed = PlayerPrefs.GetFloat ("PlaySpeed", 1.0f);
	}

	// Use this for initialization
	void Start () {
		ReadBidSettings ();
		sliderPlaySpeed.value = playSpeed;

		if (IsConvScoring) {
			btnScoreMethod.GetComponentInChildren<Text> ().text = scoringConv;
		} else {
			btnScoreMethod.GetComponentInChildren<Text> ().text = scoringProgressive;
		}

		if (IsLowWeight) {
			btnBidWeight.GetComponentInChildren<Text> ().text = bidWeightLow;
		} else {
			btnBidWeight.GetComponentInChildren<Text> ().text = bidWeight;
		}

		if (IsLowBid4) {
			btnMinimumBid.GetComponentInChildren<Text> ().text = lowBid4;
		} else {
			btnMinimumBid.GetComponentInChildren<Text> ().text = lowBid3;
		}

		if (IsShowReview) {
			btnShowReview.GetComponentInChildren<Text> ().text = summaryYes;
		} else {
			btnShowReview.GetComponentInChildren<Text> ().text = summaryNo;
		}

		if (IsSoundOn) {
			btnSound.GetComponentInChildren<Text> ().text = soundOn;
		} else {
			btnSound.GetComponentInChildren<Text> ().text = soundOff;
		}

		// Tests the number rather than IsPlay2Score7, so any value other than 7 shows the 14
		// label.
		if (Play2Score == 7) {
			btnPlay2Score.GetComponentInChildren<Text> ().text = play2Score7;
		} else {
			btnPlay2Score.GetComponentInChildren<Text> ().text = play2Score14;
		}

		if (IsPlayModeNormal) {
			btnMode.GetComponentInChildren<Text> ().text = playModeNormal;
		} else {
			btnMode.GetComponentInChildren<Text> ().text = playModePractice;
		}

		if (!IsShowAds) {
			btnIAP1.gameObject.SetActive (false);
		}

		if (IsBidSet) {
			btnBidSet.GetComponentInChildren<Text> ().text = setBidNormal;
		} else {
			btnBidSet.GetComponentInChildren<Text> ().text = setBidEnd;
		}
	}

	// Update is called once per frame
	void Update () {

	}

	public void Save()
	{
		// The slider is read only here, so moving it and then leaving without saving does not
		// change playSpeed.
		playSpeed = sliderPlaySpeed.value;

		PlayerPrefs.SetFloat("PlaySpeed", playSpeed);
		// IsPlay2Score7 is not saved, because ReadBidSettings derives it from Play2Score.
		PlayerPrefs.SetInt ("Play2Score", Play2Score);

		PlayerPrefs.SetInt("IsLowBid4", IsLowBid4 ? 1 : 0);
		PlayerPrefs.SetInt ("IsConvScoring", IsConvScoring ? 1 : 0);


		PlayerPrefs.SetInt("IsShowReview", IsShowReview ? 1 : 0);
		PlayerPrefs.SetInt("IsLowWeight", IsLowWeight ? 1 : 0);
		PlayerPrefs.SetInt("IsSoundOn", IsSoundOn ? 1 : 0);
		PlayerPrefs.SetInt("IsPlayModeNormal", IsPlayModeNormal ? 1 : 0);
		PlayerPrefs.SetInt ("IsBidSet", IsBidSet ? 1 : 0);

		SceneManager.LoadScene("BidScreen");
	}

	/// <summary>
	/// The click handlers have already changed the static fields, so leaving this way keeps those
	/// edits in memory. The saved values return only when ReadBidSettings runs again, as it does in
	/// this scene's Start.
	/// </summary>
	public void Cancel()
	{
		SceneManager.LoadScene("BidScreen");
	}

	public void BidWeightClicked ()
	{
		// Each handler sets the label for the new state before inverting the flag, so the branch
		// tests the old value.
		if (IsLowWeight) {
			btnBidWeight.GetComponentInChildren<Text> ().text = bidWeight;
		} else {
			btnBidWeight.GetComponentInChildren<Text> ().text = bidWeightLow;
		}

		IsLowWeight = !IsLowWeight;
	}

	public void ShowReviewClicked ()
	{
		if (IsShowReview) {
			btnShowReview.GetComponentInChildren<Text> ().text = summaryNo;
		} else {
			btnShowReview.GetComponentInChildren<Text> ().text = summaryYes;
		}

		IsShowReview = !IsShowReview;
	}

	public void ScoreMethondClicked ()
	{
		if (IsConvScoring) {
			btnScoreMethod.GetComponentInChildren<Text> ().text = scoringProgressive;
		} else {
			btnScoreMethod.GetComponentInChildren<Text> ().text = scoringConv;
		}

		IsConvScoring = !IsConvScoring;
	}

	public void MinBidClicked ()
	{
		if (IsLowBid4) {
			btnMinimumBid.GetComponentInChildren<Text> ().text = lowBid3;
		} else {
			btnMinimumBid.GetComponentInChildren<Text> ().text = lowBid4;
		}

		IsLowBid4 = !IsLowBid4;
	}

	public void BidSetClicked ()
	{
		if (IsBidSet) {
			btnBidSet.GetComponentInChildren<Text> ().text = setBidEnd;
		} else {
			btnBidSet.GetComponentInChildren<Text> ().text = setBidNormal;
		}

		IsBidSet = !IsBidSet;
	}

	public void SoundClicked ()
	{
		if (IsSoundOn) {
			btnSound.GetComponentInChildren<Text> ().text = soundOff;
		} else {
			btnSound.GetComponentInChildren<Text> ().text = soundOn;
		}

		IsSoundOn = !IsSoundOn;
	}

	public void EndScoreClicked ()
	{
		// Play2Score and IsPlay2Score7 are flipped together and must stay in agreement, because
		// Start and Save use the number while this handler uses the flag. For example, with 7
		// saved, one click sets 14 and shows the 14 label.
		if (IsPlay2Score7) {
			btnPlay2Score.GetComponentInChildren<Text> ().text = play2Score14;
			Play2Score = 14;
		} else {
			btnPlay2Score.GetComponentInChildren<Text> ().text = play2Score7;
			Play2Score = 7;
		}

		IsPlay2Score7 = !IsPlay2Score7;
	}

	public void ModeClicked ()
	{
		if (IsPlayModeNormal) {
			btnMode.GetComponentInChildren<Text> ().text = playModePractice;
		} else {
			btnMode.GetComponentInChildren<Text> ().text = playModeNormal;
		}

		IsPlayModeNormal = !IsPlayModeNormal;
	}


}
