/*
 * FadeWindow sets the cutout to 1, applies the "grd" mask, then fades in with no delay and starts
 * a 0.5 s fade-out from the fade-in callback.
 */
using UnityEngine;
using UnityEngine.UI;

public class efFade : MonoBehaviour
{

    public static void FadeWindow(int mode ,Fade fade)
    {
        fade.GetComponent<FadeImage>().cutoutRange = 1.0f;
        fade.GetComponent<FadeImage>().UpdateMaskCutout(fade.GetComponent<FadeImage>().cutoutRange);
        fade.GetComponent<FadeImage>().UpdateMaskTexture(Resources.Load("Sprites/Mask/grd") as Texture);

        //---フェード--------
        fade.FadeIn(0f, () =>
        {
            fade.FadeOut(0.5f);
        });
        //---------------------
    }
}
