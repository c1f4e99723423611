/*
 * Drives the inventory screen's four card tabs. InitInventory must run first: it collects the tab
 * controllers from components on this same GameObject, builds the skin hero models, spawns every
 * controller's elements and opens tab 0. ShowMainInventory refreshes one tab's controller and
 * model and then highlights that tab through ShowCard.
 */
using UnityEngine;
public class InventoryUIControler : MonoBehaviour
{
		public DataInventory dataInventory;
		public GameObject[] listBorderBody;
		public GameObject[] listOrderInfo;
		public Transform panelModelHeroes;
		public Transform panelModelItems;
		/// <summary>
		/// These stay null until Loading fills them in InitInventory; inventoryController ends up
		/// pointing at this component.
		/// </summary>
		public InventoryUIControler inventoryController { get; set; }
		public TabFuncInventoryController functionController { get; set; }
		public HeroCardControllerInventory heroCardController { get; set; }
		public PowerUpCardController powerUpCardController { get; set; }
		public ItemControllerInventory itemCardController { get; set; }
		public SkinCardControllerInventory skinCardController { get; set; }

		public void StartInventory()
		{
		}

		public void InitInventory()
		{
			Loading();
			skinCardController.InitModelHero();
			functionController.SpawnElement();
			heroCardController.SpawnElement();
			powerUpCardController.SpawnElement();
			itemCardController.SpawnElement();
			skinCardController.SpawnElement();
			ShowMainInventory(0);
		}

		private void Loading()
		{
			functionController = GetComponent<TabFuncInventoryController>();
			heroCardController = GetComponent<HeroCardControllerInventory>();
			powerUpCardController = GetComponent<PowerUpCardController>();
			itemCardController = GetComponent<ItemControllerInventory>();
			inventoryController = GetComponent<InventoryUIControler>();
			skinCardController = GetComponent<SkinCardControllerInventory>();
		}

		/// <summary>
		/// Tab indices are 0 heroes, 1 skins, 2 power-ups and 3 items; the hero and skin tabs also
		/// reset the shared hero model. Any other index only reloads the notifications.
		/// </summary>
		public void ShowMainInventory(int index)
		{
			functionController.LoadNotify();
			if (index == 3)
			{
				itemCardController.Updatelayout();
				itemCardController.ShowModel(0);
				ShowCard(index);
			}
			else if (index == 0)
			{
				SceneUIController.instance.dataModelHero.ResetModelHero();
				heroCardController.Updatelayout();
				heroCardController.ShowModel(0);
				ShowCard(index);
				
			}
			else if (index == 2)
			{
				powerUpCardController.Updatelayout();
				ShowCard(index);
				powerUpCardController.ShowModel(0);
			}
			else if (index == 1)
			{
				skinCardController.Updatelayout();
				SceneUIController.instance.dataModelHero.ResetModelHero();
				skinCardController.ShowModel(0);
				ShowCard(index);
			}
		}
		public void ShowCard(int index)
		{
			// listOrderInfo must be at least as long as listBorderBody, as both are indexed by j;
			// only the chosen tab's border and info stay active.
			for (int j = 0; j < listBorderBody.Length; j++)
			{
				if (j == index)
				{
					listBorderBody[j].SetActive(true);
					listOrderInfo[j].SetActive(true);
				}
				else 
				{
					listBorderBody[j].SetActive(false);
					listOrderInfo[j].SetActive(false);
				}
				if(index == 0)
				{
					listBorderBody[index].SetActive(true);
				}	
			}
		}
}
