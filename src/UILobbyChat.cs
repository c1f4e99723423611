/*
 * Shows one incoming chat line as a banner that slides in and then slides back after a delay.
 * AddMsg measures the text, sizes the background and starts the slide-in with LeanTween. Update
 * counts the hide timer down and starts the slide-back when the timer passes zero. Both slides are
 * measured from the resting position captured in Start.
 */
using UnityEngine;
using UnityEngine.UI;
using Blue;

public class UILobbyChat : MonoBehaviour {
    public Text txtContent;
    public RectTransform rectBackground;
    public GameObject gContent;
    Vector3 posOld;
    public LeanTweenType ltOpenType;
    public LeanTweenType ltHideType;
    public float maxWidth;
    public float timeHideMax;
    public float timeMove;
    float countTimeHide;

	// Use this for initialization
	void Start () {
        posOld = gContent.transform.localPosition;
	}

    private void OnDisable()
    {
        StopAllCoroutines();
    }

    // Update is called once per frame
    void Update () {
        if(countTimeHide > 0)
        {
            countTimeHide -= Time.deltaTime;
            // Only the frame where the timer drops below zero starts the slide-back. After that,
            // countTimeHide is no longer positive and Update does nothing.
            if(countTimeHide < 0)
            {
                LeanTween.moveLocalX(gContent, posOld.x, timeMove).setEase(ltHideType);
            }
        }
	}

    public void AddMsg(ChatData data)
    {
        // Messages sent by the local player are not shown.
        if(data.playerId == GameManager.instance.data.profile.userId)
        {
            return;
        }
        TextGenerator generator = new TextGenerator();
        TextGenerationSettings setting = txtContent.GetGenerationSettings(txtContent.rectTransform.rect.size);
        string content = data.playerName + ": " + data.message;
        float width = generator.GetPreferredWidth(content, setting);

        txtContent.text = content;


        // A width above 630 clamps the background to maxWidth. Otherwise the background is the
        // text width plus 22 of padding, so 400 gives 422.
        if(width > 630)
        {
            rectBackground.sizeDelta = new Vector2(maxWidth, rectBackground.sizeDelta.y);
        }
        else
        {
            rectBackground.sizeDelta = new Vector2(width + 22, rectBackground.sizeDelta.y);
        }

        // Each new message restarts the hide timer, so a run of messages keeps the banner out
        // until timeHideMax passes without a new one.
        LeanTween.moveLocalX(gContent, posOld.x + 670, timeMove).setEase(ltOpenType);
        countTimeHide = timeHideMax;
    }
}
