/*
 * Drives the hero star-upgrade panel: Open casts the inventory item, fills stats and costs through
 * SetInfoUpgrade and shows card progress, then ClickUpgradeHero either offers the coin shop or
 * sends UpgradeStarHero to the server. The reply arrives through callbackUpgradeStarHero, which is
 * subscribed only while the panel is enabled. On return code 0 the local profile, inventory and
 * lobby are updated, then UpgradeSuccess starts two coroutines that both report to
 * EffectUpgradeDone, and the second report redraws the panel at the new star. Star count,
 * requirements and bonuses live in fields between these steps, so Open must run before any click
 * or reply.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Fields below are assigned in the inspector; listStar needs at least five entries and
/// effectNumber at least six, since the loops and the animation index them directly.
/// </summary>
public class UpgradeHero : MonoBehaviour
{
    public Text txtNameHero;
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
    public Text txtDescription;
    public Image iconCard;
    public Button btClose;
    public Button btUpgrate;
    public Text txtGoldUprage;
    public Image img_Progress;
    public Text txtProgress;
    public GameObject[] listStar;
    public Image img_Up;
    public Sprite spr_Progress_Info;
    public Sprite spr_Progress_Upgrade;
    public Sprite spr_Up_Info;
    public Sprite spr_Up_Upgrade;
    public GameObject effectCard;
    public GameObject[] effectNumber;

    /// <summary>
    /// Star count from the profile at the last SetInfoUpgrade; it keeps the pre-upgrade value
    /// during the success animation, which is why UpgradeSuccess lights listStar[starHero] as the
    /// new star.
    /// </summary>
    private int starHero;
    /// <summary>
    /// Gold and cards needed for the next star, filled by InfoHeroUprade; cardRequirement is 0 at
    /// the top tier and 1 when the hero has no star yet, and goldRequirement keeps its previous
    /// value in those two cases.
    /// </summary>
    private int goldRequirement;
    private int cardRequirement;
    /// <summary>
    /// Stat values at the next star; the success animation counts each label up to these.
    /// </summary>
    private int hpUpgradeValue;
    private int bombQuantityUpgradeValue;
    private int speedUpgradeValue;
    private int dameUpgradeValue;
    private int rangeUpgradeValue;
    private int delayUpgradeValue;

    /// <summary>
    /// Next-star minus current-star difference per stat; AnimUpgradeSuccess reduces these to zero,
    /// so they hold usable values for only one animation.
    /// </summary>
    private int hpBonus;
    private int bombQuantityBonus;
    private int speedBonus;
    private int dameBonus;
    private int rangeBonus;
    private int delayBonus;

    /// <summary>
    /// Count of finished coroutines out of the two started by UpgradeSuccess.
    /// </summary>
    private int countDone;
    /// <summary>
    /// Inventory entry shown by the panel, assigned in Open and read by every later step.
    /// </summary>
    private DataElementHeroCardInventory infoHero;

    /// <summary>
    /// Button listeners are added once here rather than on enable, so reactivating the panel does
    /// not stack duplicate handlers.
    /// </summary>
    void Start()
    {
        btUpgrate.onClick.AddListener(ClickUpgradeHero);
        btClose.onClick.AddListener(ClickClose);
    }

    /// <summary>
    /// Pairing += here with -= in OnDisable keeps exactly one subscription per activation and stops
    /// server replies from updating a hidden panel.
    /// </summary>
    void OnEnable()
    {
        GameManager.instance.gameConnector.callbackUpgradeStarHero += HandleCallBackUpgradeStar;
    }
    void OnDisable()
    {
        GameManager.instance.gameConnector.callbackUpgradeStarHero -= HandleCallBackUpgradeStar;
    }
    private void ClickUpgradeHero()
    {
        // goldRequirement is the value computed by the last SetInfoUpgrade; when it exceeds
        // current coins the player is offered the coin shop instead of a request.
        if (goldRequirement > GameManager.instance.data.profile.coin)
        {
            DialogBehaviour.Instance.ShowDialog(
               "MESSAGE"
               , "Not enough gold. Buy more?"
               , () =>
               {
                   SceneUIController.instance.OpenShopCoin();
               }
             );
        }
        else
        {
            // Nothing local changes here; stars, cards and coins are updated only when
            // HandleCallBackUpgradeStar receives the reply.
            GameManager.instance.gameConnector.requestServer.UpgradeStarHero(infoHero.idHero);
        }
    }

    public void ClickClose()
    {
        Tutorials.instance.EndTutUpgradeHero();
        gameObject.SetActive(false);
    }

    void HandleCallBackUpgradeStar(int returncode)
    {
        // Return code 0 means success; any other code leaves the profile untouched and only shows
        // a failure dialog.
        if (returncode == 0)
        {
            // CheckGA receives the pre-upgrade zero-based star index, so for a hero at two stars
            // it gets 1 and tracks the Star3 event.
            CheckGA(starHero - 1);
            SoundManager.instance.PlayFxSound("LevelUp");
            // Local data is brought in line with the server result: star count plus one, cards and
            // coins reduced by the requirements computed when the panel was filled.
            GameManager.instance.data.profile.UpdateStarHero(infoHero.idHero, starHero + 1);
            GameManager.instance.data.profile.UpdateHeroCard(infoHero.idHero, -cardRequirement);
            GameManager.instance.data.profile.coin -= goldRequirement;

            // The inventory list and the card view are updated too, so card counts shown outside
            // this panel match the profile.
            SceneUIController.instance.dataInventory.UpdateHeroCardByIdHero(infoHero.idHero, -cardRequirement);
            infoHero.cardInventoryController.Updatelayout();
            SceneUIController.instance.lobbyController.SetCoin();
            Tutorials.instance.Step3TutUpgaradeHero(btClose.gameObject);
            SceneUIController.instance.lobbyController.SetNoteUpgrades();
            SceneUIController.instance.controllerInventory.functionController.LoadNotify();
            // Runs last so the animation still reads starHero and the bonus fields at their
            // pre-upgrade values.
            UpgradeSuccess();
        }
        else
        {
            DialogBehaviour.Instance.ShowDialog("MESSAGE", "Upgrade Failed!");
        }
    }

    public void Open(ItemInventory info, bool isUpgrade)
    {
        infoHero = (DataElementHeroCardInventory)info;

        // All five stars are cleared first; SetInfoUpgrade then lights the first starHero of them.
        for (int i = 0; i < 5; i++)
        {
            listStar[i].SetActive(false);
        }
        // isUpgrade selects between the upgrade view with next-star bonuses and a read-only info
        // view.
        btUpgrate.gameObject.SetActive(isUpgrade);
        SetInfoUpgrade(infoHero.idHero, isUpgrade, infoHero.id);
        // cardRequirement comes from the SetInfoUpgrade call above, so this must follow it.
        // Example: 7 cards with 10 required shows 7/10 and fills 0.7; 0 required shows MAX with a
        // full bar.
        if (cardRequirement <= 0)
        {
            txtProgress.text = "MAX";
            img_Progress.fillAmount = 1;
        }
        else
        {
            txtProgress.text = infoHero.quantity + "/" + cardRequirement;
            img_Progress.fillAmount = infoHero.quantity / (float)cardRequirement;
        }
        gameObject.SetActive(true);
        // The tutorial step points at the upgrade button here and at the close button after a
        // successful upgrade.
        Tutorials.instance.Step3TutUpgaradeHero(btUpgrate.gameObject);
    }

    public void SetInfoUpgrade(int idHero, bool isUpgrade, int idCard)
    {
        // starHero is a count of stars; the cases below pass starHero - 1 as the zero-based index
        // into the per-star stat arrays.
        starHero = GameManager.instance.data.profile.GetStarHero(idHero);
        for (int i = 0; i < 5; i++)
        {
            listStar[i].SetActive(i < starHero);
        }
        // idHero is cast to TypeHeroServer for the icon, and idCard indexes listProduct, whose
        // entry must be a ShopHeroCard for the cast to succeed.
        iconCard.sprite = GameManager.instance.data.GetIconHero((TypeHeroServer)idHero);
        ShopHeroCard product = (ShopHeroCard)GameManager.instance.listProduct[idCard];
        // Each case hands its hero data to InfoHeroUprade and fills the localized description with
        // one skill value as its {0} argument; id 19 uses the description unformatted, and an id
        // with no case leaves stats and requirements from the previous call.
        switch (idHero)
        {
            case 13:
                InfoHeroUprade<CaptainAmerica>(GameManager.instance.data.infoCaptainAmerica, starHero - 1, isUpgrade);
                txtDescription.text = string.Format(Localization.Get(product.description), GameManager.instance.data.infoCaptainAmerica.skill.immuneTime);
                break;
            case 1:
                InfoHeroUprade<Default>(GameManager.instance.data.infoDefault, starHero - 1, isUpgrade);
                txtDescription.text = string.Format(Localization.Get(product.description), GameManager.instance.data.infoDefault.skill.duration);
                break;
            case 12:
                InfoHeroUprade<Hulk>(GameManager.instance.data.infoHulk, starHero - 1, isUpgrade);
                txtDescription.text = string.Format(Localization.Get(product.description), GameManager.instance.data.infoHulk.skill.duration);
                break;
            case 14:
                InfoHeroUprade<HumanTorch>(GameManager.instance.data.infoHumanTorch, starHero - 1, isUpgrade);
                txtDescription.text = string.Format(Localization.Get(product.description), GameManager.instance.data.infoHumanTorch.skill.duration);
                break;
            case 11:
                InfoHeroUprade<IronMan>(GameManager.instance.data.infoIronMan, starHero - 1, isUpgrade);
                txtDescription.text = string.Format(Localization.Get(product.description), GameManager.instance.data.infoIronMan.skill.duration);
                break;
            case 15:
                InfoHeroUprade<Wolverine>(GameManager.instance.data.infoWolverine, starHero - 1, isUpgrade);
                txtDescription.text = string.Format(Localization.Get(product.description), GameManager.instance.data.infoWolverine.skill.regen);
                break;
            case 16:
                InfoHeroUprade<WonderWoman>(GameManager.instance.data.infoWonderWoman, starHero - 1, isUpgrade);
                txtDescription.text = string.Format(Localization.Get(product.description), GameManager.instance.data.infoWonderWoman.skill.duration);
                break;
            case 17:
                InfoHeroUprade<SpiderMan>(GameManager.instance.data.infoSpiderMan, starHero - 1, isUpgrade);
                txtDescription.text = string.Format(Localization.Get(product.description), GameManager.instance.data.infoSpiderMan.skill.duration);
                break;
            case 18:
                InfoHeroUprade<Loki>(GameManager.instance.data.infoLoki, starHero - 1, isUpgrade);
                txtDescription.text = string.Format(Localization.Get(product.description), GameManager.instance.data.infoLoki.skill.gateTime);
                break;
            case 19:
                InfoHeroUprade<Hawkeyes>(GameManager.instance.data.infoHawkeyes, starHero - 1, isUpgrade);
                txtDescription.text = Localization.Get(product.description);
                break;
        }

        // The cost turns red when it exceeds the player's coins, the same test ClickUpgradeHero
        // applies.
        txtGoldUprage.text = goldRequirement.ToString();
        if (goldRequirement > GameManager.instance.data.profile.coin)
        {
            txtGoldUprage.color = Color.red;
        }
        else
        {
            txtGoldUprage.color = Color.white;
        }
    }

    /// <summary>
    /// Works for any HeroBase&lt;T&gt;, whose stat and cost arrays are indexed by zero-based star.
    /// </summary>
    void InfoHeroUprade<T>(HeroBase<T> infoHero, int star, bool isUpgrade)
    {
        // A negative index (no star yet) is shown as index 0 with one card required; indices 0 to
        // 3 read the next tier's costs at star + 1; index 4 and above is the top tier with no
        // cards required. Example: star 1 reads gold_require_upgrade_star[2] and
        // card_require_upgrade[2].
        if (star < 0)
        {
            star = 0;
            cardRequirement = 1;
        }
        else if (star < 4)
        {
            goldRequirement = infoHero.gold_require_upgrade_star[star + 1];
            cardRequirement = infoHero.card_require_upgrade[star + 1];
        }
        else
        {
            cardRequirement = 0;
        }
        txtNameHero.text = infoHero.name;
        txtHp.text = infoHero.hp_upgrade[star].ToString();
        txtQuantityBomb.text = infoHero.bomb_quantity_default[star].ToString();
        // Speed is stored at ten times the shown value and integer division drops the remainder,
        // so 55 is shown as 5.
        txtSpeed.text = (infoHero.speed_default[star] / 10).ToString();
        txtDamage.text = infoHero.dmg_upgrade[star].ToString();
        txtRange.text = infoHero.bomb_radius_default[star].ToString();
        txtTimeDelay.text = infoHero.bomb_delay[star].ToString();
        // In upgrade mode each bonus is next tier minus current tier; a zero difference blanks the
        // label, otherwise it shows with a plus sign. Example: hp 120 then 150 gives hpBonus 30
        // and the label +30.
        if (isUpgrade)
        {
            hpUpgradeValue = infoHero.hp_upgrade[star + 1];
            bombQuantityUpgradeValue = infoHero.bomb_quantity_default[star + 1];
            speedUpgradeValue = infoHero.speed_default[star + 1];
            dameUpgradeValue = infoHero.dmg_upgrade[star + 1];
            rangeUpgradeValue = infoHero.bomb_radius_default[star + 1];
            delayUpgradeValue = infoHero.bomb_delay[star + 1];

            img_Up.sprite = spr_Up_Upgrade;
            img_Progress.sprite = spr_Progress_Upgrade;
            hpBonus = infoHero.hp_upgrade[star + 1] - infoHero.hp_upgrade[star];
            if (hpBonus == 0)
            {
                txtHpBonus.text = string.Empty;
            }
            else
            {
                txtHpBonus.text = "+" + hpBonus;
            }
            bombQuantityBonus = infoHero.bomb_quantity_default[star + 1] - infoHero.bomb_quantity_default[star];
            if (bombQuantityBonus == 0)
            {
                txtQuantityBombBonus.text = string.Empty;
            }
            else
            {
                txtQuantityBombBonus.text = "+" + bombQuantityBonus;
            }
            speedBonus = (infoHero.speed_default[star + 1] - infoHero.speed_default[star]);
            if (speedBonus == 0)
            {
                txtSpeedBonus.text = string.Empty;
            }
            else
            {
                // The label is divided by 10 like the speed stat, while speedBonus itself keeps
                // the stored scale.
                txtSpeedBonus.text = "+" + speedBonus / 10;
            }
            dameBonus = infoHero.dmg_upgrade[star + 1] - infoHero.dmg_upgrade[star];
            if (dameBonus == 0)
            {
                txtDamageBonus.text = string.Empty;
            }
            else
            {
                txtDamageBonus.text = "+" + dameBonus;
            }
            rangeBonus = infoHero.bomb_radius_default[star + 1] - infoHero.bomb_radius_default[star];
            if (rangeBonus == 0)
            {
                txtRangeBonus.text = string.Empty;
            }
            else
            {
                txtRangeBonus.text = "+" + rangeBonus;
            }
            delayBonus = infoHero.bomb_delay[star + 1] - infoHero.bomb_delay[star];
            if (delayBonus == 0)
            {
                txtTimeDelayBonus.text = string.Empty;
            }
            else
            {
                txtTimeDelayBonus.text = "+" + delayBonus;
            }
        }
        else
        {
            // Info mode blanks every bonus label and switches the progress and arrow sprites to
            // their info variants.
            txtHpBonus.text = string.Empty;
            txtQuantityBombBonus.text = string.Empty;
            txtSpeedBonus.text = string.Empty;
            txtDamageBonus.text = string.Empty;
            txtRangeBonus.text = string.Empty;
            txtTimeDelayBonus.text = string.Empty;
            img_Progress.sprite = spr_Progress_Info;
            img_Up.sprite = spr_Up_Info;
        }
    }
    /// <summary>
    /// Inspector context-menu action that replays the success path locally without a server
    /// request, analytics or tutorial step; Open must have run so infoHero is set.
    /// </summary>
    [ContextMenu("Test UPGRADE")]
    public void FakeUpgrade()
    {
        SoundManager.instance.PlayFxSound("LevelUp");
        GameManager.instance.data.profile.UpdateStarHero(infoHero.idHero, starHero + 1);
        GameManager.instance.data.profile.UpdateHeroCard(infoHero.idHero, -cardRequirement);
        GameManager.instance.data.profile.coin -= goldRequirement;
        SceneUIController.instance.dataInventory.UpdateHeroCardByIdHero(infoHero.idHero, -cardRequirement);
        infoHero.cardInventoryController.Updatelayout();
        SceneUIController.instance.lobbyController.SetCoin();
        SceneUIController.instance.lobbyController.SetNoteUpgrades();
        UpgradeSuccess();
    }

    /// <summary>
    /// Reopens the panel in upgrade mode with the cached infoHero, resetting the view before a test
    /// animation.
    /// </summary>
    [ContextMenu("SETUP")]
    public void TESTANIM()
    {
        Open(infoHero, true);
    }
    void UpgradeSuccess()
    {
        // countDone is reset before the two coroutines start, since EffectUpgradeDone redraws the
        // panel when the count reaches 2.
        countDone = 0;
        StartCoroutine(AnimUpgradeSuccess());
        StartCoroutine(AnimUpgradeProgressBar());
        // starHero still holds the old count, so this index is the star just earned; at 2 stars
        // listStar[2], the third, is shown and its animator played.
        listStar[starHero].SetActive(true);
        listStar[starHero].GetComponent<Animator>().Play(0);
    }

    void EffectUpgradeDone()
    {
        // Called once at the end of each coroutine; the first call only counts.
        countDone++;
        if (countDone == 2)
        {
            // After the upgrade the button is hidden at the maximum star or when held cards are
            // fewer than needed, and SetInfoUpgrade then redraws stats and requirements for the
            // new star.
            var isMaxStar = infoHero.GetStarHeroes() >= Config.MAX_LEVEL_HERO_CARD;
            var hideButtonUpgrade = isMaxStar || (infoHero.quantity < infoHero.GetQuantityUpgrades());
            btUpgrate.gameObject.SetActive(!hideButtonUpgrade);
            SetInfoUpgrade(infoHero.idHero, !hideButtonUpgrade, infoHero.id);
            // Same progress display as in Open, now using the new tier's card requirement.
            if (cardRequirement <= 0)
            {
                txtProgress.text = "MAX";
                img_Progress.fillAmount = 1;
            }
            else
            {
                txtProgress.text = infoHero.quantity + "/" + cardRequirement;
                img_Progress.fillAmount = infoHero.quantity / (float)cardRequirement;
            }
        }
    }
    public void HideTextBonus()
    {
        txtDamageBonus.text = string.Empty;
        txtHpBonus.text = string.Empty;
        txtQuantityBombBonus.text = string.Empty;
        txtSpeedBonus.text = string.Empty;
        txtRangeBonus.text = string.Empty;
        txtTimeDelayBonus.text = string.Empty;
    }
    IEnumerator AnimUpgradeSuccess()
    {
        // Bonus labels are cleared and the button hidden while the stat labels count up.
        HideTextBonus();
        btUpgrate.gameObject.SetActive(false);
        Animator animHp = txtHp.GetComponent<Animator>();
        Animator animBombQuantity = txtQuantityBomb.GetComponent<Animator>();
        Animator animSpeed = txtSpeed.GetComponent<Animator>();
        Animator animDamage = txtDamage.GetComponent<Animator>();
        Animator animRange = txtRange.GetComponent<Animator>();
        Animator animDelay = txtTimeDelay.GetComponent<Animator>();
        // Each stat advances by one per tick when its bonus is under 10, otherwise by a tenth of
        // it. Example: hpBonus 25 steps by 2, giving 23, 21, down to 1, then 0 after clamping, 13
        // ticks in all.
        int hpChange = hpBonus < 10 ? 1 : hpBonus / 10;
        int bombQuantityChange = bombQuantityBonus < 10 ? 1 : bombQuantityBonus / 10;
        int speedChange = speedBonus < 10 ? 1 : speedBonus / 10;
        int dameChange = dameBonus < 10 ? 1 : dameBonus / 10;
        int rangeChange = rangeBonus < 10 ? 1 : rangeBonus / 10;
        int delayChange = delayBonus < 10 ? 1 : delayBonus / 10;
        effectCard.SetActive(true);

        // Each 0.1 s pass moves every stat with bonus left, clamps it at 0 and shows upgrade value
        // minus remaining bonus, so the label ends exactly at the next-star value; a pass with
        // nothing left ends the loop after a further 0.5 s.
        while (true)
        {
            bool isDone = true;

            if (hpBonus > 0)
            {
                isDone = false;
                hpBonus -= hpChange;
                if (hpBonus < 0)
                {
                    hpBonus = 0;
                }
                animHp.Play(0);
                // Turning the effect off and on again re-triggers it on every tick.
                effectNumber[0].SetActive(false);
                effectNumber[0].SetActive(true);
                txtHp.text = (hpUpgradeValue - hpBonus).ToString();
            }
            else
            {
                effectNumber[0].SetActive(false);
            }

            if (bombQuantityBonus > 0)
            {
                isDone = false;
                bombQuantityBonus -= bombQuantityChange;
                if (bombQuantityBonus < 0)
                {
                    bombQuantityBonus = 0;
                }
                animBombQuantity.Play(0);
                effectNumber[1].SetActive(false);
                effectNumber[1].SetActive(true);
                txtQuantityBomb.text = (bombQuantityUpgradeValue - bombQuantityBonus).ToString();
            }
            else
            {
                effectNumber[1].SetActive(false);
            }

            if (speedBonus > 0)
            {
                isDone = false;
                speedBonus -= speedChange;
                if (speedBonus < 0)
                {
                    speedBonus = 0;
                }
                animSpeed.Play(0);
                effectNumber[2].SetActive(false);
                effectNumber[2].SetActive(true);
                txtSpeed.text = (speedUpgradeValue - speedBonus).ToString();
            }
            else
            {
                effectNumber[2].SetActive(false);
            }

            if (dameBonus > 0)
            {
                isDone = false;
                dameBonus -= dameChange;
                if (dameBonus < 0)
                {
                    dameBonus = 0;
                }
                animDamage.Play(0);
                effectNumber[3].SetActive(false);
                effectNumber[3].SetActive(true);
                txtDamage.text = (dameUpgradeValue - dameBonus).ToString();
            }
            else
            {
                effectNumber[3].SetActive(false);
            }

            if (rangeBonus > 0)
            {
                isDone = false;
                rangeBonus -= rangeChange;
                if (rangeBonus < 0)
                {
                    rangeBonus = 0;
                }
                animRange.Play(0);
                effectNumber[4].SetActive(false);
                effectNumber[4].SetActive(true);
                txtRange.text = (rangeUpgradeValue - rangeBonus).ToString();
            }
            else
            {
                effectNumber[4].SetActive(false);
            }

            if (delayBonus > 0)
            {
                isDone = false;
                delayBonus -= delayChange;
                if (delayBonus < 0)
                {
                    delayBonus = 0;
                }
                animDelay.Play(0);
                effectNumber[5].SetActive(false);
                effectNumber[5].SetActive(true);
                txtTimeDelay.text = (delayUpgradeValue - delayBonus).ToString();
            }
            else
            {
                effectNumber[5].SetActive(false);
            }
            yield return new WaitForSeconds(0.1f);
            if (isDone)
            {
                yield return new WaitForSeconds(0.5f);
                break;
            }
        }
        // Reports to EffectUpgradeDone alongside the progress-bar coroutine.
        effectCard.SetActive(false);
        EffectUpgradeDone();
    }
    IEnumerator AnimUpgradeProgressBar()
    {
        // The bar counts from the full requirement down to 0, showing the cards being spent.
        // Example: 20 required steps by 2 from 18/20 to 0/20, ten 0.1 s ticks followed by a 0.5 s
        // pause.
        int count = cardRequirement;
        int change = cardRequirement < 10 ? 1 : cardRequirement / 10;
        Animator anim = txtProgress.GetComponent<Animator>();
        while (true)
        {
            count -= change;
            if (count < 0)
            {
                count = 0;
            }
            txtProgress.text = count + "/" + cardRequirement;
            img_Progress.fillAmount = count / (float)cardRequirement;
            anim.Play(0);
            yield return new WaitForSeconds(0.1f);
            if (count <= 0)
            {
                yield return new WaitForSeconds(0.5f);
                break;
            }

        }
        EffectUpgradeDone();
    }

    /// <summary>
    /// Tracks one GAManager event per upgrade, named by hero id and new star count, which is star +
    /// 2 since star is the old zero-based index. Ids 1 and 11 to 15 track only star values 0 to 3;
    /// ids 16 to 19 build the name for any value.
    /// </summary>
    void CheckGA(int star)
    {
        if (infoHero.idHero == 1)
        {
            switch (star)
            {
                case 0:
                    GAManager.TrackEvent("Hero", "Default_Upgrade_Star2");
                    break;
                case 1:
                    GAManager.TrackEvent("Hero", "Default_Upgrade_Star3");
                    break;
                case 2:
                    GAManager.TrackEvent("Hero", "Default_Upgrade_Star4");
                    break;
                case 3:
                    GAManager.TrackEvent("Hero", "Default_Upgrade_Star5");
                    break;
            }
        }
        if (infoHero.idHero == 13)
        {

            switch (star)
            {
                case 0:
                    GAManager.TrackEvent("Hero", "Captain_Upgrade_Star2");
                    break;
                case 1:
                    GAManager.TrackEvent("Hero", "Captain_Upgrade_Star3");
                    break;
                case 2:
                    GAManager.TrackEvent("Hero", "Captain_Upgrade_Star4");
                    break;
                case 3:
                    GAManager.TrackEvent("Hero", "Captain_Upgrade_Star5");
                    break;
            }
        }

        if (infoHero.idHero == 11)
        {

            switch (star)
            {
                case 0:
                    GAManager.TrackEvent("Hero", "Iron_Upgrade_Star2");
                    break;
                case 1:
                    GAManager.TrackEvent("Hero", "Iron_Upgrade_Star3");
                    break;
                case 2:
                    GAManager.TrackEvent("Hero", "Iron_Upgrade_Star4");
                    break;
                case 3:
                    GAManager.TrackEvent("Hero", "Iron_Upgrade_Star5");
                    break;
            }
        }

        if (infoHero.idHero == 14)
        {

            switch (star)
            {
                case 0:
                    GAManager.TrackEvent("Hero", "Human_Upgrade_Star2");
                    break;
                case 1:
                    GAManager.TrackEvent("Hero", "Human_Upgrade_Star3");
                    break;
                case 2:
                    GAManager.TrackEvent("Hero", "Human_Upgrade_Star4");
                    break;
                case 3:
                    GAManager.TrackEvent("Hero", "Human_Upgrade_Star5");
                    break;
            }
        }

        if (infoHero.idHero == 12)
        {

            switch (star)
            {
                case 0:
                    GAManager.TrackEvent("Hero", "Hulk_Upgrade_Star2");
                    break;
                case 1:
                    GAManager.TrackEvent("Hero", "Hulk_Upgrade_Star3");
                    break;
                case 2:
                    GAManager.TrackEvent("Hero", "Hulk_Upgrade_Star4");
                    break;
                case 3:
                    GAManager.TrackEvent("Hero", "Hulk_Upgrade_Star5");
                    break;
            }
        }

        if (infoHero.idHero == 15)
        {

            switch (star)
            {
                case 0:
                    GAManager.TrackEvent("Hero", "Wolve_Upgrade_Star2");
                    break;
                case 1:
                    GAManager.TrackEvent("Hero", "Wolve_Upgrade_Star3");
                    break;
                case 2:
                    GAManager.TrackEvent("Hero", "Wolve_Upgrade_Star4");
                    break;
                case 3:
                    GAManager.TrackEvent("Hero", "Wolve_Upgrade_Star5");
                    break;
            }
        }
        if (infoHero.idHero == 16)
        {
            GAManager.TrackEvent("Hero", "WonderWoman_Upgrade_Star" + (star + 2));
        }
        if (infoHero.idHero == 17)
        {
            GAManager.TrackEvent("Hero", "Spider_Upgrade_Star" + (star + 2));
        }
        if (infoHero.idHero == 18)
        {
            GAManager.TrackEvent("Hero", "Loki_Upgrade_Star" + (star + 2));
        }
        if (infoHero.idHero == 19)
        {
            GAManager.TrackEvent("Hero", "Hawkeye_Upgrade_Star" + (star + 2));
        }
    }
}
