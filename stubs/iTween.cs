// Stand-in for the iTween package: a tween is a component on the object that moves it a step each
// frame and ends on the target.
using System;
using UnityEngine;

public class iTween : MonoBehaviour
{
    float time;
    float elapsed;
    Action<float> apply;

    static void add(GameObject target, float time, Action<float> apply)
    {
        var tween = target.AddComponent<iTween>();
        tween.time = time;
        tween.apply = apply;
    }

    public static void MoveTo(GameObject target, Vector3 position, float time)
    {
        Vector3 from = target.transform.position;
        add(target, time, t => target.transform.position = Vector3.Lerp(from, position, t));
    }

    public static void ScaleTo(GameObject target, Vector3 scale, float time)
    {
        Vector3 from = target.transform.localScale;
        add(target, time, t => target.transform.localScale = Vector3.Lerp(from, scale, t));
    }

    public static void RotateTo(GameObject target, Vector3 euler, float time)
    {
        Vector3 from = target.transform.rotation.eulerAngles;
        add(target, time, t => target.transform.rotation = Quaternion.Euler(Vector3.Lerp(from, euler, t)));
    }

    // Adds to whatever else turns the object.
    public static void RotateBy(GameObject target, Vector3 amount, float time)
    {
        float done = 0;
        add(target, time, t =>
        {
            target.transform.Rotate(amount * (t - done));
            done = t;
        });
    }

    void Update()
    {
        elapsed += Time.deltaTime;
        float t = time > 0 ? Math.Min(1, elapsed / time) : 1;
        apply(t);
        if (t >= 1) Destroy(this);
    }
}
