/*
 * Holds one player's saved state (currencies, level, heroes, items, campaign stars, statistics,
 * chests and daily flags) and applies every change to it through small update methods. Most gains
 * go through UpdateStatistic and UpdateMission, so one reward can raise a statistic, push Google
 * Play achievements and advance daily missions together. Item and hero lookups are linear scans of
 * the lists. Product groups, hero card tables and daily missions are read from
 * GameManager.instance, so that singleton and its data must be loaded before items, cards or
 * missions are touched.
 */
using UnityEngine;
using System.Collections.Generic;
using GUIAnimatorFREE;
using ALLATRO.Sdk.Game;

/// <summary>
/// Plain data holder with no Unity base class, so it can be built and filled like any ordinary
/// object.
/// </summary>
public class Profile
{
	public long userId;
	public int coin;
	public int diamond;
	public int level;
	public int experience;
	public int mmr;
    public int avatarId;
    public int flagId;
    public int renameCount;
    public string name;
	/// <summary>
	/// Experience needed per level, read at index level-1 by AddExp; it must have an entry for
	/// every level the player can reach.
	/// </summary>
	public List<int> listExpRequimentLevelup;
    public List<HeroProfile> listHero;
    public List<CampaignProfile> listCampaign;
    public List<ItemHeroProfile> listItem;
    /// <summary>
    /// Maps a statistic key to its running total; the keys are the same numbers that
    /// UpdateAchieveGoogle maps to achievement IDs.
    /// </summary>
    public Dictionary<int,int> playerStatistic;
    /// <summary>
    /// Achievement ids already claimed; CheckMissionSuccess treats an achievement as pending only
    /// if its id is absent here.
    /// </summary>
    public List<int> listAchievementRewarded;
    public float secondofday;
    public bool isReciveDailyGift;
    public int dailyLoginCount;
    public byte[] reconnectKey;
    public ChestFreeProfile chestFree;
    public ChestWinProfile chestWin;
    public SpinProfile spin;
    /// <summary>
    /// Levels whose road map ad was already received today; NewDay replaces it with an empty list.
    /// </summary>
    public List<int> listRoadMapAdReceiveds;
    /// <summary>
    /// Creates the lists, dictionary and chest objects so the update methods can add to them at
    /// once; listExpRequimentLevelup and spin are not created here and must be assigned before
    /// AddExp or the spin refresh methods run.
    /// </summary>
    public Profile()
	{
        listHero = new List<HeroProfile>();
        listCampaign = new List<CampaignProfile>();
        listItem = new List<ItemHeroProfile>();
        playerStatistic = new Dictionary<int, int>();
        listAchievementRewarded = new List<int>();
        chestFree = new ChestFreeProfile();
        chestWin = new ChestWinProfile();
        listRoadMapAdReceiveds = new List<int>();
    }
    public void UpdateCampaign(int star, int levelCampaign)
    {
        // Converts the 1-based campaign level to a 0-based list index.
        levelCampaign--;
        // Index lookups assume entries were appended in level order. For example, levelCampaign 3
        // gives index 2; with two stored entries, 2 is not less than 2, so a new entry with id 2
        // is appended.
        if (levelCampaign < listCampaign.Count)
        {
            // A replay only ever raises the stored stars; a lower score leaves the best one in
            // place.
            if(listCampaign[levelCampaign].star<star)
            {
                listCampaign[levelCampaign].star=star;
            }
        }
        else {
            CampaignProfile profile = new CampaignProfile();
            profile.id = levelCampaign;
            profile.star = star;
            listCampaign.Add(profile);
        }
    }
    /// <summary>
    /// Forwards a statistic increase to Google Play by key; some keys feed several tiered
    /// achievements with the same value, and keys not listed are ignored.
    /// </summary>
    public void UpdateAchieveGoogle(int key, int value)
    {
        switch (key)
        {
            case 20:
                //champion
                GooglePlayGameController.Instance.IncrementAchievement("ACHIEVEMENT_ID_CHAMPION", value);
                break;
            case 18:
                //discount
                GooglePlayGameController.Instance.IncrementAchievement("ACHIEVEMENT_ID_DISCOUNT", value);
                break;
            case 3:
                 //eater
                GooglePlayGameController.Instance.IncrementAchievement("ACHIEVEMENT_ID_EATER", value);
                break;
            case 23:
               //explosive amateur
                GooglePlayGameController.Instance.IncrementAchievement("ACHIEVEMENT_ID_EXPLOSIVE_AMATEUR", value);
                break;
            case 22:
                //explosive artist
                GooglePlayGameController.Instance.IncrementAchievement("ACHIEVEMENT_ID_EXPLOSIVE_ARTIST", value);
                break;
            case 19:
                //faster
                GooglePlayGameController.Instance.IncrementAchievement("ACHIEVEMENT_ID_FASTER", value);
                break;
            case 15:
                //good match
                GooglePlayGameController.Instance.IncrementAchievement("ACHIEVEMENT_ID_GOOD_MATCH", value);
                break;
            case 16:
                //hero choice
                GooglePlayGameController.Instance.IncrementAchievement("ACHIEVEMENT_ID_HERO_CHOICE", value);
                break;
            case 17:
                 //mastery hero
                GooglePlayGameController.Instance.IncrementAchievement("ACHIEVEMENT_ID_MASTERY_HERO", value);
                break;
            case 21:
                //miner
                GooglePlayGameController.Instance.IncrementAchievement("ACHIEVEMENT_ID_MINER", value);
                break;
            case 1:
                //nice match
                GooglePlayGameController.Instance.IncrementAchievement("ACHIEVEMENT_ID_NICE_MATCH_1", value);
                GooglePlayGameController.Instance.IncrementAchievement("ACHIEVEMENT_ID_NICE_MATCH_2", value);
                GooglePlayGameController.Instance.IncrementAchievement("ACHIEVEMENT_ID_NICE_MATCH_3", value);
                GooglePlayGameController.Instance.IncrementAchievement("ACHIEVEMENT_ID_NICE_MATCH_4", value);
                break;
            case 4:
                //pro player
                GooglePlayGameController.Instance.IncrementAchievement("ACHIEVEMENT_ID_PRO_PLAYER", value);
                break;
            case 10:
                //pro team
                GooglePlayGameController.Instance.IncrementAchievement("ACHIEVEMENT_ID_PRO_TEAM_1", value);
                GooglePlayGameController.Instance.IncrementAchievement("ACHIEVEMENT_ID_PRO_TEAM_2", value);
                GooglePlayGameController.Instance.IncrementAchievement("ACHIEVEMENT_ID_PRO_TEAM_3", value);
                break;
            case 5:
                //mystery hunter
                GooglePlayGameController.Instance.IncrementAchievement("ACHIEVEMENT_ID_MYSTERY_HUNTER_1", value);
                GooglePlayGameController.Instance.IncrementAchievement("ACHIEVEMENT_ID_MYSTERY_HUNTER_2", value);
                GooglePlayGameController.Instance.IncrementAchievement("ACHIEVEMENT_ID_MYSTERY_HUNTER_3", value);
                break;
            case 11:
                //night chess
                GooglePlayGameController.Instance.IncrementAchievement("ACHIEVEMENT_ID_NIGHT_CHESS_1", value);
                GooglePlayGameController.Instance.IncrementAchievement("ACHIEVEMENT_ID_NIGHT_CHESS_2", value);
                GooglePlayGameController.Instance.IncrementAchievement("ACHIEVEMENT_ID_NIGHT_CHESS_3", value);
                break;
            case 2:
                //sistine
                GooglePlayGameController.Instance.IncrementAchievement("ACHIEVEMENT_ID_SISTINE_1", value);
                GooglePlayGameController.Instance.IncrementAchievement("ACHIEVEMENT_ID_SISTINE_2", value);
                GooglePlayGameController.Instance.IncrementAchievement("ACHIEVEMENT_ID_SISTINE_3", value);
                break;
            case 12:
                // the collector
                GooglePlayGameController.Instance.IncrementAchievement("ACHIEVEMENT_ID_THE_COLLECTOR_1", value);
                GooglePlayGameController.Instance.IncrementAchievement("ACHIEVEMENT_ID_THE_COLLECTOR_2", value);
                GooglePlayGameController.Instance.IncrementAchievement("ACHIEVEMENT_ID_THE_COLLECTOR_3", value);
                break;
            case 7:
                // theory in game
                GooglePlayGameController.Instance.IncrementAchievement("ACHIEVEMENT_ID_THEORY_IN_GAME", value);
                break;
            case 13:
                // the first
                GooglePlayGameController.Instance.IncrementAchievement("ACHIEVEMENT_ID_THE_FIRST", value);
                break;
            case 6:
                // the game begin
                GooglePlayGameController.Instance.IncrementAchievement("ACHIEVEMENT_ID_THE_GAME_BEGIN_1", value);
                GooglePlayGameController.Instance.IncrementAchievement("ACHIEVEMENT_ID_THE_GAME_BEGIN_2", value);
                GooglePlayGameController.Instance.IncrementAchievement("ACHIEVEMENT_ID_THE_GAME_BEGIN_3", value);
                break;
            case 14:
                // the movie buff
                GooglePlayGameController.Instance.IncrementAchievement("ACHIEVEMENT_ID_THE_MOVIE_BUFF_1", value);
                GooglePlayGameController.Instance.IncrementAchievement("ACHIEVEMENT_ID_THE_MOVIE_BUFF_2", value);
                GooglePlayGameController.Instance.IncrementAchievement("ACHIEVEMENT_ID_THE_MOVIE_BUFF_3", value);
                break;
            case 9:
                // the rich
                GooglePlayGameController.Instance.IncrementAchievement("ACHIEVEMENT_ID_THE_RICH_1", value);
                GooglePlayGameController.Instance.IncrementAchievement("ACHIEVEMENT_ID_THE_RICH_2", value);
                GooglePlayGameController.Instance.IncrementAchievement("ACHIEVEMENT_ID_THE_RICH_3", value);
                break;
            case 8:
                // the strongest
                GooglePlayGameController.Instance.IncrementAchievement("ACHIEVEMENT_ID_THE_STRONGEST_1", value);
                GooglePlayGameController.Instance.IncrementAchievement("ACHIEVEMENT_ID_THE_STRONGEST_2", value);
                GooglePlayGameController.Instance.IncrementAchievement("ACHIEVEMENT_ID_THE_STRONGEST_3", value);
                GooglePlayGameController.Instance.IncrementAchievement("ACHIEVEMENT_ID_THE_STRONGEST_4", value);
                break;
            default: break;
        }
    }
    /// <summary>
    /// The first value for a key is only stored and does not reach UpdateAchieveGoogle; later
    /// values are added and forwarded. For example, key 15 absent, value 100 stores 100 with no
    /// achievement call, then value 50 makes 150 and increments by 50.
    /// </summary>
    public void UpdateStatistic(int key, int value)
    {
        if(playerStatistic.ContainsKey(key))
        {  
            playerStatistic[key] += value;
            UpdateAchieveGoogle(key, value);
        }
        else 
        {
            playerStatistic.Add(key, value);
        }
        
    }
    /// <summary>
    /// Sets the star count of the first hero with this id; if the hero is not owned nothing
    /// changes.
    /// </summary>
    public void UpdateStarHero(int idHero,int star)
    {
        int length=listHero.Count;
        for(int i=0;i<length;i++)
        {
            if(listHero[i].id==idHero)
            {
                listHero[i].star=star;
                break;
            }
        }
    }
    /// <summary>
    /// Sets the level of the first matching hero; an unknown id is silently ignored.
    /// </summary>
    public void UpdateLevelHero(int idHero,int Level)
    {
        int length = listHero.Count;
        for (int i = 0; i < length; i++)
        {
            if (listHero[i].id == idHero)
            {
                listHero[i].level = Level;
                break;
            }
        }
    }
    /// <summary>
    /// Returns the level of the first matching hero, or 1 when the hero is not owned.
    /// </summary>
    public int GetLevelHero(int idHero)
    {
        int length = listHero.Count;
        for (int i = 0; i < length; i++)
        {
            if (listHero[i].id == idHero)
            {
                return listHero[i].level;
            }
        }
        return 1;
    }

    /// <summary>
    /// Returns the first matching hero's gender, or 0 when the hero is not owned.
    /// </summary>
    public int GetGenderHero(int idHero)
    {
        int length = listHero.Count;
        for (int i = 0; i < length; i++)
        {
            if (listHero[i].id == idHero)
            {
                return listHero[i].gender;
            }
        }
        return 0;
    }

    /// <summary>
    /// Returns the first matching hero's element, or 0 when the hero is not owned.
    /// </summary>
    public int GetElementHero(int idHero)
    {
        int length = listHero.Count;
        for (int i = 0; i < length; i++)
        {
            if (listHero[i].id == idHero)
            {
                return listHero[i].element;
            }
        }
        return 0;
    }

    /// <summary>
    /// Returns the first matching hero's stars, or 0 when not owned, which sets it apart from an
    /// owned hero that always starts at 1.
    /// </summary>
    public int GetStarHero(int idHero)
    {
        int length = listHero.Count;
        for (int i = 0; i < length; i++)
        {
            if (listHero[i].id == idHero)
            {
                return listHero[i].star;
            }
        }
        return 0;
    }
    /// <summary>
    /// Appends a new hero at level 1 and star 1 without checking for an existing entry, so callers
    /// should test CheckContainHero first to avoid duplicates.
    /// </summary>
    public void AddHero(int idHero)
    {
       
        Debug.Log("id" + idHero);
        HeroProfile hero = new HeroProfile();
        hero.id = idHero;
        hero.level = 1;
        hero.star = 1;
        listHero.Add(hero);
        // Each unlock adds 1 to statistic 20, which UpdateAchieveGoogle maps to the champion
        // achievement.
        UpdateStatistic(20, 1);
        // Only the heroes listed below send an analytics unlock event; any other id is added with
        // no event.
        switch ((TypeHeroServer)idHero)
        {
            case TypeHeroServer.CAPTAIN_AMERICA:
                GAManager.TrackEvent("Hero","Captain_Unlock");
                break;
            case TypeHeroServer.HULK:
                GAManager.TrackEvent("Hero", "Hulk_Unlock");
                break;
            case TypeHeroServer.HUMAN_TORCH:
                GAManager.TrackEvent("Hero", "Human_Unlock");
                break;
            case TypeHeroServer.IRON_MAN:
                GAManager.TrackEvent("Hero", "Iron_Unlock");
                break;
            case TypeHeroServer.WOLVERINE:
                GAManager.TrackEvent("Hero", "Wolve_Unlock");
                break;
            case TypeHeroServer.SPIDERMAN:
                GAManager.TrackEvent("Hero", "Spider_Unlock");
                break;
            case TypeHeroServer.WONDERWOMAN:
                GAManager.TrackEvent("Hero", "WonderWoman_Unlock");
                break;
            case TypeHeroServer.LOKI:
                GAManager.TrackEvent("Hero", "Loki_Unlock");
                break;
            case TypeHeroServer.HAWKEYE:
                GAManager.TrackEvent("Hero", "Hawkeye_Unlock");
                break;
        }

      
    }

    /// <summary>
    /// Always appends a new entry without merging, so it is meant for items not yet held; AddReward
    /// checks CheckContainItem before choosing it over UpdateItemHero.
    /// </summary>
    public void AddItemHero(int idItem,int quantity)
    {
        ItemHeroProfile item = new ItemHeroProfile();
        item.id = idItem;
        item.quantity = quantity;
        listItem.Add(item);
        // idItem is used directly as an index into listProduct, so it must be a valid product
        // index.
        switch (GameManager.instance.listProduct[idItem].group)
        {
            case 9://hero card
                ShopHeroCard heroCard = (ShopHeroCard)GameManager.instance.listProduct[idItem];
                UpdateMission(6, quantity);
                UpdateStatistic(18, quantity);
                break;
            case 10://powerup card
                UpdateMission(7, quantity);
                UpdateStatistic(18, quantity);
                {
                    // Power-up, effect, bomb style and group 3 items raise a "new" counter only
                    // when Config.ChestIsNewCard_ChooseCampaign accepts the id.
                    if (Config.ChestIsNewCard_ChooseCampaign(idItem))
                    {
                        GameManager.instance.numNewPowerupCard++;
                    }
                }
                break;
            case 5://fx
                    UpdateStatistic(23, quantity);
                    if (Config.ChestIsNewCard_ChooseCampaign(idItem))
                {
                    GameManager.instance.numNewBombFx++;
                }
                break;
            case 4://normal
                UpdateStatistic(22, quantity);
                if (Config.ChestIsNewCard_ChooseCampaign(idItem))
                {
                    GameManager.instance.numNewBombStyle++;
                }
                break;
            case 2://skin
                ShopSkinHero skin = (ShopSkinHero)GameManager.instance.listProduct[idItem];
                UpdateStatistic(21, quantity);
                Config.PutGASkin(skin._id);
                // Only these five heroes have a new-skin counter; skins for other heroes update
                // the statistic and analytics only.
                if (skin.hero == (int)TypeHeroServer.CAPTAIN_AMERICA)
                {
                    GameManager.instance.numNewSkinCaptain++;
                }
                else if (skin.hero == (int)TypeHeroServer.HULK)
                {
                    GameManager.instance.numNewSkinHulk++;
                }
                else if (skin.hero == (int)TypeHeroServer.HUMAN_TORCH)
                {
                    GameManager.instance.numNewSkinHumantorch++;
                }
                else if (skin.hero == (int)TypeHeroServer.IRON_MAN)
                {
                    GameManager.instance.numNewSkinIron++;
                }
                else if (skin.hero == (int)TypeHeroServer.WOLVERINE)
                {
                    GameManager.instance.numNewSkinWolverin++;
                }
                break;
            case 3:
                {
                    if (Config.ChestIsNewCard_ChooseCampaign(idItem))
                    {
                        GameManager.instance.numNewItem++;
                    }
                }
                break;
            default:break;
        }
    }

    /// <summary>
    /// Adds or removes quantity on the first held entry with this id; an id not held is ignored, so
    /// new items must go through AddItemHero.
    /// </summary>
    public void UpdateItemHero(int idItem, int quantityBonus)
    {
        int length = listItem.Count;
        for (int i = 0; i < length; i++)
        {
            if (listItem[i].id == idItem)
            {
                // Only gains count toward statistics and missions; a negative bonus, such as using
                // an item, never lowers them.
                if(quantityBonus >0)
                {
                    //statistic new card
                    switch (GameManager.instance.listProduct[listItem[i].id].group)
                    {
                        case 9://hero card
                            UpdateMission(6, quantityBonus);
                            UpdateStatistic(18, quantityBonus);
                            break;
                        case 10://powerup card
                            UpdateMission(7, quantityBonus);
                            UpdateStatistic(18, quantityBonus);
                            break;
                        case 5://fx
                            UpdateStatistic(23, quantityBonus);
                            break;
                        case 4://normal
                            UpdateStatistic(22, quantityBonus);
                            break;
                        case 2://skin
                            UpdateStatistic(21, quantityBonus);
                            break;
                    }
                }
                listItem[i].quantity += quantityBonus;
                // For example, quantity 2 with bonus -2 gives 0, so the entry is removed, and the
                // power-up counter drops when the id passes the same Config check used in
                // AddItemHero.
                if (listItem[i].quantity <= 0)
                {
                    //khi used powerup
                    if (Config.ChestIsNewCard_ChooseCampaign(idItem))
                    {
                        GameManager.instance.numNewPowerupCard--;
                    }
                    // The break right after this keeps the loop from reading past the shortened
                    // list with its cached length.
                    listItem.RemoveAt(i);
                }
                break;
                
            }
        }
    }
    /// <summary>
    /// Returns the first entry with this id only while its quantity is positive; an empty or
    /// missing entry both give null.
    /// </summary>
    public ItemHeroProfile GetItemHero(int idItem)
    {
        int length = listItem.Count;
        for (int i = 0; i < length; i++)
        {
            if (listItem[i].id == idItem)
            {
                if (listItem[i].quantity > 0)
                {
                    return listItem[i];
                }
                else
                {
                    return null;
                }
            }
        }
        return null;
    }
    /// <summary>
    /// Adds to the progress of the first daily mission with this id, with no cap at the mission's
    /// target; CheckMissionSuccess compares progress against the target.
    /// </summary>
    public void UpdateMission( int idMission,int quantity)
    {
        int length = GameManager.instance.listDailyMission.Count;
        for (int i = 0; i < length; i++)
        {
            if (GameManager.instance.listDailyMission[i].id == idMission)
            {
                GameManager.instance.listDailyMission[i].progressQuantity += quantity;
                break;
            }
        }
    }
    /// <summary>
    /// Among items whose product is a hero card, returns the quantity of the first card whose
    /// heroId matches, or 0 if none is held.
    /// </summary>
    public int GetNumberHeroCard(int idHero)
    {
        int length = listItem.Count;
        for (int i = 0; i < length; i++)
        {
            if (GameManager.instance.listProduct[listItem[i].id].group == (int)TypeProductServer.HERO_CARD)
            {
                ShopHeroCard heroCard = (ShopHeroCard)GameManager.instance.listProduct[listItem[i].id];
               
                if(heroCard.heroId == idHero)
                {
                    return listItem[i].quantity;
                }
            }
        }
        return 0;
    }

    /// <summary>
    /// Adds to the first matching hero card entry; if no card for this hero is held, no entry is
    /// created and the quantity is lost.
    /// </summary>
    public void UpdateHeroCard(int idHero, int quantity)
    {
        int length = listItem.Count;
        for (int i = 0; i < length; i++)
        {
            if (GameManager.instance.listProduct[listItem[i].id].group == (int)TypeProductServer.HERO_CARD)
            {
                ShopHeroCard heroCard = (ShopHeroCard)GameManager.instance.listProduct[listItem[i].id];

                if (heroCard.heroId == idHero)
                {
                    listItem[i].quantity += quantity;
                    break;
                }
            }
        }
    }
    /// <summary>
    /// True only when the first entry with this id has a positive quantity, so an entry left at
    /// zero counts as not held.
    /// </summary>
    public bool CheckContainItem(int id)
	{
        int length = listItem.Count;
        for (int i = 0; i < length; i++)
        {
            if (listItem[i].id == id)
            {
                if(listItem[i].quantity>0)
                {
                    return true;
                }
                else
                {
                    return false;
                }
            }
        }
        return false;
    }
    public bool CheckContainHero(int id)
    {
        int length = listHero.Count;
        for (int i = 0; i < length; i++)
        {
            if (listHero[i].id == id)
            {
                return true;
            }
        }
        return false;
    }
    /// <summary>
    /// Sets the coin total to an absolute value and counts only the rise. For example, 100 coins
    /// updated to 250 counts 150 toward statistic 15 and mission 5, while an update to 80 just
    /// stores 80.
    /// </summary>
    public void UpdateCoin(int coin)
    {
        int coinBonus = coin - this.coin;
        if(coinBonus > 0)
        {
            UpdateStatistic(15, coinBonus);
            UpdateMission(5, coinBonus);
        }
        this.coin = coin;
    }
    /// <summary>
    /// Adds a change to coins; negative amounts spend without touching statistics or missions.
    /// </summary>
    public void AddCoin(int coinBonus)
    {
        coin +=coinBonus;
        if(coinBonus > 0)
        {
            UpdateStatistic(15, coinBonus);
            UpdateMission(5, coinBonus);
        }
    }
    /// <summary>
    /// Same as AddCoin for diamonds, feeding statistic 16 and mission 9 on gains only.
    /// </summary>
    public void AddDiamond(int diamondBonus)
    {
        diamond +=diamondBonus;
        if(diamondBonus > 0)
        {
            UpdateStatistic(16, diamondBonus);
            UpdateMission(9, diamondBonus);
        }
        
    }
    /// <summary>
    /// Absolute diamond update that counts only the rise over the current total, mirroring
    /// UpdateCoin.
    /// </summary>
    public void UpdateDiamond(int diamond)
    {
        int diamondBonus = diamond - this.diamond;
        if(diamondBonus > 0)
        {
            UpdateStatistic(16, diamondBonus);
            UpdateMission(9, diamondBonus);
        }
        this.diamond = diamond;
    }
    /// <summary>
    /// Carries surplus experience over several level-ups in one call. For example, at level 1 with
    /// requirements [100, 200] and 0 experience, adding 350 gives level 2 with 250, then level 3
    /// with 50, and the next check reads index 2.
    /// </summary>
    public void AddExp(int exp)
    {
		experience +=exp;
		while (experience >= listExpRequimentLevelup [level-1]) {
            // The sound plays once for each level gained in this call.
            SoundManager.instance.PlayFxSound("LevelUp",false);
            experience -=listExpRequimentLevelup [level-1];
			level++;
		}
    }
	/// <summary>
	/// Adds a rating change and clamps the result at 0; the debug line logs the value before the
	/// change.
	/// </summary>
	public void AddMmr(int mmrAdd)
	{
        Helper.ShowDebug("MMR" + mmr);
		mmr +=mmrAdd;
		if(mmr<0)
		{
			mmr =0;
		}
	}
    public void UpdateFlag(int idFlag)
    {
        flagId = idFlag;
    }
    public void UpdateAvatar(int idAvatar)
    {
        avatarId = idAvatar;
        Helper.ShowDebugColor("avatarId"+avatarId);
    }
    /// <summary>
    /// Each rename, including one to the same name, raises renameCount.
    /// </summary>
    public void UpdateName(string nameNew)
    {
        name = nameNew;
        renameCount++;
    }
    /// <summary>
    /// Returns the cards needed for the hero's next star, indexing the hero's table by the current
    /// star; star 5 or higher needs none and returns 0 before any table is read.
    /// </summary>
    public int GetCardHeroUnlock(int idHero,int star)
    {
        if (star >= 5)
        {
            return 0;
        }
        switch(idHero)
        {
            // Id 1 reads from infoDefault rather than a named hero table.
            case 1:
                return GameManager.instance.data.infoDefault.card_require_upgrade[star];
            case (int)TypeHeroServer.CAPTAIN_AMERICA:
                return GameManager.instance.data.infoCaptainAmerica.card_require_upgrade[star];
            case (int)TypeHeroServer.HULK:
                return GameManager.instance.data.infoHulk.card_require_upgrade[star];
            case (int)TypeHeroServer.HUMAN_TORCH:
                return GameManager.instance.data.infoHumanTorch.card_require_upgrade[star];
            case (int)TypeHeroServer.IRON_MAN:
                return GameManager.instance.data.infoIronMan.card_require_upgrade[star];
            case (int)TypeHeroServer.WOLVERINE:
                return GameManager.instance.data.infoWolverine.card_require_upgrade[star];
            case (int)TypeHeroServer.WONDERWOMAN:
                return GameManager.instance.data.infoWonderWoman.card_require_upgrade[star];
            case (int)TypeHeroServer.SPIDERMAN:
                return GameManager.instance.data.infoSpiderMan.card_require_upgrade[star];
            case (int)TypeHeroServer.LOKI:
                return GameManager.instance.data.infoLoki.card_require_upgrade[star];
            case (int)TypeHeroServer.HAWKEYE:
                return GameManager.instance.data.infoHawkeyes.card_require_upgrade[star];
        }
        // A hero id with no table needs no cards.
        return 0;
    }
    /// <summary>
    /// Returns the coins needed to raise the hero from this star; unlike GetCardHeroUnlock there is
    /// no upper star check, so star must be a valid index of gold_require_upgrade_star. Unknown
    /// hero ids return 0.
    /// </summary>
    public int GetCoinHeroUnlock(int idHero, int star)
    {
        switch (idHero)
        {
            case 1:
                return GameManager.instance.data.infoDefault.gold_require_upgrade_star[star];
            case (int)TypeHeroServer.CAPTAIN_AMERICA:
                return GameManager.instance.data.infoCaptainAmerica.gold_require_upgrade_star[star];
            case (int)TypeHeroServer.HULK:
                return GameManager.instance.data.infoHulk.gold_require_upgrade_star[star];
            case (int)TypeHeroServer.HUMAN_TORCH:
                return GameManager.instance.data.infoHumanTorch.gold_require_upgrade_star[star];
            case (int)TypeHeroServer.IRON_MAN:
                return GameManager.instance.data.infoIronMan.gold_require_upgrade_star[star];
            case (int)TypeHeroServer.WOLVERINE:
                return GameManager.instance.data.infoWolverine.gold_require_upgrade_star[star];
            case (int)TypeHeroServer.WONDERWOMAN:
                return GameManager.instance.data.infoWonderWoman.gold_require_upgrade_star[star];
            case (int)TypeHeroServer.SPIDERMAN:
                return GameManager.instance.data.infoSpiderMan.gold_require_upgrade_star[star];
            case (int)TypeHeroServer.LOKI:
                return GameManager.instance.data.infoLoki.gold_require_upgrade_star[star];
            case (int)TypeHeroServer.HAWKEYE:
                return GameManager.instance.data.infoHawkeyes.gold_require_upgrade_star[star];
        }
        return 0;
    }
    /// <summary>
    /// Reads a statistic, giving 0 when the dictionary is null or the key was never recorded.
    /// </summary>
    public int GetStatistic(int key)
    {
        if(playerStatistic!=null)
        {
            if (playerStatistic.ContainsKey(key))
            {
                return playerStatistic[key];
            }
        }
        return 0;
    }
    /// <summary>
    /// Applies each reward in list order through AddReward.
    /// </summary>
    public void AddRewards(List<RewardServer> rewards)
	{
		foreach (RewardServer reward in rewards) {
			AddReward(reward);
		}
	}

    /// <summary>
    /// Routes a reward by type: coins and diamonds through the add methods so gains are counted,
    /// items by merge or append; any other reward type is ignored.
    /// </summary>
    public void AddReward(RewardServer reward)
    {
        switch (reward.type)
        {
            case TypeReward.COIN:
                AddCoin(reward.quantity);
                break;
            case TypeReward.DIAMOND:
                AddDiamond(reward.quantity);
                break;
            case TypeReward.ITEM:
                // Merge when a positive stack is held, otherwise append a new entry.
                if (CheckContainItem(reward.id))
                {
                    UpdateItemHero(reward.id, reward.quantity);
                }
                else
                {
                    AddItemHero(reward.id, reward.quantity);
                }
                break;
        }
    }
    /// <summary>
    /// True when something is ready to claim: any daily mission whose progress has reached its
    /// target and whose reward is not yet received, or any achievement whose statistic has reached
    /// its quantity and whose id is not in listAchievementRewarded.
    /// </summary>
    public bool CheckMissionSuccess()
    {
        int length = GameManager.instance.listDailyMission.Count;
        for (int i = 0; i < length; i++)
        {
            if (GameManager.instance.listDailyMission[i].progressQuantity >= GameManager.instance.listDailyMission[i].quantity
                                      && GameManager.instance.listDailyMission[i].isRecieveReward == false)
            {
                return true;
            }
        }
        //achievement
        length = GameManager.instance.listAchievement.Count;
        // A statistic never recorded counts as 0, so an achievement with a positive quantity is
        // not ready.
        int valueTemp = 0;
        for (int i = 0; i < length; i++)
        {
            // The statistic is read from the profile held in GameManager.instance.data.profile,
            // not from this object's fields.
            if(GameManager.instance.data.profile.playerStatistic.ContainsKey(GameManager.instance.listAchievement[i].playerStatisticIndex)) 
                valueTemp = GameManager.instance.data.profile.playerStatistic[GameManager.instance.listAchievement[i].playerStatisticIndex];
            else
                valueTemp = 0;
            if (valueTemp
                                        >= GameManager.instance.listAchievement[i].quantity)
            {
                int length2 = GameManager.instance.data.profile.listAchievementRewarded.Count;
                if(!GameManager.instance.data.profile.listAchievementRewarded.Contains(GameManager.instance.listAchievement[i].id))
                    return true;
            }
        }
        
        return false;
    }
    /// <summary>
    /// Overwrites the free chest timer and ad watch count with the given values; nothing is added
    /// to them.
    /// </summary>
    public void UpdateChestFree(int countdown, int countAds)
    {
        chestFree.countdown = countdown;
        chestFree.countWatchVideo = countAds;
    }
    /// <summary>
    /// Overwrites the win chest timer and its score target.
    /// </summary>
    public void UpdateChestWin(int countdown, int maxScore)
    {
        chestWin.countdown = countdown;
        chestWin.maxScore = maxScore;
    }
    /// <summary>
    /// Sets the free spin countdown; spin must already be assigned, since the constructor does not
    /// create it.
    /// </summary>
    public void RefreshSpinFree(float countdownFree)
    {
        spin.countdownFreeSpin = countdownFree;
    }
    /// <summary>
    /// Sets the video spin countdown on the same spin object.
    /// </summary>
    public void RefreshSpinVideo(float countdownVideo)
    {
        spin.countdownVideoSpin = countdownVideo;
    }
    /// <summary>
    /// Resets the per-day state at a day change: the road map ad list, the daily gift flag and the
    /// seconds counter, and adds one to dailyLoginCount.
    /// </summary>
    public void NewDay()
    {
        //for roadmap
        listRoadMapAdReceiveds = new List<int>();
        isReciveDailyGift = false;
        dailyLoginCount++;
        secondofday = 0;
        // Init runs last, so it receives this profile after the daily fields are reset.
        ServerTimeController.instance.Init(this);
    }
    /// <summary>
    /// True when the road map ad for this level was already received since the last NewDay.
    /// </summary>
    public bool IsRoadMapAdsShowed(int level)
    {
        return listRoadMapAdReceiveds.Contains(level);
    }
    /// <summary>
    /// Sums the stars of every campaign entry on the profile held by GameManager.instance, not on
    /// this object.
    /// </summary>
    public int GetCampaignStar()
    {
        int count = 0;
        for(int i=0;i<GameManager.instance.data.profile.listCampaign.Count;i++)
        {
            count += GameManager.instance.data.profile.listCampaign[i].star;
        }
        return count;
    }
	/// <summary>
	/// Returns the _id of the first shop hero card for this hero, or 0 when the shop lists none.
	/// </summary>
	public int GetIdCardByIdHero(int idHero)
	{
		int length = GameManager.instance.data.listShopHeroCard.Count;
		for (int i = 0; i < length; i++)
		{
			if (GameManager.instance.data.listShopHeroCard[i].heroId == idHero)
			{
				return GameManager.instance.data.listShopHeroCard[i]._id;
			}
		}
		return 0;
	}
}
