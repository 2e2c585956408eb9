using UnityEngine;
using System.Collections;

/// <summary>
/// Picks the intro animation at start. A set flag wins, checked in order extra1, extra2, extra6,
/// and each plays extraClip1. Without an AudioSource the flags are ignored.
/// </summary>
public class Regina_call : MonoBehaviour {
	/*
	 * Different possible animation/sfx
	 */

    public static bool extra1 = false;

	public static bool extra2 = false;

	public static bool extra6 = false;

	public AudioClip extraClip1;
	/*
	 * A counter for how many times games are played
	 */
	public static int gameCount = 0;

	// Use this for initialization
	void Start () {
        AudioSource audioSource = gameObject.GetComponent<AudioSource>();
        Animator reginaAnimator = gameObject.GetComponent<Animator>();

		if (audioSource != null && Regina_call.extra1) {
			audioSource.clip = extraClip1;
			reginaAnimator.SetTrigger ("extra1");
			audioSource.Play ();
		} else if (audioSource != null && Regina_call.extra2) {
			audioSource.clip = extraClip1;
			reginaAnimator.SetTrigger ("extra2");
			audioSource.Play ();
		} else if (audioSource != null && Regina_call.extra6) {
			audioSource.clip = extraClip1;
			reginaAnimator.SetTrigger ("extra6");
			audioSource.Play ();
		} else {
			// With no flag used, cycles extra0, extra4, extra5 by the static gameCount, which only
			// increases on this path; a count of 4 gives extra4.
			if((gameCount%3) == 0)//Extra 0
			{
                reginaAnimator.SetTrigger("extra0");
            }
			else if((gameCount%3) == 1)//Extra 4
			{
                reginaAnimator.SetTrigger("extra4");
            }
			else//Extra 5
			{
                reginaAnimator.SetTrigger("extra5");

            }
			gameCount++;
		}
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	/// <summary>
	/// Called by the animation's end event: the cut scene is over and Card_Game goes on.
	/// </summary>
	public void AnimationEnded () {
		Card_Game.Instance.IsCutSceneComplete = true;
	}

	IEnumerator talking(){
		AudioSource soundMachine = GetComponent<AudioSource>();
		soundMachine.Play ();
		
		yield return null;
	}
}
