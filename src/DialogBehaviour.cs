// The game's own DialogBehaviour: the boot scene's message box, the lost-connection
// notice, a short notice that shows for a while, and the PVP waiting panel. Each text it shows is also logged.
using System.Collections;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public class DialogBehaviour : MonoBehaviour
{
	public static DialogBehaviour Instance;

	public GameObject panel;

	public Text txtTitle;

	public Text txtMessage;

	public Button btOk;

	public Button btCancel;

	public GameObject gWifiDisconnect;

	public Text txtNotice;

	public WaitingPvP waitingPvP;

	public bool isShowing;

	UnityAction actionOk;

	UnityAction actionCancel;

	void Awake()
	{
		if (Instance != null && Instance != this)
		{
			Destroy(gameObject);
			return;
		}
		Instance = this;
		DontDestroyOnLoad(gameObject);
		btOk.onClick.AddListener(ClickOk);
		btCancel.onClick.AddListener(ClickCancel);
		panel.SetActive(false);
		gWifiDisconnect.SetActive(false);
		txtNotice.gameObject.SetActive(false);
		waitingPvP.gameObject.SetActive(false);
	}

	/// <summary>
	/// OK closes the box and runs ok; Cancel shows only when cancel is given, and runs it.
	/// </summary>
	public void ShowDialog(string title, string message, UnityAction ok = null, UnityAction cancel = null)
	{
		Debug.Log("[dialog] " + title + ": " + message);
		txtTitle.text = title;
		txtMessage.text = message;
		actionOk = ok;
		actionCancel = cancel;
		btCancel.gameObject.SetActive(cancel != null);
		panel.SetActive(true);
		isShowing = true;
	}

	public void ClosePanel()
	{
		panel.SetActive(false);
		isShowing = false;
	}

	void ClickOk()
	{
		UnityAction action = actionOk;
		ClosePanel();
		if (action != null)
		{
			action();
		}
	}

	void ClickCancel()
	{
		UnityAction action = actionCancel;
		ClosePanel();
		if (action != null)
		{
			action();
		}
	}

	/// <summary>
	/// A notice that shows after delay for duration seconds.
	/// </summary>
	public void ShowDialog1(string message, float delay, float duration)
	{
		StartCoroutine(ShowNotice(message, delay, duration));
	}

	IEnumerator ShowNotice(string message, float delay, float duration)
	{
		yield return new WaitForSeconds(delay);
		Debug.Log("[notice] " + message);
		txtNotice.text = message;
		txtNotice.gameObject.SetActive(true);
		yield return new WaitForSeconds(duration);
		txtNotice.gameObject.SetActive(false);
	}

	public void ShowWifiDisconnect()
	{
		Debug.Log("[dialog] Connection lost. Reconnecting...");
		gWifiDisconnect.SetActive(true);
	}

	public void HideWifiDisconnect()
	{
		gWifiDisconnect.SetActive(false);
	}
}
