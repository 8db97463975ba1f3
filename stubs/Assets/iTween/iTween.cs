// Stand-in for the iTween plug-in: RotateTo turns an object to the "rotation" (euler angles) of its table over
// "time" seconds of the engine's clock and then calls "oncomplete"; FadeTo changes nothing visible, as nothing
// is drawn.
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour
{
    public enum EaseType { linear, easeOutCubic }

    Vector3 from, to;
    float time, elapsed;
    EaseType ease;
    System.Action oncomplete;

    public static void RotateTo(GameObject target, Hashtable args)
    {
        iTween tw = target.AddComponent<iTween>();
        tw.from = target.transform.localEulerAngles;
        tw.to = (Vector3)args["rotation"];
        tw.time = args.ContainsKey("time") ? System.Convert.ToSingle(args["time"]) : 1f;
        tw.ease = args.ContainsKey("easeType") ? (EaseType)args["easeType"] : EaseType.easeOutCubic;
        tw.oncomplete = args["oncomplete"] as System.Action;
    }

    public static void FadeTo(GameObject target, float alpha, float time)
    {
    }

    void Update()
    {
        elapsed += Time.deltaTime;
        float t = time > 0f ? Mathf.Clamp01(elapsed / time) : 1f;
        float k = ease == EaseType.easeOutCubic ? 1f - (1f - t) * (1f - t) * (1f - t) : t;
        transform.localRotation = Quaternion.Euler(from + (to - from) * k);
        if (t < 1f) return;
        Destroy(this);
        oncomplete?.Invoke();
    }
}
