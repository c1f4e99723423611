// The game's own WaitingRequest: the boot scene's "please wait" cover shown while a
// request is on its way.
using UnityEngine;

public class WaitingRequest : MonoBehaviour
{
	public static WaitingRequest Instance;

	public GameObject panel;

	void Awake()
	{
		if (Instance != null && Instance != this)
		{
			Destroy(gameObject);
			return;
		}
		Instance = this;
		DontDestroyOnLoad(gameObject);
		panel.SetActive(false);
	}

	public void ShowWaitingRequest()
	{
		panel.SetActive(true);
	}

	public void ClosePanel()
	{
		panel.SetActive(false);
	}
}
