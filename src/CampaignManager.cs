using UnityEngine;
/// <summary>
/// Empty Start and Update, so this component has no behaviour yet.
/// </summary>
public class CampaignManager : MonoBehaviour {
    

    // Use this for initialization
    void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}
}
