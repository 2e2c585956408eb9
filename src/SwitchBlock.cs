using UnityEngine;

public class SwitchBlock : MonoBehaviour {

    public GameObject stateOn, stateOff;
    public ParticleSystem particle;

    /// <summary>
    /// Hides the inherited enabled member; the getter reads stateOn alone.
    /// </summary>
    public bool enabled
    {
        get
        {
            return stateOn.activeSelf;
        }
        set
        {          
            //set activation for state objects based on what was passed
            stateOn.SetActive(value);
            // The two state objects are always set opposite; the particle plays only when
            // switching on.
            stateOff.SetActive(!value);

            //play particle
            if(value == true)
                particle.Play();

        }
    }
}
