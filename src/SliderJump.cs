/*
 * Lets the object named "buggy" slide along this trigger. Entering fast enough arms the slide,
 * staying inside applies an upward force and locks height and rotation, and leaving ends the
 * slide. FixedUpdate applies the physics while the flag is set and removes the constraints once
 * afterwards. Both references are found by name in Start.
 */
using UnityEngine;

public class SliderJump : MonoBehaviour {

    public float upForce = 3000f;

    bool sliding;
    bool canSlide;
    bool frozen;

    BuggyCar Skater;

    Rigidbody r;

    void FixedUpdate()
    {
        if (sliding)
        {
            r.AddRelativeForce(new Vector3(0f, upForce, 0f));
            // Freezing Y position and every rotation axis holds the buggy at its current height
            // while it slides.
            r.constraints = RigidbodyConstraints.FreezePositionY | RigidbodyConstraints.FreezeRotationX | RigidbodyConstraints.FreezeRotationY | RigidbodyConstraints.FreezeRotationZ;
            frozen = true;
        }

        else if (frozen)
        {
            // Released once when the slide ends, so a speed boost's lock on the buggy holds.
            r.constraints = RigidbodyConstraints.None;
            frozen = false;
        }
    }
	// Use this for initialization
	void Start () 
    {
        Skater = GameObject.Find("buggy").GetComponent<BuggyCar>();

        r = GameObject.Find("buggy").rigidbody;

	}


    void OnTriggerExit()
    {
        sliding = false;

        AudioManager.Instance.StopClipSlide();

        // Clearing canSlide means another fast entry is needed before the next slide.
        canSlide = false;
    }

    void OnTriggerEnter()
    {
        // A squared speed above 150, about 12.2 units per second, arms the slide; slower entries
        // never slide.
        if (r.velocity.sqrMagnitude > 150)
        {
            canSlide = true;
        }
    }

    void OnTriggerStay(Collider other)
    {


        if (canSlide)
        {


            AudioManager.Instance.PlayClipSlide();
            sliding = true;
        }
    }
}
