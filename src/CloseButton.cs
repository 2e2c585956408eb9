using UnityEngine;

public class CloseButton : MonoBehaviour {

    /// <summary>
    /// Only holds a dialog reference; this script itself never uses it.
    /// </summary>
    public Dialog dialog;

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
