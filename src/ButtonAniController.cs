/*
 * Plays press and release animations on a UI element by adding pointer-down and pointer-up entries
 * to the EventTrigger on the same GameObject. Each entry fires an Animator trigger. Each handler
 * clears both triggers before setting its own, so a fast tap cannot leave the other trigger still
 * pending.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class ButtonAniController : MonoBehaviour {
    public Animator aniController;
    EventTrigger trigger;
    EventTrigger.Entry entry;
    EventTrigger.Entry entry2;
    string strDown = "triggerDown";
    string strUp = "triggerUp";

    void Start () {
        // Needs an EventTrigger on this GameObject; the two entries are appended to its existing
        // list rather than replacing it.
        trigger = this.GetComponent<EventTrigger>();
        entry = new EventTrigger.Entry();
        entry.eventID = EventTriggerType.PointerDown;
        entry.callback.AddListener((data) => { OnPointerDownDelegate((PointerEventData)data); });
        trigger.triggers.Add(entry);
        entry2 = new EventTrigger.Entry();
        entry2.eventID = EventTriggerType.PointerUp;
        entry2.callback.AddListener((data) => { OnPointerUpDelegate((PointerEventData)data); });
        trigger.triggers.Add(entry2);
    }
	void ResetAni()
    {
        aniController.ResetTrigger(strDown);
        aniController.ResetTrigger(strUp);
    }
    public void OnPointerDownDelegate(PointerEventData data)
    {
        ResetAni();
        aniController.SetTrigger(strDown);
    }
    public void OnPointerUpDelegate(PointerEventData data)
    {
        ResetAni();
        aniController.SetTrigger(strUp);
    }
}
