// The game's own SceneFading: loads a scene behind a fade.
using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;

public class SceneFading : MonoBehaviour
{
	public static SceneFading Instance;

	public float fadeTime = 0.5f;

	void Awake()
	{
		// A second copy, such as one in a scene loaded again, destroys itself, so Instance keeps
		// the first object, which survives scene loads.
		if (Instance != null && Instance != this)
		{
			Destroy(gameObject);
			return;
		}
		Instance = this;
		DontDestroyOnLoad(gameObject);
	}

	public void LoadLevelAsync(string sceneName)
	{
		StartCoroutine(FadeAndLoad(sceneName));
	}

	IEnumerator FadeAndLoad(string sceneName)
	{
		// The realtime wait lets the fade delay pass even when Time.timeScale is 0.
		yield return new WaitForSecondsRealtime(fadeTime);
		// Yielding the load operation resumes the coroutine once the scene has loaded.
		yield return SceneManager.LoadSceneAsync(sceneName);
	}
}
