/*
 * Lobby menu button that reports its buttonType to the lobby controller when clicked, unless the
 * scene UI blocks navigation, and that can expand or collapse its own height and name label.
 */
using UnityEngine;
using UnityEngine.UI;

public class ElementBtLobby : MonoBehaviour {
    public enum ButtonMenuLobby {
        BATTLE,
        CARD,
        SHOP,
        FRIEND
    }

    public Button button;
    public LayoutElement layoutElement;
    public LayoutElement layoutElementClone;
    public GameObject gTxtName;

    public ButtonMenuLobby buttonType;
    // Use this for initialization
    void Start() {
        button.onClick.AddListener(() => {
            ButtonClick();
        });

    }

    public void ButtonClick() {
        // While isNoBack is set, clicks are dropped without reaching the lobby.
        if (SceneUIController.instance.isNoBack) {
            return;
        }
        SceneUIController.instance.lobbyController.ClickBtMenuRight(buttonType);
    }

    public void SetAction(bool isOpen) {
        layoutElement.minHeight = isOpen ? 146 : 0;
        layoutElementClone.minHeight = isOpen ? 146 : 0;
        gTxtName.SetActive(isOpen);
    }
}
