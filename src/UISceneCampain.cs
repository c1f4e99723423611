/*
 * Runs the end-of-level screens and the countdown timer for a campaign map, and reports play
 * statistics through GAManager. Init must run first: it caches the in-game UI from MainManage,
 * clears the time-trial flag, records the start time and builds the map key that prefixes every
 * tracked event. Win and Lose stop the music, send their analytics, then a coroutine spawns the
 * reward prefab under the in-game UI, waits, hides the joystick, button list and pause button, and
 * activates the panel. ActiveTimeTrial starts a one-second countdown that ends the match as a draw
 * or a timeout loss when it reaches zero.
 */
using System;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class UISceneCampain : MonoBehaviour
{
	public GameObject prefabsUIWinCampaign;

	public GameObject prefabsUILoseCampaign;

	public UISaveMeControl saveMe;

	public Text txt_TimeTrial;

	public GameObject panelTimeTrial;

	public GameObject barHpBoss;

	public Image imgHPBoss;

	/// <summary>
	/// Handle of the running countdown, kept so a repeated ActiveTimeTrial call can stop the old
	/// coroutine before starting another.
	/// </summary>
	private IEnumerator timeTrialIE;

	private UIIngame uiIngame;

	/// <summary>
	/// Denominator in GAEnemy; at zero the float division yields Infinity or NaN, and both fall
	/// through to the last bucket.
	/// </summary>
	public int numEnemyStart = 1;

	/// <summary>
	/// Built in Init from a fixed "Map_0" prefix, so levelCamp 0 gives "Map_01" and levelCamp 9
	/// gives "Map_010".
	/// </summary>
	private string map = string.Empty;

	private DateTime startTime;

	/// <summary>
	/// A single cached one-second wait, reused on every tick of TimeTrial instead of allocating a
	/// new one.
	/// </summary>
	private WaitForSeconds timeTrial = new WaitForSeconds(1f);

	/// <summary>
	/// The caller must set this true before ActiveTimeTrial, which does nothing otherwise;
	/// TimeTrial clears it at timeout, which ends its loop.
	/// </summary>
	public bool isTimeTrial
	{
		get;
		set;
	}

	/// <summary>
	/// Minutes and seconds left, shown as "m:s" without zero padding, so 125 seconds displays as
	/// "2:5".
	/// </summary>
	public int tmp_Minute_TimeTrial
	{
		get;
		set;
	}

	public int tmp_Second_TimeTrial
	{
		get;
		set;
	}

	/// <summary>
	/// Total seconds passed to ActiveTimeTrial; it is only stored here.
	/// </summary>
	public int timeMax
	{
		get;
		set;
	}

	/// <summary>
	/// Set by WinIE to the spawned prefab's component; UISceneTutorial also assigns it.
	/// </summary>
	public UIRewardCampaignWin uiRewardCampaignWin
	{
		get;
		set;
	}

	public UIRewardCampaignLose uiRewardCampaignLose
	{
		get;
		set;
	}

	public void Init()
	{
		this.uiIngame = MainManage.instance.uiIngame;
		this.isTimeTrial = false;
		// Read by GATime; this is wall-clock time, so paused time counts toward the reported band.
		this.startTime = System.DateTime.Now;
		this.map = "Map_0" + (GameManager.instance.levelCamp + 1);
	}

	/// <summary>
	/// Activates the save-me panel one second after the call, through a coroutine on this
	/// component.
	/// </summary>
	public void ShowSaveMe()
	{
		base.StartCoroutine(WaitShowSaveMe());
	}

	private IEnumerator WaitShowSaveMe()
	{
		yield return new WaitForSeconds(1f);
		this.saveMe.gameObject.SetActive(true);
	}

	public void Win(CampaignCompleteInbound campaignCompleteInbound)
	{
		SoundManager.instance.StopMusic();
		// The statistics run before the coroutine starts, so they capture the time and enemy count
		// at the moment of winning.
		this.GATime();
		this.GAEnemy();
		base.StartCoroutine(WinIE(campaignCompleteInbound));
	}

	private IEnumerator WinIE(CampaignCompleteInbound campaignCompleteInbound)
	{
		GameObject g = UnityEngine.Object.Instantiate<GameObject>(this.prefabsUIWinCampaign);
		// worldPositionStays false keeps the prefab's own local layout under the in-game UI.
		g.transform.SetParent(this.uiIngame.transform, false);
		this.uiRewardCampaignWin = g.GetComponent<UIRewardCampaignWin>();
		this.uiRewardCampaignWin.SetInfo(campaignCompleteInbound);
		// SetInfo runs at once, but the controls are hidden and the panel activated only after two
		// seconds; the lose path waits half a second.
		yield return new WaitForSeconds(2f);
		this.uiIngame.panelJoystick.SetActive(false);
		this.uiIngame.panelListButton.SetActive(false);
		this.uiIngame.btPause.gameObject.SetActive(false);
		this.uiRewardCampaignWin.Active();
		// Set only after the delay, so for those two seconds the match is not yet marked complete.
		MainManage.instance.isComplete = true;
	}

	public void Lose(CampaignCompleteInbound campaignCompleteInbound)
	{
		SoundManager.instance.StopMusic();
		// A loss reports the remaining boss health instead of the time and enemy count.
		this.GAMiniBoss();
		this.GABoss();
		base.StartCoroutine(LoseIE(campaignCompleteInbound));
	}

	private IEnumerator LoseIE(CampaignCompleteInbound campaignCompleteInbound)
	{
		GameObject g = UnityEngine.Object.Instantiate<GameObject>(this.prefabsUILoseCampaign);
		g.transform.SetParent(this.uiIngame.transform, false);
		this.uiRewardCampaignLose = g.GetComponent<UIRewardCampaignLose>();
		this.uiRewardCampaignLose.SetInfo(campaignCompleteInbound);
		yield return new WaitForSeconds(0.5f);
		this.uiIngame.panelJoystick.SetActive(false);
		this.uiIngame.panelListButton.SetActive(false);
		this.uiIngame.btPause.gameObject.SetActive(false);
		this.uiRewardCampaignLose.Active();
		MainManage.instance.isComplete = true;
	}

	public void ActiveTimeTrial(int time)
	{
		if (this.isTimeTrial)
		{
			this.panelTimeTrial.SetActive(true);
			this.timeMax = time;
			this.tmp_Second_TimeTrial = time % 60;
			// Example: 125 gives 5 seconds, then (125 - 5) / 60 = 2 minutes.
			this.tmp_Minute_TimeTrial = (time - this.tmp_Second_TimeTrial) / 60;
			this.txt_TimeTrial.text = this.tmp_Minute_TimeTrial + ":" + this.tmp_Second_TimeTrial;
			// Stopping the previous run keeps two countdowns from decrementing the same fields.
			if (this.timeTrialIE != null)
			{
				base.StopCoroutine(this.timeTrialIE);
			}
			this.timeTrialIE = TimeTrial();
			base.StartCoroutine(this.timeTrialIE);
		}
	}

	private IEnumerator TimeTrial()
	{
		// Checked once per second; while isStop is set, a tick changes nothing, but the loop keeps
		// waiting.
		while (this.isTimeTrial && !MainManage.instance.isLose && !MainManage.instance.isWin)
		{
			yield return this.timeTrial;
			if (!MainManage.instance.isStop)
			{
				if (this.tmp_Second_TimeTrial > 0)
				{
					this.tmp_Second_TimeTrial--;
					// The match ends on the same tick the seconds reach zero with no minutes left;
					// from "1:1" one tick gives "1:0", and the next gives "0:59".
					if (this.tmp_Second_TimeTrial == 0 && this.tmp_Minute_TimeTrial == 0)
					{
						this.isTimeTrial = false;
						// In Campain mode the timeout is a draw; in every other mode it is a loss
						// with reason TimeOut.
						if (GameManager.instance.type_Mode == TYPE_MODE.Campain)
						{
							MainManage.instance.Draw();
						}
						else
						{
							MainManage.instance.Lose();
							MainManage.instance.loseReason = LoseReason.TimeOut;
						}
					}
				}
				else if (this.tmp_Minute_TimeTrial > 0)
				{
					this.tmp_Minute_TimeTrial--;
					this.tmp_Second_TimeTrial = 59;
				}
				else
				{
					// Reached only when both fields are already zero on a tick, for example after
					// ActiveTimeTrial(0).
					this.isTimeTrial = false;
					if (GameManager.instance.type_Mode == TYPE_MODE.Campain)
					{
						MainManage.instance.Draw();
					}
					else
					{
						MainManage.instance.Lose();
						MainManage.instance.loseReason = LoseReason.TimeOut;
					}
				}
				this.txt_TimeTrial.text = this.tmp_Minute_TimeTrial + ":" + this.tmp_Second_TimeTrial;
			}
		}
	}

	/// <summary>
	/// Buckets the seconds since Init into one-minute bands: 130 seconds on map "Map_01" sends
	/// "Map_01_2_3min", and anything over 600 sends "_more10min".
	/// </summary>
	private void GATime()
	{
		float secondsPlayed = (float)(System.DateTime.Now - this.startTime).TotalSeconds;
		if (secondsPlayed <= 60f)
		{
			GAManager.TrackEvent("CampaignTimePass", this.map + "_0_1min");
		}
		else if (secondsPlayed <= 120f)
		{
			GAManager.TrackEvent("CampaignTimePass", this.map + "_1_2min");
		}
		else if (secondsPlayed <= 180f)
		{
			GAManager.TrackEvent("CampaignTimePass", this.map + "_2_3min");
		}
		else if (secondsPlayed <= 240f)
		{
			GAManager.TrackEvent("CampaignTimePass", this.map + "_3_4min");
		}
		else if (secondsPlayed <= 300f)
		{
			GAManager.TrackEvent("CampaignTimePass", this.map + "_4_5min");
		}
		else if (secondsPlayed <= 360f)
		{
			GAManager.TrackEvent("CampaignTimePass", this.map + "_5_6min");
		}
		else if (secondsPlayed <= 420f)
		{
			GAManager.TrackEvent("CampaignTimePass", this.map + "_6_7min");
		}
		else if (secondsPlayed <= 480f)
		{
			GAManager.TrackEvent("CampaignTimePass", this.map + "_7_8min");
		}
		else if (secondsPlayed <= 540f)
		{
			GAManager.TrackEvent("CampaignTimePass", this.map + "_8_9min");
		}
		else if (secondsPlayed <= 600f)
		{
			GAManager.TrackEvent("CampaignTimePass", this.map + "_9_10min");
		}
		else
		{
			GAManager.TrackEvent("CampaignTimePass", this.map + "_more10min");
		}
	}

	/// <summary>
	/// Reads the live monster count from the campaign scene manager at the moment of winning.
	/// </summary>
	private void GAEnemy()
	{
		// The number of enemies already beaten. The event name says "left", but rateEnemyBeaten is the
		// fraction defeated. Example: 10 at start, 3 remaining gives 0.7, reported as
		// "Monster_61-80".
		int numEnemyBeaten = this.numEnemyStart - MainManage.instance.campaignSceneManager.numMonster;
		float rateEnemyBeaten = numEnemyBeaten / (float)this.numEnemyStart;
		if (rateEnemyBeaten <= 0.2f)
		{
			GAManager.TrackEvent("EnemiesLeft", this.map + "Monster_00-20");
		}
		else if (rateEnemyBeaten <= 0.4f)
		{
			GAManager.TrackEvent("EnemiesLeft", this.map + "Monster_21-40");
		}
		else if (rateEnemyBeaten <= 0.6f)
		{
			GAManager.TrackEvent("EnemiesLeft", this.map + "Monster_41-60");
		}
		else if (rateEnemyBeaten <= 0.8f)
		{
			GAManager.TrackEvent("EnemiesLeft", this.map + "Monster_61-80");
		}
		else
		{
			GAManager.TrackEvent("EnemiesLeft", this.map + "Monster_81-100");
		}
	}

	/// <summary>
	/// Runs only on maps flagged for a mini boss; 30 of 100 HP gives 0.3, which is sent as
	/// "BossMiniBoss_21-40".
	/// </summary>
	private void GAMiniBoss()
	{
		if (MainManage.instance.campaignSceneManager.isMapMiniBoss)
		{
			float hp = MainManage.instance.campaignSceneManager.miniBoss.characterInfo.hp;
			float hPMax = MainManage.instance.campaignSceneManager.miniBoss.characterInfo.GetHPMax();
			float rateHPLeft = hp / hPMax;
			if (rateHPLeft <= 0.2f)
			{
				GAManager.TrackEvent("EnemiesLeft", this.map + "BossMiniBoss_00-20");
			}
			else if (rateHPLeft <= 0.4f)
			{
				GAManager.TrackEvent("EnemiesLeft", this.map + "BossMiniBoss_21-40");
			}
			else if (rateHPLeft <= 0.6f)
			{
				GAManager.TrackEvent("EnemiesLeft", this.map + "BossMiniBoss_41-60");
			}
			else if (rateHPLeft <= 0.8f)
			{
				GAManager.TrackEvent("EnemiesLeft", this.map + "BossMiniBoss_61-80");
			}
			else
			{
				GAManager.TrackEvent("EnemiesLeft", this.map + "BossMiniBoss_81-99");
			}
		}
	}

	private void GABoss()
	{
		// The boss takes priority, and saturn is checked only when there is no boss. All three use
		// the same labels as the mini boss, so the events cannot be told apart by label.
		if (MainManage.instance.campaignSceneManager.boss != null)
		{
			float hp = MainManage.instance.campaignSceneManager.boss.characterInfo.hp;
			float hPMax = MainManage.instance.campaignSceneManager.boss.characterInfo.GetHPMax();
			float rateHPLeft = hp / hPMax;
			if (rateHPLeft <= 0.2f)
			{
				GAManager.TrackEvent("EnemiesLeft", this.map + "BossMiniBoss_00-20");
			}
			else if (rateHPLeft <= 0.4f)
			{
				GAManager.TrackEvent("EnemiesLeft", this.map + "BossMiniBoss_21-40");
			}
			else if (rateHPLeft <= 0.6f)
			{
				GAManager.TrackEvent("EnemiesLeft", this.map + "BossMiniBoss_41-60");
			}
			else if (rateHPLeft <= 0.8f)
			{
				GAManager.TrackEvent("EnemiesLeft", this.map + "BossMiniBoss_61-80");
			}
			else
			{
				GAManager.TrackEvent("EnemiesLeft", this.map + "BossMiniBoss_81-99");
			}
		}
		else if (MainManage.instance.campaignSceneManager.saturn != null)
		{
			float hpSaturn = MainManage.instance.campaignSceneManager.saturn.characterInfo.hp;
			float hPMaxSaturn = MainManage.instance.campaignSceneManager.saturn.characterInfo.GetHPMax();
			float rateHPLeftSaturn = hpSaturn / hPMaxSaturn;
			if (rateHPLeftSaturn <= 0.2f)
			{
				GAManager.TrackEvent("EnemiesLeft", this.map + "BossMiniBoss_00-20");
			}
			else if (rateHPLeftSaturn <= 0.4f)
			{
				GAManager.TrackEvent("EnemiesLeft", this.map + "BossMiniBoss_21-40");
			}
			else if (rateHPLeftSaturn <= 0.6f)
			{
				GAManager.TrackEvent("EnemiesLeft", this.map + "BossMiniBoss_41-60");
			}
			else if (rateHPLeftSaturn <= 0.8f)
			{
				GAManager.TrackEvent("EnemiesLeft", this.map + "BossMiniBoss_61-80");
			}
			else
			{
				GAManager.TrackEvent("EnemiesLeft", this.map + "BossMiniBoss_81-99");
			}
		}
	}

	/// <summary>
	/// Public, and sends one event per call, labelled by the current hero. DEFAULT_BOY and
	/// DEFAULT_GIRL share one label, and any other hero type sends nothing.
	/// </summary>
	public void GASKill()
	{
		switch (GameManager.instance.typePlayer)
		{
		case TYPE_PLAYER_HEROS.WOLVERINE:
			GAManager.TrackEvent("CampaignSkill", this.map + "_Skill_Wolve");
			break;
		case TYPE_PLAYER_HEROS.HUMAN_TOURCH:
			GAManager.TrackEvent("CampaignSkill", this.map + "_Skill_Torch");
			break;
		case TYPE_PLAYER_HEROS.DEFAULT_BOY:
		case TYPE_PLAYER_HEROS.DEFAULT_GIRL:
			GAManager.TrackEvent("CampaignSkill", this.map + "_Skill_Defaul");
			break;
		case TYPE_PLAYER_HEROS.CAPTAIN_AMERICA:
			GAManager.TrackEvent("CampaignSkill", this.map + "_Skill_Cap");
			break;
		case TYPE_PLAYER_HEROS.SPIDER_MAN:
			GAManager.TrackEvent("CampaignSkill", this.map + "_Skill_Spider");
			break;
		case TYPE_PLAYER_HEROS.WONDER_WOMAN:
			GAManager.TrackEvent("CampaignSkill", this.map + "_Skill_Wonder");
			break;
		case TYPE_PLAYER_HEROS.HULK:
			GAManager.TrackEvent("CampaignSkill", this.map + "_Skill_Hulk");
			break;
		case TYPE_PLAYER_HEROS.HAWKE:
			GAManager.TrackEvent("CampaignSkill", this.map + "_Skill_Hawk");
			break;
		case TYPE_PLAYER_HEROS.LOKI:
			GAManager.TrackEvent("CampaignSkill", this.map + "_Skill_Loki");
			break;
		}
	}
}
