/*
 * One avatar cell. ShowData sets its sprite and its locked or unlocked look, and a click passes
 * the cell back to the avatar panel reached through SceneUIController.
 */
using UnityEngine;
using UnityEngine.UI;

public class ElementUIChangeAvatar : MonoBehaviour
{
    public Button btAvatar;
    public Image avatar;
    public GameObject gSelected;
    public GameObject gBoder;
    public GameObject gLock;
    [HideInInspector]
    public int index;
    public bool isUnlock;
    // Start is called before the first frame update
    void Start()
    {
        btAvatar.onClick.AddListener(() => { ClickAvatar(); });
    }

    public void ShowData(Sprite avatarTemp, int index, bool isUnlock)
    {
        this.index = index;
        this.isUnlock = isUnlock;

        gBoder.SetActive(isUnlock);
        gLock.SetActive(!isUnlock);

        avatar.sprite = avatarTemp;
        // Locked avatars are tinted grey and drawn at 115 units instead of 105.
        avatar.color = isUnlock ? Color.white : new Color(101f / 255f, 101f / 255f, 101f / 255f);
        avatar.GetComponent<RectTransform>().sizeDelta = isUnlock ? new Vector2(105f, 105f) : new Vector2(115f, 115f);
    }

    public void SetSelected(bool isSelected)
    {
        // Each avatar cell owns its own selection marker, unlike the flag cell, which borrows the
        // panel's shared one.
        gSelected.SetActive(isSelected);
    }

    public void ClickAvatar()
    {
        SceneUIController.instance.profileController.changeAvatarController.ClickChoseAvatar(this);
    }
}
