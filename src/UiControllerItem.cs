/*
 * Manages up to three HUD item slots, filled by InitItem from the player's equipped item list.
 * Offline, tapping a slot applies the item through the player at once and runs a cooldown or
 * counter on that slot. In PVP, the tap only sends a request to the online scene manager;
 * HideIconItem then marks the slot and starts its timer for a given item id. hashMap links each
 * item id to its slot index, and isSelected stops a slot from being used twice. Timed items hide
 * their button when TimeCountDown ends, and instant items hide it right away.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class UiControllerItem : MonoBehaviour
{
    /// <summary>
    /// Parallel per-slot arrays indexed like listIndexItemPlayer; each needs at least as many
    /// entries as that list.
    /// </summary>
    public Button[] btItems;
    public Text[] txtTime;
    public Image[] imgIcon;
    public Image[] imgLoading;
    /// <summary>
    /// Total bombs for the timer-bomb slot; the counter shows this value minus tmpTimeBomber.
    /// </summary>
    public int numberTimeBomber;
    PlayerBehavior playerBehavior;
    TypeItemShopServer[] typeItems;
    /// <summary>
    /// Maps item id to slot index. Ids must be unique across slots, since Dictionary.Add throws on
    /// a duplicate, and lookups throw for an id that was never added.
    /// </summary>
    Dictionary<int, int> hashMap;
    int tmpTimeBomber;
    bool isUseTimerBomb;
    /// <summary>
    /// Set when a slot's item is used; UseItems ignores a selected slot, so each item fires once
    /// unless CheckStop clears the flag.
    /// </summary>
    public bool[] isSelected = new bool[3];
    void Start()
    {
    }
    public void InitItem()
    {
        // Must run before any slot is tapped, because typeItems and hashMap are only built here;
        // typeItems holds three slots.
        typeItems = new TypeItemShopServer[3];
        AddEvent();
        hashMap = new Dictionary<int, int>();
        for (int i = 0; i < GameManager.instance.listIndexItemPlayer.Length; i++)
        {
            // A slot is shown only if its id is not -1 and the profile still holds the item;
            // otherwise its button is hidden and it gets no hashMap entry.
            if (GameManager.instance.listIndexItemPlayer[i] != -1 && GameManager.instance.data.profile.CheckContainItem(GameManager.instance.listIndexItemPlayer[i]))
            {
                int index = i;
                hashMap.Add(GameManager.instance.listIndexItemPlayer[i], index);
                btItems[i].gameObject.SetActive(true);
                isSelected[i] = false;
                imgIcon [i].enabled = true;
                typeItems[i] = (TypeItemShopServer)GameManager.instance.listIndexItemPlayer[i];
                // ConvertId.Item turns the item id into the index of its icon in listIconItem.
                imgIcon[i].sprite = GameManager.instance.data.listIconItem [ConvertId.Item(GameManager.instance.listIndexItemPlayer[i])];
            }
            else
            {
                btItems[i].gameObject.SetActive(false);
            }
        }
    }
    void AddEvent()
    {
        for (int i = 0; i < btItems.Length; i++)
        {
            // Copies the loop index so each listener keeps its own slot; capturing i directly
            // would give every button the final value.
            int j = i;
            btItems[i].onClick.AddListener(() => UseItems(j));
        }
    }
    /// <summary>
    /// Disables the button and drains the fill from 1 to 0 in 100 steps of 0.01, one every 0.1
    /// seconds (about 10 seconds), then re-enables it.
    /// </summary>
    IEnumerator Load(Image image, Button bt)
    {
        bt.interactable = false;
        image.fillAmount = 1;
        for (int i = 0; i < 100; i++)
        {
            image.fillAmount -= 0.01f;
            yield return new WaitForSeconds(0.1f);
        }
        image.fillAmount = 0;
        bt.interactable = true;
    }
    /// <summary>
    /// Timer bomb, push bomb and rocket exclude each other: while one is active, the other two are
    /// refused. E.g. with isPushBomb set, BOMB_TIMER returns true and SHIELD returns false.
    /// </summary>
    bool CheckStop(TypeItemShopServer type)
    {
        if (playerBehavior.playerState.isBombTimer)
        {
            if (type == TypeItemShopServer.ITEM_PUSH_BOMB || type == TypeItemShopServer.ITEM_BOMB_ROCKET)
                return true;
        }
        if (playerBehavior.playerState.isPushBomb)
        {
            if (type == TypeItemShopServer.BOMB_TIMER || type == TypeItemShopServer.ITEM_BOMB_ROCKET)
                return true;
        }
        if (playerBehavior.playerState.isShootingRocket)
        {
            if (type == TypeItemShopServer.BOMB_TIMER || type == TypeItemShopServer.ITEM_PUSH_BOMB)
                return true;
        }
        return false;
    }
    void UseItems(int index)
    {
        TYPE_MODE typeMode = GameManager.instance.type_Mode;
        // A zero id is skipped. In PVP, isSelected is left for HideIconItem to set; offline, it is
        // set before the effect runs.
        if (GameManager.instance.listIndexItemPlayer[index] != 0 && !isSelected[index])
        {
            if (typeMode == TYPE_MODE.PVP)
            {
                UseItemPVP(typeItems[index], index);
            }
            else
            {
                isSelected[index] = true;
                UseItemOffline(typeItems[index], index);
            }
        }
    }
    void UseItemPVP(TypeItemShopServer typeItem, int index)
    {
        MainManage.instance.onlineSceneManage.UseItemShop((int)typeItem);
    }
    public void HideIconItem(int id, int NumberBomb =0)
    {
        // NumberBomb defaults to 0 and overwrites numberTimeBomber on every call, so it only
        // matters for BOMB_TIMER.
        numberTimeBomber = NumberBomb;
        int index = hashMap[id];
        isSelected[index] = true;
        // The timer bomb shows its bomb count, the four timed items start a cooldown of their
        // value1 seconds, and any other id hides the button at once.
        switch (id)
        {
            case (int)TypeItemShopServer.BOMB_TIMER:
                isUseTimerBomb = true;
                txtTime[index].text = numberTimeBomber + string.Empty;
                break;
            case (int)TypeItemShopServer.ITEM_BOMB_ROCKET:
                StartCoroutine(TimeCountDown(GameManager.instance.data.listInfoItemShop[(int)TypeItemShopServer.ITEM_BOMB_ROCKET].value1, index));
                break;
            case (int)TypeItemShopServer.ITEM_PUSH_BOMB:
                StartCoroutine(TimeCountDown(GameManager.instance.data.listInfoItemShop[(int)TypeItemShopServer.ITEM_PUSH_BOMB].value1, index));
                break;
            case (int)TypeItemShopServer.THROUGH_WALL:
                StartCoroutine(TimeCountDown(GameManager.instance.data.listInfoItemShop[(int)TypeItemShopServer.THROUGH_WALL].value1, index));
                break;
            case (int)TypeItemShopServer.SHIELD:
                StartCoroutine(TimeCountDown(GameManager.instance.data.listInfoItemShop[(int)TypeItemShopServer.SHIELD].value1, index));
                break;
            default:
                btItems[index].gameObject.SetActive(false);
                break;
        }
    }
    public IEnumerator TimeCountDown(float timeReloadSkill, int index)
    {
        // Runs on unscaled time, so the countdown advances even when Time.timeScale is 0. The fill
        // falls from 1 toward 0 as time / timeReloadSkill, and the text shows whole seconds left;
        // e.g. with 5 s total and 2.7 s left, the fill is 0.54 and the text is "2".
        float time = timeReloadSkill;
        imgLoading [index].fillAmount = 0;
        print(System.DateTime.Now);
        while (time > 0)
        {
            time -= Time.unscaledDeltaTime;
            imgLoading[index].fillAmount = time / timeReloadSkill;
            txtTime[index].text = string.Empty + (int)time;
            yield return null;
        }
        print(System.DateTime.Now);
        imgLoading[index].fillAmount = 1;
        btItems[index].gameObject.SetActive(false);
    }
    public void TimeCountDownBombTimer()
    {
        // Does nothing until a timer bomb has been used, in either mode.
        if (isUseTimerBomb)
        {
            int index = 0;
            index = hashMap[(int)TypeItemShopServer.BOMB_TIMER];
            // Each call counts one bomb. With numberTimeBomber 4, the first call gives fill 0.25
            // and text "3"; the fourth gives fill 1 and text "0" and hides the button.
            tmpTimeBomber++;
            imgLoading[index].fillAmount = tmpTimeBomber / (float)numberTimeBomber;
            txtTime[index].text = string.Empty + (numberTimeBomber - tmpTimeBomber);
            if (tmpTimeBomber == numberTimeBomber)
            {
                btItems[index].gameObject.SetActive(false);
            }
        }
    }
    void UseItemOffline(TypeItemShopServer typeItem, int index)
    {
        // Slot 0 also advances the tutorial when one is running.
        if (index == 0 && GameManager.instance.isSceneTutorial && TutorialController.instance != null)
        {
            TutorialController.instance.ClickItem1();
        }
        // The player is looked up on first use and then cached.
        if (playerBehavior == null)
        {
            playerBehavior = MainManage.instance.player;
        }
        // A blocked item clears isSelected before returning, so that slot can be tapped again.
        if (CheckStop(typeItems[index]))
        {
            isSelected[index] = false;
            return;
        }
        // Builds the analytics map name from the campaign level, e.g. levelCamp 0 gives "Map_01"
        // and 9 gives "Map_010".
        string nameMap = "Map_0" + (GameManager.instance.levelCamp+1).ToString();
        // Every case records a statistics id and increments usedItemNum. Freeze, rocket, push
        // bomb, through wall and shield run a cooldown and hide the button when it ends. HP,
        // matrix, needle and ice hammer hide the button at once. The timer bomb keeps it with a
        // bomb counter. A type with no case does nothing and leaves the slot selected.
        switch (typeItem)
        {
            case TypeItemShopServer.FREEZED:
                
                MainManage.instance.statisticDataIngame.listItem.Add(27);
                MainManage.instance.statisticDataIngame.usedItemNum++;
                SoundManager.instance.PlayFxSound("Freeze");
                playerBehavior.FreezeAllEnemy();
                StartCoroutine(TimeCountDown(GameManager.instance.data.listInfoItemShop[(int)TypeItemShopServer.FREEZED].value1,index));
                PushGA(nameMap, "_FreezePower");
                
                break;
            case TypeItemShopServer.BOMB_TIMER:
                
                MainManage.instance.statisticDataIngame.listItem.Add(18);
                MainManage.instance.statisticDataIngame.usedItemNum++;
                playerBehavior.ActiveBombTimer(playerBehavior);
                isUseTimerBomb = true;
                // The counter starts from the character's bomb quantity, which
                // TimeCountDownBombTimer then counts down.
                numberTimeBomber = playerBehavior.characterInfo.quantityBomb;
                txtTime[index].text = numberTimeBomber+string.Empty;
                PushGA(nameMap, "_TimerBomb");
                
                break;
            case TypeItemShopServer.UP_HP:
                
                MainManage.instance.statisticDataIngame.listItem.Add(20);
                MainManage.instance.statisticDataIngame.usedItemNum++;
                SoundManager.instance.PlayFxSound("HpRecover");
                GameObject fxUpHp = GameObject.Instantiate(MainManage.instance.dataInGame.LoadEffectUseItemShop(Config.FX_UP_HP));
                // Passing false keeps the effect's prefab-local offset relative to the player.
                fxUpHp.transform.SetParent(playerBehavior.transform,false);
                fxUpHp.SetActive(true);
                playerBehavior.UpHp(playerBehavior);
                PushGA(nameMap, "_BonusHP");
                
                btItems[index].gameObject.SetActive(false);
                break;
            case TypeItemShopServer.MATRIX_POWER:
                
                MainManage.instance.statisticDataIngame.listItem.Add(19);
                MainManage.instance.statisticDataIngame.usedItemNum++;
                SoundManager.instance.PlayFxSound("Matrix");
                playerBehavior.MatrixPower(MainManage.instance.campaignSceneManager.listMonster, GameManager.instance.data.listInfoItemShop[19].value1);
                PushGA(nameMap, "_MatrixPower");
                
                btItems[index].gameObject.SetActive(false);
                break;
            case TypeItemShopServer.ITEM_BOMB_ROCKET:
                
                MainManage.instance.statisticDataIngame.listItem.Add(21);
                MainManage.instance.statisticDataIngame.usedItemNum++;
                SoundManager.instance.PlayFxSound("RocketLaunch");
                playerBehavior.ShootRocketBomb(playerBehavior);
                StartCoroutine(TimeCountDown(GameManager.instance.data.listInfoItemShop[(int)TypeItemShopServer.ITEM_BOMB_ROCKET].value1,index));
                PushGA(nameMap, "_RocketBomb");
                
                break;
            case TypeItemShopServer.ITEM_PUSH_BOMB:
                
                MainManage.instance.statisticDataIngame.listItem.Add(22);
                MainManage.instance.statisticDataIngame.usedItemNum++;
                playerBehavior.PushBomb(playerBehavior);
                StartCoroutine(TimeCountDown(GameManager.instance.data.listInfoItemShop[(int)TypeItemShopServer.ITEM_PUSH_BOMB].value1,index));
                PushGA(nameMap, "_PushBomb");
                
                break;
            case TypeItemShopServer.THROUGH_WALL:
                
                MainManage.instance.statisticDataIngame.listItem.Add(23);
                MainManage.instance.statisticDataIngame.usedItemNum++;
                SoundManager.instance.PlayFxSound("ThroughWall");
                playerBehavior.ThroughWall(playerBehavior);
                StartCoroutine(TimeCountDown(GameManager.instance.data.listInfoItemShop[(int)TypeItemShopServer.THROUGH_WALL].value1,index));
                PushGA(nameMap, "_ThroughWall");
                
                break;
            case TypeItemShopServer.NEEDLE_WATER:
                SoundManager.instance.PlayFxSound("Needle");
                playerBehavior.NeedleWater(playerBehavior);
                MainManage.instance.statisticDataIngame.listItem.Add(24);
                MainManage.instance.statisticDataIngame.usedItemNum++;
                PushGA(nameMap, "_BubbleNeedle");
                
                btItems[index].gameObject.SetActive(false);
                break;
            case TypeItemShopServer.ICE_HAMMER:
                GameObject fxIceHammer = GameObject.Instantiate(MainManage.instance.dataInGame.LoadEffectUseItemShop(Config.FX_ICE_HAMMER));
                fxIceHammer.transform.SetParent(playerBehavior.transform,false);
                fxIceHammer.SetActive(true);
                SoundManager.instance.PlayFxSound("IceHammer");
                playerBehavior.IceHammer(null);
                
                MainManage.instance.statisticDataIngame.listItem.Add(25);
                MainManage.instance.statisticDataIngame.usedItemNum++;
                PushGA(nameMap, "_IceHammer");
                btItems[index].gameObject.SetActive(false);
                break;
            case TypeItemShopServer.SHIELD:
                SoundManager.instance.PlayFxSound("Armor");
                playerBehavior.Shield(playerBehavior);
                
                MainManage.instance.statisticDataIngame.listItem.Add(26);
                MainManage.instance.statisticDataIngame.usedItemNum++;
                StartCoroutine(TimeCountDown(GameManager.instance.data.listInfoItemShop[(int)TypeItemShopServer.SHIELD].value1,index));
                PushGA(nameMap, "_ProtectArmor");
                
                break;
        }
    }
    void PushGA(string strMap, string strItem)
    {
        // Labels take the form "Map_01_FreezePower" under the CampaignItems category.
        GAManager.TrackEvent("CampaignItems", strMap + strItem);
    }
    void PutGAItem(TYPE_MODE typeMode, TypeItemShop typeIem)
    {
        GAManager.TrackEvent("CampaignItems", string.Empty);
    }
    void PutGaPowerUp(TYPE_MODE typeMode, EnumIdPowerupCard typePowerUp)
    {
        GAManager.TrackEvent("CampaignItems", string.Empty);
    }
    void PutGASkin(TYPE_MODE typeMode)
    {
        GAManager.TrackEvent("CampaignItems", string.Empty);
    }
    void PutGATypeHero()
    {

    }
    void PutGaEnd()
    {

    }
}
