public enum ID_COLLECT
{
    ID_COLLECT_BOMB,
    ID_COLLECT_SHOSE,
    ID_COLLECT_RANGER

}
public enum ScreenRotation
{
	Vertical,
	Horizontal
}

public enum TypePlayerConnect
{
    PLAYER_OFF,
    PLAYER_PVE,
    PLAYER_ONLINE
}

public enum TypeModeCampaign
{
    BASIC,
    TIME_TRIAL,
    DEFEND,
    MINIBOSS,
    BOSS
}
/// <summary>
/// Room phòng chơi
/// </summary>
public enum GameType
{
    UNKNOWN,
    OFFLINE,
    ALL,
    FRIENDS
}

//Lý do bị đá khỏi phòng
public enum GameKickReason
{
    TAKE_TOO_LONG_TO_GET_READY,
    HACK
}

//Loại ảnh hưởng tới các object
public enum TYPE_STUN
{
    //Ăn item
    EAT_ITEM = 1,
    //Bị Loki
    STUN_LOKI,
    //Bị Wonder woman
    STUN_WONDER,
    FREEZE = EAT_ITEM,
    LOKI = STUN_LOKI,
    WONDERWOMAN = STUN_WONDER,

}


/// <summary>
/// Loại Pool trong game
/// </summary>
public enum TYPE_POOL : int
{
    NULL,
    ITEM_IN_MAP,
    PUSH_BOMB,
    SHIELD,

}

/// <summary>
/// Loai money
/// </summary>
public enum TypeMoney
{
    COIN = 1,
    DIAMOND = 2,
    /// <summary>
    /// 3 is COIN + DIAMOND, that is 1 + 2.
    /// </summary>
    BOTH = 3
}
/// <summary>
/// Loai dai hoi dong
/// </summary>
public enum TypeDragon
{
    DRAGON_WATER,
    DRAGON_LANE,
    DRAGON_WOOD,
    DRAGON_IRON,
    DRAGON_FIRE,
    /// <summary>
    /// Listed last but valued -1, so the members above keep 0 to 4. default(TypeDragon) is
    /// DRAGON_WATER, not NULL, so an unset field reads as a real dragon.
    /// </summary>
    NULL = -1
}
/// <summary>
/// Loai mini boss
/// </summary>
public enum TypeMiniBoss
{
    MINI_BOSS_WATER,
    MINI_BOSS_LANE,
    MINI_BOSS_WOOD,
    MINI_BOSS_IRON,
    MINI_BOSS_FIRE,
    NULL = -1
}
/// <summary>
/// These are server codes, not indexes. SPIDER is 1 and GHOST 2, then FEATURE_WATER jumps to 5,
/// DRAGON_LAND is 14 after DRAGON_WATER at 12, and BOSS_LAND is 21. A cast from an unlisted code
/// such as 3 still succeeds and gives an unnamed value.
/// </summary>
public enum TypeEnemyServer
{
    PIG = 0,
    SPIDER,
    GHOST,
    FEATURE_WATER = 5,
    FEATURE_LAND,
    FEATURE_WOOD,
    DRAGON_WATER = 12,
    DRAGON_LAND = 14,
    MINIBOSS_WATER,
    MINIBOSS_LAND,
    BOSS_WATER = 20,
    BOSS_LAND
}
/// <summary>
/// Kieu cua monter hien tai
/// </summary>
public enum TypeMonster
{
    ENEMY_BOMB_SPECIAL,
    ENEMY_BOMB_WATER,
    ENEMY_BOMB_NORMAL1_PIG,
    ENEMY_BOMB_NORMAL2,
    ENEMY_BOMB_NORMAL3,
    ENEMY_MOVE1_GHOST,
    ENEMY_MOVE2_SPIDER,
    ENEMY_MOVE3_ABORRIGIES,
    ENEMY_MOVE3_ABORRIGIES_EGG,
    NULL = -1
}
/// <summary>
/// Loai dac trung cua enmy
/// </summary>
public enum TypeEnemyFeature
{
    FEATURE_WATER,
    FEATURE_ISLAND,
    FEATURE_WOOD,
    FEATURE_IRON,
    FEATURE_FIRE,
    FEATURE_NONE = NULL,
    NULL = -1
}
/// <summary>
/// Loai map
/// </summary>
public enum TypeMap
{
    KIM,
    MOC,
    THUY,
    HOA,
    THO
}
public enum TYPE_BOMB_SERVER
{
    NORMAL = 0,
    TIMER,
    ROCKET
}

//Loại bomb
public enum TypeBomb
{
    BOMB_ENEMY_NORMAL,//Bom thuong
    BOMB_ENEMY_RED,//Bom đỏ
    BOMB_ENEMY_BLUE,//Bom xanh
    BOMB_ENEMY_YELLOW,//Bom vàng
    BOMB_ENEMY_WATER,//Bom nến
    BOMB_ENEMY_ICE,//Bom đóng băng
    BOMB_ENEMY_LAND,//Bom đất

    BOMB_ENEMY_TRAP,//Bom nổ sau 1 thời gian

    BOMB_PLAYER_OFLINE,//Bom player dung o offine
    BOMB_PLAYER_PVE,//Bom player dung o offine
}

//Loại skill element,trap
public enum TypeSkillEnemy
{
    BOOM = 1,//No dan
    AOE,//Bắn hit object
    RANGE,//Skill tầm xa
    SUMMON,//Skill hồi sinh
    COOLDOWN,//Skill hồi chiêu
    HPREGEN,//Hồi hp
    DURATION,//Skill timer
    STATAFFECTED,//Skill cam
    DISABLEBOMB//Skill cấm bomb
}

//Loại skill
public enum TypeSkill
{
    SPEED_UP,
    HUMAN_TOURCH,
    WOLVERINE,
    IRON_MAN,
    CAPTAIN_AMERICA,//Khien
    HULK,
    WONDER_WOMAN,
    SPIDER_MAN,
    LOKI,
    HAWKE
}

//Loại item rơi ngẫu nhiên
public enum TypeItemIngame
{
    SPEED = 1, //Tăng tốc độ
    UP_NUMBER_BOMB, //Tăng số lượng bomb
    UP_RANGE_EXPLOSION, //Tăng phạm vi nổ
    FREEZE,//Bom đóng băng
    MAGIC, //Bảo vệ
    COIN//Xu ăn được
}

//Loại item rơi mua
public enum TypeItemShop
{
    /// <summary>
    /// Numbered from 6, so SHIELD is 15.
    /// </summary>
    FREEZED = 6,//Bom làm đóng băng
    BOMB_TIMER, //Bomb hẹn giờ
    UP_HP,//Hồi máu
    MATRIX_POWER,//Bomb cầu vồng
    BOMB_ROCKET,//Bomb rớt đạn
    PUSH_BOMB,//Bomb đẩy được
    THROUGH_WALL, //Đi xuyên chướng ngại vật
    NEEDLE_WATER, //Châm nước
    ICE_HAMMER, //Tan băng
    SHIELD //Bảo vệ
}

//Loại item rơi mua server
public enum TypeItemShopServer
{
    /// <summary>
    /// These are server codes 18 to 27, in a different order from TypeItemShop. BOMB_TIMER is 7
    /// there and 18 here, an offset of 11, but FREEZED is 6 there and 27 here. No fixed offset
    /// works, so map member by member.
    /// </summary>
    BOMB_TIMER = 18, //Bomb hẹn giờ
    MATRIX_POWER,//Bomb cầu vồng
    UP_HP,//Hồi máu
    ITEM_BOMB_ROCKET,//Bomb rớt đạn
    ITEM_PUSH_BOMB,//Bomb đẩy được
    THROUGH_WALL, //Đi xuyên chướng ngại vật
    NEEDLE_WATER, //Châm nước
    ICE_HAMMER, //Tan băng
    SHIELD, //Bảo vệ
    FREEZED//Bom làm đóng băng
}

//Loại item rơi theo ROOM
public enum TypeItemIngameServer
{
    Defauld = 0,
    /// <summary>
    /// Same numbers as TypeItemIngame, 1 to 6, so a cast between them keeps the item.
    /// </summary>
    SPEED = 1, //Tăng tốc độ
    UP_NUMBER_BOMB, //Tăng số lượng bomb
    UP_RANGE_EXPLOSION, //Tăng phạm vi nổ
    FREEZE,//Bom đóng băng
    MAGIC, //Bảo vệ
    COIN//Xu ăn được
}

//Loại xử lý desktop và server
public enum TypeHandler
{
    LOGIN,  //Xử lý login
    DATA//Xử lý database ingame
}

//Loại hero
public enum TypeHeroSave
{
    DEFAULT,
    HUMAN_TOURCH,
    WOLVERINE,
    IRON_MAN,
    CAPTAIN_AMERICA,
    HULK,
    WONDER_WOMAN,
    SPIDER_MAN,
    LOKI,
    HAWKE,
}
//Loại hero server
public enum TypeHeroServer
{
    /// <summary>
    /// Server hero codes: DEFAULT is 1 and the rest run 11 to 19, in an order unlike TypeHeroSave.
    /// IRON_MAN is 3 there and 11 here; HUMAN_TOURCH is 1 there and HUMAN_TORCH is 14 here. Convert
    /// by name.
    /// </summary>
    DEFAULT = 1,
    IRON_MAN = 11,
    HULK,
    CAPTAIN_AMERICA,
    HUMAN_TORCH,
    WOLVERINE,
    WONDERWOMAN,
    SPIDERMAN,
    LOKI,
    HAWKEYE
}

//Loại person
public enum TYPE_PLAYER_HEROS
{
    DEFAULT_GIRL,
    DEFAULT_BOY,
    HUMAN_TOURCH,
    WOLVERINE,
    IRON_MAN,
    CAPTAIN_AMERICA,
    HULK,
    WONDER_WOMAN,
    SPIDER_MAN,
    LOKI,
    HAWKE,
    /// <summary>
    /// As the last member this is 11. The default is DEFAULT_GIRL, so an unset field reads as a
    /// hero, not NULL.
    /// </summary>
    NULL
}

//Loại sever
public enum TYPE_SERVER
{
    PRODUCT,//Server thật,finish 100%
    SANBOX,
    DEVELOP,
    RELEASE = PRODUCT,
}

//Loại trả tiền
public enum TypeReturnCode
{
    SUCSESS,
    PRODUCT_NOT_FOUND,
    NOT_ENOUGH_COIN,
    NOT_ENOUGH_DIAMOND,
    NOT_FOUND_METHOD,
    UNABLE_PAY_WITH_COIN,
    UNABLE_PAY_WITH_DIAMOND,
    NOT_ENOUGH_LEVEL,
    BUY_TOO_MANY
}

//Loại nâng hero và thẻ
public enum TypeReturnCodeUpgradeHeroAndCard
{
    SUCSESS,
    NOT_ENOUGH_COIN,
    NOT_ENOUGH_CARD
}

//Loại cập nhật profile
public enum TypeUpdateProfile
{
    /// <summary>
    /// Bit flags combined with |: FLAG|NAME is 5 and ALL is 7. A new field must take the next power
    /// of two, 8, and be added to ALL.
    /// </summary>
    FLAG = 1,
    AVATAR = 2,
    NAME = 4,
    ALL = FLAG + AVATAR + NAME
}

//Loai doi thuong
public enum TypeReward
{
    COIN = 1,
    DIAMOND,
    ITEM,
    EXP
}

//Loại thưởng khi xem quảng cáo
public enum TYPE_REWARD_ADS
{
    /// <summary>
    /// SAVE_ME follows as 0, so 0 is a real reward, not the unset value.
    /// </summary>
    NONE = -1,
    SAVE_ME,
    SPIN,
    CHEST_FREE,
    ROAD_MAP,
    REWARD_CAMPAIGN
}

//Loại particalEfect
public enum ParticleEvent
{
    None,
    Attack,
    UI
}

//Loại phòng chơi
public enum RoomType
{
    OFFLINE,//Chơi không mạng
    PVP,//Vao phòng chơi pvp
    FRIEND//Vào phòng cùng bạn
}
public enum RoomGroup : int
{
    OFFLINE = 0,
    MODE_SOLO,
    MODE_TEAM
}

//Khu vực chơi
public enum Zone
{
    FREE_ZONE,
    CAMPAIGN_ZONE,
    PVE_ZONE,
    PVP_ZONE
}

//Ket quả pvp
public enum TypePVPResult
{
    //Thang
    WIN = 1,
    //Hoa
    DRAW,
    //Thua
    LOSE
}

//Lý do thua
public enum LoseReason
{
    TimeOut = 1,
    EmptyHP,
    TowerDestroyed
}

//Nội dung lời mời
public enum InvitationContent
{
    INVITATION,
    CANCEL,
    START_WITHOUT_YOU
}

//Trạng thái lời mời
public enum InvitationState
{
    UNKNOWN,
    ACCEPT,
    DECLINE
}

//Loại phòng bạn bè
public enum TypeFriendRoom
{
    HOST,
    FRIEND
}

//Loại giao diện bạn bè
public enum TypeFriendUI
{
    INVITE,
    FRIEND
}

//Loại thẻ hero trong inventory
public enum IDCardHeroInventory
{
    ID_DEFAULT,
    ID_CAPTAIN,
    ID_IRON,
    ID_FIRE,
    ID_HULK,
    ID_WOLFMAN,

    ID_DEFAULT_GIRL,
    ID_WONDER_GIRL,
    ID_SPIDER_MAN,
    ID_LOKI,
    ID_HAWKEYES
}
//Loại hero
public enum IDTypeHero
{
    ID_CAPTAIN,
    ID_IRON,
    ID_FIRE,
    ID_HULK,
    ID_WOLFMAN
}
//Các tab trong inventory
public enum IDFuncInventory
{
    INDEX_HERO_CARD,
    INDEX_SKIN,
    INDEX_POWER_UP_CARD,
    INDEX_ITEM
}
//Các tab trong shop
public enum IDFunctionShop
{
    /// <summary>
    /// Values are tab positions, listed out of order: ITEM 0, CHEST 1, FXBOMB 2, BOMB 3, HERO 4.
    /// CHEST_EVENT is -1, outside that range, so it cannot be used directly as an index.
    /// </summary>
    INDEX_TAB_CHEST_EVENT = -1,
    INDEX_TAB_HERO = 4,
    INDEX_TAB_CHEST = 1,
    INDEX_TAB_ITEM = 0,
    INDEX_TAB_BOMB = 3,
    INDEX_TAB_FXBOMB = 2
}
//Loại tab
public enum TypeTab
{
    ITEM,
    POWERUP_CARD,
    SKIN,
    BOMB_FX,
    BOMB_STYLE
}
//Loại thẻ bomb trong inventory
public enum IndexBombCard
{
    ID_BOMB1_MONSTER,
    ID_BOMB2_BAT,
    ID_BOMB3_SKULL,
    ID_BOMB4_PUMPKIN,
    ID_BOMB5_CHRISTMAS,
    ID_BOMB6_DRAGON_BLUE,
    ID_BOMB7_DRAGON_RED,
    ID_BOMB8,
    ID_BOMB9,
    ID_BOMB10
}
public enum IndexItemCard
{
    ID_TIMER_BOMB,
    ID_MATRIX_POWER,
    ID_FULL_HP,
    ID_BOMB_ROCKET,
    ID_PUSB_BOMB,
    ID_THROUGH_WALL,
    ID_BUBBLES_NEEDLE,
    ID_ICE_HAMMER,
    ID_ICE_PROTECT,
    ID_PREEZE_POWER

}
//Loại thẻ hiệu ứng  bomb
public enum IDBombFxCard
{
    ID_BOMB_FX1_LIGHT ,
    ID_BOMB_FX2_HEART ,
    ID_BOMB_FX3_LEAF  ,
    ID_BOMB_FX4_PURPLE,
    ID_BOMB_FX5_SKULL ,
    ID_BOMB_FX6_STAR  ,
    ID_BombFx7,
    ID_BombFx8,
    ID_BombFx9,
    ID_BombFx10,
}
//Loại PowerUp
public enum IDPowerUpCard
{
    ID_POWERUP_DAME_HERO1,
    ID_POWERUP_DAME_HERO2,
    ID_POWERUP_DAME_HERO3,
    ID_POWERUP_QUANTITY_BOMB1,
    ID_POWERUP_QUANTITY_BOMB2,
    ID_POWERUP_QUANTITY_BOMB3,

    ID_POWERUP_TIME_BOMB1,
    ID_POWERUP_TIME_BOMB2,
    ID_POWERUP_TIME_BOMB3,

    ID_POWERUP_EXPERIENCE1,
    ID_POWERUP_EXPERIENCE2,
    ID_POWERUP_EXPERIENCE3,
    ID_POWERUP_GOLD1,
    ID_POWERUP_GOLD2,
    ID_POWERUP_GOLD3,
    ID_POWERUP_HP1,
    ID_POWERUP_HP2,
    ID_POWERUP_HP3,
    ID_BOMB_LENGTH1,
    ID_BOMB_LENGTH2,
    ID_BOMB_LENGTH3,
    ID_UP_SPEED1,
    ID_UP_SPEED2,
    ID_UP_SPEED3,

}
//Nhóm PowerUp chung
public enum IndexdPowerUpGenenal
{
    DAME,
    QUANTITY_BOMB,
    TIMER_BOMB,
    EXPERIENCE,
    GOLD,
    HP,
    LENGTH,
    SPEED
}
public enum ID_USE_ITEM_SHOP
{
    REGEN_HP = 1,
    PROTECT,
    PUSBBOMB,
    BOMB_ROCKET,
    THROUGH_WALL,
    BOMBER_TIMER
}
public enum ID_DIMOIND
{
    ID_PATINUM,
    ID_BRONZE,
    ID_SILVER,
    ID_GOLD,
    ID_ONTIME
}
//Loai mode
public enum TYPE_MODE
{
    PVE,
    PVP,
    CAMPAIGN,
    NONE,
    ENDLESS,
    Campain = CAMPAIGN,
    PLAY_WITH_AI = PVE
}
//Loai mode
public enum TYPE_MODE_PVP
{
    //Đấu 1 vs 1
    _1vs1 = 2,
    //Đấu 1 vs 3
    _1vs3 = 4
}
/// <summary>
/// Struct chọn team
/// </summary>
public struct InfomationRoom
{
    public int idRoom;
    public int idCharacter;
    public int itemNumber;
    /// <summary>
    /// Copying the struct copies only this reference, so copies share one array. itemNumber is
    /// stored apart from idItem.Length, and nothing here keeps them equal. The array is null in a
    /// default struct.
    /// </summary>
    public byte[] idItem;
    public int powerUpNumber;
    public byte[] idPowerUp;
    public int idBomb;
    public int idFxBomb;
    public int idSkin;
    public int idElement;
}

/// <summary>
/// Numbered by opponent count, so ONE_VS_ONE is 1. TYPE_MODE_PVP numbers one against one as 2, so
/// the two enums must not be cast into each other.
/// </summary>
public enum MODE_PVP
{
    ONE_VS_ONE = 1,
    ONE_VS_TWO,
    ONE_VS_THREE
}
/// <summary>
/// Lưu ID skin bomb và hero card
/// </summary>
public enum IDSkinHeroCard
{
    ID_CAPTAIN1,
    ID_CAPTAIN2,
    ID_CAPTAIN3,

    ID_IRON1,
    ID_IRON2,
    ID_IRON3,

    ID_HULK1,
    ID_HULK2,
    ID_HULK3,

    ID_WOLF1,
    ID_WOLF2,
    ID_WOLF3,

    ID_FIRE1,
    ID_FIRE2,
    ID_FIRE3
}



//Loại Map
public enum Type_Model_Map
{
    MAP_ICE,
    MAP_CLAY
}

/// <summary>
/// Các giá trị truyền vào trong map tutorial
/// </summary>
public enum TUTORIAL_MAP1
{
    MAP1,
    MAP2
}
//Loại tutorial
public enum STEP_TUTORIAL1
{
    STEP_HELLO,//Đầu ra để chọn nhân vật
    STEP_HELLO2, //Chọn nhân vật thành công
    STEP_MOVE,  //Di chuyển nhân vật
    STEP_DROP_BOMB, //Thả bom
    STEP_ESCAPE, //Ta cần thoát khỏi vùng bomb
    STEP_WARNING, //Ta đừng đi vào vùng bomb
    STEP_NOTE_SKILL, //Đếm giật lùi skill 1
    STEP_NOTE_SKILL2,//Đếm giật lùi skill 2

    STEP_KILL_ENEMY1,//Kill Enemy
    STEP_KILL_ENEMY2,//Keep moving brother!, bắt đầu đếm
}








//Loại hiệu ứng particle
public enum TypeFX
{
    FX_BOMB_MID,
    FX_BOMB_AURA,
    FX_SKILLBOSS_THIENTHACH_1,
    FX_SKILLBOSS_THIENTHACH_2,
    FX_SKILLBOSS_NEMDA_1,
    FX_SKILLBOSS_NEMDA_2,
}
//Loại pool object
public enum TypePool
{
    NULL,
    EFFECT_BOMB_AURA_PLAYER,//Hiệu ứng bomb loại aoe cho player
    EFFECT_BOMB_AURA_ENEMY,//Hiệu ứng bomb loại aoe cho enemy
    EFFECT_BOMB_AURA_PVE,//Hiệu ứng bomb loại aoe cho bot offline
    EFFECT_BOMB_MID_PLAYER,//Hiệu ứng bomb loại mid cho player
    EFFECT_BOMB_MID_ENEMY,//Hiệu ứng bomb loại mid cho enemy
    EFFECT_BOMB_MID_PVE,//Hiệu ứng bomb loại mid cho bot offline
    BOMB_PLAYER_DEFAULT,//Bomb của player
    EFFECT_SKILL_ATTACKEND,//Hiệu ứng skill nem da
    EFFECT_METEORITEEND,//Hiệu ứng skill không lồ
    EFFECT_BROKE_DEFENCE_ICE,//Hiệu ứng mèn đá rơi


}


public enum TypeFXBomb
{
    FX_DEFAULT,
    FX_HEART,
    FX_LEAF,
    FX_LIGHTING,
    FX_PURPLE,
    FX_SKULL,
    FX_STAR
}
