/*
 * Fades a full-screen dark overlay in or out when another script sets one of its static flags to
 * 1. FixedUpdate checks ClearLevel, ExitPanel and StartStages each physics step and starts the
 * matching coroutine, which clears its flag after 0.1 s; until then the flag stays at 1. While a
 * fade runs, PlayerScript.ToEvent is held at 1 and set back to 0 when it ends.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Audio;

public class TransitionScript : MonoBehaviour
{
    public GameObject TransitionImage;
    public Image TransitionSprite;

    /// <summary>
    /// Trigger flags: 1 requests a fade, and the matching coroutine resets it to 0.
    /// </summary>
    public static float ClearLevel;
    public float ClearLevelfloat;

    public static float ExitPanel;
    public float ExitPanelfloat;

    public static float StartStages;
    public float StartStagesfloat;

    /// <summary>
    /// Statics outlive scene loads, so ClearLevel and ExitPanel are reset here to keep a leftover
    /// value from starting a fade.
    /// </summary>
    void Start()
    {
        ClearLevel = 0;

        ExitPanel = 0;

        TransitionImage.SetActive(false);
    }

    void FixedUpdate()
    {
        ClearLevelfloat = ClearLevel;
        ExitPanelfloat = ExitPanel;
        StartStagesfloat = StartStages;

        if(ClearLevel == 1)
        {
            StartCoroutine(TransitionClearLevel());
        }

        if(ExitPanel == 1)
        {
            StartCoroutine(TransitionExitPanel());
        }

        if(StartStages == 1)
        {
            StartCoroutine(TransitionStartStages());
        }
    }

    void ClearTransition()
    {
        ClearLevel = 0;
        ExitPanel = 0;
    }

    /// <summary>
    /// Fades in over about 0.5 s by raising alpha 0, 50, 90, 135, 185 and then 255 in 0.1 s steps,
    /// and leaves the overlay shown.
    /// </summary>
    IEnumerator TransitionClearLevel()
    {
        PlayerScript.ToEvent = 1;

        yield return new WaitForSeconds(0.1f);

        ClearLevel = 0;

        // Alpha is set to 0 before the image is activated, so it does not appear at an earlier
        // opacity.
        TransitionSprite.color = new Color32(29, 26, 26, 0);

        yield return new WaitForSeconds(0.1f);

        TransitionImage.SetActive(true);

        TransitionSprite.color = new Color32(29, 26, 26, 50);

        yield return new WaitForSeconds(0.1f);

        TransitionSprite.color = new Color32(29, 26, 26, 90);

        yield return new WaitForSeconds(0.1f);

        TransitionSprite.color = new Color32(29, 26, 26, 135);

        yield return new WaitForSeconds(0.1f);

        TransitionSprite.color = new Color32(29, 26, 26, 185);

        yield return new WaitForSeconds(0.1f);

        TransitionSprite.color = new Color32(29, 26, 26, 225);

        TransitionSprite.color = new Color32(29, 26, 26, 255);

        yield return new WaitForSeconds(0.5f);

        PlayerScript.ToEvent = 0;
    }

    /// <summary>
    /// Same fade-in as TransitionClearLevel, but after 1 s fully opaque the overlay is hidden
    /// again.
    /// </summary>
    IEnumerator TransitionExitPanel()
    {
        PlayerScript.ToEvent = 1;

        yield return new WaitForSeconds(0.1f);

        ExitPanel = 0;

        TransitionSprite.color = new Color32(29, 26, 26, 0);

        yield return new WaitForSeconds(0.1f);

        TransitionImage.SetActive(true);

        TransitionSprite.color = new Color32(29, 26, 26, 50);

        yield return new WaitForSeconds(0.1f);

        TransitionSprite.color = new Color32(29, 26, 26, 90);

        yield return new WaitForSeconds(0.1f);

        TransitionSprite.color = new Color32(29, 26, 26, 135);

        yield return new WaitForSeconds(0.1f);

        TransitionSprite.color = new Color32(29, 26, 26, 185);

        yield return new WaitForSeconds(0.1f);

        TransitionSprite.color = new Color32(29, 26, 26, 225);

        TransitionSprite.color = new Color32(29, 26, 26, 255);

        yield return new WaitForSeconds(1f);

        TransitionImage.SetActive(false);

        PlayerScript.ToEvent = 0;
    }

    /// <summary>
    /// Reverse fade: starts opaque, lowers alpha in 0.1 s steps down to transparent, then hides the
    /// overlay after 0.5 s.
    /// </summary>
    IEnumerator TransitionStartStages()
    {
        PlayerScript.ToEvent = 1;

        TransitionSprite.color = new Color32(29, 26, 26, 255);

        TransitionImage.SetActive(true);

        TransitionSprite.color = new Color32(29, 26, 26, 255);

        yield return new WaitForSeconds(0.1f);

        StartStages = 0;

        TransitionSprite.color = new Color32(29, 26, 26, 225);

        yield return new WaitForSeconds(0.1f);

        TransitionSprite.color = new Color32(29, 26, 26, 135);

        yield return new WaitForSeconds(0.1f);

        TransitionSprite.color = new Color32(29, 26, 26, 90);

        yield return new WaitForSeconds(0.1f);

        TransitionSprite.color = new Color32(29, 26, 26, 50);

        TransitionSprite.color = new Color32(29, 26, 26, 0);

        yield return new WaitForSeconds(0.5f);

        TransitionImage.SetActive(false);

        PlayerScript.ToEvent = 0;
    }
}
