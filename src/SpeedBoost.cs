/*
 * Gives the buggy a timed boost when an object tagged "skater" enters this trigger above a minimum
 * speed. The static flag is shared by every SpeedBoost and blocks any other boost for six seconds.
 * Those six seconds are one second of doubled torque, set upForce and locked X and Z rotation,
 * then five seconds of cooldown.
 */
using UnityEngine;
using System.Collections;

public class SpeedBoost : MonoBehaviour {

    public float upForce = 2000f;
    static bool boosting=false;

     BuggyCar Skater;

     Rigidbody r;

    void FixedUpdate()
    {


    }
	// Use this for initialization
	void Start () 
    {
        Skater = GameObject.Find("buggy").GetComponent<BuggyCar>();

        r = GameObject.Find("buggy").rigidbody;

	}

    IEnumerator OnTriggerEnter(Collider other)
    {

        if (!boosting && other.tag=="skater")
        {
            // A squared speed above 20, about 4.5 units per second, is needed to boost.
            if (r.velocity.sqrMagnitude > 20)
            {
                boosting = true;
                print("boost");
                // Torque goes back to this saved value after the boost, while upForce is reset to
                // 0.
                float lastTorque = Skater.torque;
                Skater.torque = Skater.torque * 2.0f;
                Skater.upForce = upForce;

                r.constraints = RigidbodyConstraints.FreezeRotationX | RigidbodyConstraints.FreezeRotationZ;
                yield return new WaitForSeconds(1);

                Skater.torque = lastTorque;
                Skater.upForce = 0;
                r.constraints = RigidbodyConstraints.None;
                yield return new WaitForSeconds(5);
                boosting = false;
            }
        }
        yield return new WaitForSeconds(.01f);
    }
}
