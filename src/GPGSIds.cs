/// <summary>
/// Achievement keys passed to Google Play Games Services. The service matches the string value, not
/// the field name, so renaming a field changes nothing for the service, while changing a value
/// sends calls to a different achievement. Each value is const, so it is compiled into every
/// caller, and a changed value needs those callers rebuilt.
/// </summary>
public static class GPGSIds
{
	/// <summary>
	/// Order has no meaning because entries are reached by field name. Tiers of one family, such as
	/// campaign, killer or winner, are separate keys rather than one key with levels.
	/// </summary>
	public const string achievement_perfect_campaign = "ACHIEVEMENT_ID_PERFECT_CAMPAIGN"; //Perfect campaign
	public const string achievement_item_collection = "ACHIEVEMENT_ID_ITEM_COLLECTION"; //Item collection
	public const string achievement_facebook_excellence = "ACHIEVEMENT_ID_FACEBOOK_EXCELLENCE"; //Facebook 
	public const string achievement_card_collection = "ACHIEVEMENT_ID_CARD_COLLECTION"; //Card collection
	public const string achievement_pve_medal = "ACHIEVEMENT_ID_PVE_MEDAL"; //Pve medal
	public const string achievement_twitter_master = "ACHIEVEMENT_ID_TWITTER_MASTER"; //Twitter Master
	public const string achievement_best_killer = "ACHIEVEMENT_ID_BEST_KILLER"; //Best killer
	public const string achievement_pr_professional = "ACHIEVEMENT_ID_PR_PROFESSIONAL"; //Pr professional
	public const string achievement_boss_hunter = "ACHIEVEMENT_ID_BOSS_HUNTER"; //Boss Hunter
	public const string achievement_best_destroyer = "ACHIEVEMENT_ID_BEST_DESTROYER"; //Best Destroyer
	public const string achievement_good_campaign = "ACHIEVEMENT_ID_GOOD_CAMPAIGN"; //Good campaign
	public const string achievement_pr_medal = "ACHIEVEMENT_ID_PR_MEDAL"; //pr medal
	public const string achievement_good_destroyer = "ACHIEVEMENT_ID_GOOD_DESTROYER"; //Good destroyer
	public const string achievement_winner = "ACHIEVEMENT_ID_WINNER"; //Winner
	public const string achievement_good_killer = "ACHIEVEMENT_ID_GOOD_KILLER"; //Good killer
	public const string achievement_bling_star = "ACHIEVEMENT_ID_BLING_STAR"; //Star Blingbling
	public const string achievement_twinkle_star = "ACHIEVEMENT_ID_TWINKLE_STAR"; //Twinkle star
	public const string achievement_facebook_master = "ACHIEVEMENT_ID_FACEBOOK_MASTER"; //Facebook maseter
	public const string achievement_ads_mission = "ACHIEVEMENT_ID_ADS_MISSION"; //Ads mission
	public const string achievement_best_winner = "ACHIEVEMENT_ID_BEST_WINNER"; //Best winne 
	public const string achievement_bomb_effect_collection = "ACHIEVEMENT_ID_BOMB_EFFECT_COLLECTION"; //Bomb effect collection
	public const string achievement_character_collection = "ACHIEVEMENT_ID_CHARACTER_COLLECTION"; //Character collection
	public const string achievement_skill_powers = "ACHIEVEMENT_ID_SKILL_POWERS"; //skill powers
	public const string achievement_nice_campaign = "ACHIEVEMENT_ID_NICE_CAMPAIGN"; //nice campaign
	public const string achievement_twitter_excellence = "ACHIEVEMENT_ID_TWITTER_EXCELLENCE"; //Twitter excellence
	public const string achievement_boss_award = "ACHIEVEMENT_ID_BOSS_AWARD"; //Boss Award
	public const string achievement_boss_anti = "ACHIEVEMENT_ID_BOSS_ANTI"; //Anti boss
	public const string achievement_first_victims = "ACHIEVEMENT_ID_FIRST_VICTIMS"; //First victim
	public const string achievement_pr_master = "ACHIEVEMENT_ID_PR_MASTER"; //Pr master
	public const string achievement_pve_master = "ACHIEVEMENT_ID_PVE_MASTER"; //Pve master
	public const string achievement_twitter_award = "ACHIEVEMENT_ID_TWITTER_AWARD"; //Twitter award
	public const string achievement_skin_collection = "ACHIEVEMENT_ID_SKIN_COLLECTION"; //Skin Collection
	public const string achievement_facebook_award = "ACHIEVEMENT_ID_FACEBOOK_AWARD"; //Facebook Award
	public const string achievement_destroyer = "ACHIEVEMENT_ID_DESTROYER"; //Destroyer
	public const string achievement_clear_map_award = "ACHIEVEMENT_ID_CLEAR_MAP_AWARD"; //Clear map Award
	public const string achievement_coin_collection = "ACHIEVEMENT_ID_COIN_COLLECTION"; //Coin collection
	public const string achievement_diamond_collection = "ACHIEVEMENT_ID_DIAMOND_COLLECTION"; //Diamond collection
	public const string achievement_time_control = "ACHIEVEMENT_ID_TIME_CONTROL"; //Time control
	public const string achievement_open_box = "ACHIEVEMENT_ID_OPEN_BOX"; //Open Box
	public const string achievement_killer = "ACHIEVEMENT_ID_KILLER"; //Killer
	public const string achievement_pve_professional = "ACHIEVEMENT_ID_PVE_PROFESSIONAL"; //Pve professional
	public const string achievement_bomb_collection = "ACHIEVEMENT_ID_BOMB_COLLECTION"; //Bomb collection 
	public const string achievement_starlight = "ACHIEVEMENT_ID_STARLIGHT"; //Star light
	public const string achievement_first_mission = "ACHIEVEMENT_ID_FIRST_MISSION"; //First mission 
	/// <summary>
	/// Adding a key here is not enough on its own; the same value has to exist on the service as an
	/// achievement.
	/// </summary>
	public const string achievement_awesome_winner = "ACHIEVEMENT_ID_AWESOME_WINNER"; //awesome winner

}
