/*
 * Shows the advisor scene for 5 seconds and then loads MenuTrial; StageTrialScript loads this
 * scene after a cleared stage.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.Audio;

public class TrialAdvisorScript : MonoBehaviour
{
    void Start()
    {
        StartCoroutine(BackToMenu());
    }

    void Update()
    {

    }

    public void LoadSceneVoid()
    {
        SceneManager.LoadScene("MenuTrial");
    }

    IEnumerator BackToMenu()
    {
        yield return new WaitForSeconds(5f);
        LoadSceneVoid();
    }
}
