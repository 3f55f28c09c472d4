// Stand-in for NGUI's UITweener, TweenPosition and TweenAlpha: an enabled tween moves its value
// from `from` to `to` over `duration` seconds of unscaled time (NGUI ignores timeScale by
// default), then turns itself off. PlayForward/PlayReverse run it towards 1 or back towards 0.
using UnityEngine;

public abstract class UITweener : MonoBehaviour
{
    public float duration = 1f;
    [SerializeField] float mFactor;
    [SerializeField] float mDirection = 1f;

    void Update()
    {
        float step = duration > 0f ? Time.unscaledDeltaTime / duration : 1f;
        mFactor = Mathf.Clamp01(mFactor + mDirection * step);
        OnUpdate(mFactor);
        if ((mDirection > 0f && mFactor >= 1f) || (mDirection < 0f && mFactor <= 0f)) enabled = false;
    }

    public void PlayForward() { Play(true); }
    public void PlayReverse() { Play(false); }

    void Play(bool forward)
    {
        mDirection = forward ? 1f : -1f;
        enabled = true;
    }

    protected abstract void OnUpdate(float factor);
}

public class TweenPosition : UITweener
{
    public Vector3 from;
    public Vector3 to;

    protected override void OnUpdate(float factor)
    {
        transform.localPosition = from * (1f - factor) + to * factor;
    }
}

public class TweenAlpha : UITweener
{
    public float from = 1f;
    public float to = 1f;

    protected override void OnUpdate(float factor)
    {
        UIRect[] rects = GetComponents<UIRect>();
        if (rects.Length > 0) rects[0].alpha = from * (1f - factor) + to * factor;
    }
}
