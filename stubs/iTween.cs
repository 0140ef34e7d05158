// Stand-in for iTween, the outside tweening script that no registry serves: only Hash, the ease
// easeOutExpo and ValueTo, which GroundController and Count call. Not iTween's code.
using System;
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour
{
    public enum EaseType { easeOutExpo }

    float from, to, time, delay, elapsed;
    string onupdate;

    public static Hashtable Hash(params object[] args)
    {
        var hash = new Hashtable();
        for (int i = 0; i + 1 < args.Length; i += 2) hash[args[i]] = args[i + 1];
        return hash;
    }

    // After "delay" seconds of game time, sends "onupdate" to the target's behaviours each frame
    // with the value eased from "from" to "to" over "time" seconds, ending on "to".
    public static void ValueTo(GameObject target, Hashtable args)
    {
        var tween = target.AddComponent<iTween>();
        tween.from = Convert.ToSingle(args["from"]);
        tween.to = Convert.ToSingle(args["to"]);
        tween.time = Convert.ToSingle(args["time"]);
        tween.delay = Convert.ToSingle(args["delay"]);
        tween.onupdate = (string)args["onupdate"];
    }

    void Update()
    {
        elapsed += Time.deltaTime;
        if (elapsed < delay) return;
        float t = Math.Min((elapsed - delay) / time, 1);
        gameObject.SendMessage(onupdate, t < 1 ? from + (to - from) * (1 - MathF.Pow(2, -10 * t)) : to);
        if (t == 1) Destroy(this);
    }
}
