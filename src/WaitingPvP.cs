// The game's own PVP waiting panel (DialogBehaviour.waitingPvP): shown while the
// opponent of a friend match gets ready.
using UnityEngine;
using UnityEngine.UI;

public class WaitingPvP : MonoBehaviour
{
	public Text txtName;

	public GameObject gReady;

	public void Waiting(string nameOpponent)
	{
		Debug.Log("[waiting] " + nameOpponent);
		txtName.text = nameOpponent;
		gReady.SetActive(false);
		gameObject.SetActive(true);
	}

	/// <summary>
	/// What the match does when the server starts it; the local PVP hero sets it (PlayerMineController).
	/// </summary>
	public static System.Action onReady;

	/// <summary>
	/// The server started the match (op 112): the panel goes and the match starts.
	/// </summary>
	public void SetReady()
	{
		Debug.Log("[waiting] ready");
		gReady.SetActive(true);
		gameObject.SetActive(false);
		if (onReady != null)
		{
			onReady();
		}
	}
}
