/*
 * Tutorial panel for picking a control layout: Start renders it with the shared UI camera and ties
 * the left and right confirm buttons to Confirm with indices 0 and 1.
 */
using UnityEngine;
using UnityEngine.UI;

public class TutControl : MonoBehaviour
{
    public Canvas canvas;
    public Button btConfirmLeft;
    public Button btConfirmRight;

    public Button btChooseControlLeft;
    public Button btChooseControlRight;

    void Start()
    {
        canvas.worldCamera = MainManage.instance.cameraUI;
        canvas.sortingLayerName = "Tutorial2";
        btConfirmLeft.onClick.AddListener(() =>
        {
            Confirm(0);
        });

        btConfirmRight.onClick.AddListener(() =>
        {
            Confirm(1);
        });
    }
    /// <summary>
    /// Marks play as started, applies the chosen layout through the pause controller, ends the
    /// joystick-choice tutorial step, then hides this panel.
    /// </summary>
    void Confirm(int indexControl)
    {
        MainManage.instance.isStart = true;
        MainManage.instance.uiIngame.pauseController.Controll(indexControl);
        MainManage.instance.tutorialSceneManager.uiSceneTutorial.panelTutorialController.EndTutChooseJoytick();
        gameObject.SetActive(false);
    }
    /// <summary>
    /// Shows only the left confirm button, so only layout 0 can be confirmed.
    /// </summary>
    void ChooseControlLeft()
    {
        btConfirmLeft.gameObject.SetActive(true);
        btConfirmRight.gameObject.SetActive(false);
    }
    void ChooseControlRight()
    {
        btConfirmLeft.gameObject.SetActive(false);
        btConfirmRight.gameObject.SetActive(true);
    }
}
