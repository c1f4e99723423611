/*
 * Shows one level button on a level-selection map: its level-number digits, star rating, locked or
 * passed bombs and an optional ad marker. SetLock and SetStarLevel compare the element's level
 * with the campaign unlock level, taking materials and that level from
 * UIChooseLevelController.instance, and each refreshes the ad marker through ShowAds first.
 */
using UnityEngine;

public class LevelElement : MonoBehaviour
{
    public int level;
    public GameObject[] starGold;
    public GameObject bomb1, bomb2, bomb3;
    public Animator animBomb;
    public GameObject levelFirst,levelSecond;
    public GameObject arrowSelect;
    public GameObject avatar, gAds;
    public SpriteRenderer iconFriend;
    public int NumberStar;
    Vector3 posLeft, posRight;
    #region MONOBEHIVIOR
    void Start()
    {
        // Levels 10 and up show both digit objects, shifted 0.115 left and right of centre.
        posLeft.Set(-0.115f, 0, 0);
        posRight.Set(0.115f, 0, 0);
        if(level<10)
        {
            levelFirst.SetActive(true);
        }
        else
        {
            levelFirst.SetActive(true);
            levelSecond.SetActive(true);
            levelFirst.transform.localPosition = posLeft;
            levelSecond.transform.localPosition = posRight;
        }
    }
    #endregion

    #region METHOD
    public void SetStarLevel(int quantityStar)
    {
        // With 9999 as the unlock level, the level test in ShowAds passes for any level below
        // 9999.
        ShowAds(9999);
        if (level > UIChooseLevelController.instance.levelCampaignUnlock)
            return;
        if (quantityStar == 0)
            return;
        // Only one star stays on: quantityStar 2 activates starGold[1], so it must be 1 to 3.
        for (int i = 0; i < 3; i++)
        {
            starGold[i].SetActive(false);
        }
        starGold[quantityStar - 1].SetActive(true);
    }

    public void SetLock(int levelCampaignUnlock)
    {
        ShowAds(levelCampaignUnlock);
        // Locked levels get the lock material and stop here; the current level also starts its
        // animation and arrow before getting the pass material.
        if (level > levelCampaignUnlock)
        {
            bomb1.GetComponent<MeshRenderer>().material = UIChooseLevelController.instance.materialLock;
            bomb2.GetComponent<MeshRenderer>().material = UIChooseLevelController.instance.materialLock;
            bomb3.GetComponent<MeshRenderer>().material = UIChooseLevelController.instance.materialLock;
            return;
        }
        if (level == levelCampaignUnlock)
        {
            animBomb.enabled = true;
            arrowSelect.SetActive(true);
        }
        bomb1.GetComponent<MeshRenderer>().material = UIChooseLevelController.instance.materialPass;
        bomb2.GetComponent<MeshRenderer>().material = UIChooseLevelController.instance.materialPass;
        bomb3.GetComponent<MeshRenderer>().material = UIChooseLevelController.instance.materialPass;

    }
    public void ShowAds(int levelCampaignUnlock)
    {
        if (gAds != null)
        {
            gAds.SetActive((level < levelCampaignUnlock) && (!GameManager.instance.data.profile.IsRoadMapAdsShowed(level))
                && GameManager.instance.data.IsHaveRoadMapAds(level));
            gAds.GetComponent<CampainAdsElement>().level = level;
        }
    }
    #endregion
}
