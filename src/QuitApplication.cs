/*
 * Closes the player through Application.Quit when Quit is invoked.
 */
using UnityEngine;

public class QuitApplication : MonoBehaviour {

    public void Quit()
    {
        Application.Quit();
    }
}
