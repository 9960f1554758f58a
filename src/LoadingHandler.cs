/*
 * Loads the Game scene in the background but holds its activation, then releases it after 3
 * seconds, so the switch happens no earlier than that.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using System.Collections;

public class LoadingHandler : MonoBehaviour
{
    AsyncOperation async;
    void Start()
    {
       async = SceneManager.LoadSceneAsync("Game");
       async.allowSceneActivation = false;
       StartCoroutine(LoadWait());

    }

    IEnumerator LoadWait()
    {
        yield return new WaitForSeconds(3f);
        async.allowSceneActivation = true;
    }

}
