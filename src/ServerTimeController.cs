// The game's own ServerTimeController: counts down, on the frame loop, the player's
// chest and spin timers and the time left in the server's day; the day's end starts a new day on the profile.
using System;
using UnityEngine;

public class ServerTimeController : MonoBehaviour
{
	public static ServerTimeController instance;

	public const float secondsOfDay = 86400f;

	public Profile profile;

	public ChestFreeProfile chestFree;

	public ChestWinProfile chestWin;

	public SpinProfile spin;

	public float timeToEndDay;

	public Action callBackEndSpinCountdown;

	void Awake()
	{
		if (instance != null && instance != this)
		{
			Destroy(gameObject);
			return;
		}
		instance = this;
		DontDestroyOnLoad(gameObject);
	}

	public void Init(Profile profile)
	{
		this.profile = profile;
		chestFree = profile.chestFree;
		chestWin = profile.chestWin;
		spin = profile.spin;
		timeToEndDay = secondsOfDay - profile.secondofday;
	}

	void Update()
	{
		GameManager manager = GameManager.instance;
		if (manager == null || !manager.isLoadSucessData)
		{
			return;
		}
		// The profile of each login (it is replaced on a new login) is taken once its data has come.
		if (profile != manager.data.profile)
		{
			Init(manager.data.profile);
		}
		float dt = Time.unscaledDeltaTime;
		if (chestFree != null && chestFree.countdown > 0)
		{
			chestFree.countdown = Mathf.Max(0, chestFree.countdown - dt);
		}
		if (chestWin != null && chestWin.countdown > 0)
		{
			chestWin.countdown = Mathf.Max(0, chestWin.countdown - dt);
		}
		if (spin != null)
		{
			if (spin.countdownVideoSpin > 0)
			{
				spin.countdownVideoSpin = Mathf.Max(0, spin.countdownVideoSpin - dt);
			}
			if (spin.countdownFreeSpin > 0)
			{
				spin.countdownFreeSpin = Mathf.Max(0, spin.countdownFreeSpin - dt);
				if (spin.countdownFreeSpin <= 0 && callBackEndSpinCountdown != null)
				{
					callBackEndSpinCountdown();
				}
			}
		}
		profile.secondofday += dt;
		timeToEndDay -= dt;
		if (timeToEndDay <= 0)
		{
			profile.NewDay();
		}
	}
}
