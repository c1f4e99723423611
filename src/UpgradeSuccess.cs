/*
 * Fills a result panel for a hero at a given star count: SetInfo lights the first starHero of five
 * star objects, picks the hero data by id, and InfoHero writes the name and stats read at
 * zero-based index starHero - 1 before the panel is activated.
 */
using UnityEngine;
using UnityEngine.UI;


public class UpgradeSuccess : MonoBehaviour
{
    public Text txtHp;
    public Text txtHpBonus;
    public Text txtQuantityBomb;
    public Text txtQuantityBombBonus;
    public Text txtSpeed;
    public Text txtSpeedBonus;
    public Text txtDamage;
    public Text txtDamageBonus;
    public Text txtRange;
    public Text txtRangeBonus;
    public Text txtTimeDelay;
    public Text txtTimeDelayBonus;
    public Text txtName;
    public GameObject[] listStar;

    /// <summary>
    /// Stars are cleared before lighting, so a lower count than last time leaves no extra star lit;
    /// with five star objects, starHero from 1 to 5 keeps both the star loop and the stat index in
    /// range.
    /// </summary>
    public void SetInfo(int idHero, int starHero)
    {
        for (int i = 0; i < 5; i++)
        {
            listStar[i].SetActive(false);
        }
        for (int i = 0; i < starHero; i++)
        {
            listStar[i].SetActive(true);
        }
        // An id with no case leaves the previous texts, yet the panel is still shown. Example: id
        // 12 at 3 stars reads its arrays at index 2.
        switch (idHero)
        {
            case 13:
                InfoHero<CaptainAmerica>(GameManager.instance.data.infoCaptainAmerica, starHero - 1);
                break;
            case 1:
                InfoHero<Default>(GameManager.instance.data.infoDefault, starHero - 1);
                break;
            case 12:
                InfoHero<Hulk>(GameManager.instance.data.infoHulk, starHero - 1);
                break;
            case 14:
                InfoHero<HumanTorch>(GameManager.instance.data.infoHumanTorch, starHero - 1);
                break;
            case 11:
                InfoHero<IronMan>(GameManager.instance.data.infoIronMan, starHero - 1);
                break;
            case 15:
                InfoHero<Wolverine>(GameManager.instance.data.infoWolverine, starHero - 1);
                break;
            case 16:
                InfoHero<WonderWoman>(GameManager.instance.data.infoWonderWoman, starHero - 1);
                break;
            case 17:
                InfoHero<SpiderMan>(GameManager.instance.data.infoSpiderMan, starHero - 1);
                break;
            case 18:
                InfoHero<Loki>(GameManager.instance.data.infoLoki, starHero - 1);
                break;
            case 19:
                InfoHero<Hawkeyes>(GameManager.instance.data.infoHawkeyes, starHero - 1);
                break;
        }
        Active(true);
    }
    void InfoHero<T>(HeroBase<T> infoHero, int star)
    {

        txtName.text = infoHero.name;
        txtHp.text = infoHero.hp_upgrade[star].ToString();
        txtQuantityBomb.text = infoHero.bomb_quantity_default[star].ToString();
        // Speed is shown here as stored, without the division by 10.
        txtSpeed.text = infoHero.speed_default[star].ToString();
        txtDamage.text = infoHero.dmg_upgrade[star].ToString();
        txtRange.text = infoHero.bomb_radius_default[star].ToString();
        txtTimeDelay.text = infoHero.bomb_delay[star].ToString();
    }
    public void Active(bool isActive)
    {

        gameObject.SetActive(isActive);
    }
}
