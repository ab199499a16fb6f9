using UnityEngine;

/// <summary>
/// On the "limit" trigger zone inside the three-point line: a basket is worth 2 while the player
/// is inside it (doble), 3 while outside (triple).
/// </summary>
public class Limitation : MonoBehaviour {

    public bool doble;
    public bool triple = true;

    void OnTriggerEnter(Collider other)
    {
        if (other.tag == "Player")
        {
            doble = true;
            triple = false;
        }
    }

    void OnTriggerExit(Collider other)
    {
        if (other.tag == "Player")
        {
            doble = false;
            triple = true;
        }
    }
}
