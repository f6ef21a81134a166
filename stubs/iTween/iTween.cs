// Stand-in for iTween: RotateTo and Hash, the rotation driven by a component on the target in the engine stand-in.
using System;
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour
{
    public enum EaseType { linear, easeOutCirc }

    Vector3 from, to;
    float time, elapsed;
    EaseType ease;
    GameObject completeTarget;
    string complete;
    object completeParams;
    bool started;

    public static Hashtable Hash(params object[] args)
    {
        Hashtable h = new Hashtable(StringComparer.OrdinalIgnoreCase);
        for (int i = 0; i + 1 < args.Length; i += 2) h[args[i]] = args[i + 1];
        return h;
    }

    public static void RotateTo(GameObject target, Hashtable args)
    {
        args = new Hashtable(args, StringComparer.OrdinalIgnoreCase);
        iTween t = target.AddComponent<iTween>();
        t.to = (Vector3)args["rotation"];
        t.time = args["time"] == null ? 1f : Convert.ToSingle(args["time"]);
        // Without an easetype the tween is linear here, while iTween's default ease is
        // easeOutExpo.
        t.ease = args["easetype"] == null ? EaseType.linear : (EaseType)args["easetype"];
        t.complete = args["oncomplete"] as string;
        t.completeTarget = args["oncompletetarget"] as GameObject ?? target;
        t.completeParams = args["oncompleteparams"];
    }

    void Update()
    {
        if (!started)
        {
            started = true;
            from = transform.eulerAngles;
        }
        elapsed += Time.deltaTime;
        float t = time > 0 ? Mathf.Min(elapsed / time, 1f) : 1f;
        if (ease == EaseType.easeOutCirc) t = Mathf.Sqrt(1 - (t - 1) * (t - 1));
        transform.eulerAngles = Vector3.Lerp(from, to, t);
        if (elapsed < time) return;
        Destroy(this);
        if (complete == null) return;
        if (completeParams == null) completeTarget.SendMessage(complete);
        else completeTarget.SendMessage(complete, completeParams);
    }
}
