using UnityEngine;

/// <summary>
/// On the object named "buggy". Takes its tuning from a SkateBoardData on the same object, then
/// pushes forward by the Vertical axis times torque and up by upForce.
/// </summary>
public class BuggyCar : MonoBehaviour {

    public float torque;
    public float upForce;

    void Start()
    {
        SkateBoardData data = GetComponent<SkateBoardData>();
        if (data)
        {
            torque = data.torque;
            upForce = data.upForce;
        }
    }

    void FixedUpdate()
    {
        rigidbody.AddForce(transform.forward * (Input.GetAxis("Vertical") * torque) + Vector3.up * upForce);
    }
}
