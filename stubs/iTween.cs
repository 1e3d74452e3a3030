// Stand-in for iTween (the tweening library): MoveTo, ScaleTo, ShakePosition and FadeTo run over "time" after
// "delay" (unscaled time with "ignoretimescale"), reach their end value, then send "oncomplete" to
// "oncompletetarget" or the target. Easing curves are not reproduced: the motion is linear.
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour
{
    public enum EaseType { linear, easeInQuad, easeOutBack, easeOutBounce, easeInOutBounce }
    public enum LoopType { none, loop, pingPong }
    private enum Kind { Move, Scale, Shake, Fade }

    private Kind kind;
    private Hashtable args;
    private float elapsed, time, delay;
    private bool realTime, local, begun, done;
    private Vector3 from, to;

    public static void MoveTo(GameObject target, Hashtable args) { Launch(target, Kind.Move, args); }
    public static void ScaleTo(GameObject target, Hashtable args) { Launch(target, Kind.Scale, args); }
    public static void ShakePosition(GameObject target, Hashtable args) { Launch(target, Kind.Shake, args); }
    public static void FadeTo(GameObject target, Hashtable args) { Launch(target, Kind.Fade, args); }

    private static void Launch(GameObject target, Kind kind, Hashtable args)
    {
        iTween tween = target.AddComponent<iTween>();
        tween.kind = kind;
        tween.args = args;
        tween.time = args.ContainsKey("time") ? System.Convert.ToSingle(args["time"]) : 1f;
        tween.delay = args.ContainsKey("delay") ? System.Convert.ToSingle(args["delay"]) : 0f;
        tween.realTime = args.ContainsKey("ignoretimescale") && (bool)args["ignoretimescale"];
        tween.local = kind == Kind.Scale || args.ContainsKey("islocal") && (bool)args["islocal"];
    }

    private Vector3 Value
    {
        get { return kind == Kind.Scale ? transform.localScale : local ? transform.localPosition : transform.position; }
        set
        {
            if (kind == Kind.Scale) transform.localScale = value;
            else if (local) transform.localPosition = value;
            else transform.position = value;
        }
    }

    void Update()
    {
        if (done) return;
        elapsed += realTime ? Time.unscaledDeltaTime : Time.deltaTime;
        if (elapsed < delay) return;
        if (!begun)
        {
            begun = true;
            from = Value;
            to = kind == Kind.Move ? (Vector3)args["position"] : kind == Kind.Scale ? (Vector3)args["scale"] : from;
        }
        float t = time <= 0 ? 1f : Mathf.Clamp01((elapsed - delay) / time);
        // The offsets stay the same size for the whole shake. iTween's shake shrinks as time
        // passes.
        if (kind == Kind.Shake && t < 1f)
        {
            Vector3 amount = (Vector3)args["amount"];
            Value = from + Vector3.Scale(amount, new Vector3(Random() , Random(), Random()));
            return;
        }
        // FadeTo changes nothing visible here. iTween's FadeTo moves the alpha toward the given
        // value.
        if (kind != Kind.Fade) Value = Vector3.Lerp(from, to, t);
        if (t < 1f) return;
        // Any loop type, even none, ping-pongs back and forth. In iTween, loop restarts from the
        // start and none ends the tween.
        if (args.ContainsKey("looptype") || args.ContainsKey("loopType"))
        {
            Vector3 swap = from; from = to; to = swap;
            elapsed = delay;
            return;
        }
        done = true;
        Destroy(this);
        string message = args["oncomplete"] as string;
        if (!string.IsNullOrEmpty(message))
        {
            GameObject target = args.ContainsKey("oncompletetarget") ? (GameObject)args["oncompletetarget"] : gameObject;
            target.SendMessage(message, args["oncompleteparams"]);
        }
    }

    private static readonly System.Random random = new System.Random();
    private static float Random() { return (float)(random.NextDouble() * 2 - 1); }
}
