/*
 * When the object is enabled, plays the non-looping "fade_out" animation on track 0 of the
 * assigned skeleton.
 */
using UnityEngine;
using Spine.Unity;

public class ReloadAnimationSpine : MonoBehaviour 
{
    //현재 스파인 지원 클래스
    public SkeletonAnimation skeletonAnimation;

    private void OnEnable()
    {
        skeletonAnimation.AnimationState.SetAnimation(0, "fade_out", false);    
    }
}
