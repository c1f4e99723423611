/*
 * Test behaviour that signs in, loads the saved PlayerData into the point label, lets buttons
 * change the count, and saves it back as XML bytes through GooglePlayGameController.
 */
using UnityEngine;
using ALLATRO.Sdk.Game;
using UnityEngine.UI;
using ALLATRO.Sdk.Ultility;
using System;

public class GPGTest : MonoBehaviour
{
    public Text point;
    private PlayerData playerData = new PlayerData();

    // Use this for initialization
    void Start()
    {
        // LoadGameData runs whatever the login result and itself does nothing when not signed in;
        // Instance must already be set by the controller's Awake.
        GooglePlayGameController.Instance.Login((success) =>
        {
            GooglePlayGameController.Instance.LoadGameData((data) =>
            {
                Debug.Log("DATA: " + (data != null ? data.Length : 0));
                // Missing or empty data, as on a first run or a failed load, leaves a fresh
                // PlayerData with point 0.
                if (data != null && data.Length > 0)
                {
                    playerData = ByteConverter.DeserializeObject<PlayerData>(data);
                    point.text = "Point " + playerData.point;
                }
                else
                {
                    playerData = new PlayerData();
                }
            });
        });
    }

    /// <summary>
    /// playerData starts fresh and is replaced by the load callback in Start.
    /// </summary>
    public void AddScore()
    {
        playerData.point++;
        point.text = "Point " + playerData.point;
    }

    public void SubScore()
    {
        playerData.point--;
        point.text = "Point " + playerData.point;
    }

    public void SaveData()
    {
        // Serialized with XmlSerializer to match DeserializeObject in Start; no callback is
        // passed, so the save result is not shown.
        var data = ByteConverter.SerializeObject(playerData);

        GooglePlayGameController.Instance.SaveGameData(data);
    }
}

/// <summary>
/// XmlSerializer writes and reads the public field point.
/// </summary>
[Serializable]
public class PlayerData
{
    public int point;
}
