/*
 * On Start, loads the UILobbyLanII scene in the background and reports progress as text. The new
 * scene only takes over after the player presses a key.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using System.Collections;

public class LoadingScreenManager : MonoBehaviour {
	
	[Header("Loading Visuals")]
	public Image loadingIcon;
	public Image loadingDoneIcon;
	public Text loadingText;
	public Image progressBar;

	void Start (){
		StartCoroutine (AsynchronousLoad ("UILobbyLanII"));
	}

	IEnumerator AsynchronousLoad (string scene)
	{
		// Waits one frame before the load begins.
		yield return null;

		AsyncOperation ao = SceneManager.LoadSceneAsync (scene);
		ao.allowSceneActivation = false;

		while (! ao.isDone)
		{
			// Unity reports at most 0.9 until activation, so this rescales the value to 0..1. For
			// example, 0.45 shows as 50%.
			float progress = Mathf.Clamp01(ao.progress / 0.9f);

			loadingText.text = "Loading progress: " + (progress * 100) + "%";

			// Comparison with 0.9; activation is allowed on a key press, after which isDone
			// becomes true.
			if(ao.progress >= 0.9f)
			{
				loadingText.text = "Press a key to start";
				if (Input.anyKeyDown)
					ao.allowSceneActivation = true;
			}

			yield return null;
		}
	}
}
