using UnityEngine;

public class TestAni : MonoBehaviour
{
    public void TestK()
    {
        Debug.Log("Hello");
        float sdf = (int) ProfileManager.userProfile.bundleVersionEnemy;
        ProfileManager.userProfile.bundleVersionEnemy.Set(1);
        ProfileManager.SaveAll();
    }

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
        // eulerAngles.x reads 0 to 360, so a tilt of -10 logs as 350.
        print(transform.eulerAngles.x);
	}
}
