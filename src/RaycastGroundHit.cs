/*
 * Once a second, casts a ray 100 units straight down from this object and records the distance to
 * the hit. When the ground is less than 1 unit below, it pushes this object's rigidbody upward
 * with a large force. If the ray hits nothing, the recorded distance keeps its previous value.
 */
using UnityEngine;
using System.Collections;

public class RaycastGroundHit : MonoBehaviour
{
    public float distanceToGround;
    public float lastDistanceToGround;
    private bool checkingHitGround;
    void Start()
    {
        StartCoroutine("UpdateGroundCheck");
    }

   IEnumerator UpdateGroundCheck()
   {
       while (true)
       {
           RaycastHit hit;
           if (Physics.Raycast(transform.position, -Vector3.up, out hit, 100f))
           {
               distanceToGround = hit.distance;

               // lastDistanceToGround is used here as a flag: 1 means the object is too close to
               // the ground, and it goes back to 0 after the push.
               if (distanceToGround < 1)
               {
                   lastDistanceToGround = 1;
               }
               else
               {
                   lastDistanceToGround = 0;
               }

               if (lastDistanceToGround > 0)
               {
                   rigidbody.AddForce(Vector3.up * 50000);
                   lastDistanceToGround = 0;
                   print("Stuck movin");
               }
           }

           yield return new WaitForSeconds(1f);
       }
   }

}
