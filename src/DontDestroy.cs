/*
 * Keeps the object this sits on alive across scene loads.
 */
using UnityEngine;

public class DontDestroy: MonoBehaviour{
	void Start(){
		DontDestroyOnLoad(this.gameObject);
	}
}
