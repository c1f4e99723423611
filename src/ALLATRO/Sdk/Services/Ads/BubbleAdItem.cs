/*
 * Draggable bubble ad in a Unity UI: Init loads the icon through the manager's image loader and
 * starts a looping idle Spine animation at a random speed. Dragging reports the ad as shown and
 * moves the bubble with the pointer. Break plays a one-shot break animation and fades the icon
 * out, then after a second ResetAd restores idle, start position and full opacity so the bubble
 * can be shown again.
 */
using Spine.Unity;
using System.Collections;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace ALLATRO.Sdk.Services.Ads
{
    public class BubbleAdItem : MonoBehaviour, IBeginDragHandler, IDragHandler, IEndDragHandler
    {
        public Image icon;
        public SkeletonGraphic skeletonGraphic;
        public GameObject thisGameObject;
        public Transform thisTransform;
        public CanvasGroup canvasGroup;
        public LayoutElement layoutElement;
        private Vector2 lastPosition;
        private BubbleAdManager bubbleAdManager;
        private string getId;
        private Vector2 startPosition;
        private bool start = true;

        public void Init(BubbleAdData ad, BubbleAdManager bubbleAdManager, Vector2 startPosition)
        {
            // The id handed to the manager on click and on drag is taken from the bundle id.
            this.getId = ad.BundleId;
            this.bubbleAdManager = bubbleAdManager;
            this.startPosition = startPosition;

            bubbleAdManager.imageLoader.GetImage(ad.BundleId, ad.ImgUrl, AdEnums.ImageType.BUBBLE, icon);

            skeletonGraphic.startingAnimation = "idle";
            skeletonGraphic.startingLoop = true;
            // A random speed between 0.7 and 1 keeps several bubbles from animating in step.
            skeletonGraphic.timeScale = Random.Range(0.7f, 1f);
            skeletonGraphic.Initialize(true);
            icon.color = Color.white;
            thisTransform.localPosition = startPosition;
        }

        public void ClickAd()
        {
            bubbleAdManager.ClickAd(getId);
        }

        public void ResetAd()
        {
            skeletonGraphic.startingAnimation = "idle";
            skeletonGraphic.startingLoop = true;
            skeletonGraphic.Initialize(true);
            thisTransform.localPosition = startPosition;
            icon.color = new Color(1, 1, 1, 1);
        }

        public void Break()
        {
            // Unity can't start a coroutine on an inactive object, so an inactive bubble is left
            // untouched.
            if (thisGameObject.activeInHierarchy)
            {
                skeletonGraphic.startingAnimation = "break";
                skeletonGraphic.startingLoop = false;
                skeletonGraphic.Initialize(true);
                StartCoroutine(HideBubble());
            }
        }

        IEnumerator HideBubble()
        {
            // Alpha drops by 0.02 per step, so from 1 it takes about 50 steps, each waiting at
            // least 0.01 seconds.
            while (icon.color.a > 0)
            {
                icon.color = new Color(1, 1, 1, icon.color.a - 0.02f);
                yield return new WaitForSeconds(0.01f);
            }

            yield return new WaitForSeconds(1);
            ResetAd();
        }
        #region Draggable
        public void OnBeginDrag(PointerEventData eventData)
        {
            bubbleAdManager.ShowAd(getId);
            // The dragged bubble stops catching raycasts, and ignoreLayout keeps a layout group
            // from moving it while dragged; OnEndDrag restores both.
            canvasGroup.blocksRaycasts = false;
            layoutElement.ignoreLayout = true;

        }

        public void OnDrag(PointerEventData eventData)
        {
            thisTransform.position = Input.mousePosition;
            lastPosition = thisTransform.position;

        }

        public void OnEndDrag(PointerEventData eventData)
        {
            canvasGroup.blocksRaycasts = true;
            layoutElement.ignoreLayout = false;
        }
        #endregion
    }
}
