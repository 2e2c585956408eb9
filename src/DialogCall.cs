using UnityEngine;

public class DialogCall : MonoBehaviour {

    /*
     * Open the item rules
     */
    public void Open()
    {
        // Opens the first Dialog found on this object or its active children.
        gameObject.GetComponentInChildren<Dialog>().Open();
    }

}
