/*
 * Plays the loading music, starts unloading unused assets, then after a two-second wait loads the
 * scene named by GameManager.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;


public class UILoading : MonoBehaviour
{
    AsyncOperation asy;

    // Start is called before the first frame update
    void Start()
    {
        SoundManager.instance.PlayMusic("BgLoading", false);
        Resources.UnloadUnusedAssets();
        StartCoroutine(Load());
    }

    IEnumerator Load()
    {
        // The delay counts scaled time, so a timeScale of zero stalls loading.
        yield return new WaitForSeconds(2);
        SceneManager.LoadScene(GameManager.instance.nameLoadingScene);
    }
}
