using UnityEngine;

/// <summary>
/// On the ball prefab. Launches along its forward direction and upward with the shooter's power,
/// empties that power, and after returnTime gives the ball back to the hand and destroys itself.
/// </summary>
public class Ball : MonoBehaviour {

    public float force = 1000f;
    public float returnTime = 3f;
    Shoot shooter;

    void Start()
    {
        shooter = GameObject.FindWithTag("Player").GetComponent<Shoot>();
        rigidbody.AddForce((transform.forward + Vector3.up) * (force * shooter.power));
        shooter.power = 0;
        Invoke("GiveBack", returnTime);
    }

    void GiveBack()
    {
        shooter.inHand = true;
        Destroy(gameObject);
    }
}
