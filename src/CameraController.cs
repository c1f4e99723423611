using System.Collections;
using UnityEngine;

/// <summary>
/// The match camera. Init puts it behind the hero and it follows the hero on the board plane,
/// keeping the offset it had in the scene. In campaign (not the tutorials, whose joystick chooser
/// starts play) and PVE it also starts the match after a short intro: the controls and clocks
/// (MainManage.InitUI) and isStart, or on defence maps the tower hints that set isStart.
/// PVP starts when the server says so (WaitingPvP.SetReady).
/// </summary>
public class CameraController : MonoBehaviour
{
    public Vector3 offset = new Vector3(0, 6f, -3.5f);
    public float timeIntro = 1f;
    public float speedFollow = 5f;

    private Transform target;
    private Transform m_trans;

    public void Init(Transform target)
    {
        this.target = target;
        m_trans = transform;
        m_trans.position = target.position + offset;
        GameManager gameManager = GameManager.instance;
        if (gameManager.type_Mode != TYPE_MODE.PVP && !gameManager.isSceneTutorial && !gameManager.isSceneTutorialOffline)
        {
            StartCoroutine(IntroIE());
        }
    }

    private IEnumerator IntroIE()
    {
        yield return new WaitForSeconds(timeIntro);
        MainManage mainManage = MainManage.instance;
        mainManage.InitUI();
        if (mainManage.campaignSceneManager != null && mainManage.campaignSceneManager.isMapDefence)
        {
            StartCoroutine(mainManage.campaignSceneManager.ShowTutDefend());
        }
        else
        {
            mainManage.isStart = true;
        }
    }

    private void LateUpdate()
    {
        if (target == null)
        {
            return;
        }
        m_trans.position = Vector3.Lerp(m_trans.position, target.position + offset, Mathf.Clamp01(speedFollow * Time.deltaTime));
    }
}
