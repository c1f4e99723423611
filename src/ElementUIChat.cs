/*
 * One chat row. LoadContent fills the name and text, colours and aligns them by whether the sender
 * is the local player, and sizes the row to the measured text height. Tapping the row passes it to
 * the chat controller through SceneUIController, which opens the actions for playerId.
 */
using UnityEngine;
using UnityEngine.UI;

public class ElementUIChat : MonoBehaviour
{
	public Button btItem;

	public Text txtContent;

	public Text txtName;

	public Image imgBackground;

	public Color cFriend;

	public Color cMe;

	public Color cTextFriend;

	public Color cTextMe;

	public RectTransform rectContent;

	public RectTransform rectItem;

	public RectTransform rectBackground;

	[HideInInspector]
	public long playerId;

	public void Start()
	{
		btItem.onClick.AddListener(delegate
		{
			SceneUIController.instance.chatController.ClickToPlayer(this);
		});
	}

	public void LoadContent(long id, string name, string content, bool isMe)
	{
		playerId = id;
		TextGenerator textGenerator = new TextGenerator();
		// Settings come from the text's current rect, so measured wrapping matches the on-screen
		// box.
		TextGenerationSettings generationSettings = txtContent.GetGenerationSettings(txtContent.rectTransform.rect.size);
		imgBackground.color = ((!isMe) ? cFriend : cMe);
		txtName.text = name;
		txtContent.text = content;
		txtName.gameObject.SetActive(!isMe);
		txtContent.color = ((!isMe) ? cTextFriend : cTextMe);
		txtContent.alignment = ((!isMe) ? TextAnchor.LowerLeft : TextAnchor.LowerRight);
		float preferredWidth = textGenerator.GetPreferredWidth(content, generationSettings);
		float preferredHeight = textGenerator.GetPreferredHeight(content, generationSettings);
		rectBackground.sizeDelta = new Vector2(rectBackground.sizeDelta.x, preferredHeight + 35f);
		// Example: text 40 tall gives a 75 background; the row adds 50 for others, whose name is
		// visible, making 125, or 10 for own messages, making 85.
		rectItem.sizeDelta = new Vector2(rectItem.sizeDelta.x, preferredHeight + 35f + ((!isMe) ? 50 : 10));
	}
}
