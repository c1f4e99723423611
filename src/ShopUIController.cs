/*
 * Drives the shop screen: it wires up its sub-controllers, spawns their elements and switches
 * between the hero, chest, item, bomb and bomb-effect tabs. StartShop must run first, because its
 * Loading step fetches the sibling components that InitShop and OpenTabFunctionShop call into. Tab
 * switching goes through ShowTab, which activates one entry of listBorderBody and listOrderInfo
 * and hides the rest. The coin, diamond and back actions delegate to the shared SceneUIController
 * instance.
 */
using UnityEngine;
using UnityEngine.UI;


/// <summary>
/// Shop UI controller
/// </summary>
public class ShopUIController: MonoBehaviour {

    public DataInventory dataInventory { get; set; }

    public DataSpin dataSpin { get; set; }

    public DataShop dataShop { get; set; }

    // panel Model in the middle of shop
    public Transform panelModelHero;

    // panel Model in the middle of item shop
    public Transform panelModelItems;

    public ControlerHeroShop controlHeroShop { get; set; }

    public ChestController chestControllerShop { get; set; }

    public BombControllerShop bombControllerShop { get; set; }

    public BombFxControllerShop bombFxControllerShop { get; set; }

    public ItemControllerShop itemControllerShop { get; set; }

    public TabFunctionShopControler tabFuncControler { get; set; }

    public GameObject[] listTabShop;

    public GameObject[] listBorderBody;

    public GameObject[] listOrderInfo;

    /// <summary>
    /// Loading must come before dataShop.Loading, since dataShop stays null until Loading assigns
    /// it. The inventory comes from the SceneUIController singleton, is loaded, and then the
    /// inventory controller is started.
    /// </summary>
    public void StartShop() {

        Loading();

        dataShop.Loading();

        dataInventory = SceneUIController.instance.dataInventory;

        dataInventory.LoadingDataInventory();

        SceneUIController.instance.controllerInventory.StartInventory();
    }

    /// <summary>
    /// Depends on the references set by Loading, so it must run after StartShop.
    /// </summary>
    public void InitShop() {

        tabFuncControler.SpawnElement();

        chestControllerShop.SpawnElement();

        bombControllerShop.SpawnElement();

        bombFxControllerShop.SpawnElement();

        itemControllerShop.SpawnElement();
    }

    /// <summary>
    /// Every reference comes from components on this same GameObject. GetComponent returns null if
    /// one is absent, and a later call through that reference would then throw.
    /// </summary>
    private void Loading() {

        controlHeroShop = GetComponent<ControlerHeroShop>();

        chestControllerShop = GetComponent<ChestController>();

        bombControllerShop = GetComponent<BombControllerShop>();

        bombFxControllerShop = GetComponent<BombFxControllerShop>();

        itemControllerShop = GetComponent<ItemControllerShop>();

        tabFuncControler = GetComponent<TabFunctionShopControler>();

        dataShop = GetComponent<DataShop>();

    }

    // On click open item in shop
    public void OpenTabFunctionShop(int index) {

        SoundManager.instance.StopFxSoundShop();

        // The index is compared with IDFunctionShop values cast to int. An unmatched index does
        // nothing beyond stopping the shop sound. Each branch shows its tab, displays model 0 and
        // refreshes the layout.
        if (index == (int)IDFunctionShop.INDEX_TAB_HERO) {

            ShowHero();

            controlHeroShop.ShowModelSkinHero(0);

            controlHeroShop.UpdateLayout();

        } else if (index == (int)IDFunctionShop.INDEX_TAB_CHEST) {

            ShowChest();

            chestControllerShop.ShowModelChest(0);

            chestControllerShop.UpdateLayout();

            // Call step of tutorial id = 3 throw open box tab 
            Tutorials.instance.Step3TutOpenBox();

        } else if (index == (int)IDFunctionShop.INDEX_TAB_ITEM) {

            ShowItem();

            itemControllerShop.ShowModelItem(0);

            itemControllerShop.UpdateLayout();

        } else if (index == (int)IDFunctionShop.INDEX_TAB_BOMB) {

            ShowBomb();

            bombControllerShop.ShowModelBomb(0);

            bombControllerShop.UpdateLayout();

        } else if (index == (int)IDFunctionShop.INDEX_TAB_FXBOMB) {

            ShowFxBomb();

            bombFxControllerShop.ShowModelBombFx(0);

            bombFxControllerShop.UpdateLayout();
        }

    }

    public void ShowHero() {
        ShowTab(IDFunctionShop.INDEX_TAB_HERO);
    }

    public void ShowChest() {
        ShowTab(IDFunctionShop.INDEX_TAB_CHEST);
    }

    public void ShowItem() {
        ShowTab(IDFunctionShop.INDEX_TAB_ITEM);
    }

    public void ShowBomb() {
        ShowTab(IDFunctionShop.INDEX_TAB_BOMB);
    }

    public void ShowFxBomb() {
        ShowTab(IDFunctionShop.INDEX_TAB_FXBOMB);
    }

    /// <summary>
    /// The enum value is used as an array index, so a tab value of 2 activates element 2 and
    /// deactivates all others. listOrderInfo must be at least as long as listBorderBody.
    /// </summary>
    private void ShowTab(IDFunctionShop tab) {
        
        for (int i = 0; i < listBorderBody.Length; i++) {

            if (i == (int)tab) {

                listBorderBody[i].SetActive(true);

                listOrderInfo[i].SetActive(true);

                // Resets the scroll to the top-left whenever the tab is shown, since a y of 1 is
                // the top. This requires each listOrderInfo entry to carry a ScrollRect.
                listOrderInfo[i].GetComponent<ScrollRect>().normalizedPosition = new Vector2(0, 1);

            } else {
                
                listBorderBody[i].SetActive(false);

                listOrderInfo[i].SetActive(false);
            }
        }

    }

    // ============================ The function ins shop ==============================

    public void ShowCoin() {

        SoundManager.instance.PlayFxSound("Button", false);

        SceneUIController.instance.OpenShopCoin();
    }

    public void ShowDiamond() {

        SoundManager.instance.PlayFxSound("Button", false);

        SceneUIController.instance.OpenShopDiamond();

    }

    /// <summary>
    /// Plays the button sound, then closes the shop canvas through SceneUIController.
    /// </summary>
    private void CLickBack() {

        SoundManager.instance.PlayFxSound("Button", false);

        SceneUIController.instance.CloseCanvasShop();

    }

    /// <summary>
    /// Coin and diamond also play the button sound. The other OpenShop wrappers only switch tabs,
    /// without the sound stop, model display or layout update done by OpenTabFunctionShop.
    /// </summary>
    public void OpenShopCoin() {
        ShowCoin();
    }

    public void OpenShopDiamond() {
        ShowDiamond();
    }

    public void OpenShopChest() {
        ShowChest();
    }

    public void OpenShopSkin() {
        ShowHero();
    }

    public void OpenShopItem() {
        ShowItem();
    }

    public void OpenShopBombStyle() {
        ShowBomb();
    }

    public void OpenShopBombFx() {
        ShowFxBomb();
    }
    
}
