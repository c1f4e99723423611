/*
 * Builds the combat stats for a hero or an enemy. There are four constructors: a hero from local
 * game state and mode, a hero from a PVP record, an enemy by id and power index, and a fixed
 * default. The two hero constructors first add up powerup-card and skin bonuses in the powerup_
 * and skin fields. Only then do they call SetInfo, which reads the per-star arrays of a HeroBase
 * and applies those bonuses, so the bonuses must be gathered before SetInfo runs. SetInfo and the
 * enemy constructor also fill private caps, which callers read through the Get methods.
 */
using UnityEngine;
using System;

public class CharacterInfo{
	public TypeSkill typeSkill;
	public int id;
	public int element;
	public float damage;
	public float hp;
	public float timeBombExplosion;
	public float speed;
	public int quantityBomb;
	public int rangeBombExplosion;
	public float timeReloadSkill;
	public bool isNeverDie;
	public int tempQuantityBomb;
	public float speedForSkill;
	/// <summary>
	/// In hero objects SetInfo stores the zero-based star index here. The PVP constructor first
	/// writes the raw server star and SetInfo then overwrites it. InitCharacterTutorial stores a
	/// raw 5.
	/// </summary>
	public int star;
	/// <summary>
	/// Set only by the enemy constructor, where it indexes the enemy's per-power stat arrays.
	/// </summary>
	public int power;
	public float castSkill;
	private float hpMax;
	private float dameBase;
	private float speedMax;
	private int quantityBombMax;
	private int rangeBombExplosionMax;
	public EnemyBase infoEnemy;
	/// <summary>
	/// Bonus totals summed by SwichPowerUpCard. Damage, hp and speed are percentages. Bomb range
	/// and quantity are flat counts. Bomb time is in seconds and is subtracted from the fuse delay.
	/// </summary>
	public int powerup_quantitiBomb;
	public int powerup_rangeBomb;
	public float powerup_damage;
	public float powerup_exp;
	public float powerup_gold;
	public float powerup_speed;
	public float powerup_hp;
	public float powerup_timeBombExplosion;
	/// <summary>
	/// Flat skin bonuses, added after the percentage bonuses in SetInfo.
	/// </summary>
	public float dameSkin;
	public float hpSkin;
	/// <summary>
	/// Hero from local state. Powerup slots and the skin are applied first so that SetInfo sees
	/// them. The star level comes from the PVE or PVP player list, or from the profile in any other
	/// mode.
	/// </summary>
	public CharacterInfo(TYPE_PLAYER_HEROS typePlayer, TYPE_MODE typeMode){
		for (int i = 0; i < 3; i++) {
			// Checks the three equipped powerup slots. A slot holding -1 is empty, and a card is
			// applied only if the profile owns that item.
			if (GameManager.instance.listIndexPowerup [i] != -1&&GameManager.instance.data.profile.CheckContainItem(GameManager.instance.listIndexPowerup[i])) {
				SwichPowerUpCard ((EnumIdPowerupCard)(GameManager.instance.listIndexPowerup [i]));
			}
		}
		if (GameManager.instance.idSkinHero != -1&&GameManager.instance.data.profile.CheckContainItem(GameManager.instance.idSkinHero)) {
			// The skin id indexes listProduct directly. Damage is assigned and hp is added, but
			// both fields are still 0 at this point, so each gets exactly the skin bonus.
			ShopSkinHero skin = (ShopSkinHero)GameManager.instance.listProduct [GameManager.instance.idSkinHero];
			dameSkin = skin.damageBonus;
			hpSkin = hpSkin + skin.hpBonus;
		}

		int _levelHero = 0;
		int _power = 0;
		// Each case picks a star source, a skill type and a HeroBase table. DEFAULT_GIRL and
		// DEFAULT_BOY share infoDefault, SPEED_UP and profile hero id 1. A type with no case
		// leaves every stat at zero.
		switch (typePlayer) {
		case TYPE_PLAYER_HEROS.DEFAULT_GIRL:
			// In PVE and PVP the star is taken from the first player entry. Other modes ask the
			// profile, using the numeric hero id of this case.
			if (typeMode == TYPE_MODE.PVE) {
				_levelHero = GameManager.instance.infoPVE.listPlayer [0].star;
			} else if (typeMode == TYPE_MODE.PVP) {
				_levelHero = GameManager.instance.data.pvpInfo.listPlayer [0].star;
			} else {
				_levelHero = GameManager.instance.data.profile.GetStarHero (1);
			}
			typeSkill = TypeSkill.SPEED_UP;
			SetInfo (_power, _levelHero, GameManager.instance.data.infoDefault);
			break;
		case TYPE_PLAYER_HEROS.DEFAULT_BOY:
			if (typeMode == TYPE_MODE.PVE) {
				_levelHero = GameManager.instance.infoPVE.listPlayer [0].star;
			} else if (typeMode == TYPE_MODE.PVP) {
				_levelHero = GameManager.instance.data.pvpInfo.listPlayer [0].star;
			} else {
				_levelHero = GameManager.instance.data.profile.GetStarHero (1);
			}
			typeSkill = TypeSkill.SPEED_UP;
			SetInfo (_power, _levelHero, GameManager.instance.data.infoDefault);
			break;
		case TYPE_PLAYER_HEROS.IRON_MAN:
			if (typeMode == TYPE_MODE.PVE) {
				_levelHero = GameManager.instance.infoPVE.listPlayer [0].star;
			} else if (typeMode == TYPE_MODE.PVP) {
				_levelHero = GameManager.instance.data.pvpInfo.listPlayer [0].star;
			} else {
				_levelHero = GameManager.instance.data.profile.GetStarHero (11);
			}
			typeSkill = TypeSkill.IRON_MAN;
			SetInfo (_power, _levelHero, GameManager.instance.data.infoIronMan);
			break;
		case TYPE_PLAYER_HEROS.HULK:
			if (typeMode == TYPE_MODE.PVE) {
				_levelHero = GameManager.instance.infoPVE.listPlayer [0].star;
			} else if (typeMode == TYPE_MODE.PVP) {
				_levelHero = GameManager.instance.data.pvpInfo.listPlayer [0].star;
			} else {
				_levelHero = GameManager.instance.data.profile.GetStarHero (12);
			}
			typeSkill = TypeSkill.HULK;
			SetInfo (_power, _levelHero, GameManager.instance.data.infoHulk);
			break;
		case TYPE_PLAYER_HEROS.CAPTAIN_AMERICA:
			if (typeMode == TYPE_MODE.PVE) {
				_levelHero = GameManager.instance.infoPVE.listPlayer [0].star;
			} else if (typeMode == TYPE_MODE.PVP) {
				_levelHero = GameManager.instance.data.pvpInfo.listPlayer [0].star;
			} else {
				_levelHero = GameManager.instance.data.profile.GetStarHero (13);
			}
			typeSkill = TypeSkill.CAPTAIN_AMERICA;
			SetInfo (_power, _levelHero, GameManager.instance.data.infoCaptainAmerica);
			break;
		case TYPE_PLAYER_HEROS.HUMAN_TOURCH:
			if (typeMode == TYPE_MODE.PVE) {
				_levelHero = GameManager.instance.infoPVE.listPlayer [0].star;
			} else if (typeMode == TYPE_MODE.PVP) {
				_levelHero = GameManager.instance.data.pvpInfo.listPlayer [0].star;
			} else {
				_levelHero = GameManager.instance.data.profile.GetStarHero (14);
			}
			typeSkill = TypeSkill.HUMAN_TOURCH;
			SetInfo (_power, _levelHero, GameManager.instance.data.infoHumanTorch);
			break;
		case TYPE_PLAYER_HEROS.WOLVERINE:
			if (typeMode == TYPE_MODE.PVE) {
				_levelHero = GameManager.instance.infoPVE.listPlayer [0].star;
			} else if (typeMode == TYPE_MODE.PVP) {
				_levelHero = GameManager.instance.data.pvpInfo.listPlayer [0].star;
			} else {
				_levelHero = GameManager.instance.data.profile.GetStarHero (15);
			}
			typeSkill = TypeSkill.WOLVERINE;
			SetInfo (_power, _levelHero, GameManager.instance.data.infoWolverine);
			break;
		case TYPE_PLAYER_HEROS.WONDER_WOMAN:
			if (typeMode == TYPE_MODE.PVE) {
				_levelHero = GameManager.instance.infoPVE.listPlayer [0].star;
			} else if (typeMode == TYPE_MODE.PVP) {
				_levelHero = GameManager.instance.data.pvpInfo.listPlayer [0].star;
			} else {
				_levelHero = GameManager.instance.data.profile.GetStarHero (16);
			}
			typeSkill = TypeSkill.WONDER_WOMAN;
			SetInfo (_power, _levelHero, GameManager.instance.data.infoWonderWoman);
			break;
		case TYPE_PLAYER_HEROS.SPIDER_MAN:
			if (typeMode == TYPE_MODE.PVE) {
				_levelHero = GameManager.instance.infoPVE.listPlayer [0].star;
			} else if (typeMode == TYPE_MODE.PVP) {
				_levelHero = GameManager.instance.data.pvpInfo.listPlayer [0].star;
			} else {
				_levelHero = GameManager.instance.data.profile.GetStarHero (17);
			}
			typeSkill = TypeSkill.SPIDER_MAN;
			SetInfo (_power, _levelHero, GameManager.instance.data.infoSpiderMan);
			break;
		case TYPE_PLAYER_HEROS.LOKI:
			if (typeMode == TYPE_MODE.PVE) {
				_levelHero = GameManager.instance.infoPVE.listPlayer [0].star;
			} else if (typeMode == TYPE_MODE.PVP) {
				_levelHero = GameManager.instance.data.pvpInfo.listPlayer [0].star;
			} else {
				_levelHero = GameManager.instance.data.profile.GetStarHero (18);
			}
			typeSkill = TypeSkill.LOKI;
			SetInfo (_power, _levelHero, GameManager.instance.data.infoLoki);
			break;
		case TYPE_PLAYER_HEROS.HAWKE:
			if (typeMode == TYPE_MODE.PVE) {
				_levelHero = GameManager.instance.infoPVE.listPlayer [0].star;
			} else if (typeMode == TYPE_MODE.PVP) {
				_levelHero = GameManager.instance.data.pvpInfo.listPlayer [0].star;
			} else {
				_levelHero = GameManager.instance.data.profile.GetStarHero (19);
			}
			typeSkill = TypeSkill.HAWKE;
			SetInfo (_power, _levelHero, GameManager.instance.data.infoHawkeyes);
			break;
		}
	}

	/// <summary>
	/// Hero from a PVP record. The server hero id is converted to the client enum. Every listed
	/// powerup is applied without an ownership check, and a skin id of 0 means no skin.
	/// </summary>
	public CharacterInfo(InfoPVP infoPlayerPVP){
		int _power = 0;
		TYPE_PLAYER_HEROS typePlayer=(TYPE_PLAYER_HEROS)(Config.ConvertIdHeroServerToClient(infoPlayerPVP.heroID));
		star = infoPlayerPVP.star;
		Helper.ShowDebug (star, "Kakashi");
		// Every entry of the record's powerup array is added, so repeated card ids stack.
		for (int i = 0; i < infoPlayerPVP.listPowerup.GetLength (0); i++) {
			
			SwichPowerUpCard ((EnumIdPowerupCard)(infoPlayerPVP.listPowerup[i]));
		}
		if (infoPlayerPVP.skinheroID != 0) {
			ShopSkinHero skin = (ShopSkinHero)GameManager.instance.listProduct [infoPlayerPVP.skinheroID];
			dameSkin = dameSkin + skin.damageBonus;
			hpSkin = hpSkin + skin.hpBonus;
		}
		// Mirrors the local constructor's table choice, but the star level comes from the record.
		switch (typePlayer) {
		case TYPE_PLAYER_HEROS.DEFAULT_GIRL:
			typeSkill = TypeSkill.SPEED_UP;
			SetInfo (_power, star, GameManager.instance.data.infoDefault);
			break;
		case TYPE_PLAYER_HEROS.DEFAULT_BOY:
			typeSkill = TypeSkill.SPEED_UP;
			SetInfo (_power, star, GameManager.instance.data.infoDefault);
			break;
		case TYPE_PLAYER_HEROS.IRON_MAN:
			typeSkill = TypeSkill.IRON_MAN;
			SetInfo (_power, star, GameManager.instance.data.infoIronMan);
			break;
		case TYPE_PLAYER_HEROS.HULK:
			typeSkill = TypeSkill.HULK;
			SetInfo (_power, star, GameManager.instance.data.infoHulk);
			break;
		case TYPE_PLAYER_HEROS.CAPTAIN_AMERICA:
			typeSkill = TypeSkill.CAPTAIN_AMERICA;
			SetInfo (_power, star, GameManager.instance.data.infoCaptainAmerica);
			break;
		case TYPE_PLAYER_HEROS.HUMAN_TOURCH:
			typeSkill = TypeSkill.HUMAN_TOURCH;
			SetInfo (_power, star, GameManager.instance.data.infoHumanTorch);
			break;
		case TYPE_PLAYER_HEROS.WOLVERINE:
			typeSkill = TypeSkill.WOLVERINE;
			SetInfo (_power, star, GameManager.instance.data.infoWolverine);
			break;
		case TYPE_PLAYER_HEROS.WONDER_WOMAN:
			typeSkill = TypeSkill.WONDER_WOMAN;
			SetInfo (_power, star, GameManager.instance.data.infoWonderWoman);
			break;
		case TYPE_PLAYER_HEROS.SPIDER_MAN:
			typeSkill = TypeSkill.SPIDER_MAN;
			SetInfo (_power, star, GameManager.instance.data.infoSpiderMan);
			break;
		case TYPE_PLAYER_HEROS.LOKI:
			typeSkill = TypeSkill.LOKI;
			SetInfo (_power, star, GameManager.instance.data.infoLoki);
			break;
		case TYPE_PLAYER_HEROS.HAWKE:
			typeSkill = TypeSkill.HAWKE;
			SetInfo (_power, star, GameManager.instance.data.infoHawkeyes);
			break;
		}
	}

	/// <summary>
	/// Enemy stats are read at index power of each array. Speed is stored divided by 100, so 150
	/// gives 1.5. The damage base and the speed, bomb and range caps stay 0.
	/// </summary>
	public CharacterInfo(int enemyid, int power){
		this.power = power;
		infoEnemy = GameManager.instance.data.listEnemy [enemyid];
		id = infoEnemy._id;
		hp = infoEnemy.hp [power];
		hpMax = hp;
		damage = infoEnemy.dmg_per_second [power];
		speed = ((float)infoEnemy.speed [power]) / 100;
		tempQuantityBomb = 0;
	}

	/// <summary>
	/// Fixed fallback stats. None of the caps are set, so GetHPMax and the other Get methods return
	/// 0.
	/// </summary>
	public CharacterInfo(){
		speed = 0.2f;
		hp = 1000;
		damage = 80;
	}

	/// <summary>
	/// Looks up the card product by the enum's integer value and adds its attribute to the matching
	/// bonus field. The three tiers of each kind add into the same field, so damage cards with 10
	/// and 20 give 30 percent. Ids with no case change nothing.
	/// </summary>
	void SwichPowerUpCard(EnumIdPowerupCard typePowerupCard){
		ShopPowerUpCard powerupCard = (ShopPowerUpCard)GameManager.instance.listProduct[(int)typePowerupCard];
		switch (typePowerupCard) {
		case EnumIdPowerupCard.BOMB_LENGTH1:
			powerup_rangeBomb = powerup_rangeBomb + powerupCard.attribute;
			break;
		case EnumIdPowerupCard.BOMB_LENGTH2:
			powerup_rangeBomb = powerup_rangeBomb + powerupCard.attribute;
			break;
		case EnumIdPowerupCard.BOMB_LENGTH3:
			powerup_rangeBomb = powerup_rangeBomb + powerupCard.attribute;
			break;
		case EnumIdPowerupCard.DAME_HERO1:
			powerup_damage = powerup_damage + powerupCard.attribute;
			break;
		case EnumIdPowerupCard.DAME_HERO2:
			powerup_damage = powerup_damage + powerupCard.attribute;
			break;
		case EnumIdPowerupCard.DAME_HERO3:
			powerup_damage = powerup_damage + powerupCard.attribute;
			break;
		case EnumIdPowerupCard.EXPERIENCE1:
			powerup_exp = powerup_exp + powerupCard.attribute;
			break;
		case EnumIdPowerupCard.EXPERIENCE2:
			powerup_exp = powerup_exp + powerupCard.attribute;
			break;
		case EnumIdPowerupCard.EXPERIENCE3:
			powerup_exp = powerup_exp + powerupCard.attribute;
			break;
		case EnumIdPowerupCard.GOLD1:
			powerup_gold = powerup_gold + powerupCard.attribute;
			break;
		case EnumIdPowerupCard.GOLD2:
			powerup_gold = powerup_gold + powerupCard.attribute;
			break;
		case EnumIdPowerupCard.GOLD3:
			powerup_gold = powerup_gold + powerupCard.attribute;
			break;
		case EnumIdPowerupCard.HP1:
			powerup_hp = powerup_hp + powerupCard.attribute;
			break;
		case EnumIdPowerupCard.HP2:
			powerup_hp = powerup_hp + powerupCard.attribute;
			break;
		case EnumIdPowerupCard.HP3:
			powerup_hp = powerup_hp + powerupCard.attribute;
			break;
		case EnumIdPowerupCard.QUANTITY_BOMB1:
			powerup_quantitiBomb = powerup_quantitiBomb + powerupCard.attribute;
			break;
		case EnumIdPowerupCard.QUANTITY_BOMB2:
			powerup_quantitiBomb = powerup_quantitiBomb + powerupCard.attribute;
			break;
		case EnumIdPowerupCard.QUANTITY_BOMB3:
			powerup_quantitiBomb = powerup_quantitiBomb + powerupCard.attribute;
			break;
		case EnumIdPowerupCard.SPEED1:
			powerup_speed = powerup_speed + powerupCard.attribute;
			break;
		case EnumIdPowerupCard.SPEED2:
			powerup_speed = powerup_speed + powerupCard.attribute;
			break;
		case EnumIdPowerupCard.SPEED3:
			powerup_speed = powerup_speed + powerupCard.attribute;
			break;
		case EnumIdPowerupCard.TIME_BOMB1:
			// The attribute is in hundredths of a second: 50 shortens the fuse by 0.5 seconds.
			powerup_timeBombExplosion = powerup_timeBombExplosion + (((float)(powerupCard.attribute))/100f);
			break;
		case EnumIdPowerupCard.TIME_BOMB2:
			powerup_timeBombExplosion = powerup_timeBombExplosion + (((float)(powerupCard.attribute))/100f);
			break;
		case EnumIdPowerupCard.TIME_BOMB3:
			powerup_timeBombExplosion = powerup_timeBombExplosion + (((float)(powerupCard.attribute))/100f);
			break;
		}
	}

	/// <summary>
	/// Replaces the shared infoIronMan table with a fresh skill setup and writes fixed stats
	/// directly, without calling SetInfo. Powerups and skins therefore have no effect, and star
	/// keeps the raw value 5 rather than a zero-based index.
	/// </summary>
	public void InitCharacterTutorial(){
		GameManager.instance.data.infoIronMan = new HeroBase<IronMan>();
		GameManager.instance.data.infoIronMan.skill = new IronMan();
		GameManager.instance.data.infoIronMan.skill.speedUp = 0.4f;
		GameManager.instance.data.infoIronMan.skill.duration = 5;
		GameManager.instance.data.infoIronMan.skill.attackRange = 10;
		typeSkill = TypeSkill.IRON_MAN;
		damage = 70;
		dameBase = damage;
		hp = 300;
		hpMax = hp;
		timeBombExplosion = 3;
		speed = 1.2f;
		speedMax = 2f;
		quantityBomb = 3;
		quantityBombMax = 9;
		timeReloadSkill = 5;
		rangeBombExplosion = 3;
		rangeBombExplosionMax = 8;
		timeReloadSkill = 5f;
		tempQuantityBomb = 0;
		star = 5;
	}

	/// <summary>
	/// Star 0 is treated as 5, then converted to a zero-based index. For example, star 3 reads
	/// index 2 of every array, so each array needs at least star entries.
	/// </summary>
	void SetInfo<Type>(int level, int star, HeroBase<Type> infoPlayer){
		if (star == 0)
			star = 5;
		star = star - 1;
		id = infoPlayer._id;
		castSkill = infoPlayer.castSkill;
		element = infoPlayer.element1;
		// The percentage bonus scales the base, then the skin adds a flat amount. For example,
		// base 100 with a 20 percent card and skin 15 gives 100 + 20 + 15 = 135. Hp is computed
		// the same way.
		damage = infoPlayer.dmg_upgrade [star] + (((float)(powerup_damage))*(infoPlayer.dmg_upgrade [star]))/100 + dameSkin; 
		dameBase = damage;
		hp = infoPlayer.hp_upgrade [star] + (((float)(powerup_hp) ) * (infoPlayer.hp_upgrade [star])) / 100 + hpSkin; 
		hpMax = hp;
		// The fuse is shortened by the card total and clamped at 0, so a large reduction cannot
		// make it negative.
		timeBombExplosion = infoPlayer.bomb_delay [star] - powerup_timeBombExplosion;
		if (timeBombExplosion < 0)
			timeBombExplosion = 0;
		// Equals (speed_default / 100) × (1 + powerup_speed / 100). For example, 120 with a 10
		// percent card gives 1.2 + 0.12 = 1.32, which is then capped at speed_max / 100.
		speed = ((float)(infoPlayer.speed_default [star]))/100f + ((float)(infoPlayer.speed_default [star])) * ((float)(powerup_speed) )/ 10000; 
		speedMax = infoPlayer.speed_max [star]/100f;
		if (speed > speedMax)
			speed = speedMax;
		// Bomb count and radius each add a flat card bonus and are capped by the per-star maximum.
		quantityBomb = infoPlayer.bomb_quantity_default [star] + powerup_quantitiBomb;
		quantityBombMax = infoPlayer.bomb_quantity_max [star];
		if (quantityBomb > quantityBombMax)
			quantityBomb = quantityBombMax;
		timeReloadSkill = infoPlayer.skill_cooldown [star];
		rangeBombExplosion = infoPlayer.bomb_radius_default [star] + powerup_rangeBomb;
		rangeBombExplosionMax = infoPlayer.bomb_radius_max [star];
		if (rangeBombExplosion > rangeBombExplosionMax)
			rangeBombExplosion = rangeBombExplosionMax;
		timeReloadSkill = infoPlayer.skill_cooldown [star];
		isNeverDie = false;
		tempQuantityBomb = 0;
		// Stores the zero-based index, not the star count that was passed in.
		this.star = star;
	}
	/// <summary>
	/// The Get methods return the caps set by SetInfo, the enemy constructor or
	/// InitCharacterTutorial. They return 0 when none of these has set them.
	/// </summary>
	public float GetHPMax(){
		return hpMax;
	}
	public float GetDamageBase(){
		return dameBase;
	}

	public float GetSpeedMax(){
		return speedMax;
	}

	public int GetQuantityBombMax(){
		return quantityBombMax;
	}

	public int GetRangeBombMax(){
		return rangeBombExplosionMax;
	}
}
