/*
 * Manages a list of inventory cards in a scroll view. Awake caches the grid layout and content
 * size fitter on the content parent. AddEventBtChoseCard makes each choose button call SelectCard
 * with its own position and, outside two tutorials, asks the scroll view to move to it. SelectCard
 * puts one card in the selected state and every other card in the unselected state. SetLayout,
 * ShowUpgradesCard, ShowInfoCard and CombieCard are empty virtual hooks here, left for subclasses
 * to fill.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class CardInventoryController : MonoBehaviour
{
    public Transform parentContentElement;
    public GameObject prefabElementCard;
    public CrollViewController scrollViewController;

    protected DataInventory dataInventory;
    protected GameObject tempObj;
    protected ElementItemInventory tempElement;
    protected LayoutGroup gridLayout;
    public ContentSizeFitter contentSize;
    public ScrollRect scrollRect;
    protected int checkActiveFisrt;

    public List<Button> listBtChoseCard = new List<Button>();
    public List<ElementItemInventory> listElementCard = new List<ElementItemInventory>();

    protected void Awake()
    {
        gridLayout = parentContentElement.GetComponent<GridLayoutGroup>();
        contentSize = parentContentElement.GetComponent<ContentSizeFitter>();        
    }

    public virtual void AddEventBtChoseCard()
    {
        for (int i = 0; i < listBtChoseCard.Count; i++)
        {
            // Each listener must capture its own copy of the loop index; capturing i itself would
            // give every button the final value of i, which equals listBtChoseCard.Count.
            int index = i;
            listBtChoseCard[i].onClick.AddListener(delegate
            {
                SelectCard(index);
                // Auto-scrolling is skipped while either the power-up upgrade tutorial or the hero
                // upgrade tutorial is running.
                if (!Tutorials.instance.isTutorialUpGradePowerupCard && !Tutorials.instance.isTutorialUpgradeHero)
                {
                    scrollViewController.CheckAutoMove(index);
                }
            });
        }
    }

    public virtual void SetLayout()
    {
    }

    public virtual void SelectCard(int index)
    {
        // The first selection turns off both the fitter and the grid so that they stop
        // recalculating the layout. Nothing in this class turns them on again.
        if (contentSize.enabled || gridLayout.enabled)
        {
            contentSize.enabled = false;
            gridLayout.enabled = false;
        }

        for (int i = 0; i < listElementCard.Count; i++)
        {
            // This assumes listElementCard and listBtChoseCard line up by index; a button whose
            // index has no card selects nothing and clears every card.
            if (i == index)
            {
                listElementCard[index].ClickSelect();
            }
            else
            {
                listElementCard[i].NoneClick();
            }
        }
    }

    public virtual void Updatelayout()
    {
        for (int j = 0; j < listElementCard.Count; j++)
        {
            listElementCard[j].UpdateLayout();
        }
    }

    public virtual void ShowUpgradesCard(ItemInventory itemInventory)
    {

    }

    public virtual void ShowInfoCard(ItemInventory itemInventory)
    {
        
    }

    public virtual void CombieCard(DataElementPowerUpInventory infoItemInventory)
    {

    }      
}
