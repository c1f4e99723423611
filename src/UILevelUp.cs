/*
 * Holds inspector-assigned references for a level-up panel: base and upgraded stat texts, per-stat
 * indicator objects, card display, buttons and two animators. Upgrade toggles the indicators, and
 * ClosePanel hides the whole panel.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Show index, icon character when upgrade, confirm to upgrade
/// </summary>
public class UILevelUp : MonoBehaviour
{
    [Header("Index Base")]
    [Space(10)]
    public Text txtDamageBase;
    public Text txtHealthBase;
    public Text txtSpeedBase;
    public Text txtRangeBase;
    public Text txtQuantityBase;
    public Text txtTimeDelayBase;

    [Header("Index Update")]
    [Space(10)]
    public Text txtDamageUp;
    public Text txtHealthUp;
    public Text txtSpeedUp;
    public Text txtRangeUp;
    public Text txtQuantityUp;
    public Text txtTimeDelayUp;

    [Header("Icon Up")]
    [Space(10)]
    public GameObject upDamage;
    public GameObject upHealth;
    public GameObject upSpeed;
    public GameObject upRange;
    public GameObject upQuantity;
    public GameObject upTimeDelay;

    [Header("Other")]
    [Space(10)]
    public Text txtTitle;
    public Text txtCost;
    public Text txtQuantityCard;
    public Image imgCard;

    public GameObject btnConfirm;
    public GameObject btnCancel;
    public GameObject btnOK;
    public Animator animAddCoin; // Coin
    public Animator animAddCard; // Card

    /// <summary>
    /// Shows the speed, range, quantity and time-delay indicators when isUpStar is true and hides
    /// them when false; upDamage and upHealth keep their current state.
    /// </summary>
    public void Upgrade(bool isUpStar)
    {
        upSpeed.SetActive(isUpStar);
        upRange.SetActive(isUpStar);
        upQuantity.SetActive(isUpStar);
        upTimeDelay.SetActive(isUpStar);
    }

    /// <summary>
    /// Deactivating the panel's own GameObject also hides all its children.
    /// </summary>
    public void ClosePanel()
    {
        gameObject.SetActive(false);
    }
}
