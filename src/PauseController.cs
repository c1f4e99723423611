using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The in-match pause panel (UIIngame.Pause shows it). It carries the control-scheme chooser,
/// kept in the profile like the lobby settings do.
/// </summary>
public class PauseController : MonoBehaviour
{
    public Dropdown control;

    public void SetControl()
    {
        control.value = (int)ProfileManager.userProfile.idControl;
    }

    public void Controll(int value)
    {
        ProfileManager.userProfile.idControl.Set(value);
        control.value = value;
    }
}
