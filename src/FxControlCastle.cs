using UnityEngine;

/// <summary>
/// The stone mini boss's castle-building effect: its pieces show for timeLife seconds.
/// </summary>
public class FxControlCastle : MonoBehaviour
{
    public GameObject[] listFx;
    public float timeLife = 2f;

    public void StartFxBuildCasleFirst()
    {
        CancelInvoke("HideFx");
        for (int i = 0; i < listFx.Length; i++)
        {
            listFx[i].SetActive(true);
        }
        Invoke("HideFx", timeLife);
    }

    private void HideFx()
    {
        for (int i = 0; i < listFx.Length; i++)
        {
            listFx[i].SetActive(false);
        }
    }
}
