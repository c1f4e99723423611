using System.Collections;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The tutorial's texts: the lower box (objTxtDown, tapped to go on through the first steps of
/// map 1) and the upper line (objTextUp).
/// </summary>
public class PanelTutorialController : MonoBehaviour
{
    public GameObject objTxtDown;
    public Text txtDown;
    public Button btNext;
    public GameObject objTextUp;
    public Text txtUp;
    public float timeApear = 3f;

    private IEnumerator disableUpIE;

    private void Start()
    {
        btNext.onClick.AddListener(Next);
    }

    /// <summary>
    /// A tap on the lower box: on map 1, the intro text leads to the second text, and that to the
    /// joystick step.
    /// </summary>
    public void Next()
    {
        TutorialController tutorial = TutorialController.instance;
        if (tutorial.tutorialMap != 0)
        {
            return;
        }
        if (tutorial.countStepTurorial == 0)
        {
            tutorial.SetTut01Map01();
        }
        else if (tutorial.countStepTurorial == 1)
        {
            objTxtDown.SetActive(false);
            tutorial.SetTut02Map01();
        }
    }

    public void SetTextTutorial(string text)
    {
        txtDown.text = text;
    }

    public void ActiveNow()
    {
        objTxtDown.SetActive(true);
    }

    public void SetTextTutorialUp(string text)
    {
        StopDisable();
        txtUp.text = text;
        objTextUp.SetActive(true);
    }

    public void SetTxtUpTimesApear(string text)
    {
        SetTextTutorialUp(text);
        DisableObjTxtUpWithTimer();
    }

    public void DisableObjTxtUpWithTimer()
    {
        StopDisable();
        disableUpIE = DisableUpIE();
        StartCoroutine(disableUpIE);
    }

    public void EndTutChooseJoytick()
    {
        objTxtDown.SetActive(false);
    }

    private void StopDisable()
    {
        if (disableUpIE != null)
        {
            StopCoroutine(disableUpIE);
            disableUpIE = null;
        }
    }

    private IEnumerator DisableUpIE()
    {
        yield return new WaitForSeconds(timeApear);
        objTextUp.SetActive(false);
        disableUpIE = null;
    }
}
