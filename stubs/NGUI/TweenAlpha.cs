// Stand-in for NGUI's TweenAlpha: once played, its value runs from `from` to `to` over
// `duration` seconds, frame by frame.
using UnityEngine;

public class TweenAlpha : MonoBehaviour
{
    public float from = 1f;
    public float to = 1f;
    public float duration = 1f;
    public float value = 1f;

    float elapsed;
    bool playing;
    bool forward;

    public void ResetToBeginning()
    {
        value = from;
        elapsed = 0f;
    }

    public void Play(bool forward)
    {
        this.forward = forward;
        elapsed = 0f;
        playing = true;
    }

    void Update()
    {
        if (playing)
        {
            elapsed += Time.deltaTime;
            float share = duration > 0f ? System.Math.Min(1f, elapsed / duration) : 1f;
            value = forward ? from + (to - from) * share : to + (from - to) * share;
            playing = share < 1f;
        }
    }
}
