/*
 * Shows one more-games row. SetItem copies what the row needs from MoreGameData and requests its
 * images, SetButton later refreshes the button from install and reward state, and OpenGame
 * forwards the entry's GetId to the owning MoreGameManager.
 */
using UnityEngine;
using UnityEngine.UI;

namespace ALLATRO.Sdk.Services.Ads
{
    public class MoreGameItem : MonoBehaviour
    {
        public Button btPlay;
        public Text textButton;
        public Image imageBackground;
        public Image imageIcon;
        public Image imageCoin;

        public Text txtName;
        public Text txtDesc;

        string adGetId;
        string bundleId;
        int reward;
        MoreGameManager moreGameManager;
        Sprite spriteCoin;

        /// <summary>
        /// The background image is requested only when a URL is present; the icon is always
        /// requested, keyed by bundle id.
        /// </summary>
        public void SetItem(MoreGameData ad, Sprite spriteCoin, MoreGameManager g2AdsManager)
        {
            this.adGetId = ad.GetId;
            this.moreGameManager = g2AdsManager;
            this.spriteCoin = spriteCoin;
            this.reward = ad.Reward;
            this.bundleId = ad.BundleId;
            if(!string.IsNullOrEmpty(ad.BackgroundUrl)){
                g2AdsManager.imageLoader.GetImage(ad.BundleId, ad.BackgroundUrl, AdEnums.ImageType.MORE_GAME_BACKGROUND, imageBackground);
            }
            g2AdsManager.imageLoader.GetImage(ad.BundleId, ad.IconUrl, AdEnums.ImageType.MORE_GAME_ICON, imageIcon);
            txtName.text = ad.Name;
            txtDesc.text = ad.Description;         
        }

        /// <summary>
        /// A pending reward (greater than zero and not yet received for this bundle) shows the coin
        /// and the amount right-aligned. Otherwise the coin is hidden and the label reads OPEN or
        /// INSTALL, depending on whether the bundle is installed.
        /// </summary>
        public void SetButton()
        {

            if (this.reward > 0 && !AdHelper.IsReceivedReward(this.bundleId))
            {
                imageCoin.gameObject.SetActive(true);
                imageCoin.sprite = spriteCoin;
                textButton.text = AdHelper.CreateMoneyText(this.reward);
                textButton.alignment = TextAnchor.MiddleRight;

            }
            else
            {
                imageCoin.gameObject.SetActive(false);
                textButton.alignment = TextAnchor.MiddleCenter;

                if (AdHelper.CheckInstall(this.bundleId))
                {
                    textButton.text = "OPEN";
                }
                else
                {
                    textButton.text = "INSTALL";
                }
            }
        }

        /// <summary>
        /// SetItem must run first, because moreGameManager is unset before it.
        /// </summary>
        public void OpenGame()
        {
            this.moreGameManager.ClickAd(this.adGetId);
        }
    }
}
