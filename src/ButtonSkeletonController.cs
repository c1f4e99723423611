/*
 * On pointer down, plays the hold animation once on track 0. A one-shot Complete handler then
 * returns to the looping normal animation.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using Spine;
using Spine.Unity;

public class ButtonSkeletonController : MonoBehaviour, IPointerDownHandler {
    public SkeletonGraphic skeleton;
    public string stateNormal;
    public string stateHolder;
    
    
    public void OnPointerDown(PointerEventData eventData)
    {
        skeleton.AnimationState.SetAnimation(0, stateHolder, false);
        skeleton.AnimationState.Complete += AnimEndListener;
    }
    void AnimEndListener(TrackEntry entry)
    {
        // Removing the handler before starting the loop keeps it from firing again at the end of
        // every loop.
        skeleton.AnimationState.Complete -= AnimEndListener;
        skeleton.AnimationState.SetAnimation(0, stateNormal, true);
    }
}
