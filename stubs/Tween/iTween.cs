// Stand-in for the tween add-on (iTween), not a rebuild: MoveTo moves the target's world x linearly,
// frame by frame; the only ease that the game's scripts ask for is linear.
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour
{
    public enum EaseType { linear }

    private float fromX, toX, time;
    private double start;

    public static Hashtable Hash(params object[] pairs)
    {
        var hash = new Hashtable();
        for (int i = 0; i + 1 < pairs.Length; i += 2) hash[pairs[i]] = pairs[i + 1];
        return hash;
    }

    /// <summary>Moves the target's world x to args "x" over args "time" seconds; a new move replaces one under way.</summary>
    public static void MoveTo(GameObject target, Hashtable args)
    {
        var running = target.GetComponent<iTween>();
        if (running) DestroyImmediate(running);
        var tween = target.AddComponent<iTween>();
        tween.fromX = target.transform.position.x;
        tween.toX = System.Convert.ToSingle(args["x"]);
        tween.time = System.Convert.ToSingle(args["time"]);
        tween.start = Host.Time;
    }

    void Update()
    {
        float done = Mathf.Clamp01((float)((Host.Time - start + 1e-6) / time));
        var position = transform.position;
        position.x = fromX + (toX - fromX) * done;
        transform.position = position;
        if (done >= 1f) DestroyImmediate(this);
    }
}
