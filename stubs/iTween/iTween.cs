// Stands in for iTween: MoveTo and RotateTo add an iTween component to the target that moves or
// rotates it over "time" seconds of game time, one step per frame, with the chosen easing; Stop
// removes the tweens running on a GameObject.
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour
{
    public enum EaseType { easeInQuad, easeOutQuad, easeInOutQuad, easeInCubic, easeOutCubic, easeInOutCubic, linear }

    bool rotate, isLocal;
    Vector3 from, to;
    float duration, elapsed;
    EaseType ease;

    public static Hashtable Hash(params object[] args)
    {
        Hashtable h = new Hashtable();
        for (int i = 0; i + 1 < args.Length; i += 2)
            h[args[i]] = args[i + 1];
        return h;
    }

    public static void MoveTo(GameObject target, Hashtable args) { Launch(target, args, false); }

    public static void RotateTo(GameObject target, Hashtable args) { Launch(target, args, true); }

    public static void Stop(GameObject target)
    {
        foreach (iTween t in target.GetComponents<iTween>())
        {
            t.enabled = false;
            Destroy(t);
        }
    }

    static void Launch(GameObject target, Hashtable args, bool rotate)
    {
        iTween t = target.AddComponent<iTween>();
        t.rotate = rotate;
        t.isLocal = args["islocal"] is bool b && b;
        t.to = (Vector3)args[rotate ? "rotation" : "position"];
        // A missing "time", "easeType" or target key, or a "time" given as an int, throws here.
        // Real iTween fills in defaults and converts such values.
        t.duration = (float)args["time"];
        t.ease = (EaseType)args["easeType"];
        t.from = t.Read();
    }

    Vector3 Read()
    {
        Transform tr = transform;
        if (rotate)
            return isLocal ? tr.localEulerAngles : tr.eulerAngles;
        return isLocal ? tr.localPosition : tr.position;
    }

    void Update()
    {
        elapsed += Time.deltaTime;
        float p = duration > 0f ? Mathf.Clamp01(elapsed / duration) : 1f;
        float k = Ease(ease, p);
        Vector3 v = rotate
            ? new Vector3(Mathf.LerpAngle(from.x, to.x, k), Mathf.LerpAngle(from.y, to.y, k), Mathf.LerpAngle(from.z, to.z, k))
            : Vector3.Lerp(from, to, k);
        Transform tr = transform;
        if (rotate && isLocal) tr.localEulerAngles = v;
        else if (rotate) tr.eulerAngles = v;
        else if (isLocal) tr.localPosition = v;
        else tr.position = v;
        if (p >= 1f)
            Destroy(this);
    }

    static float Ease(EaseType e, float t)
    {
        switch (e)
        {
            case EaseType.easeInQuad: return t * t;
            case EaseType.easeOutQuad: return 1f - (1f - t) * (1f - t);
            case EaseType.easeInOutQuad: return t < 0.5f ? 2f * t * t : 1f - 2f * (1f - t) * (1f - t);
            case EaseType.easeInCubic: return t * t * t;
            case EaseType.easeOutCubic: return 1f - (1f - t) * (1f - t) * (1f - t);
            case EaseType.easeInOutCubic: return t < 0.5f ? 4f * t * t * t : 1f - 4f * (1f - t) * (1f - t) * (1f - t);
            default: return t;
        }
    }
}
