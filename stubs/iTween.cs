// Stand-in for iTween (outside code that no package registry serves): ScaleTo tweens the target's
// localScale to the given scale over the given seconds of frames, from a component on the target.
using UnityEngine;

public class iTween : MonoBehaviour
{
    Vector3 from;
    Vector3 to;
    float time;
    float elapsed;

    public static void ScaleTo(GameObject target, Vector3 scale, float time)
    {
        iTween tween = target.AddComponent<iTween>();
        tween.from = target.transform.localScale;
        tween.to = scale;
        tween.time = time;
    }

    void Update()
    {
        elapsed += Time.deltaTime;
        float t = System.Math.Min(1f, elapsed / time);
        transform.localScale = from + (to - from) * t;
        if (t >= 1f)
        {
            Destroy(this);
        }
    }
}
