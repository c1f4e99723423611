/*
 * Fills a hero info panel with star count, icon, skill icon, name, base stats and skill
 * description, plus bonus texts from equipped power-up cards and a hero skin. SetInfoPowerup
 * clears and re-sums the bonus fields from GameManager's selected slots. InfoHero then reads those
 * fields while drawing. SetInfoHeroWithPowerup runs that recompute before redrawing the remembered
 * hero. Calling SetInfo alone reuses whatever bonuses were last computed.
 */
using UnityEngine;
using UnityEngine.UI;

public class InfoHeroCampaign : MonoBehaviour
{
	public Text txtHp;
	public Text txtHpBonus;
	public Text txtQuantityBomb;
	public Text txtQuantityBombBonus;
	public Text txtSpeed;
	public Text txtSpeedBonus;
	public Text txtDamage;
	public Text txtDamageBonus;
	public Text txtRange;
	public Text txtRangeBonus;
	public Text txtTimeDelay;
	public Text txtTimeDelayBonus;
	public GameObject[] listStarHero;
	public Image iconHero;
	public Image imgSkillHero;
	public Text txtElementHero;
	public Text txtNameHero;
	public Text txtDescriptionSkill;

	/// <summary>
	/// Set by SetInfo so SetInfoHeroWithPowerup can redraw the same hero after the bonuses change.
	/// </summary>
	int idHeroCurrent;
	int starHero;
	/// <summary>
	/// Bonus totals written by SetInfoPowerup and read by InfoHero. Bomb count and range are whole
	/// units added to the base; damage, speed and hp are percentages of the base value.
	/// </summary>
	int powerup_quantitiBomb;
	int powerup_rangeBomb;
	float powerup_damage;
	float powerup_speed;
	float powerup_hp;
	float powerup_timeBombExplosion;
	/// <summary>
	/// Flat skin bonuses, added after the percentage bonus for hp and damage.
	/// </summary>
	float hpSkin;
	float damageSkin;

	public void SetInfo(int idHero)
	{
		this.idHeroCurrent = idHero;
		// Hides all five stars before showing the first starHero of them, so a hero with fewer
		// stars leaves none lit from a previous one. listStarHero needs at least five entries.
		for (int i = 0; i < 5; i++) {
			this.listStarHero [i].SetActive (false);
		}
		starHero = GameManager.instance.data.profile.GetStarHero (idHero);
		for (int i = 0; i < starHero; i++) {
			this.listStarHero [i].SetActive (true);
		}
		this.iconHero.sprite = GameManager.instance.data.GetIconHero ((TypeHeroServer)idHero);
		// The skill icon list is indexed by the client-side id, while the hero icon takes the
		// server id cast to TypeHeroServer.
		this.imgSkillHero.sprite = GameManager.instance.data.listIconSkillCampaign [Config.ConvertIdHeroServerToClient (idHero)];
		// Each case picks that hero's data table by server id and passes starHero-1, so one star
		// reads index 0 and the star count must be at least 1. The first six cases format the
		// description with one skill value; the last four show the localized text as is. An
		// unmatched id leaves name, stats and description from the previous hero.
		switch (idHero) {
		case 13:
			InfoHero <CaptainAmerica> (GameManager.instance.data.infoCaptainAmerica, starHero-1);
			this.txtDescriptionSkill.text = string.Format (Localization.Get (GameManager.instance.data.infoCaptainAmerica.idDescriptionSkill), GameManager.instance.data.infoCaptainAmerica.skill.immuneTime);
			break;
		case 1:
			InfoHero <Default> (GameManager.instance.data.infoDefault, starHero-1);
			this.txtDescriptionSkill.text = string.Format (Localization.Get (GameManager.instance.data.infoDefault.idDescriptionSkill), GameManager.instance.data.infoDefault.skill.duration);
			break;
		case 12:
			InfoHero <Hulk> (GameManager.instance.data.infoHulk, starHero-1);
			this.txtDescriptionSkill.text = string.Format (Localization.Get (GameManager.instance.data.infoHulk.idDescriptionSkill), GameManager.instance.data.infoHulk.skill.duration);
			break;
		case 14:
			InfoHero <HumanTorch> (GameManager.instance.data.infoHumanTorch, starHero-1);
			this.txtDescriptionSkill.text = string.Format (Localization.Get (GameManager.instance.data.infoHumanTorch.idDescriptionSkill), GameManager.instance.data.infoHumanTorch.skill.duration);
			break;
		case 11:
			InfoHero <IronMan> (GameManager.instance.data.infoIronMan, starHero-1);
			this.txtDescriptionSkill.text = string.Format (Localization.Get (GameManager.instance.data.infoIronMan.idDescriptionSkill), GameManager.instance.data.infoIronMan.skill.duration);
			break;
		case 15:
			InfoHero <Wolverine> (GameManager.instance.data.infoWolverine, starHero-1);
			this.txtDescriptionSkill.text = string.Format (Localization.Get (GameManager.instance.data.infoWolverine.idDescriptionSkill), GameManager.instance.data.infoWolverine.skill.regen);
			break;
		case 16:
			InfoHero <WonderWoman> (GameManager.instance.data.infoWonderWoman, starHero-1);
			this.txtDescriptionSkill.text = Localization.Get (GameManager.instance.data.infoWonderWoman.idDescriptionSkill);
			break;
		case 17:
			InfoHero <SpiderMan> (GameManager.instance.data.infoSpiderMan, starHero-1);
			this.txtDescriptionSkill.text = Localization.Get (GameManager.instance.data.infoSpiderMan.idDescriptionSkill);
			break;
		case 18:
			InfoHero <Loki> (GameManager.instance.data.infoLoki, starHero-1);
			this.txtDescriptionSkill.text = Localization.Get (GameManager.instance.data.infoLoki.idDescriptionSkill);
			break;
		case 19:
			InfoHero <Hawkeyes> (GameManager.instance.data.infoHawkeyes, starHero-1);
			this.txtDescriptionSkill.text = Localization.Get (GameManager.instance.data.infoHawkeyes.idDescriptionSkill);
			break;

		default:
			break;
		}
	}

	/// <summary>
	/// Base stats come from per-star arrays at index star, and speed is shown divided by 10. Each
	/// bonus text is either " + value" (or " - value" for delay) or empty when that bonus is zero.
	/// </summary>
	void InfoHero <T> (HeroBase <T> infoHero, int star)
	{
		this.txtNameHero.text = infoHero.name;
		this.txtHp.text =infoHero.hp_upgrade [star].ToString ();
		this.txtQuantityBomb.text = infoHero.bomb_quantity_default [star].ToString ();
		this.txtSpeed.text = (infoHero.speed_default [star] / 10).ToString ();
		this.txtDamage.text = infoHero.dmg_upgrade [star].ToString ();
		this.txtRange.text = infoHero.bomb_radius_default [star].ToString ();
		this.txtTimeDelay.text = infoHero.bomb_delay [star].ToString ();

		//bonus hp
		if (powerup_hp + this.hpSkin > 0) {
			this.txtHpBonus.text = " + " + ((infoHero.hp_upgrade [star] * powerup_hp / 100) + this.hpSkin);
		} else {
			this.txtHpBonus.text = string.Empty;
		}

		//bonus quantityBomb
		if (powerup_quantitiBomb > 0) {
			if (powerup_quantitiBomb + infoHero.bomb_quantity_default [star] >= infoHero.bomb_quantity_max [star]) {
				this.txtQuantityBombBonus.text = " + " + ((infoHero.bomb_quantity_max [star]) - (infoHero.bomb_quantity_default [star])) + "(Max)";
			} else {
				this.txtQuantityBombBonus.text = " + " + powerup_quantitiBomb.ToString ();
			}
		} else {
			this.txtQuantityBombBonus.text = string.Empty;
		}

		//bonus speed
		if (powerup_speed > 0) {
			if (infoHero.speed_default [star] * powerup_speed / 100 + infoHero.speed_default [star] >= infoHero.speed_max [star]) {
				this.txtSpeedBonus.text = " + " + ((infoHero.speed_max [star]) - (infoHero.speed_default [star])) / 10 + "(Max)";
			} else {
				this.txtSpeedBonus.text = " + " + (int)((infoHero.speed_default [star] * powerup_speed / 100) / 10f);
			}
		} else {
			this.txtSpeedBonus.text = string.Empty;
		}

		//bonus damage
		if (powerup_damage + this.damageSkin > 0) {
			this.txtDamageBonus.text = " + " + ((infoHero.dmg_upgrade [star] * powerup_damage / 100) + this.damageSkin);
		} else {
			this.txtDamageBonus.text = string.Empty;
		}

		//bonus range
		if (powerup_rangeBomb > 0) {
			if (powerup_rangeBomb + infoHero.bomb_radius_default [star] >= infoHero.bomb_radius_max [star]) {
				this.txtRangeBonus.text = " + " + ((infoHero.bomb_radius_max [star]) - (infoHero.bomb_radius_default [star])) + "(Max)";
			} else {
				this.txtRangeBonus.text = " + " + powerup_rangeBomb.ToString ();
			}
		} else {
			this.txtRangeBonus.text = string.Empty;
		}

		//bonus timebomb
		if (powerup_timeBombExplosion > 0) {
			this.txtTimeDelayBonus.text = " - " + powerup_timeBombExplosion;
		} else {
			this.txtTimeDelayBonus.text = string.Empty;
		}
	}

	public void SetInfoHeroWithPowerup ()
	{
		// Must run before SetInfo, because InfoHero reads the bonus fields that this call
		// rebuilds.
		SetInfoPowerup ();
		this.SetInfo (idHeroCurrent);
	}

	public void SetInfoPowerup ()
	{
		// Resets every total first so repeated calls do not pile bonuses on top of earlier sums.
		this.powerup_quantitiBomb = 0;
		this.powerup_rangeBomb = 0;
		this.powerup_damage = 0;
		this.powerup_speed = 0;
		this.powerup_hp = 0;
		this.damageSkin = 0;
		this.hpSkin = 0;
		this.powerup_timeBombExplosion = 0;

		// Only the first three power-up slots count. A slot of -1 is empty, and a card adds only
		// if the profile owns that item id.
		for (int i = 0; i < 3; i++) {
			if (GameManager.instance.listIndexPowerup [i] != -1 && GameManager.instance.data.profile.CheckContainItem (GameManager.instance.listIndexPowerup [i])) {
				SwichPowerUpCard ((EnumIdPowerupCard)GameManager.instance.listIndexPowerup [i]);
			}
		}

		// At most one skin applies. Its bonuses replace the zeroed skin fields rather than add to
		// them. listProduct is indexed by the same id, and the entry is cast to ShopSkinHero.
		if (GameManager.instance.idSkinHero != -1 && GameManager.instance.data.profile.CheckContainItem (GameManager.instance.idSkinHero)) {
			ShopSkinHero skin = (ShopSkinHero)GameManager.instance.listProduct [GameManager.instance.idSkinHero];
			this.damageSkin = skin.damageBonus;
			this.hpSkin = skin.hpBonus;
		}
	}

	/// <summary>
	/// Maps each card id to one total. All three tiers of a kind add the same way, so several tiers
	/// stack. Time cards are divided by 100f, so attribute 50 adds 0.5.
	/// </summary>
	void SwichPowerUpCard (EnumIdPowerupCard typePowerupCard)
	{
		// The card's enum value is used directly as its index into listProduct.
		ShopPowerUpCard attributePowerup = (ShopPowerUpCard)GameManager.instance.listProduct [(int)typePowerupCard];

		switch (typePowerupCard) {
		case EnumIdPowerupCard.BOMB_LENGTH1:
			this.powerup_rangeBomb += attributePowerup.attribute;
			break;

		case EnumIdPowerupCard.BOMB_LENGTH2:
			this.powerup_rangeBomb += attributePowerup.attribute;
			break;

		case EnumIdPowerupCard.BOMB_LENGTH3:
			this.powerup_rangeBomb += attributePowerup.attribute;
			break;

		case EnumIdPowerupCard.DAME_HERO1:
			this.powerup_damage += attributePowerup.attribute;
			break;

		case EnumIdPowerupCard.DAME_HERO2:
			this.powerup_damage += attributePowerup.attribute;
			break;

		case EnumIdPowerupCard.DAME_HERO3:
			this.powerup_damage += attributePowerup.attribute;
			break;

		case EnumIdPowerupCard.HP1:
			this.powerup_hp += attributePowerup.attribute;
			break;

		case EnumIdPowerupCard.HP2:
			this.powerup_hp += attributePowerup.attribute;
			break;

		case EnumIdPowerupCard.HP3:
			this.powerup_hp += attributePowerup.attribute;
			break;

		case EnumIdPowerupCard.QUANTITY_BOMB1:
			this.powerup_quantitiBomb += attributePowerup.attribute;
			break;

		case EnumIdPowerupCard.QUANTITY_BOMB2:
			this.powerup_quantitiBomb += attributePowerup.attribute;
			break;

		case EnumIdPowerupCard.QUANTITY_BOMB3:
			this.powerup_quantitiBomb += attributePowerup.attribute;
			break;

		case EnumIdPowerupCard.SPEED1:
			this.powerup_speed += attributePowerup.attribute;
			break;

		case EnumIdPowerupCard.SPEED2:
			this.powerup_speed += attributePowerup.attribute;
			break;

		case EnumIdPowerupCard.SPEED3:
			this.powerup_speed += attributePowerup.attribute;
			break;

		case EnumIdPowerupCard.TIME_BOMB1:
			this.powerup_timeBombExplosion += (attributePowerup.attribute) / 100f;
			break;

		case EnumIdPowerupCard.TIME_BOMB2:
			this.powerup_timeBombExplosion += (attributePowerup.attribute) / 100f;
			break;

		case EnumIdPowerupCard.TIME_BOMB3:
			this.powerup_timeBombExplosion += (attributePowerup.attribute) / 100f;
			break;

		default:
			break;
		}
	}
}
