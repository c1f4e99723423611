/*
 * Holds the game's shared constants and small ID lookups in one static class, so callers read them
 * without creating an instance. The six Convert methods each translate one ID scheme into another
 * through switch or if chains, and each returns 0 for an ID it does not list. The new-item helpers
 * keep a flag per ID in PlayerPrefs: a missing key reads as 0 and means new, and the SetOld
 * methods write 1. The ChooseCampaign variants of SetOld also lower a matching counter on
 * GameManager.instance. PutGASkin sends one GAManager event for each known skin ID.
 */
using UnityEngine;
using UnityEngine.UI;


public static class Config
{
	//version
	public const short CLIENT_VERSION = 19;

	public const float PERIOD = 0.05f;

	//link source
	public const string linkShareIOS = "https://itunes.apple.com/app/id0000000000";
	public const string linkShareAndroid = "https://share.example/android";

	public const string linkIOS = "itms-apps://itunes.apple.com/app/id0000000000?mt=8";
	public const string linkAndroid = "market://details?id=com.example.bombergame";
	public const string linkAndroidStore = "https://play.google.com/store/apps/dev?id=0000000000000000000";
	public const string linkIosStore = "https://itunes.apple.com/us/developer/example-developer/id0000000000";
	public const string linkFBComunity = "https://www.facebook.com/groups/example-community/";
	public const string linkFBFanpage = "https://www.facebook.com/example-fanpage/";

	//map util
	public const int MaxMoveRocketBomb = 4;
	/// <summary>
	/// The board is 11 rows by 17 columns, 187 cells in all.
	/// </summary>
	public const int rowMap = 11;
	public const int columnMap = 17;
	public const float sizeCell = 0.4f;
	public const float ofsetWidth = -3.2f;
	public const float ofsetHeight = 1.3f;

	public const float SPEED_MIN = 1.2f;

	//layer index
	public const int LAYER_WALL = 14;
	public const int LAYER_PLAYER = 8;

	public const int LAYER_OTHER_PLAYER = 10;

	public const int LAYER_ENEMY = 13;
	public const int LAYER_OTHER_ENEMY = 16;
	public const int LAYER_BOMB = 12;
	public const int LAYER_BOMB_PLAYER = 15;
	public const int LAYER_BOMB_ENEMY = 11;

	/// <summary>
	/// Cell codes share one int space: 0 is empty, -1 is INDEX_NULL, and the other negative codes,
	/// -6 to -9, mark bombs and explosions.
	/// </summary>
	public const int INDEX_NULL = -1;

	public const int INDEX_EXPLOSION_BOMB_ENEMY = -6;
	public const int INDEX_EXPLOSION = -7;
	public const int INDEX_BOMB_NEW = -8;
	public const int INDEX_BOMB = -9;

	/// <summary>
	/// Wall, trap and element codes are positive; INDEX_WALL_4_river at 100 and the second castle
	/// codes 81 and 91 sit apart from the small codes, and 38 to 43 belong to the traps.
	/// </summary>
	public const int INDEX_WALL_1 = 1;
	public const int INDEX_WALL_3 = 3;
	public const int INDEX_WALL_2_INVISIBLE = 2;
	public const int INDEX_WALL_4_river = 100;
	public const int INDEX_TRAP_1 = 38;
	public const int INDEX_TRAP_2 = 39;
	public const int INDEX_TRAP_3_UP = 40;
	public const int INDEX_TRAP_3_DOWN = 41;
	public const int INDEX_TRAP_3_LEFT = 42;
	public const int INDEX_TRAP_3_RIGHT = 43;
	public const int INDEX_ELEMENT_1 = 4;
	public const int INDEX_ELEMENT_2 = 5;

	/// <summary>
	/// River pieces come in three columns of three: left 6 to 8, mid 9 to 11, right 12 to 14, each
	/// ordered top, mid, bottom.
	/// </summary>
	public const int INDEX_ELEMENT_RIVER_LEFT_BOTTOM = 8;
	public const int INDEX_ELEMENT_RIVER_LEFT_MID = 7;
	public const int INDEX_ELEMENT_RIVER_LEFT_TOP = 6;

	public const int INDEX_ELEMENT_RIVER_MID_BOTTOM = 11;
	public const int INDEX_ELEMENT_RIVER_MID_MID = 10;
	public const int INDEX_ELEMENT_RIVER_MID_TOP = 9;

	public const int INDEX_ELEMENT_RIVER_RIGHT_BOTTOM = 14;
	public const int INDEX_ELEMENT_RIVER_RIGHT_MID = 13;
	public const int INDEX_ELEMENT_RIVER_RIGHT_TOP = 12;

	/// <summary>
	/// Straight river runs use start, mid, end in order: vertical 15 to 17, horizontal 20 to 22.
	/// </summary>
	public const int INDEX_ELEMENT_RIVER_VERTICAL_START = 15;
	public const int INDEX_ELEMENT_RIVER_VERTICAL_MID = 16;
	public const int INDEX_ELEMENT_RIVER_VERTICAL_END = 17;

	public const int INDEX_ELEMENT_RIVER_HORIZONTAL_START = 20;
	public const int INDEX_ELEMENT_RIVER_HORIZONTAL_MID = 21;
	public const int INDEX_ELEMENT_RIVER_HORIZONTAL_END = 22;
	public const int INDEX_ELEMENT_RIVERCORNER5 = 37;

	public const int INDEX_ELEMENT_CASTLE_PLAYER = 18;
	public const int INDEX_ELEMENT_CASTLE_PLAYER2 = 81;
	public const int INDEX_ELEMENT_CASTLE_ENEMY = 19;
	public const int INDEX_ELEMENT_CASTLE_ENEMY2 = 91;

	public const int INDEX_EMPTY = 0;

	/// <summary>
	/// Skin IDs 3 to 17 come in runs of three per hero, tier 1, 2, 3 in that order, for example 9,
	/// 10, 11; ConvertIdSkinToIdModel reads that tier.
	/// </summary>
	public const int ID_SKIN_CAP1 = 12;
	public const int ID_SKIN_CAP2 = 13;
	public const int ID_SKIN_CAP3 = 14;
	public const int ID_SKIN_IRON1 = 9;
	public const int ID_SKIN_IRON2 = 10;
	public const int ID_SKIN_IRON3 = 11;
	public const int ID_SKIN_HUMAN1 = 3;
	public const int ID_SKIN_HUMAN2 = 4;
	public const int ID_SKIN_HUMAN3 = 5;
	public const int ID_SKIN_HULK1 = 15;
	public const int ID_SKIN_HULK2 = 16;
	public const int ID_SKIN_HULK3 = 17;
	public const int ID_SKIN_WOL1 = 6;
	public const int ID_SKIN_WOL2 = 7;
	public const int ID_SKIN_WOL3 = 8;

	/// <summary>
	/// Returns the tier of the skin constant, 1 to 3, or 0 for any other ID; for IDs 3 to 17 this
	/// equals (idSkin - 3) % 3 + 1, so 10 gives 7 % 3 + 1 = 2.
	/// </summary>
	public static int ConvertIdSkinToIdModel(int idSkin)
	{
        if(idSkin == Config.ID_SKIN_HUMAN1 || idSkin == Config.ID_SKIN_WOL1 || idSkin == Config.ID_SKIN_IRON1 || idSkin == Config.ID_SKIN_CAP1 || idSkin == Config.ID_SKIN_HULK1) return 1;
        
        if(idSkin == Config.ID_SKIN_HUMAN2 || idSkin == Config.ID_SKIN_WOL2 || idSkin == Config.ID_SKIN_IRON2 || idSkin == Config.ID_SKIN_CAP2 || idSkin == Config.ID_SKIN_HULK2) return 2;
        
        if(idSkin == Config.ID_SKIN_HUMAN3 || idSkin == Config.ID_SKIN_WOL3 || idSkin == Config.ID_SKIN_IRON3 || idSkin == Config.ID_SKIN_CAP3 || idSkin == Config.ID_SKIN_HULK3) return 3;
        return 0;
	}

	/// <summary>
	/// Maps bomb IDs 28 to 34 onto model indices 0 to 6, that is idBomb - 28, so 31 gives 3; an
	/// unmatched ID also yields 0, the same result as 28.
	/// </summary>
	public static int ConvertIdBombPlayerToIdModel(int idBomb)
	{
		int result = 0;
		switch (idBomb)
		{
		case 28:
			{
				result = 0;
				break;
			}
		case 29:
			{
				result = 1;
				break;
			}
		case 30:
			{
				result = 2;
				break;
			}
		case 31:
			{
				result = 3;
				break;
			}
		case 32:
			{
				result = 4;
				break;
			}
		case 33:
			{
				result = 5;
				break;
			}
		case 34:
			{
				result = 6;
				break;
			}
		}
		return result;
	}

	/// <summary>
	/// Maps FX IDs 38 to 43 onto 1 to 6, but not in order: 38 gives 3, 39 gives 1 and 40 gives 2,
	/// while 41 to 43 give 4 to 6; anything else gives 0.
	/// </summary>
	public static int ConvertIdFXBombPlayerToIdFX(int idFXBomb)
	{
		int result = 0;
		switch (idFXBomb)
		{
		case 38:
			{
				result = 3;
				break;
			}
		case 39:
			{
				result = 1;
				break;
			}
		case 40:
			{
				result = 2;
				break;
			}
		case 41:
			{
				result = 4;
				break;
			}
		case 42:
			{
				result = 5;
				break;
			}
		case 43:
			{
				result = 6;
				break;
			}

		}
		return result;
	}

	/// <summary>
	/// Casts the int to TYPE_PLAYER_HEROS and returns the server hero ID. Both default members map
	/// to 1, so the result alone does not tell them apart, and ConvertIdHeroServerToClient reads
	/// the stored gender to split 1 again. An unlisted value gives 0.
	/// </summary>
	public static int ConvertIdHeroClientToServer(int idHeroClient){
		switch ((TYPE_PLAYER_HEROS)idHeroClient) {

		case TYPE_PLAYER_HEROS.DEFAULT_BOY :{
				return 1;

			}
		case TYPE_PLAYER_HEROS.DEFAULT_GIRL:{
				return 1;
			}

		case TYPE_PLAYER_HEROS.CAPTAIN_AMERICA :{
				return 13;
			}

		case TYPE_PLAYER_HEROS.IRON_MAN:{
				return 11;
			}

		case TYPE_PLAYER_HEROS.WOLVERINE:{
				return 15;
			}

		case TYPE_PLAYER_HEROS.HULK:{
				return 12;
			}

		case TYPE_PLAYER_HEROS.HUMAN_TOURCH:{
				return 14;
			}

		case TYPE_PLAYER_HEROS.WONDER_WOMAN:{
				return 16;
			}

		case TYPE_PLAYER_HEROS.SPIDER_MAN: {
				return 17;
			}

		case TYPE_PLAYER_HEROS.LOKI: {
				return 18;
			}

		case TYPE_PLAYER_HEROS.HAWKE: {
				return 19;
			}

		}


		return 0;
	}

	/// <summary>
	/// Returns a save index from 0 to 9, each used once except 0. The two default members share
	/// index 0, which is also the result for an unlisted value.
	/// </summary>
	public static int ConvertIdHeroClientToHeroSave(int idHeroClient){
		switch ((TYPE_PLAYER_HEROS)idHeroClient) {

		case TYPE_PLAYER_HEROS.DEFAULT_BOY :{
				return 0;

			}
		case TYPE_PLAYER_HEROS.DEFAULT_GIRL:{
				return 0;
			}

		case TYPE_PLAYER_HEROS.CAPTAIN_AMERICA :{
				return 4;
			}

		case TYPE_PLAYER_HEROS.IRON_MAN:{
				return 3;
			}

		case TYPE_PLAYER_HEROS.WOLVERINE:{
				return 2;
			}

		case TYPE_PLAYER_HEROS.HULK:{
				return 5;
			}

		case TYPE_PLAYER_HEROS.HUMAN_TOURCH:{
				return 1;
			}

		case TYPE_PLAYER_HEROS.WONDER_WOMAN:{
				return 6;
			}

		case TYPE_PLAYER_HEROS.SPIDER_MAN: {
				return 7;
			}

		case TYPE_PLAYER_HEROS.LOKI: {
				return 8;
			}

		case TYPE_PLAYER_HEROS.HAWKE: {
				return 9;
			}
		}
		return 0;
	}

	/// <summary>
	/// Turns a server hero ID back into a client ID, for example 13 gives 5 and 19 gives 10. Any
	/// unlisted server ID gives 0, the same as server ID 1 with gender 0.
	/// </summary>
	public static int ConvertIdHeroServerToClient(int idHeroServer){
        switch (idHeroServer) {
            case 1:
            {
                // Only this case reads GameManager.instance.data.profile, so GameManager.instance
                // must already be set before server ID 1 is converted. A gender of 0, the value of
                // FEMALE, gives 0 and any other gender gives 1.
                if (GameManager.instance.data.profile.GetGenderHero(idHeroServer) == 0)
                    return 0;
                else
                    return 1;
            }

            case 13:
            {
                    return 5;

            }

            case 12:
            {
                return 6;
            }

            case 14: {
                return 2;
            }

            case 11:
            {
                return 4;
            }

            case 15:
            {
                return 3;
            }

            case 16: {
                return 7;
            }
            case 17:
            {
                return 8;
            }
            case 18:
            {
                return 9;
            }

            case 19:
            {
                return 10;
            }
        }

        return 0;
	}

	/// <summary>
	/// GetInt falls back to 0 when the key is absent, so an ID that SetOldCard has never marked
	/// reads as new. The key is the bare decimal ID, so 12 is stored under the key 12.
	/// </summary>
	public static bool ChestIsNewCard(int id){
		string key = id.ToString ();
		if (PlayerPrefs.GetInt (key, 0) == 0) {
			return true;
		} else {
			return false;
		}
	}

	/// <summary>
	/// Only writes the flag; Unity keeps PlayerPrefs in memory until PlayerPrefs.Save or a normal
	/// quit writes them out.
	/// </summary>
	public static void SetOldCard(int id){
		string key = id.ToString ();
		PlayerPrefs.SetInt (key, 1);
	}

	/// <summary>
	/// Keys carry the ChooseCampaign prefix, so id 12 uses ChooseCampaign12, and these flags stay
	/// separate from the bare-ID flags of ChestIsNewCard.
	/// </summary>
	public static bool ChestIsNewCard_ChooseCampaign(int id){
		string key = "ChooseCampaign" + id;
		if (PlayerPrefs.GetInt (key, 0) == 0) {
			return true;
		} else {
			return false;
		}
	}

	/// <summary>
	/// Each call lowers numNewItem by one without reading the old flag, so marking the same ID
	/// twice lowers the counter twice.
	/// </summary>
	public static void SetOldItem__ChooseCampaign(int id){
		string key = "ChooseCampaign" + id;
		PlayerPrefs.SetInt (key, 1);
        GameManager.instance.numNewItem--;
	}

	/// <summary>
	/// Same flag write as SetOldItem__ChooseCampaign, but the counter lowered is numNewPowerupCard.
	/// </summary>
	public static void SetOldPowerupCard__ChooseCampaign(int id){
		string key = "ChooseCampaign" + id;
		PlayerPrefs.SetInt (key, 1);
        GameManager.instance.numNewPowerupCard--;
	}

	/// <summary>
	/// Same pattern; lowers numNewBombStyle.
	/// </summary>
	public static void SetOldBombStyle__ChooseCampaign(int id){
		string key = "ChooseCampaign" + id;
		PlayerPrefs.SetInt (key, 1);
        GameManager.instance.numNewBombStyle--;
    }

	/// <summary>
	/// Same pattern; lowers numNewBombFx.
	/// </summary>
	public static void SetOldBombFx__ChooseCampaign(int id){
		string key = "ChooseCampaign" + id;
		PlayerPrefs.SetInt (key, 1);
        GameManager.instance.numNewBombFx--;
    }

	/// <summary>
	/// The flag is keyed by idSkin, but the counter is picked by idHero, which uses the server hero
	/// IDs 11 to 15 that ConvertIdHeroClientToServer returns. Any other idHero still sets the flag
	/// but lowers no counter.
	/// </summary>
	public static void SetOldSkin__ChooseCampaign(int idSkin, int idHero){
		string key = "ChooseCampaign" + idSkin;
		PlayerPrefs.SetInt (key, 1);
		switch (idHero) {
		
		case 13:
			GameManager.instance.numNewSkinCaptain--;
			break;
		case 12:
			GameManager.instance.numNewSkinHulk--;
			break;
		case 14:
			GameManager.instance.numNewSkinHumantorch--;
			break;
		case 11:
			GameManager.instance.numNewSkinIron--;
			break;
		case 15:
			GameManager.instance.numNewSkinWolverin--;
			break;
		}
	}

	/// <summary>
	/// Each of the fifteen skin constants sends one event with category Skin card and action
	/// Costumeowned, and a label that names the skin; any other ID sends nothing.
	/// </summary>
	public static void PutGASkin(int idSkin){
		switch (idSkin) {
		case Config.ID_SKIN_CAP1:
			GAManager.TrackEvent("Skin card", "Costumeowned", "Owned_Cap1");
			break;
		case Config.ID_SKIN_CAP2:
			GAManager.TrackEvent("Skin card", "Costumeowned", "Owned_Cap2");
			break;
		case Config.ID_SKIN_CAP3:
			GAManager.TrackEvent("Skin card", "Costumeowned", "Owned_Cap3");
			break;
		case Config.ID_SKIN_IRON1:
			GAManager.TrackEvent("Skin card", "Costumeowned", "Owned_Iron1");
			break;
		case Config.ID_SKIN_IRON2:
			GAManager.TrackEvent("Skin card", "Costumeowned", "Owned_Iron2");
			break;
		case Config.ID_SKIN_IRON3:
			GAManager.TrackEvent("Skin card", "Costumeowned", "Owned_Iron3");
			break;
		case Config.ID_SKIN_HUMAN1:
			GAManager.TrackEvent("Skin card", "Costumeowned", "Owned_Human1");
			break;
		case Config.ID_SKIN_HUMAN2:
			GAManager.TrackEvent("Skin card", "Costumeowned", "Owned_Human2");
			break;
		case Config.ID_SKIN_HUMAN3:
			GAManager.TrackEvent("Skin card", "Costumeowned", "Owned_Human3");
			break;
		case Config.ID_SKIN_HULK1:
			GAManager.TrackEvent("Skin card", "Costumeowned", "Owned_Hulk_1");
			break;
		case Config.ID_SKIN_HULK2:
			GAManager.TrackEvent("Skin card", "Costumeowned", "Owned_Hulk_2");
			break;
		case Config.ID_SKIN_HULK3:
			GAManager.TrackEvent("Skin card", "Costumeowned", "Owned_Hulk_3");
			break;
		case Config.ID_SKIN_WOL1:
			GAManager.TrackEvent("Skin card", "Costumeowned", "Owned_Wolverine1");
			break;
		case Config.ID_SKIN_WOL2:
			GAManager.TrackEvent("Skin card", "Costumeowned", "Owned_Wolverine2");
			break;
		case Config.ID_SKIN_WOL3:
			GAManager.TrackEvent("Skin card", "Costumeowned", "Owned_Wolverine3");
			break;
		}
	}

	/// <summary>
	/// Static but not readonly, so both the array reference and its elements can be changed at
	/// runtime, and every reader sees the change.
	/// </summary>
	public static int[] MAP_TUTORIAL = {6,9,9,9,9,9,9,9,9,9,9,9,9,9,9,9,12,7,10,10,25,11,11,24,10,10,10,25,11,11,24,10,10,13,7,10,10,13,0,0,8,11,11,11,14,0,0,7,10,10,13,7,10,10,13,0,0,3,4,1,4,3,4,0,7,10,10,13,7,10,10,13,0,0,1,0,0,0,1,1,4,7,10,10,13,7,10,10,13,0,0,1,0,1,0,4,0,0,7,10,10,13,7,10,10,13,0,0,4,0,1,0,1,1,4,7,10,10,13,7,10,10,13,0,0,3,4,1,0,3,4,0,7,10,10,13,7,10,10,13,0,0,6,9,9,9,12,0,0,7,10,10,13,7,10,10,26,9,9,23,10,10,10,26,9,9,23,10,10,13,8,11,11,11,11,11,11,11,11,11,11,11,11,11,11,11,14
	};

	/// <summary>
	/// These and the fields below are static, not const, so they can be reassigned at runtime, and
	/// the new value is shared by every reader.
	/// </summary>
	public static int rangeCoin1 = 100;
	public static int rangeCoin2 = 200;
	public static int rangeCoin3 = 500;

	public static int rangeDiamon1 = 10;
	public static int rangeDiamon2 = 20;

	public static string[] listTextStart = {"Welcome to the Hero Zone!","Have a fantastic journey with our Heroes!","Always remember to have fun"};

	public static string LAYER_TUTORIAL = "Tutorial2";
	public static string LAYER_DEFUALT = "Defautl";


	public static string FX_UP_HP = "uphp";
	public static string FX_ICE_HAMMER = "icehammer";
	public static string FX_PUSH_BOMB = "pushbomb";
	public static string FX_ICE_MATRIX_POWER = "matrixpower";
	public static string FX_TIME_BOMB = "timerbomb";
	public static string FX_ROCKET_BOMB = "bombrocket";
	public static string FX_SHIELD = "shield";

	/// <summary>
	/// Sixteen IDs grouped under the prefixes 01 to 06; together they use each value from 0 to 15
	/// exactly once.
	/// </summary>
	public static int ID_01_BORING = 1;
	public static int ID_01_HIBABY = 6;
	public static int ID_01_KISS = 9;

	public static int ID_02_ANGRY = 0;
	public static int  ID_02_CRYING = 2;
	public static int ID_02_HIT = 13;
	public static int ID_02_SCARY = 11;

	public static int ID_03_SMIRKED = 3;
	public static int ID_03_DANE = 4;
	public static int ID_03_ACCLIME = 14;
	

	public static int ID_04_FOLLOW_THEIR = 5;
	public static int ID_04_SHAME = 15;

	public static int ID_05_DONT_CARE = 7;
	public static int ID_05_UNBELIEVABLE = 8;

	public static int ID_06_TEASE = 10;
	public static int ID_06_HUNRY = 12;

	public static float TIME_DANGER_EVENT = 1.5f;


	/// <summary>
	/// Directions run 1 right, 2 up, 3 left, 4 down, with 0 for stop, so opposite directions differ
	/// by 2: right 1 and left 3, up 2 and down 4.
	/// </summary>
	public const int DIR_INT_STOP = 0;
	public const int DIR_INT_UP = 2;
	public const int DIR_INT_DOWN = 4;
	public const int DIR_INT_RIGHT = 1;
	public const int DIR_INT_LEFT = 3;

	/// <summary>
	/// Daily mission types are consecutive and distinct, from 1 to 15.
	/// </summary>
	public const int DAILYMISSION_PVP_1VS1 = 1;
	public const int DAILYMISSION_PVP_2VS2 = 2;
	public const int DAILYMISSION_PVP_1VS3 = 3;
	public const int DAILYMISSION_CAMPAIGN = 4;
	public const int DAILYMISSION_COIN_COLLECTION = 5;
	public const int DAILYMISSION_HERO_CARD_COLLECTION = 6;
	public const int DAILYMISSION_POWERUP_CARD_COLLECTION = 7;
	public const int DAILYMISSION_COIN_PURCHASE = 8;
	public const int DAILYMISSION_DIAMOND_PURCHASE = 9;
	public const int DAILYMISSION_ANY_ITEM_PURCHASE = 10;
	public const int DAILYMISSION_FACEBOOK_SHARING = 11;
	public const int DAILYMISSION_TWITTER_SHARING = 12;
	public const int DAILYMISSION_FRIEND_INVITATION = 13;
	public const int DAILYMISSION_SKILL_USAGE = 14;
	public const int DAILYMISSION_ITEM_USAGE = 15;

	/// <summary>
	/// Achievement types run from 1 to 42 without gaps or repeats.
	/// </summary>
	public const int ACHIEVEMENT_COMPLETED_LEVEL = 1;          //achievement type 1
	public const int ACHIEVEMENT_THREE_STAR_COMPLETED_LEVEL = 2; //achievement type 2
	public const int ACHIEVEMENT_CLEAR_MAP = 3; //achievement type 3
	public const int ACHIEVEMENT_COMPLETED_TIME_TRIAL_MAP = 4; //achievement type 4
	public const int ACHIEVEMENT_PVE = 5; //achievement type 5
	public const int ACHIEVEMENT_WON_PVE = 6; //achievement type 6
	public const int ACHIEVEMENT_USED_SKILL = 7; //achievement type 7
	public const int ACHIEVEMENT_KILLED_BOT = 8; //achievement type 8
	public const int ACHIEVEMENT_KILLED_BOSS = 9; //achievement type 9
	public const int ACHIEVEMENT_DESTROYED_FORTRESS = 10; //achievement type 10
	public const int ACHIEVEMENT_FACEBOOK_SHARE = 11; //achievement type 11
	public const int ACHIEVEMENT_TWITTER_SHARE = 12; //achievement type 12
	public const int ACHIEVEMENT_WATCHED_ADS = 13; //achievement type 13
	public const int ACHIEVEMENT_FRIEND_INVITATION = 14; //achievement type 14
	public const int ACHIEVEMENT_COLLECTED_COIN = 15; //achievement type 15
	public const int ACHIEVEMENT_COLLECTED_DIAMOND = 16; //achievement type 16
	public const int ACHIEVEMENT_COLLECTED_INGAME_ITEM = 17; //achievement type 17
	public const int ACHIEVEMENT_COLLECTED_CARD = 18; //achievement type 18
	public const int ACHIEVEMENT_COLLECTED_CHEST = 19; //achievement type 19
	public const int ACHIEVEMENT_COLLECTED_HERO = 20; //achievement type 20
	public const int ACHIEVEMENT_COLLECTED_SKIN = 21; //achievement type 21
	public const int ACHIEVEMENT_COLLECTED_BOMB_STYLE = 22; //achievement type 22
	public const int ACHIEVEMENT_COLLECTED_BOMB_EFFECT = 23; //achievement type 23

    public const int ACHIEVEMENT_PVP_WIN = 24; //achievement type 24
    public const int ACHIEVEMENT_PVP_DRAW = 25; //achievement type 25
	public const int ACHIEVEMENT_PVP_LOSE = 26; //achievement type 26
	public const int ACHIEVEMENT_PVP_KILL = 27; //achievement type 27
    public const int ACHIEVEMENT_INVITE_FRIENDS = 28; //achievement type 28

    public const int ACHIEVEMENT_PLAY_PVP = 29; //achievement type 29
    public const int ACHIEVEMENT_PLAY_CAMPAIGN = 30; //achievement type 30

	public const int ACHIEVEMENT_COLLECTED_HERO_CARD = 31; //achievement type 31
	public const int ACHIEVEMENT_COLLECTED_POWER_UP_CARD = 32; //achievement type 32

    public const int ACHIEVEMENT_BUY_COIN_PACKAGE = 33; //achievement type 33
	public const int ACHIEVEMENT_USE_ITEM = 34;  //achievement type 34
    public const int ACHIEVEMENT_USE_DIAMOND = 35;  //achievement type 35
     public const int ACHIEVEMENT_USE_GOLD = 36;  //achievement type 36
    public const int ACHIEVEMENT_BUY_DIAMOND = 37;  //achievement type 37
	public const int ACHIEVEMENT_BUY_DIAMOND_PACKAGE = 38;  //achievement type 38
    public const int ACHIEVEMENT_USE_SPIN = 39;  //achievement type 39
    public const int ACHIEVEMENT_BUY_IAP = 40;  //achievement type 40
	public const int ACHIEVEMENT_MATCH_PVP_DEAD = 41;  //achievement type 41
	public const int ACHIEVEMENT_PLAY_WITH_RIVAL = 42;  //achievement type 42

	public static string saveWinFirst = "winFisrt";
	public static string levelAI = "levelAi";

	public static int levelAIMax = 5;

	/// <summary>
	/// Hero card levels are bounded by 0 and 5; power-up cards have their own maximum of 3 below.
	/// </summary>
	public static int MAX_LEVEL_HERO_CARD = 5;
	public static int MIN_LEVEL_HERO_CARD = 0;
	public static int INDEX_DEFAULT_HERO_FEMALE = 1;
	/// <summary>
	/// MALE is 1 and FEMALE is 0; 0 is the value that ConvertIdHeroServerToClient tests for server
	/// ID 1.
	/// </summary>
	public static int MALE = 1;
	public static int FEMALE = 0;
	public static int MAX_LEVEL_CARD_POWER_UP = 3;
} // Config
