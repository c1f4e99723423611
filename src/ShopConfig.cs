/*
 * Holds the shop's fixed ids and id lists. Ids only have meaning within their own group, because
 * values repeat across groups: 12 is both ID_HERO_TYPE_HULK and ID_SKIN_CAP1, and 1 is a hero
 * type, a shop group, a coin and a diamond id. The controllers index the lists by position, so
 * reordering a list changes which data each element gets.
 */
using UnityEngine;
using System.Collections.Generic;

public static class ShopConfig
{
	#region id group:
	public const int ID_HERO_TYPE_DEFAULT = 1;
	public const int ID_HERO_TYPE_IRON = 11;
	public const int ID_HERO_TYPE_HULK = 12;
	public const int ID_HERO_TYPE_CAPTAIN = 13;
	public const int ID_HERO_TYPE_TORCH = 14;
	public const int ID_HERO_TYPE_WOLF = 15;
	public const int ID_HERO_TYPE_WONDER = 16;
	public const int ID_HERO_TYPE_SPIDER =17;

	public const int ID_HERO_TYPE_LOKI =18;
	public const int ID_HERO_TYPE_HAWKEYES = 19;
	    
	/// <summary>
	/// Ten hero type ids in display order, not numeric order: Captain (13) comes before Iron (11).
	/// </summary>
	public static List<int> listIdTypeHero = new List<int>{ID_HERO_TYPE_DEFAULT,ID_HERO_TYPE_CAPTAIN,
		ID_HERO_TYPE_IRON ,ID_HERO_TYPE_TORCH , ID_HERO_TYPE_HULK,
		ID_HERO_TYPE_WOLF,ID_HERO_TYPE_WONDER, ID_HERO_TYPE_SPIDER, ID_HERO_TYPE_LOKI, ID_HERO_TYPE_HAWKEYES};
	

	/// <summary>
	/// Group ids 12 and 13 are not defined, so the chest event group jumps from 11 to 14.
	/// </summary>
	public const int ID_GROUP_SHOP_CHEST = 1;
	public const int ID_GROUP_SHOP_SKIN = 2;
	public const int ID_GROUP_SHOP_ITEM = 3;
	public const int ID_GROUP_SHOP_BOMB_STYLE = 4;
	public const int ID_GROUP_SHOP_BOMBFX = 5;
	public const int ID_GROUP_SHOP_COIN = 6;
	public const int ID_GROUP_SHOP_FREE_COIN = 7;
	public const int ID_GROUP_SHOP_DIAMOND = 8;

	public const int ID_GROUP_HERO_CARD = 9;
	public const int ID_GROUP_POWER_CARD = 10;
	public const int ID_GROUP_COMBO = 11;
	public const int ID_GROUP_SHOP_CHEST_EVENT = 14;
	public const int ID_GROUP_ONE_TIME_PURCHASE = 15;
	public const int ID_GROUP_WEEK_DIAMOND_CARD = 16;
	
	#endregion

	#region list id skin:
	/// <summary>
	/// The constructor argument only sets capacity, so each of these lists starts empty.
	/// </summary>
	public static List<int> listIdSkinIron = new List<int>(3);
	public static List<int> listIdSkinCaptain = new List<int>(3);
	public static List<int> listIdSkinHulk = new List<int>(3);
	public static List<int> listIdSkinFire = new List<int>(3);
	public static List<int> listIdSkinWofl = new List<int>(3);

	public static List<int> listIdChest = new List<int>(3);
	public static List<int> listIdChestEvent = new List<int>(1);
	public static List<int> listIdItem = new List<int>(5);
	public static List<int> listIdBombFx = new List<int>();
	public static List<int>listIdBombd = new List<int>();
	#endregion
	#region list id powerup:
	/// <summary>
	/// Covers every power-up id from 64 through 87 once, 24 entries, grouped by kind with three
	/// tiers each. The order is not numeric: bomb length (70-72) is listed after HP (85-87). Naming
	/// constants declared further down is valid because they are compile-time constants.
	/// </summary>
	public static List<int> listIdPowerUP = new List<int>{ID_POWERUP_DAME_HERO1,ID_POWERUP_DAME_HERO2,ID_POWERUP_DAME_HERO3,
		ID_POWERUP_QUANTITY_BOMB1,ID_POWERUP_QUANTITY_BOMB2,ID_POWERUP_QUANTITY_BOMB3,
		ID_POWERUP_TIME_BOMB1,ID_POWERUP_TIME_BOMB2,ID_POWERUP_TIME_BOMB3,
		ID_POWERUP_EXPERIENCE1,ID_POWERUP_EXPERIENCE2,ID_POWERUP_EXPERIENCE3,
		ID_POWERUP_GOLD1,ID_POWERUP_GOLD2,ID_POWERUP_GOLD3,
		ID_POWERUP_HP1,ID_POWERUP_HP2,ID_POWERUP_HP3,
		ID_BOMB_LENGTH1,ID_BOMB_LENGTH2,ID_BOMB_LENGTH3,
		ID_UP_SPEED1,ID_UP_SPEED2,ID_UP_SPEED3};

	/// <summary>
	/// Each power-up kind takes three consecutive ids, numbered 1 to 3 in the name.
	/// </summary>
	public const int ID_POWERUP_DAME_HERO1 = 64;
	public const int ID_POWERUP_DAME_HERO2 = 65;
	public const int ID_POWERUP_DAME_HERO3 = 66;
	
	public const int ID_POWERUP_QUANTITY_BOMB1 = 67;
	public const int ID_POWERUP_QUANTITY_BOMB2 = 68;
	public const int ID_POWERUP_QUANTITY_BOMB3 = 69;


	public const int ID_POWERUP_TIME_BOMB1 = 73;
	public const int ID_POWERUP_TIME_BOMB2 = 74;
	public const int ID_POWERUP_TIME_BOMB3 = 75;

	public const int ID_POWERUP_EXPERIENCE1 = 76;
	public const int ID_POWERUP_EXPERIENCE2 = 77;
	public const int ID_POWERUP_EXPERIENCE3 = 78;
	
	public const int ID_POWERUP_GOLD1 = 79;
	public const int ID_POWERUP_GOLD2 = 80;
	public const int ID_POWERUP_GOLD3 = 81;

	public const int ID_POWERUP_HP1 = 85;
	public const int ID_POWERUP_HP2 = 86;
	public const int ID_POWERUP_HP3 = 87;

	public const int ID_BOMB_LENGTH1 = 70;
	public const int ID_BOMB_LENGTH2 = 71;
	public const int ID_BOMB_LENGTH3 = 72;


	public const int ID_UP_SPEED1 = 82;
	public const int ID_UP_SPEED2 = 83;
	public const int ID_UP_SPEED3 = 84;
	#endregion
	 
	#region card hero:
	/// <summary>
	/// The card ids are not contiguous: 58-63 for the first six heroes, then 94, 95, 97 and 98.
	/// They must be looked up by position, not computed from a base.
	/// </summary>
	public const int ID_CARD_DEFAUT = 58;
	public const int ID_CARD_CAPTAIN = 62;
	public const int ID_CARD_IRON = 61;
	public const int ID_CARD_FIRE = 59;
	public const int ID_CARD_HULK = 63;
	public const int ID_CARD_WOLFMAN =60;
	public const int ID_CARD_WONDER_GRIL = 94;
	public const int ID_CARD_SPIDER_MAN = 95;
	public const int ID_CARD_LOKI = 97;
	public const int ID_CARD_HAWKEYES = 98;


	/// <summary>
	/// HeroCardControllerInventory spawns one element per entry here and reads the inventory's hero
	/// card data by the same index.
	/// </summary>
	public static List<int> listIdCardHero = new List<int>(new int[]{ID_CARD_DEFAUT,ID_CARD_CAPTAIN,ID_CARD_IRON,ID_CARD_FIRE,ID_CARD_HULK,ID_CARD_WOLFMAN,ID_CARD_WONDER_GRIL,ID_CARD_SPIDER_MAN, ID_CARD_LOKI, ID_CARD_HAWKEYES});
	#endregion

	#region id skin bomb:
	public const int ID_SKIN_CAP1 = 12;
	public const int ID_SKIN_CAP2 = 13;
	public const int ID_SKIN_CAP3 = 14;

	/// <summary>
	/// Each hero's three skins take consecutive ids, from Iron at 3-5 up to Hulk at 15-17, declared
	/// out of numeric order.
	/// </summary>
	public const int ID_SKIN_IRON1 = 3;
	public const int ID_SKIN_IRON2 = 4;
	public const int ID_SKIN_IRON3 = 5;

	public const int ID_SKIN_FIRE1 = 9;
	public const int ID_SKIN_FIRE2 = 10;
	public const int ID_SKIN_FIRE3 = 11;

	public const int ID_SKIN_HULK1 = 15;
	public const int ID_SKIN_HULK2 = 16;
	public const int ID_SKIN_HULK3 = 17;

	public const int ID_SKIN_WOLF1 = 6;
	public const int ID_SKIN_WOLF2 = 7;
	public const int ID_SKIN_WOLF3 = 8;


	public const int ID_SKIN_BOMB_MONSTER = 28;
	public const int ID_SKIN_BOMB_BAT = 29;
	public const int ID_SKIN_BOMB_SKU= 30;
	public const int ID_SKIN_BOMB_PUMKIN =31;
	public const int ID_SKIN_BOMB_CHRISMAS = 32;

	public const int ID_SKIN_BOMB_ICEDRAGON = 33;
	public const int ID_SKIN_BOMB_FIREDRAGON = 34;



	#endregion
	#region Skin bomb fx:
	public const int ID_SKIN_BOMBFX_LIGHTING  = 38;
	public const int ID_SKIN_BOMBFX_HEART = 39;
	public const int ID_SKIN_BOMBFX_LEAFT  = 40;
	public const int ID_SKIN_BOMBFX_PURPLE  = 41;
	public const int ID_SKIN_BOMBFX_SKULL  = 42;
	public const int ID_SKIN_BOMBFX_STAR  = 43;
	#endregion
	#region data show shop:
	public const int ID_COIN1 = 1;
	public const int ID_COIN2 = 2;
	public const int ID_COIN3 = 3;
	public const int ID_COIN4 = 4;
	/// <summary>
	/// Maps a coin shop id to a zero-based slot, so ID_COIN3 (3) gives 2.
	/// </summary>
	public static readonly Dictionary<int, int> hashMapCoin = new Dictionary<int, int> () {
		{ ID_COIN1, 0 },
		{ ID_COIN2, 1 },
		{ ID_COIN3, 2 },
		{ ID_COIN4, 3 },
		
	};
	
	public const int ID_DIAMOND1 = 1;
	public const int ID_DIAMOND2 = 2;
	public const int ID_DIAMOND3 = 3;
	public const int ID_DIAMOND4 = 4;
	public const int ID_DIAMOND5 = 5;
	public const int ID_DIAMOND7 = 7;
	public const int ID_DIAMOND8 = 8;
	/// <summary>
	/// Id 6 is absent, so ID_DIAMOND7 maps to slot 5 and ID_DIAMOND8 to slot 6. Indexing with 6
	/// throws KeyNotFoundException, while TryGetValue returns false.
	/// </summary>
	public static readonly Dictionary<int, int> hashMapDiamond = new Dictionary<int, int> () {
		{ ID_DIAMOND1, 0 },
		{ ID_DIAMOND2, 1 },
		{ ID_DIAMOND3, 2 },
		{ ID_DIAMOND4, 3 },
		{ ID_DIAMOND5, 4 },
		{ ID_DIAMOND7, 5 },
		{ ID_DIAMOND8, 6 },
		
	};
	#endregion
}
