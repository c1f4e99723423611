// The scene table's card part: the lobby's inventory canvas (its tab row; a grid of card tiles per tab for hero cards,
// skins, power-up cards and items; the power-up details and combine result panels) and the hero upgrade prefab
// (UI/UpgradeHeroController); the hero choice before a match with its loadout slots; the IAP screen (UI/ShopIAPController:
// coin packs for diamonds, diamond packs from the store). Sizes follow ShopConfig's id lists and the server stand-in's
// catalogue. Art stays blank.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace Play
{
	public static partial class SceneTable
	{
		// The inventory's tabs in InventoryUIControler.ShowMainInventory order (heroes, skins, power-ups, items) and the
		// controller of each.
		static readonly string[][] cardTabs =
		{
			new[] { "Hero", "HeroCardControllerInventory" },
			new[] { "Skin", "SkinCardControllerInventory" },
			new[] { "PowerUp", "PowerUpCardController" },
			new[] { "Item", "ItemControllerInventory" },
		};

		// The hub's canvasInventory: InventoryUIControler with the tab controllers it finds on its own object.
		static GameObject InventoryCanvas()
		{
			GameObject inventory = Root("Inventory", new[] { "DataInventory", "InventoryUIControler", "TabFuncInventoryController" }.Concat(cardTabs.Select(t => t[1])).ToArray());
			inventory.SetActive(false);
			TabRow(inventory, "TabFuncInventoryController", "ElementFunctionInventory", "btCardTab");
			Items(inventory, "DataInventory", "iconBtNormalFunc", Sprites("cardTab", 4));
			inventory.Set("DataInventory", "listNameInventory", new List<string> { "HEROES", "SKINS", "POWER-UPS", "ITEMS" });
			// The lock icons: a hero's by its card's place (the default hero's two looks first), a power-up's, an item's,
			// a skin's by hero; the power-up frames by rarity and the icons of the eight attributes.
			Items(inventory, "DataInventory", "iconCardHeroLock", Sprites("heroLock", 11));
			Items(inventory, "DataInventory", "iconPowerUpCardLock", Sprites("powerUpLock", 24));
			Items(inventory, "DataInventory", "framePowerup", Sprites("frame", 3));
			Items(inventory, "DataInventory", "iconAttribute", Sprites("attribute", 8));
			Items(inventory, "DataInventory", "listIconItemCardLock", Sprites("itemLock", 10));
			foreach (string hero in new[] { "Captain", "Iron", "Hulk", "Wolf", "Fire" })
			{
				Items(inventory, "DataInventory", "listIconSkin" + hero + "Lock", Sprites("skinLock" + hero, 4));
			}
			GameObject tile = EngineHost.BuildAsset(CardTile);
			List<GameObject> borders = new List<GameObject>(), lists = new List<GameObject>();
			foreach (string[] t in cardTabs)
			{
				borders.Add(Child(inventory, "border" + t[0]));
				GameObject list = Child(inventory, "cards" + t[0], "ScrollRect");
				lists.Add(list);
				GameObject grid = Child(list, "grid" + t[0], "GridLayoutGroup", "ContentSizeFitter", "CrollViewController");
				inventory.Set(t[1], "parentContentElement", grid.transform).Set(t[1], "scrollViewController", grid.GetComponent(Type("CrollViewController")))
					.Set(t[1], "prefabElementCard", tile).Set(t[1], "scrollRect", list.GetComponent(Type("ScrollRect")));
			}
			Items(inventory, "InventoryUIControler", "listBorderBody", borders);
			Items(inventory, "InventoryUIControler", "listOrderInfo", lists);
			// The power-up card's details (upgrade view and max view) and the combine result with an effect per rarity.
			GameObject all = Child(inventory, "panelDetailsPowerUp");
			all.SetActive(false);
			GameObject details = Child(all, "detailsPowerUp", "DetailsPowerUpInventory").Set("DetailsPowerUpInventory", "panelDetailsAll", all);
			details.Set("DetailsPowerUpInventory", "panelDetails", details).Set("DetailsPowerUpInventory", "btBuy", Child(details, "btCombine", "Image", "Button").GetComponent(Type("Button")))
				.Set("DetailsPowerUpInventory", "btClose", Child(details, "btCloseDetails", "Image", "Button").GetComponent(Type("Button")));
			GameObject result = Child(inventory, "panelCombined");
			result.SetActive(false);
			GameObject upgraded = Child(result, "detailsUpgrades", "DetailsUpgrades").Set("DetailsUpgrades", "btClose", Child(result, "btCloseUpgrades", "Image", "Button").GetComponent(Type("Button")));
			Items(upgraded, "DetailsUpgrades", "listObjFX", Enumerable.Range(0, 4).Select(i => Child(upgraded, "fx" + i)));
			GameObject model = Child(inventory, "modelPowerUp", "ModelPowerUpController", "MeshRenderer");
			Items(model, "ModelPowerUpController", "texturePowerUp", Enumerable.Range(0, 24).Select(i => new Texture { name = "powerUp" + i }));
			inventory.Set("PowerUpCardController", "detailsController", details.GetComponent(Type("DetailsPowerUpInventory"))).Set("PowerUpCardController", "objUpgrades", result)
				.Set("PowerUpCardController", "detailsUpgrades", upgraded.GetComponent(Type("DetailsUpgrades"))).Set("PowerUpCardController", "objModel", model)
				.Set("PowerUpCardController", "modelPowerUpController", model.GetComponent(Type("ModelPowerUpController")));
			return inventory;
		}

		// One card tile: chosen by btCard; its unlock, upgrade and info buttons (each with the child the tutorials point
		// at) show only on the chosen tile; five stars.
		static GameObject CardTile()
		{
			GameObject tile = Root("ElementItemInventory", "ElementItemInventory");
			tile.Set("ElementItemInventory", "btSelect", Child(tile, "btCard", "Image", "Button").GetComponent(Type("Button")));
			foreach (string[] b in new[] { new[] { "objBtUnlock", "btUnlock" }, new[] { "objBtUpgrades", "btUpGrades" }, new[] { "objBtInfo", "btInfo" } })
			{
				GameObject holder = Child(tile, b[0]);
				GameObject button = Child(holder, b[1], "Image", "Button");
				Child(button, "label", "Text");
				tile.Set("ElementItemInventory", b[0], holder).Set("ElementItemInventory", b[1], button.GetComponent(Type("Button")));
			}
			GameObject stars = Child(tile, "objStar");
			tile.Set("ElementItemInventory", "objStar", stars);
			Items(tile, "ElementItemInventory", "listStar", Enumerable.Range(0, 5).Select(i => Child(stars, "star" + i, "Image").GetComponent(Type("Image"))));
			tile.Set("ElementItemInventory", "iconStarEnable", new Sprite { name = "starOn" }).Set("ElementItemInventory", "iconStarDisAble", new Sprite { name = "starOff" });
			GameObject upgrades = Child(tile, "objUpgrades");
			tile.Set("ElementItemInventory", "objUpgrades", upgrades).Set("ElementItemInventory", "txtQuantity", Child(upgrades, "txtQuantity", "Text").GetComponent(Type("Text")))
				.Set("ElementItemInventory", "bgProcessUpdate", Child(upgrades, "bgProcessUpdate", "Image").GetComponent(Type("Image")));
			return tile;
		}

		// The hero screen's card list (ChooseCard), opened by its loadout slots (their taps are wired in the editor to
		// SetActiveListItem/SetActiveListPowerCard/SetActiveSkin/SetActiveBombStyle/SetActiveBombFx): a cell per owned
		// card, each with its equip button. Runs after CampaignScreens, before the filler.
		static void ChooseCardPanel()
		{
			GameObject screen = EngineHost.SceneObjects().First(g => g.name == "canvasChooseHero");
			GameObject panel = Child(screen, "panelSelectCard", "ChooseCard");
			panel.SetActive(false);
			GameObject content = Child(panel, "content", "GridLayoutGroup", "ContentSizeFitter", "CrollViewController");
			GameObject cell = EngineHost.BuildAsset(() =>
			{
				GameObject c = Root("InfoItem", "InfoItem");
				Child(c, "g_plus").SetActive(false);
				GameObject choose = Child(c, "bgChoose");
				GameObject equip = Child(choose, "btEquip", "Image", "Button");
				return c.Set("InfoItem", "rec", c.transform).Set("InfoItem", "bt", Child(c, "btChoice", "Image", "Button").GetComponent(Type("Button"))).Set("InfoItem", "bgChoose", choose)
					.Set("InfoItem", "btEquip", equip.GetComponent(Type("Button"))).Set("InfoItem", "imgEquip", equip.GetComponent(Type("Image")))
					.Set("InfoItem", "txtEquip", Child(equip, "txtEquip", "Text").GetComponent(Type("Text")));
			});
			panel.Set("ChooseCard", "content", content.transform).Set("ChooseCard", "prefabElement", cell).Set("ChooseCard", "layoutGroup", content.GetComponent(Type("GridLayoutGroup")))
				.Set("ChooseCard", "contentSizeFitter", content.GetComponent(Type("ContentSizeFitter"))).Set("ChooseCard", "crollViewController", content.GetComponent(Type("CrollViewController")));
			screen.Set("UIChooseHeroCampaign", "panelSelectCard", panel.GetComponent(Type("ChooseCard")));
		}

		static void CardPrefabs()
		{
			// A tile's controller is the tab that spawns it.
			EngineHost.EmptyFields.Add("ElementItemInventory.cardController");
			// The hero's upgrade panel: five stars that each play their animation when earned.
			EngineHost.Prefabs["UI/UpgradeHeroController"] = () =>
			{
				GameObject layer = Root("UpgradeHeroController", "Canvas", "UpgradeHero");
				GameObject stars = Child(layer, "stars");
				Items(layer, "UpgradeHero", "listStar", Enumerable.Range(0, 5).Select(i => Child(stars, "star" + i, "Image", "Animator")));
				Items(layer, "UpgradeHero", "effectNumber", Enumerable.Range(0, 6).Select(i => Child(layer, "effectNumber" + i)));
				// The stats and the card count count up with an animation each.
				foreach (string text in new[] { "txtHp", "txtQuantityBomb", "txtSpeed", "txtDamage", "txtRange", "txtTimeDelay", "txtProgress" })
				{
					layer.Set("UpgradeHero", text, Child(layer, text, "Text", "Animator").GetComponent(Type("Text")));
				}
				return layer.Set("UpgradeHero", "btUpgrate", Child(layer, "btUpgrate", "Image", "Button").GetComponent(Type("Button")))
					.Set("UpgradeHero", "btClose", Child(layer, "btCloseUpgrade", "Image", "Button").GetComponent(Type("Button")));
			};
			// The IAP screen: a tab per kind (coin packs, diamond packs), a tile per pack (the diamond tiles are made from
			// the coin tile), the pack's details with its buy button.
			EngineHost.Prefabs["UI/ShopIAPController"] = () =>
			{
				GameObject layer = Root("ShopIAPController", "Canvas", "IAPUIController");
				GameObject tab = EngineHost.BuildAsset(() =>
				{
					GameObject element = Root("ElementFunctionIAP", "ElementFunctionShop");
					return element.Set("ElementFunctionShop", "btNormal", Child(element, "btIapTab", "Image", "Button").GetComponent(Type("Button")))
						.Set("ElementFunctionShop", "objIconActive", Child(Child(element, "iconHolder"), "objIconActive", "Image"))
						.Set("ElementFunctionShop", "objIconNormal", Child(element, "objIconNormal", "Image"));
				});
				GameObject tile = EngineHost.BuildAsset(() =>
				{
					GameObject element = Root("ElementIAP", "ElementIAP");
					return element.Set("ElementIAP", "btSelect", Child(element, "btPack", "Image", "Button").GetComponent(Type("Button")));
				});
				GameObject coins = Child(layer, "mainCoin");
				GameObject diamonds = Child(layer, "mainDiamond");
				GameObject details = Child(layer, "objDetails", "DetailsShopCoin");
				details.Set("DetailsShopCoin", "panelDetailsAll", details).Set("DetailsShopCoin", "btBuy", Child(details, "btBuyPack", "Image", "Button").GetComponent(Type("Button")))
					.Set("DetailsShopCoin", "btClose", Child(details, "btClosePack", "Image", "Button").GetComponent(Type("Button")));
				layer.Set("IAPUIController", "prefabElementFunc", tab).Set("IAPUIController", "parentContentElementFunc", Child(layer, "tabs").transform)
					.Set("IAPUIController", "prefabElementCoin", tile).Set("IAPUIController", "parentContentElementCoin", Child(coins, "gridCoin").transform)
					.Set("IAPUIController", "parentContentElementDiamond", Child(diamonds, "gridDiamond").transform)
					.Set("IAPUIController", "listMain", new List<GameObject> { coins, diamonds }).Set("IAPUIController", "objDetails", details)
					.Set("IAPUIController", "detailsController", details.GetComponent(Type("DetailsShopCoin")))
					.Set("IAPUIController", "btCloseIAP", Child(layer, "btCloseIAP", "Image", "Button").GetComponent(Type("Button")));
				Items(layer, "IAPUIController", "listIconCoin", Sprites("coinPack", 2));
				Items(layer, "IAPUIController", "listIconDiamond", Sprites("diamondPack", 2));
				Items(layer, "IAPUIController", "listIconFucn", Sprites("iapTab", 2));
				return layer;
			};
		}
	}
}
