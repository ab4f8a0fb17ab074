/*
 * Waits 2 seconds, pulses TransitionScript.ExitPanel for 0.1 s to start the fade to dark, and
 * loads MenuTrial 1.5 s later.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.Audio;

public class TrialIntroAdvisorScript : MonoBehaviour
{
    void Start()
    {
        StartCoroutine(GoToMenu());
    }

    void Update()
    {

    }

    public void LoadSceneVoid()
    {
        SceneManager.LoadScene("MenuTrial");
    }

    IEnumerator GoToMenu()
    {
        yield return new WaitForSeconds(2f);

        TransitionScript.ExitPanel = 1;

        yield return new WaitForSeconds(0.1f);

        TransitionScript.ExitPanel = 0;

        yield return new WaitForSeconds(1.5f);

        LoadSceneVoid();
    }
}
