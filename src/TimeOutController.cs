/*
 * Sends analytics events for server requests that time out. StartCountTimeOut arms a three-second
 * coroutine that sends the given event through GAManager unless RequestServerSuccess stops it
 * first, which sends the success event instead.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class TimeOutController : MonoBehaviour {

	public static TimeOutController instance;

	public IEnumerator IECountTimeOut;
	private const float TIME_OUT = 3.0f;

	private bool isCheckFail = true;
	private bool isCheckSuccess = true;

	/// <summary>
	/// One cached WaitForSeconds reused by every timer run.
	/// </summary>
	WaitForSeconds timeWaitTimeOut = new WaitForSeconds (TIME_OUT);



	// Use this for initialization
	void Start () {
		// instance is set in Start, so it is null for callers that run before this object's Start.
		instance = this;

		ProfileManager.Init ("PROFILE_USER_PLACEHOLDER", "PROFILE_SECRET_PLACEHOLDER");
	}

    public void StartCountTimeOut (string inputTitle, string inputSent) {
        if (IECountTimeOut != null) {
            StopCoroutine(IECountTimeOut);
        }
        // Stopping any earlier timer first means only the most recent request can fire a timeout
        // event.
        IECountTimeOut = StartTimeOutRequest(inputTitle, inputSent);
        StartCoroutine(IECountTimeOut);
    }

	IEnumerator StartTimeOutRequest (string inputTitle, string inputSent) {
		yield return timeWaitTimeOut;

		GAManager.TrackEvent(inputTitle, inputSent);
	}

	public void RequestServerSuccess (string inputTitle, string inputSent) {
        if (IECountTimeOut != null) {
            StopCoroutine(IECountTimeOut);
            IECountTimeOut = null;
        }

		// Both check flags start true, so events are sent unless a flag is changed.
		if(!isCheckSuccess)
			return;
        GAManager.TrackEvent(inputTitle, inputSent);
    }

    public void RequestGAFailer(string inputTitle, string inputSent) {
		if(!isCheckFail)
			return;
        GAManager.TrackEvent(inputTitle, inputSent);
    }

    public void RequestGASuccessElement (string inputTitle, string inputSent) {
		if(!isCheckSuccess)
			return;
        GAManager.TrackEvent(inputTitle, inputSent);
    }
}
