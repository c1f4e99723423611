// The scene table's economy part: the lobby's shop canvas (its tab row, a scrolling grid of tiles per tab, the details
// panel, the chest and bomb models) and the item models the hub shows beside it; the chest opening and the chest info.
// Sizes follow the shop catalogue of the server stand-in (stubs/GameServer/data/shop.json): 10 items, 2 chests, 2 bomb
// styles, 2 bomb effects.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace Play
{
	public static partial class SceneTable
	{
		// The shop's tabs in IDFunctionShop order (item, chest, bomb FX, bomb style, skin) and the controller of each.
		static readonly string[][] shopTabs =
		{
			new[] { "Item", "ItemControllerShop" },
			new[] { "Chest", "ChestController" },
			new[] { "BombFx", "BombFxControllerShop" },
			new[] { "Bomb", "BombControllerShop" },
			new[] { "Skin", "ControlerHeroShop" },
		};

		// A canvas's tab row of four tabs: the tab controller spawns an ElementFunctionShop template a tab under it.
		static void TabRow(GameObject canvas, string controller, string elementName, string buttonName)
		{
			GameObject row = Child(canvas, "tabRow", "HorizontalLayoutGroup");
			GameObject tab = EngineHost.BuildAsset(() =>
			{
				GameObject element = Root(elementName, "ElementFunctionShop");
				return element.Set("ElementFunctionShop", "btNormal", Child(element, buttonName, "Image", "Button").GetComponent(Type("Button")))
					.Set("ElementFunctionShop", "objIconActive", Child(element, "objIconActive", "Image"))
					.Set("ElementFunctionShop", "objIconNormal", Child(element, "objIconNormal", "Image"));
			});
			canvas.Set(controller, "parentContentElement", row.transform).Set(controller, "prefabElement", tab)
				.Set(controller, "listRecieveIDFunction", new List<int> { 0, 1, 2, 3 });
		}

		// The hub's canvasShop: ShopUIController with the tab controllers it finds on its own object (GetComponent), so
		// their buy replies are only listened to while the shop is open.
		static GameObject ShopCanvas()
		{
			GameObject shop = Root("canvasShop", new[] { "ShopUIController", "DataShop", "TabFunctionShopControler" }.Concat(shopTabs.Select(t => t[1])).ToArray());
			// The tab row (buttons btTab#0..3): the shop has no skin tab (ShopUIController.InitShop spawns no skin tiles).
			TabRow(shop, "TabFunctionShopControler", "ElementFunctionShop", "btTab");
			Items(shop, "DataShop", "listIconTabFunc", Sprites("tab", 5));
			shop.Set("DataShop", "listNameTab", new List<string> { "ITEMS", "CHESTS", "BOMB FX", "BOMB STYLES", "SKINS" });
			// One tile template: its buy button shows only on the chosen tile.
			GameObject tile = EngineHost.BuildAsset(() =>
			{
				GameObject element = Root("ElementItemShop", "ElementItemShop");
				GameObject buy = Child(element, "objBtBuy");
				return element.Set("ElementItemShop", "objBtBuy", buy).Set("ElementItemShop", "btActive", Child(buy, "btActive", "Image", "Button").GetComponent(Type("Button")))
					.Set("ElementItemShop", "txtBuy", Child(buy, "txtBuy", "Text").GetComponent(Type("Text")));
			});
			// The details panel every tab opens, hidden until a tile's buy button is tapped.
			GameObject panel = Child(shop, "panelDetailsAll");
			panel.SetActive(false);
			GameObject skin = Child(panel, "panelDetailsSkin", "DetailsSkinHeros");
			skin.SetActive(false);
			GameObject details = Child(panel, "details", "DetailsItem").Set("DetailsItem", "panelDetailsAll", panel).Set("DetailsItem", "panelDetailsSkin", skin);
			shop.Set("ControlerHeroShop", "detailsSkin", skin.GetComponent(Type("DetailsSkinHeros")));
			GameObject models = Child(shop, "models");
			List<GameObject> borders = new List<GameObject>(), lists = new List<GameObject>();
			foreach (string[] t in shopTabs)
			{
				borders.Add(Child(shop, "border" + t[0]));
				GameObject list = Child(shop, "list" + t[0], "ScrollRect");
				lists.Add(list);
				GameObject grid = Child(list, "grid" + t[0], "GridLayoutGroup", "ContentSizeFitter", "CrollViewController");
				shop.Set(t[1], "parentContentElement", grid.transform).Set(t[1], "scrollController", grid.GetComponent(Type("CrollViewController")))
					.Set(t[1], "prefabElement", tile).Set(t[1], "details", details.GetComponent(Type("DetailsItem")))
					.Set(t[1], "objDetails", details).Set(t[1], "objPanelDetailsAll", panel);
			}
			Items(shop, "ShopUIController", "listBorderBody", borders);
			Items(shop, "ShopUIController", "listOrderInfo", lists);
			shop.Set("ItemControllerShop", "listRecieveIDItem", Enumerable.Range(0, 10).ToList());
			shop.Set("ChestController", "listRecieveIDChest", Enumerable.Range(0, 2).ToList())
				.Set("ChestController", "modelChest", Enumerable.Range(0, 2).Select(i => Child(models, "modelChest" + i)).ToList())
				.Set("ChestController", "effectChest", Enumerable.Range(0, 3).Select(i => Child(models, "effectChest" + i)).ToList());
			Items(shop, "DataShop", "listIconChest", Sprites("chest", 2));
			Items(shop, "DataShop", "iconAnimChestNormals", Enumerable.Range(0, 2).Select(i => Child(models, "animChest" + i)));
			shop.Set("BombControllerShop", "listRecieveIDBomb", Enumerable.Range(0, 2).ToList())
				.Set("BombControllerShop", "modelBomb", Enumerable.Range(0, 2).Select(i => Child(models, "modelBomb" + i)).ToList());
			shop.Set("BombFxControllerShop", "listRecieveIDBombFx", Enumerable.Range(0, 2).ToList())
				.Set("BombFxControllerShop", "modelBombFx", Enumerable.Range(0, 2).Select(i => Child(models, "modelBombFx" + i)).ToList());
			return shop;
		}

		static void EconomyPrefabs()
		{
			// The chest opening: the chest (a Spine skeleton per shop chest, event chest and reward chest, each with its
			// bone for the count and its effect; reward chests 0 and 1 are the lobby's free and win chests, 2 the spin's and
			// daily gift's item), a card per tap, then the grid of every card.
			EngineHost.Prefabs["UI/OpenChestController"] = () =>
			{
				GameObject layer = Root("OpenChestController", "Canvas", "OpenChestController");
				GameObject open = Child(layer, "gOpenChest");
				GameObject reward = Child(layer, "gReward");
				open.SetActive(false);
				reward.SetActive(false);
				layer.Set("OpenChestController", "gOpenChest", open).Set("OpenChestController", "gReward", reward)
					.Set("OpenChestController", "uiInfoChestNormal", CardReward(open, "uiInfoChestNormal")).Set("OpenChestController", "uiInfoChestSpecial", CardReward(open, "uiInfoChestSpecial"))
					.Set("OpenChestController", "btReceive", Child(reward, "btReceive", "Image", "Button").GetComponent(Type("Button")));
				GameObject anim = Child(open, "chestAnim", "ChestAnim");
				Items(anim, "ChestAnim", "skeletonShopChests", Enumerable.Range(0, 3).Select(i => Skeleton(anim, "shopChest" + i)));
				Items(anim, "ChestAnim", "skeletonSpecialChests", Enumerable.Range(0, 1).Select(i => Skeleton(anim, "specialChest" + i)));
				Items(anim, "ChestAnim", "skeletonRewardChests", Enumerable.Range(0, 3).Select(i => Skeleton(anim, "rewardChest" + i)));
				foreach (string name in new[] { "appear", "appearOpen", "idleClose", "idleOpen", "openFirst", "open", "effect1", "effect2" })
				{
					anim.Set("ChestAnim", name, name);
				}
				GameObject scroll = Child(reward, "gScrollview", "ScrollRect");
				GameObject card = EngineHost.BuildAsset(() =>
				{
					GameObject result = Root("ElementCardResult", "ElementCardResult");
					return result.Set("ElementCardResult", "fxPowerupCard", Enumerable.Range(0, 3).Select(i => Child(result, "fxPowerupCard" + i)).ToList());
				});
				return layer.Set("OpenChestController", "chestAnim", anim.GetComponent(Type("ChestAnim"))).Set("OpenChestController", "gScrollview", scroll)
					.Set("OpenChestController", "gRewardContent", Child(scroll, "gRewardContent")).Set("OpenChestController", "gRewardPrefab", card);
			};
			// The chest info: the free and battle chests' skeletons (hidden until shown) with their "Effect", the rows of hero
			// cards and gold, and of the three power-up card kinds under their group, each row with its quantity.
			EngineHost.Prefabs["UI/ChestInfoUIController"] = () =>
			{
				GameObject layer = Root("ChestInfoUIController", "Canvas", "ChestInfoUIController");
				foreach (string chest in new[] { "skeletonChestFree", "skeletonChestWin" })
				{
					GameObject skeleton = Part(layer, chest, false, "SkeletonGraphic");
					Child(skeleton, "Effect");
					layer.Set("ChestInfoUIController", chest, skeleton.GetComponent(Type("SkeletonGraphic")));
				}
				GameObject[] cards = { Child(layer, "gCardHero"), Child(layer, "gCardGold") };
				GameObject group = Child(layer, "gPowerGroup");
				GameObject[] powerUps = { Child(group, "gPowerUpCommon"), Child(group, "gPowerUpRare"), Child(group, "gPowerUpMythical") };
				Items(layer, "ChestInfoUIController", "gCards", cards);
				Items(layer, "ChestInfoUIController", "txtCardQuantitys", cards.Select(c => Child(c, "txtQuantity", "Text").GetComponent(Type("Text"))));
				Items(layer, "ChestInfoUIController", "gPowerUps", powerUps);
				Items(layer, "ChestInfoUIController", "txtPowerUps", powerUps.Select(p => Child(p, "txtQuantity", "Text").GetComponent(Type("Text"))));
				return layer.Set("ChestInfoUIController", "gPowerGroup", group);
			};
		}

		// A reward card (hidden until shown) with its three power-up card effects.
		static Component CardReward(GameObject parent, string name)
		{
			GameObject card = Child(parent, name, "ElementCardReward");
			card.SetActive(false);
			Items(card, "ElementCardReward", "fxPowerupCard", Enumerable.Range(0, 3).Select(i => Child(card, "fxPowerupCard" + i)));
			return card.GetComponent(Type("ElementCardReward"));
		}

		// A chest's skeleton, hidden until chosen: its "Bone" carries the count, its "BoneEf/Effect" the glow.
		static Component Skeleton(GameObject parent, string name)
		{
			GameObject chest = Child(parent, name, "SkeletonAnimation");
			chest.SetActive(false);
			Child(chest, "Bone");
			Child(Child(chest, "BoneEf"), "Effect", "SkeletonAnimation");
			return chest.GetComponent(Type("SkeletonAnimation"));
		}

		// The item models the shop and the inventory show, one by item (ConvertId.Item order).
		static GameObject ItemModels() => EngineHost.BuildAsset(() =>
		{
			GameObject model = Root("ModelItem", "DataModelItem");
			Items(model, "DataModelItem", "listObjItem", Enumerable.Range(0, 10).Select(i => Child(model, "item" + i)));
			return model;
		});
	}
}
