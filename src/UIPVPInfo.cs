/*
 * Drives the in-game header: Start adds one prefab row per PVP room player under trans, or two
 * rows in PVE. Update checks the connection latency about once a second and swaps the ping icon.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIPVPInfo : MonoBehaviour
{
	public Transform trans;
	public Sprite[] listSprite;
	public Image imgPing;
	private PVPInbound pvpInfo;
	private float countTime = 0;
	private float tempPing;
	/// <summary>
	/// Seconds between latency checks.
	/// </summary>
	private float TIME_PING = 1f;

	void Start()
	{
		if (GameManager.instance.type_Mode == TYPE_MODE.PVP)
		{
			pvpInfo = GameManager.instance.data.pvpInfo;
			SetInfo();
		}
		else
		{
			SetInfoPVE();
		}
	}

	/// <summary>
	/// Set Info: ListPlayer
	/// </summary>
	private void SetInfo()
	{
		int numberPlayer = pvpInfo.listPlayer.Count;

		UIPlayerPVPElement playerPVP;

		for (var i = 0; i < pvpInfo.listPlayer.Count; i++)
		{
			playerPVP = Instantiate(Resources.Load<UIPlayerPVPElement>("UI/PVP/prefabInfoPlayerIngame"));
			playerPVP.transform.SetParent(trans, false);
			// Entry 0 is treated as the local player, matching the room order used by the loading
			// and result screens.
			if (i == 0)
			{
				playerPVP.SetInfo(pvpInfo.listPlayer[i], true);
			}
			else
			{
				playerPVP.SetInfo(pvpInfo.listPlayer[i], false);
			}
		}
	}

	/// <summary>
	/// Set Info PVE: ListPlayer
	/// </summary>
	private void SetInfoPVE()
	{

		UIPlayerPVPElement playerPVP = Instantiate(Resources.Load<UIPlayerPVPElement>("UI/PVP/prefabInfoPlayerIngame"));
		playerPVP.transform.SetParent(trans, false);
		playerPVP.SetInfoPVEMine();

		playerPVP = Instantiate(Resources.Load<UIPlayerPVPElement>("UI/PVP/prefabInfoPlayerIngame"));
		playerPVP.transform.SetParent(trans, false);
		playerPVP.SetInfoPVETheir();
	}

	public void ClickReconnect()
	{
		Debug.Log("Click");
	}

	private void Update()
	{
		ShowPing();
	}

	private void ShowPing()
	{
		countTime += Time.deltaTime;
		if (countTime > TIME_PING)
		{
			tempPing = (int)GameManager.instance.gameConnector.connector.GetAverageLatency();
			Helper.ShowDebugColor("Ping Now", tempPing);
			// Reset to 0 rather than reduced, so the extra time is dropped and each interval runs
			// slightly over one second.
			countTime = 0;

			// The latency is cut to a whole number first, so 149.9 becomes 149 and picks sprite 0;
			// 150 to 399 picks 1, and 400 or more picks 2, so listSprite needs three sprites.
			if (tempPing < 150)
			{
				imgPing.sprite = listSprite[0];
			}
			else if (tempPing >= 150 && tempPing < 400)
			{
				imgPing.sprite = listSprite[1];
			}
			else if (tempPing >= 400)
			{
				imgPing.sprite = listSprite[2];
			}
		}
	}
}
