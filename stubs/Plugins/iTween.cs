/*
 * Stand-in for the iTween animation plugin: ValueTo and MoveTo run real linear tweens over frames
 * (scaled time unless "ignoretimescale"), calling the named update and complete methods; Stop ends
 * every tween on an object.
 */
using System;
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour
{
    public enum EaseType { linear }

    Hashtable args;
    bool move;
    float elapsed, duration;
    Vector3 moveFrom;
    bool running;

    public static Hashtable Hash(params object[] pairs)
    {
        var h = new Hashtable(StringComparer.OrdinalIgnoreCase);
        for (int i = 0; i + 1 < pairs.Length; i += 2) h[pairs[i]] = pairs[i + 1];
        return h;
    }

    public static void ValueTo(GameObject target, Hashtable args) => Launch(target, args, false);
    public static void MoveTo(GameObject target, Hashtable args) => Launch(target, args, true);
    public static void MoveTo(GameObject target, Vector3 position, float time) => MoveTo(target, Hash("position", position, "time", time));

    public static void Stop(GameObject target)
    {
        foreach (var t in target.GetComponents<iTween>()) { t.running = false; Destroy(t); }
    }

    static void Launch(GameObject target, Hashtable args, bool move)
    {
        var t = target.AddComponent<iTween>();
        t.args = args;
        t.move = move;
        t.duration = args.ContainsKey("time") ? Convert.ToSingle(args["time"]) : 1f;
        t.moveFrom = target.transform.position;
        t.running = true;
    }

    void Update()
    {
        if (!running) return;
        elapsed += args.ContainsKey("ignoretimescale") && (bool)args["ignoretimescale"] ? Time.unscaledDeltaTime : Time.deltaTime;
        // Only linear interpolation happens here, and options such as "easetype", "delay" and
        // "looptype" are ignored. iTween applies the named ease curve and honours the delay and
        // looping.
        float k = duration <= 0f ? 1f : Mathf.Clamp01(elapsed / duration);
        if (move)
        {
            transform.position = Vector3.Lerp(moveFrom, (Vector3)args["position"], k);
        }
        else
        {
            float from = Convert.ToSingle(args["from"]), to = Convert.ToSingle(args["to"]);
            if (args["onupdate"] is string update)
                Target("onupdatetarget").SendMessage(update, from + (to - from) * k, SendMessageOptions.DontRequireReceiver);
        }
        if (k < 1f) return;
        running = false;
        Destroy(this);
        if (args["oncomplete"] is string complete)
            Target("oncompletetarget").SendMessage(complete, null, SendMessageOptions.DontRequireReceiver);
    }

    GameObject Target(string key) => args[key] as GameObject ?? gameObject;
}
