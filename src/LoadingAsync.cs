/*
 * Shows a loading panel and switches scenes after a fixed wait. Activation is held back until a
 * loaded animation flag has shown for 1.5 seconds.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.SceneManagement;

public class LoadingAsync : MonoBehaviour {

    public static LoadingAsync instance;

    public GameObject bg;
    public GameObject panelLodding;

    AsyncOperation async;

    bool isActiveAnim = false;
    public Animator animLine;

    void Awake()
    {
        // Each Awake overwrites the static reference, so the most recently awakened instance is
        // the one callers reach.
        instance = this;
    }

    public void StartLoading(string nameScene) 
    {
        // The panel is only shown when bg is assigned; loading proceeds either way.
        if(bg != null)
        {
            bg.SetActive(true);
            panelLodding.gameObject.SetActive(true);
        }
        StartCoroutine(WaitLoadScene(nameScene));
    }

    IEnumerator WaitLoadScene(string name)
    {
        yield return new WaitForSeconds(3);
       

        async = SceneManager.LoadSceneAsync(name);
        // With activation held, the async load stops at progress 0.9 and isDone stays false. The
        // loop keeps polling until WaitLogScene releases it.
        async.allowSceneActivation = false;

        while (!async.isDone)
        {
            if (async.progress >= 0.9f)
            {
                StartCoroutine(WaitLogScene());
            }
            yield return null;
        }
    }

    IEnumerator WaitLogScene()
    {
        animLine.SetBool("IsLoaded", true);
        yield return new WaitForSeconds(1.5f);
        // Setting this lets the load finish, so isDone turns true and the loop ends.
        async.allowSceneActivation = true;
    }
}
