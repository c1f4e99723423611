/*
 * Fills a pre-match screen for single-opponent PVE mode, showing the local player on one side and
 * the first entry of GameManager.infoPVE.listPlayer on the other. Start fills both sides, then
 * starts a coroutine chain: it waits a random 1 to 3 seconds, shows panelLoadSuccess, waits 1 more
 * second and loads the "Main" scene. An analytics event is also sent from Start.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class LoadInfoPVE : MonoBehaviour
{
	/// <summary>
	/// Indexed by the player-type enum value for the local hero and by the converted server hero id
	/// for the opponent, so both must fall inside the array.
	/// </summary>
	public Sprite[] listIcon;
	[Header("Info Player")]
	public Text name1;
	public Image iconHero1;
	public Image avatar1;
	public Image flag1;
	public Image item11;
	public Image item12;
	public Image item13;
	[Header("Info Monster")]
	public Text name2;
	public Image iconHero2;
	public Image avatar2;
	public Image flag2;
	public Image item21;
	public Image item22;
	public Image item23;
	public GameObject panelLoadSuccess;

	void Start()
	{
		SetInfo();
		StartCoroutine(LoadSuccess());
		GAManager.TrackEvent("PvEGo", "Mode_002_PvE2");
	}

	private System.Collections.IEnumerator LoadSuccess()
	{
		yield return new WaitForSeconds(Random.Range(1.0f, 3.0f));
		// The full wait from Start to the scene load is the random delay plus LoadScene's 1
		// second, so between 2 and 4 seconds.
		StartCoroutine(LoadScene());
	}

	private System.Collections.IEnumerator LoadScene()
	{
		panelLoadSuccess.SetActive(true);
		yield return new WaitForSeconds(1.0f);
		SceneManager.LoadScene("Main");
	}

	private void SetInfo()
	{
		int id = 0;
		name1.text = GameManager.instance.data.profile.name;
		// Profile flag and avatar ids are one-based, so 1 is subtracted to get an index; flagId 3
		// reads listFlag[2], while an id of 0 gives -1 and throws.
		id = GameManager.instance.data.profile.flagId - 1;
		flag1.sprite = GameManager.instance.data.listFlag[id];
		id = GameManager.instance.data.profile.avatarId - 1;
		avatar1.sprite = GameManager.instance.data.listAvatarPlayer[id];
		iconHero1.sprite = GetSpriteHero();
		// Resizes the image to the sprite's own pixel size, since hero icons need not share
		// dimensions.
		iconHero1.SetNativeSize();

		// Only the first opponent is shown, so the PVE list must hold at least one entry.
		name2.text = GameManager.instance.infoPVE.listPlayer[0].name;
		iconHero2.sprite = GetSpriteHeroPVE(GameManager.instance.infoPVE.listPlayer[0]);
		iconHero2.SetNativeSize();
		id = GameManager.instance.infoPVE.listPlayer[0].idFlag - 1;
		flag2.sprite = GameManager.instance.data.listFlag[id];
		id = GameManager.instance.infoPVE.listPlayer[0].idAvatar - 1;
		avatar2.sprite = GameManager.instance.data.listAvatarPlayer[id];
	}

	public Sprite GetSpriteHero()
	{
		return listIcon[(int)GameManager.instance.typePlayer];
	}

	public Sprite GetSpriteHeroPVE(InfoPVE playerPVE)
	{
		return listIcon[Config.ConvertIdHeroServerToClient(playerPVE.heroID)];
	}
}
