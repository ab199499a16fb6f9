// A plain stand-in for iTween, not iTween itself: MoveTo moves the target's y to the value over "time"
// after "delay", eased in cubic. With no parent/child hierarchy here, local and world y are the same.
using System;
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour
{
    public enum EaseType { easeInCubic }

    float y, time, delay, from, elapsed;
    bool moving;

    public static Hashtable Hash(params object[] args)
    {
        Hashtable hash = new Hashtable();
        for (int i = 0; i < args.Length; i += 2)
            hash[args[i]] = args[i + 1];
        return hash;
    }

    public static void MoveTo(GameObject target, Hashtable args)
    {
        iTween tween = target.AddComponent<iTween>();
        tween.y = Convert.ToSingle(args["y"]);
        tween.time = Convert.ToSingle(args["time"]);
        tween.delay = Convert.ToSingle(args["delay"] ?? 0);
    }

    void Update()
    {
        elapsed += Time.deltaTime;
        if (elapsed < delay)
            return;
        if (!moving)
            from = transform.position.y;
        moving = true;
        float t = Math.Min(1, (elapsed - delay) / time);
        Vector3 p = transform.position;
        transform.position = new Vector3(p.x, from + (y - from) * t * t * t, p.z);
        if (t >= 1)
            Destroy(this);
    }
}
