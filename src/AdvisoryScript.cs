/*
 * Waits 2.5 seconds after the scene starts, using a coroutine launched from Start, then loads the
 * TrialIntro scene.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using System.Collections;

public class AdvisoryScript : MonoBehaviour
{
    void Start()
    {
        StartCoroutine(ChangeSceneVoid());
    }

    void Update()
    {
        
    }

    public void LoadSceneVoid()
    {
        SceneManager.LoadScene("TrialIntro");
    }

    IEnumerator ChangeSceneVoid()
    {
        yield return new WaitForSeconds(2.5f);

        LoadSceneVoid();
    }

   
}
