/*
 * Fills a details panel for one power-up card. SetLayout shows the upgrade view while typeCard is
 * below Config.MAX_LEVEL_CARD_POWER_UP, and the max-level view otherwise. Both views read icons
 * from GameManager data, and attribute icons and names from the shared inventory data, chosen by
 * info.index / 3. The buy button runs ClickUpgrades. It checks first the card count and then the
 * coins, offering the matching shop when one falls short, and otherwise passes the card to its own
 * cardInventoryController.CombieCard.
 */
using UnityEngine;
using UnityEngine.UI;
public class DetailsPowerUpInventory : DetailsItemInventory    
{
    public Sprite spriteCoin;
    public Sprite spriteDiamond;
    [Header("Button Upgrades")]
    [Space(10)]
    public Image icon2;
    public Image bgBtBuy;
    public Sprite btDiable;
    public Sprite btOnable;
    public Image iconCoin;
    public Text txtCoin;
    public Button btBuy;
    [Header("Upgrades")]
    [Space(10)]
    public GameObject objAbleToUpgrades;
    public Image imgArow;
    public Image imgGgUpdate;
    public Sprite spriteArrowEnough;
    public Sprite spriteArrowNormal;
    public Sprite spriteBgUpgradesEnough;
    public Sprite spriteBgUpgradesNormal;
    public Text txtUpgrades;
    [Header("Attribute")]
    [Space(10)]
    public Text txtNameAttribute;
    public Image imgAttribute;
    public Text txtQuantityAttribute;
    public Text txtNameAttributeNew;
    public Text txtQuantityAttributeNew;
    public Text txtQuantityAttributeNewBonnus;
    public Image imgAttributeNew;

    [Header("Info Max")]
    [Space(10)]
    public GameObject objMax;
    public Image iconMax;
    public Text txtInfoMax;
    public Text txtQuantityAttributeMax;
    public Image imgAttributeMax;
    public Text txtNameAttributeMax;

    Color colorWhite = Color.white;
    Color colorRed = Color.red;      

    protected override void Start()
    {
        base.Start();
        btBuy.onClick.AddListener(delegate
        {
            ClickUpgrades();
        });
    }

    public override void SetLayout(ItemInventory info)
    {
        this.info = info;
        // The cast requires info to be a DataElementPowerUpInventory; any other ItemInventory
        // throws InvalidCastException.
        DataElementPowerUpInventory tmp = (DataElementPowerUpInventory)info;
        if (tmp.typeCard < Config.MAX_LEVEL_CARD_POWER_UP)
        {
            objAbleToUpgrades.SetActive(true);
            objMax.SetActive(false);
            SetLayoutUpgrades(tmp);
        }
        else
        {
            objAbleToUpgrades.SetActive(false);
            objMax.SetActive(true);
            SetLayoutInfoMax(tmp);
        }
        txtName.text = tmp.name;
    }

    public void SetLayoutViewInfo(ItemInventory info)
    {
    }

    void SetLayoutUpgrades(DataElementPowerUpInventory infoPowerUp)
    {
        // The inventory data is fetched from SceneUIController on first use and then reused.
        if (dataInventory == null)
        {
            dataInventory = SceneUIController.instance.dataInventory;
        }

        // Cards are grouped in threes for their attribute, so info.index 7 gives group 2, which
        // selects the attribute icon and name below.
        int index = info.index / 3;
        
        icon.sprite = GameManager.instance.data.listIconPowerUpcard[ConvertId.Powerup(infoPowerUp.id)];
        // The second icon shows the card at id + 1, the card that this upgrade produces.
        icon2.sprite = GameManager.instance.data.listIconPowerUpcard[ConvertId.Powerup(infoPowerUp.id + 1)];

        txtInfo.text = infoPowerUp.description;

        iconCoin.sprite = spriteCoin;

        txtCoin.text = infoPowerUp.goldUpgradeCard.ToString();

        // The cost turns red when the player has fewer coins than the upgrade price.
        if(dataInventory.coin < infoPowerUp.goldUpgradeCard)
        {
            txtCoin.color = colorRed;
        }
        else
        {
            txtCoin.color = colorWhite;
        }

        txtUpgrades.text = infoPowerUp.quantity.ToString() + "/" + infoPowerUp.quantityUpgradesCard.ToString();
        
        txtQuantityAttribute.text = infoPowerUp.attribute.ToString();

        txtQuantityAttributeNew.text = infoPowerUp.attribute.ToString();        

        // The bonus is the gap between this card's attribute and the next entry in
        // listDataPowerupCard, taken as an absolute value so that it always shows with "+". For
        // example, 10 and 15 give "+5". The entry at index + 1 must exist.
        float bonus = dataInventory.listDataPowerupCard[infoPowerUp.index + 1].attribute - infoPowerUp.attribute;

        bonus = Mathf.Abs(bonus);

        if(isNumber())
        {
            txtQuantityAttributeNewBonnus.text = "+" + bonus.ToString();
        }
        else
        {
            txtQuantityAttributeNewBonnus.text = "+" + bonus.ToString() + "%";
        }

        txtCoin.text = infoPowerUp.goldUpgradeCard.ToString();

        // Below the required count, the bar fills in proportion, so 3 of 10 cards gives 0.3. The
        // float cast avoids integer division, which would give 0. The button only looks disabled;
        // ClickUpgrades checks the count again.
        if(infoPowerUp.quantity < infoPowerUp.quantityUpgradesCard)
        {
            imgArow.sprite = spriteArrowNormal;
            imgGgUpdate.sprite = spriteBgUpgradesNormal;
            bonus = (float)infoPowerUp.quantity / infoPowerUp.quantityUpgradesCard;
            imgGgUpdate.fillAmount = bonus;
            bgBtBuy.sprite = btDiable;
        }
        else
        {
            imgArow.sprite = spriteArrowEnough;
            imgGgUpdate.sprite = spriteBgUpgradesEnough;
            imgGgUpdate.fillAmount = 1;
            bgBtBuy.sprite = btOnable;
        }

        imgAttributeNew.sprite = dataInventory.iconAttribute[index];
        txtNameAttribute.text = dataInventory.listNameAttritute[index];
        imgAttribute.sprite = dataInventory.iconAttribute[index];

        txtNameAttributeNew.text = dataInventory.listNameAttritute[index];
        
        // The buy button is handed to the upgrade tutorial so that the tutorial can point at it.
        Tutorials.instance.Step3TutUpgradePowerup(btBuy.gameObject);
    }

    void SetLayoutInfoMax(DataElementPowerUpInventory infoPowerUp)
    {
        int index = info.index / 3;

        if (dataInventory == null)
        {
            dataInventory = SceneUIController.instance.dataInventory;
        }

        iconMax.sprite = GameManager.instance.data.listIconPowerUpcard[ConvertId.Powerup(infoPowerUp.id)];

        txtInfoMax.text = infoPowerUp.description;
        
        txtQuantityAttributeMax.text = infoPowerUp.attribute.ToString();

        imgAttributeMax.sprite = dataInventory.iconAttribute[index];
        txtNameAttributeMax.text = dataInventory.listNameAttritute[index];
    }

    void ClickUpgrades()
    {
        SoundManager.instance.PlayFxSound("Button", false);
        DataElementPowerUpInventory data = (DataElementPowerUpInventory)info;

        // The card shortage is checked before the coin shortage, so when both fall short, only the
        // shop box is offered.
        if (data.quantity < data.quantityUpgradesCard)
        {
            DialogBehaviour.Instance.ShowDialog("FAILED", "Not enough card! Get more?",
                delegate
                {
                    SceneUIController.instance.OpenShopBox();
                },
                null);
            return;
        }

        if (dataInventory.coin < data.goldUpgradeCard)
        {
            DialogBehaviour.Instance.ShowDialog("FAILED", "Not enough coin! Get more?",
                delegate
                {
                    SceneUIController.instance.OpenShopCoin();
                },
                null);
            return;
        }

        // The upgrade itself happens in the card's own inventory controller.
        data.cardInventoryController.CombieCard(data);        
    }

    bool isNumber()
    {
        int index = info.index / 3;

        // Groups 0, 3, 4 and 5 show the bonus as a percentage. For example, info.index 10 gives
        // group 3, which appends "%".
        if(index == 0 || index == 3 || index == 4 || index == 5)
        {
            return false;
        }

        return true;
    }

    public override void ClosePanel()
    {
        base.ClosePanel();        
    }
}
