/*
 * Runs the chest opening screen and the reward summary that follows it. InitChest and InitReward
 * both regroup the server rewards and reset the counters: indexMax holds the number of grouped
 * rewards and countReward how many have been revealed. In chest mode, each Next click reveals one
 * reward card with a chest animation, and after the last card the next click shows the summary
 * list. InitReward goes straight to the summary and pops up the special card for each new hero.
 * Next and Receive both go through ClickNext, which closes the canvas once the summary is showing.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public class OpenChestController : MonoBehaviour
{
    public enum TypeChest
    {
        Normal,
        Special,
        Reward,
    }

    [Header("COMMON")]
    public Button btNext;
    public Button btReceive;
    [Space(10)]
    public GameObject gOpenChest;
    public GameObject gReward;

    [Space(10)]
    [Header("CHEST")]
    public ElementCardReward uiInfoChestNormal;
    public ElementCardReward uiInfoChestSpecial;
    public ChestAnim chestAnim;

    [Space(10)]
    public Text txtQuantityChest;

    [Space(10)]
    [Header("FINISH")]
    public GameObject gRewardPrefab;
    public GameObject gRewardContent;
    public GameObject gSlidBarBack;
    public GameObject gSlidBar;
    public GameObject gScrollview;

    List<RewardServer> rewards;
    int countReward;
    int indexMax;
    float posYCenter;

    bool isManyFirst = false;

    // Use this for initialization
    void Start()
    {
        btNext.onClick.AddListener(() => { ClickNext(); });
        btReceive.onClick.AddListener(() => { ClickNext(); });
    }

    void OnDisable()
    {
        gOpenChest.SetActive(false);
        gReward.SetActive(false);
        uiInfoChestNormal.gameObject.SetActive(false);
        uiInfoChestSpecial.gameObject.SetActive(false);
        ClearAllChild();
    }

    void ClickNext()
    {
        // With no grouped rewards there is nothing to reveal or list, so the screen closes at
        // once.
        if (indexMax <= 0)
        {
            SceneUIController.instance.CloseCanvasOpenChest();
            return;
        }

        if (gReward.activeSelf)
        {
            SceneUIController.instance.CloseCanvasOpenChest();
        }
        else
        {
            // After the last card, countReward equals indexMax, so this click shows the summary
            // instead of opening the chest again.
            if (countReward == indexMax)
            {
                ShowReward();
            }
            else
            {
                OpenChest();
            }
        }
    }

    #region INIT

    public void InitChest(List<RewardServer> rewards, TypeChest typeChest, int indexChest, bool isOpenFirst)
    {
        Init(rewards);

        ShowOpenChest(typeChest, indexChest, isOpenFirst);
    }

    public void InitReward(List<RewardServer> rewards)
    {
        Init(rewards);
        // isManyFirst makes DelayAddReward pop up the special card for new-hero rewards, because
        // this path skips the one-by-one reveal.
        isManyFirst = true;
        ShowReward();
    }

    private void Init(List<RewardServer> rewards)
    {
        this.rewards = ConvertRewardHelper.GroupRewardServer(rewards);
        // indexMax counts the list returned by GroupRewardServer, so the chest counter shows that
        // count rather than the raw entry count.
        indexMax = this.rewards.Count;
        countReward = 0;
    }

    #endregion

    void ShowOpenChest(TypeChest typeChest, int indexChest, bool isOpenFirst)
    {
        gOpenChest.SetActive(true);
        gReward.SetActive(false);

        txtQuantityChest.text = indexMax.ToString();

        chestAnim.SetupAsset(typeChest, indexChest, isOpenFirst);
        // When the chest starts already opening, the first card is revealed immediately and Next
        // stays locked while it shows; otherwise the first Next click opens the chest.
        if (isOpenFirst)
        {
            SoundManager.instance.PlayFxSound("Reward", false);

            SetupChestCardItem();
            StartCoroutine(WaitToActiveNextButton());
        }
    }

    void ShowReward()
    {
        gOpenChest.SetActive(false);
        gReward.SetActive(true);
        btReceive.gameObject.SetActive(false);

        int count = rewards.Count;
        // posYCenter is half the scroll view height, negated; it is computed once, and a value of
        // zero or less means it has not been set yet.
        if (posYCenter <= 0)
        {
            posYCenter = -(gScrollview.GetComponent<RectTransform>().sizeDelta.y / 2);
        }
        // Scrolling and the scroll bar are enabled only for more than 10 rewards.
        gSlidBarBack.SetActive(count > 10);
        gSlidBar.SetActive(count > 10);
        gScrollview.GetComponent<ScrollRect>().enabled = count > 10;
        // Content offset by count: up to 5 uses posYCenter + 120, 6 to 10 uses posYCenter + 310,
        // and more than 10 starts at 0. With a 600-high scroll view, posYCenter is -300, so 4
        // rewards sit at -180 and 8 at 10.
        gRewardContent.transform.localPosition =
                new Vector3(0, count > 5 ? count <= 10 ? posYCenter + 310 : 0 : posYCenter + 120, 0);

        StartCoroutine(DelayAddReward());
    }

    void ClearAllChild()
    {
        foreach (Transform child in gRewardContent.transform)
        {
            Destroy(child.gameObject);
        }
    }

    [ContextMenu("Open Chest Test")]
    public void OpenChestTest()
    {
        var a = new List<RewardServer>();
        for (int i = 0; i < 10; i++)
        {
            a.Add(new RewardServer { type = TypeReward.ITEM, id = 65, quantity = 43 });
        }
        InitChest(a, TypeChest.Special, 2, false);
    }

    #region OPEN

    void OpenChest()
    {
        SoundManager.instance.PlayFxSound("Reward", false);

        SetupChestCardItem();
        // SetupChestCardItem has just incremented countReward, so 1 means this is the first card;
        // that card gets the first-open animation with its effect, and later cards get the plain
        // open.
        if (countReward == 1)
        {
            chestAnim.ChangeAnimOpenFirst();
        }
        else
        {
            chestAnim.ChangeAnimOpen();
        }
        StartCoroutine(WaitToActiveNextButton());
    }

    void SetupChestCardItem()
    {
        uiInfoChestNormal.gameObject.SetActive(false);
        uiInfoChestSpecial.gameObject.SetActive(false);
        // rewards[countReward] is the card being revealed. countReward then advances and the
        // counter shows how many remain; for example, with indexMax 5 it shows 4 after the first
        // card.
        if (IsHaveNewHero(rewards[countReward]))
        {
            ConvertRewardHelper.SetupInfoReward(uiInfoChestSpecial, rewards[countReward]);
            uiInfoChestSpecial.gameObject.SetActive(true);
        }
        else
        {
            ConvertRewardHelper.SetupInfoReward(uiInfoChestNormal, rewards[countReward]);
            uiInfoChestNormal.gameObject.SetActive(true);
        }

        countReward++;
        txtQuantityChest.text = (indexMax - countReward).ToString();
    }

    bool IsHaveNewHero(RewardServer reward)
    {
        // No matching hero card in the inventory gives false. Otherwise the reward counts as new
        // when the held quantity equals the reward quantity exactly and the hero has no stars.
        var itemInData = SceneUIController.instance.dataInventory.listDataHeroCard.FirstOrDefault(a => a.id == reward.id);
        if (itemInData == null)
        {
            return false;
        }
        return itemInData.quantity == reward.quantity && itemInData.GetStarHeroes() <= 0;
    }

    IEnumerator WaitToActiveNextButton()
    {
        // A special card shows for 3.5 s and is then swapped for the normal card of the same
        // reward, countReward - 1, for one more second. Other cards show for 1 s, and Next stays
        // disabled the whole time.
        var time = uiInfoChestSpecial.gameObject.activeSelf ? 3.5f : 1f;

        btNext.enabled = false;
        yield return new WaitForSeconds(time);

        if (uiInfoChestSpecial.gameObject.activeSelf)
        {
            uiInfoChestSpecial.gameObject.SetActive(false);

            ConvertRewardHelper.SetupInfoReward(uiInfoChestNormal, rewards[countReward - 1]);
            uiInfoChestNormal.gameObject.SetActive(true);

            yield return new WaitForSeconds(1f);
        }

        btNext.enabled = true;
    }

    IEnumerator DelayAddReward()
    {
        SoundManager.instance.PlayFxSound("Reward", false);

        // All summary cards are created and set up first. They are then revealed one at a time,
        // 0.2 s apart, and Receive appears 1 s after the last one.
        var elements = new List<ElementCardResult>();
        for (int i = 0; i < rewards.Count; i++)
        {
            GameObject rewardItem = Instantiate(gRewardPrefab);
            ElementCardResult uiReward = rewardItem.GetComponent<ElementCardResult>();
            ConvertRewardHelper.SetupInfoReward(uiReward, rewards[i]);
            uiReward.SetupShow();
            elements.Add(uiReward);
            rewardItem.transform.SetParent(gRewardContent.transform, false);
        }

        for (int i = 0; i < elements.Count; i++)
        {
            // Only in InitReward mode does each new-hero reward show the special card for 3.5 s
            // before its summary card is revealed.
            if (isManyFirst && IsHaveNewHero(rewards[i]))
            {
                ConvertRewardHelper.SetupInfoReward(uiInfoChestSpecial, rewards[i]);
                uiInfoChestSpecial.gameObject.SetActive(true);
                yield return new WaitForSeconds(3.5f);
                uiInfoChestSpecial.gameObject.SetActive(false);
            }

            elements[i].ShowAll();
            yield return new WaitForSeconds(0.2f);
        }

        yield return new WaitForSeconds(1f);
        btReceive.gameObject.SetActive(true);
    }

    #endregion
}
