// The game's own id tables that the code names. Most are another name of a table already
// in src/ (ShopConfig's product groups and power-up ids, TypeMoney, IDTypeHero, EventDataType, TYPE_MODE_PVP,
// IDFunctionShop, TYPE_MODE; SpinController.TypeSpin in TYPE_SPIN.cs): each such value is set from that table.
using ALLATRO.App.Events;

/// <summary>
/// The shop's product groups (ShopConfig.ID_GROUP_*), as the event screen names them.
/// </summary>
public enum ShopGroup
{
	CHEST = ShopConfig.ID_GROUP_SHOP_CHEST,
	HERO = ShopConfig.ID_GROUP_SHOP_SKIN,
	ITEM = ShopConfig.ID_GROUP_SHOP_ITEM,
	BOMB = ShopConfig.ID_GROUP_SHOP_BOMB_STYLE,
	EFFECT = ShopConfig.ID_GROUP_SHOP_BOMBFX,
	COIN = ShopConfig.ID_GROUP_SHOP_COIN,
	DIAMOND = ShopConfig.ID_GROUP_SHOP_DIAMOND,
	COMBO = ShopConfig.ID_GROUP_COMBO,
	CHEST_2 = ShopConfig.ID_GROUP_SHOP_CHEST_EVENT
}

/// <summary>
/// The product groups, as the reward screen names them.
/// </summary>
public static class TypeProduct
{
	public const int Hero = ShopConfig.ID_GROUP_HERO_CARD;
	public const int ItemCard = ShopConfig.ID_GROUP_SHOP_ITEM;
	public const int PowerUpCard = ShopConfig.ID_GROUP_POWER_CARD;
}

/// <summary>
/// The product groups, as the inventory names them.
/// </summary>
public static class TypeProductShop
{
	public const int TYPE_IMAGE_CHEST = ShopConfig.ID_GROUP_SHOP_CHEST;
	public const int SKIN_HERO = ShopConfig.ID_GROUP_SHOP_SKIN;
	public const int ITEM = ShopConfig.ID_GROUP_SHOP_ITEM;
	public const int BOMB = ShopConfig.ID_GROUP_SHOP_BOMB_STYLE;
	public const int BOMB_EFFECT = ShopConfig.ID_GROUP_SHOP_BOMBFX;
	public const int CARD_HERO = ShopConfig.ID_GROUP_HERO_CARD;
	public const int CARD_POWER_UP = ShopConfig.ID_GROUP_POWER_CARD;
}

/// <summary>
/// The product groups, as the card chooser names them (a hero skin is a "tank").
/// </summary>
public static class ProductGroup
{
	public const int TANK = ShopConfig.ID_GROUP_SHOP_SKIN;
	public const int ITEM = ShopConfig.ID_GROUP_SHOP_ITEM;
	public const int BOMB_STYLE = ShopConfig.ID_GROUP_SHOP_BOMB_STYLE;
	public const int BOMB_FX = ShopConfig.ID_GROUP_SHOP_BOMBFX;
	public const int POWER_UP_CARD = ShopConfig.ID_GROUP_POWER_CARD;
}

public static class GroupProduct
{
	public const int ITEM = ShopConfig.ID_GROUP_SHOP_ITEM;
}

public enum TypeProductServer
{
	HERO_CARD = ShopConfig.ID_GROUP_HERO_CARD
}

/// <summary>
/// The keys of the shop's buy callbacks: the product group bought.
/// </summary>
public enum IDFunctionCmd
{
	BUY_SKIN_HERO = ShopConfig.ID_GROUP_SHOP_SKIN,
	BUY_BOMB_FX = ShopConfig.ID_GROUP_SHOP_BOMBFX
}

/// <summary>
/// The group of an event's item, as the event screen names it.
/// </summary>
public enum ItemType
{
	TYPE_CHEST = ShopConfig.ID_GROUP_SHOP_CHEST
}

public enum IDMoneyType
{
	COIN = TypeMoney.COIN,
	DIAMOND = TypeMoney.DIAMOND
}

/// <summary>
/// An event rule's type (EventDataType), as the event screen names it.
/// </summary>
public enum TypeChange
{
	DECREASE_PERCENT = EventDataType.DISCOUNT,
	INCREASE_PERCENT = EventDataType.BONUS
}

/// <summary>
/// An event rule's type (EventDataType), as MEventData names it.
/// </summary>
public enum EvenType
{
	DISCOUNT = EventDataType.DISCOUNT,
	BONUS = EventDataType.BONUS
}

/// <summary>
/// A hot sale is a rule that switches a pack on.
/// </summary>
public static class MEventType
{
	public const int HOTSALE = (int)EventDataType.ACTIVATE;
}

public enum ResponseCode
{
	SUCCESS = TypeReturnCode.SUCSESS
}

/// <summary>
/// The heroes of the model lists (IDTypeHero).
/// </summary>
public enum TypeHeroChoose
{
	CAPTAIN = IDTypeHero.ID_CAPTAIN,
	IRON_MAN = IDTypeHero.ID_IRON,
	HUMAN = IDTypeHero.ID_FIRE,
	HULK = IDTypeHero.ID_HULK,
	WOLVERINE = IDTypeHero.ID_WOLFMAN
}

/// <summary>
/// The PVP modes the lobby sets in GameManager.modePVP (TYPE_MODE_PVP).
/// </summary>
public enum PvPMode
{
	SINGLE_1vs1 = TYPE_MODE_PVP._1vs1,
	SINGLE_FFA = TYPE_MODE_PVP._1vs3
}

public static class TypeShop
{
	public const IDFunctionShop ITEMS = IDFunctionShop.INDEX_TAB_ITEM;
}

public static class Type_GameMode
{
	public const TYPE_MODE PVE = TYPE_MODE.PVE;
}

/// <summary>
/// The chest slots of the inventory's chest map.
/// </summary>
public enum IndexBox
{
	ID_BOX_COMON,
	ID_BOX_UNCOMMON,
	ID_BOX_COOL
}

/// <summary>
/// A power-up card's rarity, as ShopPowerUpCard.type holds it.
/// </summary>
public enum TypeQuality
{
	Common = 1,
	Rare = 2,
	Mythical = 3
}

public enum StarHero
{
	FIVE = 5
}

/// <summary>
/// The power-up cards by product id (ShopConfig.ID_POWERUP_*, ID_BOMB_LENGTH*, ID_UP_SPEED*); the drop-item cards are
/// the ids 88 to 90 that follow them.
/// </summary>
public enum EnumIdPowerupCard
{
	DAME_HERO1 = ShopConfig.ID_POWERUP_DAME_HERO1,
	DAME_HERO2 = ShopConfig.ID_POWERUP_DAME_HERO2,
	DAME_HERO3 = ShopConfig.ID_POWERUP_DAME_HERO3,
	QUANTITY_BOMB1 = ShopConfig.ID_POWERUP_QUANTITY_BOMB1,
	QUANTITY_BOMB2 = ShopConfig.ID_POWERUP_QUANTITY_BOMB2,
	QUANTITY_BOMB3 = ShopConfig.ID_POWERUP_QUANTITY_BOMB3,
	BOMB_LENGTH1 = ShopConfig.ID_BOMB_LENGTH1,
	BOMB_LENGTH2 = ShopConfig.ID_BOMB_LENGTH2,
	BOMB_LENGTH3 = ShopConfig.ID_BOMB_LENGTH3,
	TIME_BOMB1 = ShopConfig.ID_POWERUP_TIME_BOMB1,
	TIME_BOMB2 = ShopConfig.ID_POWERUP_TIME_BOMB2,
	TIME_BOMB3 = ShopConfig.ID_POWERUP_TIME_BOMB3,
	EXPERIENCE1 = ShopConfig.ID_POWERUP_EXPERIENCE1,
	EXPERIENCE2 = ShopConfig.ID_POWERUP_EXPERIENCE2,
	EXPERIENCE3 = ShopConfig.ID_POWERUP_EXPERIENCE3,
	GOLD1 = ShopConfig.ID_POWERUP_GOLD1,
	GOLD2 = ShopConfig.ID_POWERUP_GOLD2,
	GOLD3 = ShopConfig.ID_POWERUP_GOLD3,
	SPEED1 = ShopConfig.ID_UP_SPEED1,
	SPEED2 = ShopConfig.ID_UP_SPEED2,
	SPEED3 = ShopConfig.ID_UP_SPEED3,
	HP1 = ShopConfig.ID_POWERUP_HP1,
	HP2 = ShopConfig.ID_POWERUP_HP2,
	HP3 = ShopConfig.ID_POWERUP_HP3,
	DROP_ITEM1 = 88,
	DROP_ITEM2 = 89,
	DROP_ITEM3 = 90
}

/// <summary>
/// The profile's statistic keys (Profile.playerStatistic) that the code names; the battle results are the keys the
/// PVE result writes (24 win, 25 draw, 26 lose, 27 kills). The ads and event-purchase counts take keys 12 and 13,
/// which no other statistic uses.
/// </summary>
public enum StatisticId
{
	STATISTIC_VIDEO_ADS = 12,
	STATISTIC_BUY_GOODS = 13,
	STATISTIC_WIN = 24,
	STATISTIC_DRAW = 25,
	STATISTIC_LOSE = 26,
	STATISTIC_KILL = 27
}

public static class StatisticID
{
	public const int Win = (int)StatisticId.STATISTIC_WIN;
	public const int Draw = (int)StatisticId.STATISTIC_DRAW;
	public const int Lose = (int)StatisticId.STATISTIC_LOSE;
	public const int Kill = (int)StatisticId.STATISTIC_KILL;
}

public static class StatisType
{
	public const int PVP_Victory = (int)StatisticId.STATISTIC_WIN;
	public const int PVP_Draw = (int)StatisticId.STATISTIC_DRAW;
	public const int PVP_Defeat = (int)StatisticId.STATISTIC_LOSE;
}

public enum TYPE_STATISTIC
{
	VIDEO_ADS = StatisticId.STATISTIC_VIDEO_ADS
}

/// <summary>
/// The grid moves in MoveHelper's order (MoveController passes 0 right, 1 left, 2 up, 3 down).
/// </summary>
public enum Direction
{
	RIGHT = 0,
	LEFT = 1,
	UP = 2,
	DOWN = 3
}

/// <summary>
/// The server's direction codes of trap skills (SpiderMineController passes 1 for up; the Hawkeyes arrows use 1 up,
/// 2 right, 3 down, 4 left).
/// </summary>
public static class Dir_Define
{
	public const int UP = 1;
	public const int RIGHT = 2;
	public const int DOWN = 3;
	public const int LEFT = 4;
}

/// <summary>
/// The item ids of a match as the server sends them: the pickups (TypeItemIngameServer) and the shop items used in a
/// match (TypeItemShopServer).
/// </summary>
public enum ItemTypeServer
{
	SPEED = TypeItemIngameServer.SPEED,
	BOMB = TypeItemIngameServer.UP_NUMBER_BOMB,
	RANGE = TypeItemIngameServer.UP_RANGE_EXPLOSION,
	POISON = TypeItemIngameServer.FREEZE,
	MAGIC = TypeItemIngameServer.MAGIC,
	GOLD = TypeItemIngameServer.COIN,
	BOMB_TIMER = TypeItemShopServer.BOMB_TIMER,
	HP = TypeItemShopServer.UP_HP,
	ROCKET_BOMB = TypeItemShopServer.ITEM_BOMB_ROCKET,
	PUSH_BOMB = TypeItemShopServer.ITEM_PUSH_BOMB,
	THROUGHWALL = TypeItemShopServer.THROUGH_WALL,
	SHIELD = TypeItemShopServer.SHIELD
}

public static class PublicConstant
{
	/// <summary>
	/// The shop items a match uses by itself (TypeItemShopServer ids).
	/// </summary>
	public enum AUTO_INGAME_ITEM_ID
	{
		BOMB = TypeItemShopServer.BOMB_TIMER,
		ROCKET = TypeItemShopServer.ITEM_BOMB_ROCKET,
		POISON = TypeItemShopServer.FREEZED
	}
}

/// <summary>
/// A PVP map cell as the server sends it, in the map's own values (0 empty, 1 wall, 4 breakable element).
/// </summary>
public enum ObjectType
{
	Space = 0,
	Block = 1,
	Brick = 4
}

/// <summary>
/// What a PVP trap does to the hero who touches it.
/// </summary>
public enum EFFECT_TYPE_PLAYER_TOUCH
{
	DAMAGE = 1,
	STUN
}
