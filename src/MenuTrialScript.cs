/*
 * After five seconds, resets the shared score, level and music volume statics, then loads the
 * TheLabTrial scene.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using System.Collections;

public class MenuTrialScript : MonoBehaviour
{
    void Start()
    {
        StartCoroutine(LoadSceneVoid());
    }
        void Update()
    {
        
    }

    public void LoadStageVoid()
    {
        SceneManager.LoadScene("TheLabTrial");
    }

    public void PassFloat()
    {
        GameStatusScript.Score = 0f;
        GameStatusScript.OnLevel = 0f;
        GameStatusScript.MusicVolume = 0.25f;
    }

    IEnumerator LoadSceneVoid()
    {
        yield return new WaitForSeconds(5.0f);

        // Static fields outlive scene loads, so resetting them first means TheLabTrial starts with
        // score 0, level 0 and volume 0.25.
        PassFloat();
        LoadStageVoid();
    }

   
}
