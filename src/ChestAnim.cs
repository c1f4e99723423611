/*
 * Drives the Spine animations of the chest shown while rewards are revealed. SetupAsset hides the
 * previous chest and picks a new skeleton from one of three pools by chest type and index. It
 * moves the number display onto that skeleton's "Bone" child and finds the effect skeleton under
 * "BoneEf/Effect", then plays an appear animation. Each one-shot animation (appear, appearOpen,
 * openFirst, open) subscribes ChestAnimEndListener to the chest's Complete event. The listener
 * removes itself and switches to a looping idle: closed after appear, open after the others.
 * SetupAsset must run before any ChangeAnim method, because they all use the skeletons it chooses.
 */
using Spine;
using Spine.Unity;
using UnityEngine;

public class ChestAnim : MonoBehaviour
{
    /// <summary>
    /// Chest skeleton currently shown; it is replaced on each SetupAsset and cleared when the
    /// component is disabled.
    /// </summary>
    public SkeletonAnimation skeletonChest;
    public SkeletonAnimation skeletonEffect;
    /// <summary>
    /// One pool per TypeChest value, indexed by the index passed to SetupAsset.
    /// </summary>
    public SkeletonAnimation[] skeletonShopChests;
    public SkeletonAnimation[] skeletonSpecialChests;
    public SkeletonAnimation[] skeletonRewardChests;
    public Transform tranNumber;

    /// <summary>
    /// Spine animation names set in the inspector; ChestAnimEndListener compares each completed
    /// entry with them by name to choose the next idle.
    /// </summary>
    public string appear;
    public string appearOpen;
    public string idleClose;
    public string idleOpen;
    public string openFirst;
    public string open;
    public string effect1;
    public string effect2;

    void OnDisable()
    {
        // Hiding and forgetting the current chest means the next SetupAsset has no previous
        // skeleton to hide.
        if (skeletonChest != null)
        {
            skeletonChest.gameObject.SetActive(false);
            skeletonChest = null;
        }
    }

    public void SetupAsset(OpenChestController.TypeChest typeChest, int index, bool isOpenFirst)
    {
        if (skeletonChest != null)
        {
            skeletonChest.gameObject.SetActive(false);
        }

        switch (typeChest)
        {
            case OpenChestController.TypeChest.Normal:
                skeletonChest = skeletonShopChests[index];
                break;
            case OpenChestController.TypeChest.Special:
                skeletonChest = skeletonSpecialChests[index];
                break;
            case OpenChestController.TypeChest.Reward:
                skeletonChest = skeletonRewardChests[index];
                break;
            // Any value outside the three enum cases falls back to the first reward chest.
            default:
                skeletonChest = skeletonRewardChests[0];
                break;
        }

        // The number display follows the chest's "Bone" child, and resetting its local position
        // and scale makes it sit exactly on that bone.
        tranNumber.parent = skeletonChest.transform.Find("Bone");
        tranNumber.localPosition = Vector3.zero;
        tranNumber.localScale = Vector3.one;

        // The effect stays hidden until appearOpen or openFirst turns it on.
        skeletonEffect = skeletonChest.transform.Find("BoneEf").Find("Effect").GetComponent<SkeletonAnimation>();
        skeletonEffect.gameObject.SetActive(false);

        skeletonChest.gameObject.SetActive(true);
        if (isOpenFirst)
        {
            ChangeAnimAppearOpen();
        }
        else
        {
            ChangeAnimAppear();
        }
    }

    [ContextMenu("TEST")]
    public void ChangeSkeleton()
    {
        // Editor test: Random.Range with ints excludes the upper bound, so this picks normal chest
        // 0, 1 or 2 and starts it already opening.
        SetupAsset(OpenChestController.TypeChest.Normal, Random.Range(0, 3), true);
    }

    [ContextMenu("TESTOPEN")]
    public void ChangeOpen()
    {
        ChangeAnimOpen();
    }

    public void ChangeAnimOpenFirst()
    {
        skeletonChest.state.SetAnimation(0, openFirst, false);
        skeletonChest.state.Complete += ChestAnimEndListener;

        skeletonEffect.gameObject.SetActive(true);
        skeletonEffect.state.SetAnimation(0, effect1, false);
    }

    public void ChangeAnimOpen()
    {
        skeletonChest.state.SetAnimation(0, open, false);
        skeletonChest.state.Complete += ChestAnimEndListener;
    }

    public void ChangeAnimAppear()
    {
        skeletonChest.state.SetAnimation(0, appear, false);
        skeletonChest.state.Complete += ChestAnimEndListener;
    }

    public void ChangeAnimAppearOpen()
    {
        skeletonChest.state.SetAnimation(0, appearOpen, false);
        skeletonChest.state.Complete += ChestAnimEndListener;

        skeletonEffect.gameObject.SetActive(true);
        skeletonEffect.state.SetAnimation(0, effect1, false);
    }

    public void ChangeAnimIdleClose()
    {
        skeletonChest.AnimationState.SetAnimation(0, idleClose, true);
    }

    public void ChangeAnimIdleOpen()
    {
        skeletonChest.AnimationState.SetAnimation(0, idleOpen, true);
        // The effect is set only when track 0 is not already playing effect2, so repeated calls
        // leave a running loop alone instead of restarting it.
        if (!skeletonEffect.state.GetCurrent(0).animation.Name.Equals(effect2))
        {
            skeletonEffect.state.SetAnimation(0, effect2, true);
        }
    }

    void ChestAnimEndListener(TrackEntry entry)
    {
        // Unsubscribing first means each subscription handles exactly one completion; the looping
        // idles started below add no listener.
        skeletonChest.state.Complete -= ChestAnimEndListener;

        if (entry.animation.Name.Equals(appear))
        {
            ChangeAnimIdleClose();
        }
        else if (entry.animation.Name.Equals(openFirst) || entry.animation.Name.Equals(open) ||
                 entry.animation.Name.Equals(appearOpen))
        {
            ChangeAnimIdleOpen();
        }
    }
}
