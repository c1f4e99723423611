// The scene table's lobby part: the "UILobbyLanII" scene (the hub, its header and body canvases, the friend, campaign map,
// inventory and shop canvases) and the screens the hub makes on demand from Resources "UI/<name>", each a Canvas with its
// controller. Art stays blank.
using System;
using System.Collections;
using System.Linq;
using UnityEngine;

namespace Play
{
	public static partial class SceneTable
	{
		// The screens SceneUIController.CreateLayer makes from "UI/<name>", and the hub fields that hold them once made.
		static readonly string[][] layers =
		{
			new[] { "ProfileController", "ProfileController", "profileController" },
			new[] { "UpgradeHeroController", "UpgradeHero", "uiUpgradeHero" },
			new[] { "ShopIAPController", "IAPUIController", "shopIAPController" },
			new[] { "ChatUIController", "ChatUIController", "chatController" },
			new[] { "SpinController", "SpinController", "spinController" },
			new[] { "DailyGiftController", "DailyGiftController", "giftControler" },
			new[] { "RewardController", "RewardController", "rewardController" },
			new[] { "OpenChestController", "OpenChestController", "openChestController" },
			new[] { "NewsController", "NewsController", "newsController" },
			new[] { "MailUIController", "MailUIController", "mailUIController" },
			new[] { "EventUIController", "EventUIController", "eventUIController" },
			new[] { "BattleInfoUIController", "BattleInfoUIController", "battleInfoUIController" },
			new[] { "ChestInfoUIController", "ChestInfoUIController", "chestInfoUIController" },
			new[] { "MissionController", "MissionController", "missionController" },
			new[] { "SettingController", "UISetting", "uiSetting" },
			new[] { "LeaderboardController", "LeaderboardController", null },
			new[] { "RoadMapAdsController", "RoadMapAdsController", "roadMapAdsController" },
			new[] { "InfoController", "InfoController", "infoController" },
		};

		public static void LobbyScene()
		{
			// The hub; the header (name, level, exp, coins, diamonds, the tab menu) and the body (menus, chat line, chests,
			// clocks) each on their own canvas, as the hub shows and hides them.
			GameObject hub = Root("SceneUIController", "SceneUIController");
			GameObject header = Child(hub, "objLobby", "UILobbyController");
			Child(header, "menuLeft", "UIMenuLobbyLeft");
			GameObject menus = Child(header, "menus");
			Items(header, "UILobbyController", "listBtMenus", new[] { "BATTLE", "CARD", "SHOP", "FRIEND" }
				.Select(b => Child(menus, "bt" + b, "ElementBtLobby").Set("ElementBtLobby", "buttonType", b).GetComponent(Type("ElementBtLobby"))));
			GameObject body = Child(hub, "canvasLobbyBody", "BoddyLobbyController");
			hub.Set("SceneUIController", "objLobby", header).Set("SceneUIController", "canvasLobbyBody", body);
			LobbyEffects(header);
			// The free chest and the battle (win) chest: their two looks (closed, ready) and the win chest's five crown pips.
			GameObject chests = Child(body, "lbChestController", "LobbyChestController");
			GameObject free = Child(chests, "uiChestFree", "UIChestFree");
			Items(free, "UIChestFree", "sprBgs", Sprites("chestFreeBg", 2));
			Items(free, "UIChestFree", "sprIcons", Sprites("chestFree", 2));
			GameObject win = Child(chests, "uiChestWin", "UIChestWin");
			Items(win, "UIChestWin", "sprBgs", Sprites("chestWinBg", 2));
			Items(win, "UIChestWin", "sprIcons", Sprites("chestWin", 2));
			Items(win, "UIChestWin", "gProgressItems", Enumerable.Range(0, 5).Select(i => Child(win, "crown" + i)));
			// The campaign map: a level button for each of the 40 levels, its three stars hidden until a won level shows one.
			GameObject map = Root("canvasChooseLevel", "UIChooseLevelController", "ScrollMapController");
			Items(map, "UIChooseLevelController", "listElementChoseLevel", Enumerable.Range(1, 40).Select(i =>
			{
				GameObject level = Child(map, "level" + i, "LevelElement").Set("LevelElement", "level", i);
				Items(level, "LevelElement", "starGold", Enumerable.Range(0, 3).Select(n => Hidden(level, "star" + n)));
				level.Set("LevelElement", "gAds", Child(level, "gAds", "CampainAdsElement"));
				foreach (string bomb in new[] { "bomb1", "bomb2", "bomb3" })
				{
					level.Set("LevelElement", bomb, Child(level, bomb, "MeshRenderer"));
				}
				return level.GetComponent(Type("LevelElement"));
			}));
			CampaignMap(hub, map);
			// The shared 3D models the hub instantiates once (InitModel): every hero with its four skins, the item models.
			GameObject hero = EngineHost.BuildAsset(() =>
			{
				GameObject model = Root("ModelHero", "DataModelHero");
				foreach (string skins in new[] { "Captain", "Iron", "Fire", "Hulk", "Wolf", "WonderGirl", "Spriderman", "Loki", "Hawk" })
				{
					Items(model, "DataModelHero", "listModelSkin" + skins, Enumerable.Range(0, 4).Select(i => Child(model, skins + i)));
					Items(model, "DataModelHero", "listMaterial" + skins + "s", Enumerable.Range(0, 4).Select(i => new Material { name = skins + i }));
				}
				return model;
			});
			hub.Set("SceneUIController", "modelHero", hero).Set("SceneUIController", "modelItem", ItemModels());
			Root("Tutorials", "Tutorials");
			FriendScreens(hub);
			hub.Set("SceneUIController", "canvasInventory", InventoryCanvas());
			hub.Set("SceneUIController", "canvasShop", ShopCanvas());
		}

		static void LobbyPrefabs()
		{
			EngineHost.EmptyFields.Add("SceneUIController.objOntime");
			EngineHost.EmptyFields.Add("SceneUIController.iapOntimeController");
			EngineHost.Prefabs["UI/CanvasIAPOnTime"] = () =>
			{
				GameObject layer = Root("CanvasIAPOnTime", "Canvas");
				GameObject panel = Child(layer, "panel", "IAPUiOntime");
				panel.Set("IAPUiOntime", "btClose", Child(panel, "btCloseOffer", "Image", "Button").GetComponent(Type("Button")))
					.Set("IAPUiOntime", "btBuy", Child(panel, "btBuyOffer", "Image", "Button").GetComponent(Type("Button")));
				return layer;
			};
			foreach (string[] layer in layers)
			{
				string[] l = layer;
				if (l[2] != null)
				{
					EngineHost.EmptyFields.Add("SceneUIController." + l[2]);
				}
				EngineHost.Prefabs["UI/" + l[0]] = () => Root(l[0], "Canvas", l[1]);
			}
			// The daily gift opens with the lobby: its seven day cells and its reward tiles are made from templates.
			EngineHost.Prefabs["UI/DailyGiftController"] = () =>
			{
				GameObject gift = Root("DailyGiftController", "Canvas", "DailyGiftController");
				Items(gift, "DailyGiftController", "sprBtReceives", Sprites("receive", 2));
				GameObject day = Asset("DayGift", "ElementUIDailyGiftDay");
				Items(day, "ElementUIDailyGiftDay", "sprBackgrounds", Sprites("day", 3));
				GameObject reward = Asset("RewardGift", "ElementUIDailyGiftReward");
				Items(reward, "ElementUIDailyGiftReward", "sprBackground", Sprites("reward", 2));
				return gift.Set("DailyGiftController", "gDayPrefab", day).Set("DailyGiftController", "gRewardPrefab", reward);
			};
		}

		static System.Collections.Generic.IEnumerable<object> Sprites(string name, int count) => Enumerable.Range(0, count).Select(i => new Sprite { name = name + i });

		// An array or list field given its elements, as the editor's inspector list would.
		static void Items(GameObject go, string component, string field, System.Collections.Generic.IEnumerable<object> elements)
		{
			Component c = go.GetComponents<Component>().FirstOrDefault(x => x.GetType().Name == component);
			System.Reflection.FieldInfo f = c?.GetType().GetField(field);
			if (f == null)
			{
				return;
			}
			object[] items = elements.ToArray();
			Type element = f.FieldType.IsArray ? f.FieldType.GetElementType() : f.FieldType.GetGenericArguments()[0];
			Array array = Array.CreateInstance(element, items.Length);
			Array.Copy(items, array, items.Length);
			f.SetValue(c, f.FieldType.IsArray ? array : Activator.CreateInstance(f.FieldType, array));
		}
	}
}
