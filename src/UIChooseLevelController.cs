/*
 * Drives the campaign level-selection map. Awake reads the saved campaign list, sets the unlocked
 * level to one past the completed count, and paints stars and locks onto each LevelElement.
 * StartMap chooses the ice or clay map model from the scroll arrow's angle. LoadRoadAvatarFB
 * places leaderboard friends' pictures on level elements. ChoseLevel records the chosen level and
 * opens its info canvas, allowing only level 2 during the item tutorial.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Facebook.Unity;
public class UIChooseLevelController : MonoBehaviour
{
    public static UIChooseLevelController instance;
    public LevelElement[] listElementChoseLevel;
    public GameObject fxSnow;
    public GameObject fxRain;
    public Animator animMapScroll;
    public ScrollMapController scrollMap;
    public Material materialLock;
    public Material materialPass;
    /// <summary>
    /// For example, three completed campaigns give 4.
    /// </summary>
    public int levelCampaignUnlock;
    public List<CampaignProfile> listStar;
    int numberLevel;
    bool isOpenChoseLevel;
    WaitForSeconds timeWaitShow;
    public Type_Model_Map typeModelMap;
    private void Awake()
    {
        instance = this;
        typeModelMap = Type_Model_Map.MAP_ICE;
        fxSnow.SetActive(true);
        // Created once so that WaitShowBossIce reuses the same five-second wait.
        timeWaitShow = new WaitForSeconds(5f);
        listStar = GameManager.instance.data.profile.listCampaign;
        levelCampaignUnlock = GameManager.instance.data.profile.listCampaign.Count + 1;
        AddEvent();
    }
    void OnEnable()
    {
        Tutorials.instance.Step2TutMap2();
    }
    public void StartMap(bool isReload)
    {
        ScrollMapController.instance.isAllowMove = true;
        // With nothing completed, the map scroll animation keeps playing for five seconds before
        // being disabled. Otherwise it is disabled at once.
        if (levelCampaignUnlock == 1)
        {
            StartCoroutine(WaitShowBossIce());
        } else {
            if (isReload)
            {
                // On reload, the scroll is first moved to the unlocked level, so the arrow angle
                // read below reflects that position.
                scrollMap.CheckLevelPos(levelCampaignUnlock);
            }
            
            // An arrow z angle of 87 degrees or more selects the clay model. Anything less selects
            // the ice model.
            if (scrollMap.arrowCheck.localEulerAngles.z >= 87f)
            {
                typeModelMap = Type_Model_Map.MAP_CLAY;
                scrollMap.ActiveModel(typeModelMap);
            }
            else
            {
                typeModelMap = Type_Model_Map.MAP_ICE;
                scrollMap.ActiveModel(typeModelMap);
            }
            animMapScroll.enabled = false;
        }
    }
    public void LoadRoadAvatarFB()
    {
        if (FB.IsLoggedIn)
        {
            // The top 20 leaderboard scores are fetched first, then the user's own info, so the
            // user can be told apart from friends.
            ALLATRO.Sdk.Social.FbController.Instance.GetLeaderboardScoreData(20, (leaders) =>
            {
                ALLATRO.Sdk.Social.FbController.Instance.GetUserInfomation((info) =>
                {
                    for (int i = 0; i < leaders.Count; i++)
                    {
                        // Score divided by 1000 gives a level, clamped to 1..40. For example,
                        // 12500 gives element 11, 900 becomes level 1, and 50000 becomes level 40.
                        int index = leaders[i].Score / 1000;
                        if (index > 40) {
                            index = 40;
                        }
                        if (index <= 0)
                        {
                            index = 1;
                        }
                        // Only the first friend placed on a level shows, and the logged-in user is
                        // skipped.
                        if (listElementChoseLevel[index - 1].avatar.activeInHierarchy == false && info.Id != leaders[i].Id)
                        {
                            ALLATRO.Sdk.Social.FbController.Instance.SetProfilePicture(leaders[i].ProfileImageURL, listElementChoseLevel[index - 1].iconFriend);
                            listElementChoseLevel[index - 1].avatar.SetActive(true);
                        }
                    }
                });
            });
        }
    }
    public void ChoseLevel(int level)
    {
        // Stored zero-based, so level 2 becomes 1.
        numberLevel = level - 1;
        GameManager.instance.levelCamp = numberLevel;
        // During the item tutorial only level 2 opens. Other choices just set levelCamp.
        if (Tutorials.instance.isTutorialUseItem)
        {
            if (numberLevel == 1)
            {
                SceneUIController.instance.OpenCanvasCampaignInfo(level);
                GAManager.TrackEvent("Tutorial", "Map2", "Choose_Level2");
            }
        } else {
            SceneUIController.instance.OpenCanvasCampaignInfo(level);
        }
    }
    void ComeBack()
    {

        SceneUIController.instance.CloseCampaignChoseLevel();
    }
    void AddEvent()
    {
        SetLayoutStar();
        SetLayoutLock();
    }
    void ClickAddCoin()
    {
        // Shop buttons do nothing while the item tutorial runs.
        if (!Tutorials.instance.isTutorialUseItem)
        {
            SoundManager.instance.PlayFxSound("Button", false);
            SceneUIController.instance.OpenShopCoin();
        }
    }
    void ClickAddDiamond()
    {
        if (!Tutorials.instance.isTutorialUseItem)
        {
            SoundManager.instance.PlayFxSound("Button", false);
            SceneUIController.instance.OpenShopDiamond();
        }
    }
    public void SetLayoutStar()
    {
        int numberLevelStar = listStar.Count;
        for (int i = 0; i < listStar.Count; i++)
        {
            // Star counts above 3 display as 3.
            if (listStar[i].star <= 3)
                listElementChoseLevel[i].SetStarLevel(listStar[i].star);
            else
                listElementChoseLevel[i].SetStarLevel(3);
        }
        // The level after the last completed one is shown with zero stars. For example, five
        // completed entries reset element 5. This relies on the array holding at least 40
        // elements.
        if (numberLevelStar < 40)
        {
            listElementChoseLevel[numberLevelStar].SetStarLevel(0);
        }
    }
    public void SetLayoutLock()
    {
        for (int i = 0; i < listElementChoseLevel.Length; i++)
        {
            // Each element receives the same unlock level and sets its own lock state from it.
            listElementChoseLevel[i].SetLock(levelCampaignUnlock); 
        }
    }
    IEnumerator WaitShowBossIce()
    {
        yield return timeWaitShow;
        animMapScroll.enabled = false;
    }
}
