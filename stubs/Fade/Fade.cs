// Stand-in for the Fade asset: Fade moves its object's IFade.Range over game time, and FadeImage
// keeps the range and mask that its shader would draw. Nothing is drawn; each finished fade is
// logged instead.
using System;
using System.Collections;
using UnityEngine;

public class Fade : MonoBehaviour
{
    int run;

    public void FadeIn(float time, Action action = null)
    {
        Move(1, time, action);
    }

    public void FadeOut(float time, Action action = null)
    {
        Move(0, time, action);
    }

    void Move(float to, float time, Action action)
    {
        var fade = GetComponent<IFade>();
        run++;
        if (time <= 0)
        {
            Done(fade, to, action);
            return;
        }
        StartCoroutine(Moving(fade, to, time, action, run));
    }

    IEnumerator Moving(IFade fade, float to, float time, Action action, int mine)
    {
        float from = fade.Range;
        for (float t = 0; t < time; t += Time.deltaTime)
        {
            if (mine != run) yield break;
            fade.Range = from + (to - from) * t / time;
            yield return null;
        }
        if (mine != run) yield break;
        Done(fade, to, action);
    }

    void Done(IFade fade, float to, Action action)
    {
        fade.Range = to;
        Debug.Log("fade: " + name + (to > 0 ? " covered" : " uncovered"));
        action?.Invoke();
    }
}

public class FadeImage : MonoBehaviour, IFade
{
    public float cutoutRange;
    public Texture maskTexture;

    public float Range
    {
        get { return cutoutRange; }
        set
        {
            cutoutRange = value;
            UpdateMaskCutout(value);
        }
    }

    public void UpdateMaskCutout(float range)
    {
        cutoutRange = range;
    }

    public void UpdateMaskTexture(Texture texture)
    {
        maskTexture = texture;
    }
}
