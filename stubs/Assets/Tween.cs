// Stand-in of the tween asset (UITweener, TweenPosition, TweenRotation), not its code: a small
// working tween from `from` to `to` over `duration` seconds, forward or back.
using UnityEngine;

public abstract class UITweener : MonoBehaviour
{
    public float duration = 1f;
    float factor;
    int direction = 1;

    public void PlayForward() { direction = 1; enabled = true; }
    public void PlayReverse() { direction = -1; enabled = true; }
    public void ResetToBeginning() { factor = direction > 0 ? 0f : 1f; Apply(factor); }

    void Update()
    {
        factor = duration > 0f ? factor + direction * Time.deltaTime / duration : direction;
        factor = factor < 0f ? 0f : factor > 1f ? 1f : factor;
        Apply(factor);
        if (factor == (direction > 0 ? 1f : 0f)) enabled = false;
    }

    protected abstract void Apply(float t);
}

public class TweenPosition : UITweener
{
    public Vector3 from, to;
    protected override void Apply(float t) { transform.localPosition = from + (to - from) * t; }
}

public class TweenRotation : UITweener
{
    public Vector3 from, to;
    protected override void Apply(float t) { transform.rotation = Quaternion.Euler(from + (to - from) * t); }
}
