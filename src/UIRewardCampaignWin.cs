/*
 * Runs the campaign victory screen. SetInfo credits the server's rewards to the profile, while
 * SetInfoTutorial credits nothing. Both build one hidden summary card per reward under panelGift
 * and lay the cards out in a row. Each tap then reveals the next reward on a single shared card
 * while a chest animation plays: items in server order, then the diamond card. Once the chest is
 * empty a rewarded ad is offered; its callback adds or merges a bonus card, and the next tap
 * reveals it. A last tap hides the chest and ShowGift shows every summary card before the
 * navigation buttons, so SetInfo must run before the first tap, since the tap handler, chest
 * coroutine and ad callback share its counters and flags.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class UIRewardCampaignWin : MonoBehaviour
{
    /// <summary>
    /// Shared result widgets: level texts, exp bar, chest, counter and reward totals. Its
    /// prefabCardReward is the one card object that every tap restyles to show a reveal.
    /// </summary>
    public UIRewardCampaign uiReward;
    public GameObject panelInfoReward;
    /// <summary>
    /// Fixed sprites for diamond and coin rewards, used on both the summary cards and the reveal
    /// card.
    /// </summary>
    public Sprite spr_CardDiamond;
    public Sprite spr_CardCoin;
    /// <summary>
    /// Covers the screen; each click goes to RecieveGift, which decides what the tap does.
    /// </summary>
    public Button btTapToScreen;
    /// <summary>
    /// Hidden by Start and shown only once the chest has no cards left to open.
    /// </summary>
    public Button btWatchVideo;
    public GameObject panelShowVideo;
    public GameObject panelButton;
    /// <summary>
    /// Parent of the summary cards. SortGift places them in one row centred on its origin.
    /// </summary>
    public Transform panelGift;
    public GameObject star;
    public Animator animatorStar;
    /// <summary>
    /// Template for each summary card. Every instance is read through its ElementCardResult
    /// component.
    /// </summary>
    public GameObject prefabElementCardResult;
    /// <summary>
    /// Receives the "isOpenChest" trigger from IEOpenChest on every chest opening.
    /// </summary>
    public Animator animationBox;
    public GameObject btHome;
    public GameObject btReplay;
    public GameObject btChooseMap;

    /// <summary>
    /// Item cards not yet revealed. It starts at the server list count and drops by one per item
    /// reveal, so a value of 0 moves taps on to the diamond or summary branch.
    /// </summary>
    private int numGift;
    /// <summary>
    /// Item cards plus the diamond card still hidden. It drives the chest counter text and decides
    /// when the ad button appears.
    /// </summary>
    private int numGift_Diamond;
    /// <summary>
    /// Index into campaignCompleteInbound.listGift of the next item to reveal. It also advances on
    /// the diamond reveal, after which nothing reads it.
    /// </summary>
    private int tmpNumGift;
    /// <summary>
    /// True while a chest opening is running, for 0.5 s. Taps inside that window reveal nothing
    /// new.
    /// </summary>
    private bool isRecievingGift = false;
    /// <summary>
    /// Fill ratio left by the latest GetProgressHero call, which SetInfoGift reads right after
    /// calling it.
    /// </summary>
    private float progressCollectCard = 1.0f;
    /// <summary>
    /// expCurrent and expNext feed the experience bar through SetBarExp.
    /// </summary>
    private int expCurrent;
    private int expNext;
    /// <summary>
    /// Set only by SetInfoTutorial: the experience that fills the current level and the overflow
    /// past it.
    /// </summary>
    private int newExp;
    private int newExp2;
    private bool isStartUpExp = false;
    private bool isExpContinue = false;
    /// <summary>
    /// Summary cards in build order: items, then the diamond card, then any separate ad bonus card.
    /// SortGift and ShowGift walk it by index.
    /// </summary>
    private List<ElementCardResult> listGift;
    /// <summary>
    /// Set when the ad reward arrives. While isRewardWatchVideo is still false, the next tap
    /// reveals the bonus instead of chest cards.
    /// </summary>
    private bool isWatchedVideo = false;
    /// <summary>
    /// Set by IEOpenChest after the bonus reveal's opening ends, which closes the bonus phase for
    /// good.
    /// </summary>
    private bool isRewardWatchVideo = false;
    /// <summary>
    /// Index in listGift of the card holding the ad bonus, either a merged existing card or the new
    /// last one. It stays -1 until the ad callback runs.
    /// </summary>
    private int indexGiftBonus = -1;
    /// <summary>
    /// Amount from the ad reward. The reveal card shows this amount, not a merged card's new total.
    /// </summary>
    private int quantityBonus;
    /// <summary>
    /// Server result kept so later taps can read item ids, quantities and the diamond count.
    /// </summary>
    private CampaignCompleteInbound campaignCompleteInbound;

    /// <summary>
    /// Plays the chest animation and holds isRecievingGift for half a second. If a watched ad's
    /// bonus was still pending, the end of this opening marks it delivered, so the following tap
    /// moves on to the normal branches.
    /// </summary>
    private IEnumerator IEOpenChest()
    {
        isRecievingGift = true;
        animationBox.SetTrigger("isOpenChest");
        yield return new WaitForSeconds(0.5f);
        isRecievingGift = false;
        if (isWatchedVideo && !isRewardWatchVideo)
        {
            isRewardWatchVideo = true;
        }
    }

    /// <summary>
    /// Waits 0.3 s, plays the counting sound, enables the star object and fires the trigger for 1,
    /// 2 or 3 stars. Any other count shows the object but fires no trigger.
    /// </summary>
    private IEnumerator ShowStar()
    {
        yield return new WaitForSeconds(0.3f);
        SoundManager.instance.PlayFxSoundShop("CountingStar", false);
        star.SetActive(true);
        switch (MainManage.instance.statisticDataIngame.star)
        {
            case 1:
                animatorStar.SetTrigger("star1");
                break;
            case 2:
                animatorStar.SetTrigger("star2");
                break;
            case 3:
                animatorStar.SetTrigger("star3");
                break;
        }
    }

    /// <summary>
    /// Plays the victory sound and wires the buttons. Every screen tap passes the same shared
    /// reveal card to RecieveGift.
    /// </summary>
    private void Start()
    {
        SoundManager.instance.PlayFxSound("Victory", false);
        btTapToScreen.onClick.AddListener(() =>
        {
            RecieveGift(uiReward.prefabCardReward);
        });
        btWatchVideo.gameObject.SetActive(false);
        panelShowVideo.SetActive(false);
        btWatchVideo.onClick.AddListener(WatchVideoReward);
        // This is an assignment, not an added listener, so it replaces any callback already set on
        // the connector.
        GameManager.instance.gameConnector.callbackGetRewardAdsCampaign = CallBackRewardAds;
    }

    private void Update()
    {
    }
    /// <summary>
    /// Fills the screen from a normal campaign result. Rewards reach the profile here, before any
    /// card is revealed, so the later taps only change what is displayed.
    /// </summary>
    public void SetInfo(CampaignCompleteInbound inbound)
    {
        // In the tutorial scene the home, replay and map buttons are hidden.
        if(GameManager.instance.isSceneTutorial)
        {
            btHome.SetActive(false);
            btReplay.SetActive(false);
            btChooseMap.SetActive(false);
        }
        // The label is "Map_0" plus the 1-based map number. For example, levelCamp 2 gives
        // "Map_03".
        GAManager.TrackEvent("CampaignWins", "Map_0" + (GameManager.instance.levelCamp + 1) + "_UserWin");
        campaignCompleteInbound = inbound;

        TrackingGA();
        uiReward.txtLevel.text = GameManager.instance.data.profile.level.ToString();
        uiReward.txtLevelMap.text = (GameManager.instance.levelCamp + 1).ToString();

        // numGift counts item rewards only. numGift_Diamond gains one more below if diamonds were
        // won.
        numGift = inbound.listGift.Count;
        numGift_Diamond = numGift;
        listGift = new List<ElementCardResult>();

        for (int i = 0; i < numGift; i++)
        {
            // An item already in the profile has its quantity raised; a new one is added.
            if (GameManager.instance.data.profile.CheckContainItem(inbound.listGift[i].id))
            {
                GameManager.instance.data.profile.UpdateItemHero(inbound.listGift[i].id, inbound.listGift[i].quantity);
            }
            else
            {
                GameManager.instance.data.profile.AddItemHero(inbound.listGift[i].id, inbound.listGift[i].quantity);
            }
            var cardReward = Instantiate(prefabElementCardResult);
            var elementCardResult = cardReward.GetComponent<ElementCardResult>();
            elementCardResult.type = TypeReward.ITEM;
            elementCardResult.id = inbound.listGift[i].id;
            elementCardResult.quantity = inbound.listGift[i].quantity;
            // Passing false keeps the prefab's local layout under panelGift. The card stays hidden
            // until ShowGift.
            cardReward.transform.SetParent(panelGift, false);
            cardReward.SetActive(false);
            listGift.Add(elementCardResult);
            SetInfoGift(elementCardResult);

        }
        // The diamond card is appended after all items, so its index in listGift equals numGift.
        if (inbound.diamond > 0)
        {
            var cardReward = Instantiate(prefabElementCardResult);
            var elementCardResult = cardReward.GetComponent<ElementCardResult>();
            elementCardResult.type = TypeReward.DIAMOND;
            elementCardResult.quantity = inbound.diamond;
            elementCardResult.txtQuantity.text = "x" + inbound.diamond;
            elementCardResult.g_Progress.SetActive(false);
            elementCardResult.icon.sprite = spr_CardDiamond;
            elementCardResult.ReseFX();
            elementCardResult.fxPowerupCard[2].SetActive(true);
            numGift_Diamond += 1;
            cardReward.transform.SetParent(panelGift, false);
            cardReward.SetActive(false);
            listGift.Add(elementCardResult);
            // Diamonds are credited at once, like the items above.
            GameManager.instance.data.profile.AddDiamond(inbound.diamond);
        }

        uiReward.txtQuantityCard.text = numGift_Diamond.ToString();
        uiReward.txtGold.text = inbound.coin.ToString();
        uiReward.txtExp.text = inbound.experience.ToString();

        // The bar compares profile experience with the requirement for the current level. Level n
        // reads entry n-1, so the level must be at least 1.
        expCurrent = GameManager.instance.data.profile.experience;
        expNext = GameManager.instance.data.profile.listExpRequimentLevelup[GameManager.instance.data.profile.level - 1];
        SetBarExp();

        // Nothing to open: skip the chest and show the navigation buttons at once.
        if (numGift_Diamond == 0)
        {
            uiReward.gift.SetActive(false);
            btTapToScreen.gameObject.SetActive(false);
            panelButton.SetActive(true);
        }
        else
        {
            // Here numGift_Diamond equals listGift.Count, so every card gets a position.
            SortGift(numGift_Diamond);
        }
    }
    /// <summary>
    /// Tutorial variant. It builds the same cards but credits nothing to the profile, forces each
    /// item quantity to 1 and sets neither card type nor id. It also shows fixed level, map and exp
    /// values.
    /// </summary>
    public void SetInfoTutorial(CampaignCompleteInbound inbound)
    {
        campaignCompleteInbound = inbound;

        uiReward.txtLevel.text = "1";
        uiReward.txtLevelMap.text = "1";

        numGift = inbound.listGift.Count;
        numGift_Diamond = numGift;
        listGift = new List<ElementCardResult>();

        for (int i = 0; i < numGift; i++)
        {
            
            var cardReward = Instantiate(prefabElementCardResult);
            var elementCardResult = cardReward.GetComponent<ElementCardResult>();
            cardReward.transform.SetParent(panelGift, false);
            elementCardResult.quantity = 1;
            cardReward.SetActive(false);
            listGift.Add(elementCardResult);
            SetInfoGift(elementCardResult);

        }
        if (inbound.diamond > 0)
        {
            var cardReward = Instantiate(prefabElementCardResult);
            var elementCardResult = cardReward.GetComponent<ElementCardResult>();
            elementCardResult.txtQuantity.text = "x" + inbound.diamond;
            elementCardResult.g_Progress.SetActive(false);
            elementCardResult.icon.sprite = spr_CardDiamond;
            elementCardResult.ReseFX();
            elementCardResult.fxPowerupCard[2].SetActive(true);
            numGift_Diamond += 1;
            cardReward.transform.SetParent(panelGift, false);
            cardReward.SetActive(false);
            listGift.Add(elementCardResult);
        }

        uiReward.txtQuantityCard.text = numGift_Diamond.ToString();
        uiReward.txtGold.text = inbound.coin.ToString();
        uiReward.txtExp.text = inbound.experience.ToString();

        // Fixed bar of 0/10.
        expCurrent = 0;
        expNext = 10;
        SetBarExp();
        // With expCurrent 0, this tests whether experience is at least 10. For example, 12 gives
        // newExp 10 and newExp2 2, while 7 takes the else branch and copies the profile
        // experience.
        if (expCurrent >= expNext - inbound.experience)
        {
            newExp = expNext;
            newExp2 = expCurrent + inbound.experience - newExp;
        }
        else
        {
            newExp = GameManager.instance.data.profile.experience;
            newExp2 = 0;
        }

        if (numGift_Diamond == 0)
        {
            uiReward.gift.SetActive(false);
            btTapToScreen.gameObject.SetActive(false);
            panelButton.SetActive(true);
        }
        else
        {
            SortGift(numGift_Diamond);
        }
    }

    /// <summary>
    /// Sends one star event for 1 to 3 stars, labelled like the win event. Other counts send
    /// nothing.
    /// </summary>
    public void TrackingGA()
    {
        switch (MainManage.instance.statisticDataIngame.star)
        {
            case 1:
                GAManager.TrackEvent("CampaignStars", "Map_0" + (GameManager.instance.levelCamp + 1) + "_1Star_Campaign");
                break;
            case 2:
                GAManager.TrackEvent("CampaignStars", "Map_0" + (GameManager.instance.levelCamp + 1) + "_2Star_Campaign");
                break;
            case 3:
                GAManager.TrackEvent("CampaignStars", "Map_0" + (GameManager.instance.levelCamp + 1) + "_3Star_Campaign");
                break;
        }
    }

    /// <summary>
    /// For example, 30 of 120 shows "30/120" with a fill of 0.25. The float cast keeps the ratio
    /// from truncating to 0.
    /// </summary>
    private void SetBarExp()
    {
        uiReward.txtProgress.text = expCurrent + "/" + expNext;
        uiReward.imgProgress.fillAmount = expCurrent / (float)expNext;
    }

    /// <summary>
    /// Handles one screen tap on the shared reveal card. It checks, in order: a pending ad bonus,
    /// then remaining items, then the diamond card, then the final summary. Each reveal hides the
    /// card, restyles it and enables it again.
    /// </summary>
    private void RecieveGift(ElementCardReward cardReward)
    {
        // Ignore taps while an ad is playing. WatchVideoReward sets this flag.
        if (GameManager.instance.isWatchingVideo)
        {
            return;
        }

        SoundManager.instance.PlayFxSound("Reward", false);
        if (panelInfoReward.activeInHierarchy)
            panelInfoReward.gameObject.SetActive(false);

        // Bonus phase. isRewardWatchVideo turns true only when IEOpenChest ends, so a tap inside
        // that half second enters this branch again.
        if (isWatchedVideo && !isRewardWatchVideo)
        {
            ElementCardResult card = listGift[indexGiftBonus];
            // The bonus was the only card left in the chest.
            uiReward.txtQuantityCard.text = "0";
            StartCoroutine(IEOpenChest());
            // Coin and diamond bonuses use fixed sprites. Item bonuses are styled from the product
            // table using the bonus card's id.
            if (card.type == TypeReward.COIN)
            {
                cardReward.gameObject.SetActive(false);
                cardReward.ReseFX();
                cardReward.iconCard.sprite = spr_CardCoin;
                cardReward.txtNameCard.text = "Coin";
                cardReward.txtQuantityCard.text = "x" + quantityBonus;
                cardReward.g_Progress.SetActive(false);
                cardReward.txtTypeCard.text = "Special";
                cardReward.fxPowerupCard[2].SetActive(true);
                cardReward.gameObject.SetActive(true);
            }
            else if (card.type == TypeReward.DIAMOND)
            {
                cardReward.gameObject.SetActive(false);
                cardReward.ReseFX();
                cardReward.iconCard.sprite = spr_CardDiamond;
                cardReward.txtNameCard.text = "Diamond";
                cardReward.txtQuantityCard.text = "x" + quantityBonus;
                cardReward.g_Progress.SetActive(false);
                cardReward.txtTypeCard.text = "Special";
                cardReward.fxPowerupCard[2].SetActive(true);
                cardReward.gameObject.SetActive(true);
            }
            else
            {
                cardReward.gameObject.SetActive(false);
                // The three groups mirror SetInfoGift but fill the large reveal card, showing
                // quantityBonus as the amount.
                BaseShop shopData = GameManager.instance.listProduct[card.id];
                switch (shopData.group)
                {
                    case TypeProduct.Hero:
                        {
                            ShopHeroCard shopDataSub = (ShopHeroCard)shopData;

                            cardReward.iconCard.sprite = GameManager.instance.data.GetIconHero((TypeHeroServer)shopDataSub.heroId);
                            cardReward.txtNameCard.text = Localization.Get(shopDataSub.name);
                            cardReward.txtQuantityCard.text = "x" + quantityBonus;
                            cardReward.g_Progress.SetActive(true);
                            cardReward.txtProgress.text = GetProgressHero(shopDataSub.heroId);
                            cardReward.txtTypeCard.text = "Hero Card";
                            cardReward.fxHeroCard.SetActive(true);

                            break;
                        }
                    case TypeProduct.PowerUpCard:
                        {
                            ShopPowerUpCard shopDataSub = (ShopPowerUpCard)shopData;
                            cardReward.iconCard.sprite = GameManager.instance.data.listIconPowerUpcard[ConvertId.Powerup(shopData._id)];
                            cardReward.txtNameCard.text = Localization.Get(shopDataSub.name);
                            cardReward.txtQuantityCard.text = "x" + quantityBonus;
                            cardReward.g_Progress.SetActive(false);
                            // Common and Rare pick effects 0 and 1. Every other quality uses
                            // effect 2 and is labelled Mythical.
                            if (shopDataSub.type == (int)TypeQuality.Common)
                            {
                                cardReward.fxPowerupCard[0].SetActive(true);
                                cardReward.txtTypeCard.text = "Common";
                            }
                            else if (shopDataSub.type == (int)TypeQuality.Rare)
                            {
                                cardReward.fxPowerupCard[1].SetActive(true);
                                cardReward.txtTypeCard.text = "Rare";
                            }
                            else
                            {
                                cardReward.fxPowerupCard[2].SetActive(true);
                                cardReward.txtTypeCard.text = "Mythical";
                            }
                            break;
                        }
                    case TypeProduct.ItemCard:
                        {
                            ShopItem shopDataSub = (ShopItem)shopData;
                            cardReward.iconCard.sprite = GameManager.instance.data.listIconItem[ConvertId.Item(shopData._id)];
                            cardReward.txtNameCard.text = Localization.Get(shopDataSub.name);
                            cardReward.txtQuantityCard.text = "x" + quantityBonus;
                            cardReward.g_Progress.SetActive(false);
                            cardReward.txtTypeCard.text = "Item Card";
                            cardReward.fxItemCard.SetActive(true);
                            break;
                        }
                }
                cardReward.gameObject.SetActive(true);
            }
        }
        else
        {
            // Item phase: reveals campaignCompleteInbound.listGift[tmpNumGift] and lowers both
            // counters.
            if (numGift > 0)
            {
                // Blocked while the previous chest is still opening. The ad check below runs
                // either way.
                if (!isRecievingGift)
                {
                    isRecievingGift = true;
                    cardReward.gameObject.SetActive(false);
                    StartCoroutine(IEOpenChest());
                    numGift--;
                    numGift_Diamond--;
                    uiReward.txtQuantityCard.text = numGift_Diamond.ToString();
                    cardReward.ReseFX();
                    // The offline tutorial shows a fixed item card instead of looking up the
                    // product.
                    if (GameManager.instance.isSceneTutorialOffline)
                    {
                        cardReward.iconCard.sprite = GameManager.instance.data.listIconItem[ConvertId.Item(18)];
                        cardReward.txtNameCard.text = "Bomb Timer";
                        cardReward.txtQuantityCard.text = ("x" + campaignCompleteInbound.listGift[tmpNumGift].quantity);
                        cardReward.g_Progress.SetActive(false);
                        cardReward.txtTypeCard.text = "Item Card";
                        cardReward.fxItemCard.SetActive(true);
                    }
                    else
                    {
                        BaseShop shopData = GameManager.instance.listProduct[campaignCompleteInbound.listGift[tmpNumGift].id];
                        switch (shopData.group)
                        {
                            case TypeProduct.Hero:
                                {
                                    ShopHeroCard shopDataSub = (ShopHeroCard)shopData;

                                    cardReward.iconCard.sprite = GameManager.instance.data.GetIconHero((TypeHeroServer)shopDataSub.heroId);
                                    cardReward.txtNameCard.text = Localization.Get(shopDataSub.name);
                                    cardReward.txtQuantityCard.text = ("x" + campaignCompleteInbound.listGift[tmpNumGift].quantity);
                                    cardReward.g_Progress.SetActive(true);
                                    // The hero's card progress is read from the profile at reveal
                                    // time, which already includes this reward.
                                    cardReward.txtProgress.text = GetProgressHero(shopDataSub.heroId);
                                    cardReward.txtTypeCard.text = "Hero Card";
                                    cardReward.fxHeroCard.SetActive(true);

                                    break;
                                }
                            case TypeProduct.PowerUpCard:
                                {
                                    ShopPowerUpCard shopDataSub = (ShopPowerUpCard)shopData;
                                    cardReward.iconCard.sprite = GameManager.instance.data.listIconPowerUpcard[ConvertId.Powerup(shopData._id)];
                                    cardReward.txtNameCard.text = Localization.Get(shopDataSub.name);
                                    cardReward.txtQuantityCard.text = ("x" + campaignCompleteInbound.listGift[tmpNumGift].quantity);
                                    cardReward.g_Progress.SetActive(false);
                                    if (shopDataSub.type == (int)TypeQuality.Common)
                                    {
                                        cardReward.fxPowerupCard[0].SetActive(true);
                                        cardReward.txtTypeCard.text = "Common";
                                    }
                                    else if (shopDataSub.type == (int)TypeQuality.Rare)
                                    {
                                        cardReward.fxPowerupCard[1].SetActive(true);
                                        cardReward.txtTypeCard.text = "Rare";
                                    }
                                    else
                                    {
                                        cardReward.fxPowerupCard[2].SetActive(true);
                                        cardReward.txtTypeCard.text = "Mythical";
                                    }
                                    break;
                                }
                            case TypeProduct.ItemCard:
                                {
                                    ShopItem shopDataSub = (ShopItem)shopData;
                                    cardReward.iconCard.sprite = GameManager.instance.data.listIconItem[ConvertId.Item(shopData._id)];
                                    cardReward.txtNameCard.text = Localization.Get(shopDataSub.name);
                                    cardReward.txtQuantityCard.text = ("x" + campaignCompleteInbound.listGift[tmpNumGift].quantity);
                                    cardReward.g_Progress.SetActive(false);
                                    cardReward.txtTypeCard.text = "Item Card";
                                    cardReward.fxItemCard.SetActive(true);
                                    break;
                                }
                        }
                    }

                    // Advance only after styling, so the next tap reads the following gift.
                    tmpNumGift += 1;
                    cardReward.gameObject.SetActive(true);
                }
                // With no diamond card, revealing the last item is when the ad is offered. The
                // offline tutorial never offers it.
                if (numGift_Diamond == 0 && !GameManager.instance.isSceneTutorialOffline)
                {
                    btWatchVideo.gameObject.SetActive(true);
                    panelShowVideo.SetActive(true);
                }
            }
            else if(numGift_Diamond > 0 && !isRecievingGift)
            {
                // Diamond phase: items are done and only the diamond card remains, so the ad is
                // offered as the diamond is revealed.
                btWatchVideo.gameObject.SetActive(true);
                panelShowVideo.SetActive(true);
                isRecievingGift = true;
                cardReward.gameObject.SetActive(false);
                StartCoroutine(IEOpenChest());
                numGift_Diamond--;
                cardReward.ReseFX();
                // The counter drops to 0 because the diamond is always the last chest card.
                uiReward.txtQuantityCard.text = "0";
                cardReward.iconCard.sprite = spr_CardDiamond;
                cardReward.txtNameCard.text = "Diamond";
                cardReward.txtQuantityCard.text = ("x" + campaignCompleteInbound.diamond);
                cardReward.g_Progress.SetActive(false);
                print(cardReward.g_Progress.activeInHierarchy + " wtf");
                cardReward.txtTypeCard.text = "Special";
                cardReward.fxPowerupCard[2].SetActive(true);

                tmpNumGift += 1;
                cardReward.gameObject.SetActive(true);
            }
            else
            {
                // Summary phase: the chest is empty and no bonus is pending. Once the last opening
                // has finished, a tap hides the chest controls and lists every card.
                if (!isRecievingGift)
                {
                    btWatchVideo.gameObject.SetActive(false);
                    cardReward.gameObject.SetActive(false);
                    uiReward.gift.SetActive(false);
                    panelShowVideo.SetActive(false);
                    btTapToScreen.gameObject.SetActive(false);
                    StartCoroutine(ShowGift());
                }
            }
        }
    }
    /// <summary>
    /// Shows the screen and starts the star animation. SetActive comes first because a coroutine
    /// cannot start on an inactive GameObject.
    /// </summary>
    public void Active()
    {
        gameObject.SetActive(true);
        isStartUpExp = true;
        StartCoroutine(ShowStar());
    }
    /// <summary>
    /// Builds "owned/needed" card text for a hero. A hero not yet owned needs 1 and returns at
    /// once. A five-star hero shows 0 needed with a fill of 1. Otherwise the need is that hero's
    /// card_require_upgrade entry at the current star count, and the ratio goes to
    /// progressCollectCard. For example, 5 cards against an entry of 20 gives "5/20" and 0.25.
    /// </summary>
    private string GetProgressHero(int idHero)
    {
        string progress = string.Empty;
        int star = 0;
        if (!GameManager.instance.data.profile.CheckContainHero(idHero))
        {
            progress = GameManager.instance.data.profile.GetNumberHeroCard(idHero) + "/" + 1;
            return progress;
        }
        else
        {
            star = GameManager.instance.data.profile.GetStarHero(idHero);
            if (star == (int)StarHero.FIVE)
            {
                progress = GameManager.instance.data.profile.GetNumberHeroCard(idHero) + "/" + 0;
                progressCollectCard = 1.0f;
                return progress;
            }
        }
        // Each case reads the same two values from that hero's data table. An id with no case
        // returns an empty string.
        switch ((TypeHeroServer)idHero)
        {
            case TypeHeroServer.DEFAULT:
                {
                    progress = GameManager.instance.data.profile.GetNumberHeroCard(idHero) + "/" + (GameManager.instance.data.infoDefault.card_require_upgrade[star]);
                    progressCollectCard = GameManager.instance.data.profile.GetNumberHeroCard(idHero) / ((float)GameManager.instance.data.infoDefault.card_require_upgrade[star]);
                }
                break;
            case TypeHeroServer.CAPTAIN_AMERICA:
                {
                    progress = GameManager.instance.data.profile.GetNumberHeroCard(idHero) + "/" + (GameManager.instance.data.infoCaptainAmerica.card_require_upgrade[star]);
                    progressCollectCard = GameManager.instance.data.profile.GetNumberHeroCard(idHero) / ((float)GameManager.instance.data.infoCaptainAmerica.card_require_upgrade[star]);
                }
                break;
            case TypeHeroServer.HULK:
                {
                    progress = GameManager.instance.data.profile.GetNumberHeroCard(idHero) + "/" + (GameManager.instance.data.infoHulk.card_require_upgrade[star]);
                    progressCollectCard = GameManager.instance.data.profile.GetNumberHeroCard(idHero) / ((float)GameManager.instance.data.infoHulk.card_require_upgrade[star]);
                }
                break;
            case TypeHeroServer.HUMAN_TORCH:
                {
                    progress = GameManager.instance.data.profile.GetNumberHeroCard(idHero) + "/" + (GameManager.instance.data.infoHumanTorch.card_require_upgrade[star]);
                    progressCollectCard = GameManager.instance.data.profile.GetNumberHeroCard(idHero) / ((float)GameManager.instance.data.infoHumanTorch.card_require_upgrade[star]);
                }
                break;
            case TypeHeroServer.IRON_MAN:
                {
                    progress = GameManager.instance.data.profile.GetNumberHeroCard(idHero) + "/" + (GameManager.instance.data.infoIronMan.card_require_upgrade[star]);
                    progressCollectCard = GameManager.instance.data.profile.GetNumberHeroCard(idHero) / ((float)GameManager.instance.data.infoIronMan.card_require_upgrade[star]);
                }
                break;
            case TypeHeroServer.WOLVERINE:
                {
                    progress = GameManager.instance.data.profile.GetNumberHeroCard(idHero) + "/" + (GameManager.instance.data.infoWolverine.card_require_upgrade[star]);
                    progressCollectCard = GameManager.instance.data.profile.GetNumberHeroCard(idHero) / ((float)GameManager.instance.data.infoWolverine.card_require_upgrade[star]);
                }
                break;
            case TypeHeroServer.WONDERWOMAN:
                {
                    progress = GameManager.instance.data.profile.GetNumberHeroCard(idHero) + "/" + (GameManager.instance.data.infoWonderWoman.card_require_upgrade[star]);
                    progressCollectCard = GameManager.instance.data.profile.GetNumberHeroCard(idHero) / ((float)GameManager.instance.data.infoWonderWoman.card_require_upgrade[star]);
                }
                break;
            case TypeHeroServer.SPIDERMAN:
                {
                    progress = GameManager.instance.data.profile.GetNumberHeroCard(idHero) + "/" + (GameManager.instance.data.infoSpiderMan.card_require_upgrade[star]);
                    progressCollectCard = GameManager.instance.data.profile.GetNumberHeroCard(idHero) / ((float)GameManager.instance.data.infoSpiderMan.card_require_upgrade[star]);
                }
                break;
            case TypeHeroServer.LOKI:
                {
                    progress = GameManager.instance.data.profile.GetNumberHeroCard(idHero) + "/" + (GameManager.instance.data.infoLoki.card_require_upgrade[star]);
                    progressCollectCard = GameManager.instance.data.profile.GetNumberHeroCard(idHero) / ((float)GameManager.instance.data.infoLoki.card_require_upgrade[star]);
                }
                break;
            case TypeHeroServer.HAWKEYE:
                {
                    progress = GameManager.instance.data.profile.GetNumberHeroCard(idHero) + "/" + (GameManager.instance.data.infoHawkeyes.card_require_upgrade[star]);
                    progressCollectCard = GameManager.instance.data.profile.GetNumberHeroCard(idHero) / ((float)GameManager.instance.data.infoHawkeyes.card_require_upgrade[star]);
                }
                break;
        }
        return progress;
    }
    /// <summary>
    /// Styles a summary card from its id and quantity. ReseFX runs before one effect object is
    /// enabled for the card's group.
    /// </summary>
    private void SetInfoGift(ElementCardResult infoCard)
    {
        infoCard.ReseFX();
        // The offline tutorial uses one fixed item icon for every card.
        if (GameManager.instance.isSceneTutorialOffline)
        {
            infoCard.icon.sprite = GameManager.instance.data.listIconItem[ConvertId.Item(18)];
            infoCard.txtQuantity.text = "x" + infoCard.quantity;
            infoCard.g_Progress.SetActive(false);
            infoCard.fxItemCard.SetActive(true);
        }
        else
        {
            // The card's id must be a key of listProduct. Its group selects the icon list and the
            // effect.
            BaseShop shopData = GameManager.instance.listProduct[infoCard.id];
            switch (shopData.group)
            {
                case TypeProduct.Hero:
                    {
                        ShopHeroCard shopDataSub = (ShopHeroCard)shopData;
                        infoCard.icon.sprite = GameManager.instance.data.GetIconHero((TypeHeroServer)shopDataSub.heroId);
                        // GetProgressHero must run before the fill is read, because it sets
                        // progressCollectCard.
                        infoCard.txtProgress.text = GetProgressHero(shopDataSub.heroId);
                        infoCard.img_Progress.fillAmount = progressCollectCard;
                        infoCard.txtQuantity.text = "x" + infoCard.quantity;
                        infoCard.fxHeroCard.SetActive(true);

                        break;
                    }
                case TypeProduct.PowerUpCard:
                    {
                        ShopPowerUpCard shopDataSub = (ShopPowerUpCard)shopData;
                        infoCard.icon.sprite = GameManager.instance.data.listIconPowerUpcard[ConvertId.Powerup(shopData._id)];
                        infoCard.txtQuantity.text = "x" + infoCard.quantity;
                        infoCard.g_Progress.SetActive(false);
                        // Common, Rare and any other quality map to effects 0, 1 and 2.
                        if (shopDataSub.type == (int)TypeQuality.Common)
                        {
                            infoCard.fxPowerupCard[0].SetActive(true);
                        }
                        else if (shopDataSub.type == (int)TypeQuality.Rare)
                        {
                            infoCard.fxPowerupCard[1].SetActive(true);
                        }
                        else
                        {
                            infoCard.fxPowerupCard[2].SetActive(true);
                        }
                        break;
                    }
                case TypeProduct.ItemCard:
                    {
                        infoCard.icon.sprite = GameManager.instance.data.listIconItem[ConvertId.Item(shopData._id)];
                        infoCard.txtQuantity.text = "x" + infoCard.quantity;
                        infoCard.g_Progress.SetActive(false);
                        infoCard.fxItemCard.SetActive(true);
                        break;
                    }
            }
        }
    }
    /// <summary>
    /// Reveals each summary card half a second apart, in listGift order. Outside the offline
    /// tutorial, it then shows the navigation buttons and, after another half second, the rate
    /// popup. The offline tutorial instead calls GetHost before the loop.
    /// </summary>
    private IEnumerator ShowGift()
    {
        int size = listGift.Count;
        if (GameManager.instance.isSceneTutorialOffline)
        {
            GameManager.instance.gameConnector.GetHost();
        }
        for (int i = 0; i < size; i++)
        {
            listGift[i].gameObject.SetActive(true);
            yield return new WaitForSeconds(0.5f);
        }
        if (!GameManager.instance.isSceneTutorialOffline)
        {
            panelButton.SetActive(true);
            yield return new WaitForSeconds(0.5f);
            RateAppControl.instance.ShowLikePopup();
        }
    }
    /// <summary>
    /// Places the first size cards of listGift in one horizontal row centred on panelGift, 215
    /// units apart (185 plus 30); only x is set. numRow is 1 for an odd count, which puts the
    /// middle card at 0, and numCollum is the number of cards on each side. Size 3 puts cards 0, 1,
    /// 2 at -215, 0, 215. Size 4 has half 107.5 and puts cards 0 to 3 at -322.5, -107.5, 107.5,
    /// 322.5.
    /// </summary>
    private void SortGift(int size)
    {

        float spaceX = 185;
        float spaceY = 30;
        int numRow = size % 2;
        int numCollum = (size - numRow) / 2;
        float half = 0;
        Vector3 pos = Vector3.zero;
        if (numRow == 1)
        {
            listGift[numCollum].rec.localPosition = pos;
        }
        else
        {
            // With an even count no card sits at 0, so both sides start half a step out.
            half = (spaceX / 2) + (spaceY / 2);
        }
        // The left side fills from the centre outward, so lower indices end up further left.
        for (int i = 0; i < numCollum; i++)
        {
            pos.x = -1 * (half + ((i + numRow) * (spaceY + spaceX)));
            listGift[numCollum - 1 - i].rec.localPosition = pos;
        }
        // The right side starts after the middle card, if there is one.
        for (int i = 0; i < numCollum; i++)
        {
            pos.x = (half + ((i + numRow) * (spaceY + spaceX)));
            listGift[i + numCollum + numRow].rec.localPosition = pos;
        }
    }
    /// <summary>
    /// Shows the chest ad if one is loaded and sets isWatchingVideo so taps are ignored; the reward
    /// arrives later through CallBackRewardAds. Otherwise a dialog says no ad is available.
    /// </summary>
    private void WatchVideoReward()
    {
        if (AdsController.instance.IsOpenChestAdsLoaded())
        {
            AdsController.instance.typeRewardAds = TYPE_REWARD_ADS.REWARD_CAMPAIGN;
            AdsController.instance.ShowOpenChestAds();
            GameManager.instance.isWatchingVideo = true;
        }
        else
        {
            DialogBehaviour.Instance.ShowDialog("MESSAGE", "Sorry. No ads to display!");
        }
    }
    /// <summary>
    /// Handles the ad result; a null result changes nothing. Otherwise it hides the ad controls,
    /// sets the chest counter to one and arms the bonus phase. It then credits the profile and
    /// either appends a bonus card or, for diamonds and matching items, adds the amount to an
    /// existing card. Only an appended card causes a relayout and points indexGiftBonus at the last
    /// card.
    /// </summary>
    private void CallBackRewardAds(RoadMapAdsRewardInboud reward)
    {
        if (reward != null)
        {
            GAManager.TrackEvent("ADS", "Campaign_Openrewardchest");
            btWatchVideo.gameObject.SetActive(false);
            panelShowVideo.SetActive(false);
            quantityBonus = reward.reward.quantity;
            uiReward.txtQuantityCard.text = "1";
            // From here the next tap in RecieveGift reveals the bonus.
            isWatchedVideo = true;

            switch (reward.reward.type)
            {
                // Coin bonuses are never merged. SetInfo builds no coin card, so there is none to
                // merge with.
                case TypeReward.COIN:
                    {
                        var cardReward = Instantiate(prefabElementCardResult);
                        var elementCardResult = cardReward.GetComponent<ElementCardResult>();
                        elementCardResult.type = TypeReward.COIN;
                        elementCardResult.quantity = reward.reward.quantity;
                        elementCardResult.txtQuantity.text = "x" + reward.reward.quantity;
                        elementCardResult.g_Progress.SetActive(false);
                        elementCardResult.icon.sprite = spr_CardCoin;
                        elementCardResult.ReseFX();
                        elementCardResult.fxPowerupCard[2].SetActive(true);
                        cardReward.transform.SetParent(panelGift, false);
                        cardReward.SetActive(false);
                        listGift.Add(elementCardResult);
                        GameManager.instance.data.profile.AddCoin(reward.reward.quantity);
                        break;
                    }
                case TypeReward.DIAMOND:
                    {
                        // Merging returns before SortGift, so the layout is unchanged. The
                        // profile is credited before that return.
                        for (int i = 0; i < listGift.Count; i++)
                        {
                            if (listGift[i].type == reward.reward.type)
                            {
                                listGift[i].quantity += reward.reward.quantity;
                                indexGiftBonus = i;
                                listGift[i].txtQuantity.text = listGift[i].quantity.ToString();
                                GameManager.instance.data.profile.AddDiamond(reward.reward.quantity);
                                return;
                            }
                        }
                        var cardReward = Instantiate(prefabElementCardResult);
                        var elementCardResult = cardReward.GetComponent<ElementCardResult>();
                        elementCardResult.type = TypeReward.DIAMOND;
                        elementCardResult.quantity = reward.reward.quantity;
                        elementCardResult.txtQuantity.text = "x" + reward.reward.quantity;
                        elementCardResult.g_Progress.SetActive(false);
                        elementCardResult.icon.sprite = spr_CardDiamond;
                        elementCardResult.ReseFX();
                        elementCardResult.fxPowerupCard[2].SetActive(true);
                        cardReward.transform.SetParent(panelGift, false);
                        cardReward.SetActive(false);
                        listGift.Add(elementCardResult);
                        GameManager.instance.data.profile.AddDiamond(reward.reward.quantity);
                        break;
                    }
                case TypeReward.ITEM:
                    {
                        // A match needs the same type and the same id. The chest's own items are
                        // already in the profile, so a merged item only tops it up.
                        for (int i = 0; i < listGift.Count; i++)
                        {
                            if (listGift[i].type == reward.reward.type && listGift[i].id == reward.reward.id)
                            {
                                listGift[i].quantity += reward.reward.quantity;
                                listGift[i].txtQuantity.text = listGift[i].quantity.ToString();
                                indexGiftBonus = i;
                                GameManager.instance.data.profile.UpdateItemHero(reward.reward.id, reward.reward.quantity);
                                return;
                            }
                        }
                        // For a new item card, the profile is credited first, then the card is
                        // built and styled as SetInfo does.
                        if (GameManager.instance.data.profile.CheckContainItem(reward.reward.id))
                        {
                            GameManager.instance.data.profile.UpdateItemHero(reward.reward.id, reward.reward.quantity);
                        }
                        else
                        {
                            GameManager.instance.data.profile.AddItemHero(reward.reward.id, reward.reward.quantity);
                        }
                        var cardReward = Instantiate(prefabElementCardResult);
                        var elementCardResult = cardReward.GetComponent<ElementCardResult>();
                        elementCardResult.type = TypeReward.ITEM;
                        elementCardResult.id = reward.reward.id;
                        elementCardResult.quantity = reward.reward.quantity;
                        cardReward.transform.SetParent(panelGift, false);
                        cardReward.SetActive(false);
                        listGift.Add(elementCardResult);
                        SetInfoGift(elementCardResult);
                        break;
                    }
            }
            // Reached only when a new card was appended, so the bonus is the last element. The row
            // is laid out again to fit it.
            indexGiftBonus = listGift.Count - 1;
            SortGift(listGift.Count);
        }
    }
}
