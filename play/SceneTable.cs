// The scene table: for each scene the code loads by name, the root objects with their components and the serialized
// values the code needs; and the Resources paths with what each prefab carries. Components are named by type, so
// the table names the whole game while its classes come into the build one by one; a missing one is reported.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;

namespace Play
{
	public static partial class SceneTable
	{
		public const string LoadingScene = "Loading";

		public const string BootScene = "Boot";

		public static readonly SortedSet<string> Missing = new SortedSet<string>();

		public static string Host = "127.0.0.1";

		public static int Port;

		static readonly Dictionary<string, System.Type> types = typeof(GameObject).Assembly.GetTypes()
			.Where(t => typeof(Component).IsAssignableFrom(t)).GroupBy(t => t.Name).ToDictionary(g => g.Key, g => g.First());

		// The first scene: what exists from the start.
		public static void Boot()
		{
			// One object that outlives scene loads (GameManager keeps it): TimeOutController first, its Start opens the profile
			// (ProfileManager.Init) that the others' Start read; the connector and its reconnect loop live on in every scene.
			// A released phone: it logs in on the server that the list (the SDK server's "servers" route) names.
			GameObject manager = Root("GameManager", "TimeOutController", "GameManager", "GameConnector", "GetListServer").Set("GameConnector", "typeServer", "RELEASE")
				.Set("GetListServer", "webserviceUrl", ALLATRO.Sdk.Services.Manager.SdkManager.serverAddress + "servers")
				.Set("GameConnector", "hostNameLocal", Host).Set("GameConnector", "port", Port).Set("GameConnector", "protocol", "TCP").Set("GameConnector", "loggerMode", "ERROR");
			// The first revive's diamonds (doubling each time), an inspector value no reply carries: the server stand-in's
			// lobby.reviveDiamond charges the same.
			manager.Set("GameManager", "diamondRiquirement", 10);
			// GameData's inspector lists that the match UI reads: the skill icons by hero, the item icons by item.
			dynamic data = ((dynamic)manager.GetComponent(Type("GameManager"))).data;
			data.listIconSkillCampaign = Enumerable.Range(0, 11).Select(i => new Sprite { name = "skill" + i }).ToArray();
			data.listIconItem = Enumerable.Range(0, 10).Select(i => new Sprite { name = "item" + i }).ToArray();
			// The avatars and flags a player may choose, by id - 1 (data/levels.json's unlock levels).
			data.listAvatarPlayer = Enumerable.Range(1, 6).Select(i => new Sprite { name = "avatar" + i }).ToArray();
			data.listFlag = new[] { "Brazil", "Canada", "Chile", "France", "Japan", "Vietnam" }.Select(n => new Sprite { name = n }).ToArray();
			data.listIconBombStyle = Enumerable.Range(0, 2).Select(i => new Sprite { name = "bombStyle" + i }).ToArray();
			data.listIconBombFX = Enumerable.Range(0, 2).Select(i => new Sprite { name = "bombFx" + i }).ToArray();
			data.listIconHero = Enumerable.Range(0, 10).Select(i => new Sprite { name = "hero" + i }).ToArray();
			data.listIconPowerUpcard = Enumerable.Range(0, 24).Select(i => new Sprite { name = "powerUp" + i }).ToArray();
			Root("SoundManager", "SoundManager").Set("SoundManager", "musicList", Clips("BGMusic", "BgInventory", "BgLoading", "BgMap1", "BgMap2", "Bgshop"))
				.Set("SoundManager", "audioList", Clips("Armor", "BadItem", "Blast", "BombPlant", "BombToss", "BreakObstacle", "Button", "CharacterDie", "Coin", "CountingStar",
					"DfExplode", "Draw", "EnemyWeapon", "Freeze", "FullHP", "GoodItem", "HpRecover", "HumanBlast", "IceHammer", "IronLanding", "ItemToss", "Landing", "LevelUp",
					"Lose", "Matching", "Matrix", "MeteoriteFalling", "Needle", "PushBomb", "Reward", "Roar", "RocketLaunch", "SkillReady", "Smoke", "StoneBreak", "Teleport",
					"ThroughWall", "Victory", "batbomb", "christmas bomb", "fire dragon", "icedragon", "monster", "pumkind", "skullbomb", "spin"));
			Root("UILogin", "UILogin");
			Root("LoadingAsync", "LoadingAsync");
			GameObject dialogs = Root("DialogBehaviour", "DialogBehaviour");
			// The rate prompt counts the matches played across scenes (RateAppControl.instance), on the kept dialog canvas.
			GameObject rate = Child(dialogs, "RateAppControl", "RateAppControl");
			rate.Set("RateAppControl", "popupLike", Hidden(rate, "popupLike")).Set("RateAppControl", "popupRate", Hidden(rate, "popupRate"));
			Root("WaitingRequest", "WaitingRequest");
			Root("SceneFading", "SceneFading");
			Root("ServerTimeController", "ServerTimeController");
			Root("Notification", "NotificationController", "NotificationOffline");
			Root("FacebookManager", "FacebookManager");
			// The SDK object, kept by its services (LocationManager keeps it), with the ad service and the game's ad slots
			// under it: as roots of their own they went with the boot scene, and the save-me screen found no AdsManager.
			// Its tracking service takes GAManager's events and posts them to the SDK server.
			GameObject sdk = Root("G2Sdk", "G2Sdk", "LeaderboardManager", "LocationManager", "MoreGameManager", "GooglePlayGameController", "TrackingManager");
			// The more-games rows (four fit the landscape panel), in the manager's list as the editor fills it.
			ALLATRO.Sdk.Services.Ads.MoreGameManager moreGames = sdk.GetComponent<ALLATRO.Sdk.Services.Ads.MoreGameManager>();
			for (int i = 0; i < 4; i++)
			{
				moreGames.listAdItem.Add(Child(sdk, "MoreGameItem" + i, "MoreGameItem").GetComponent<ALLATRO.Sdk.Services.Ads.MoreGameItem>());
			}
			Child(sdk, "AdManager", "VungleController", "AdManager");
			Child(sdk, "AdsController", "AdsController");
		}

		public static void Register()
		{
			// The store's prices of the diamond packs (stubs/GameServer/data/shop.json's packageids), kept by the store.
			UnityEngine.Purchasing.StoreListing.Prices["diamond_100"] = "$0.99";
			UnityEngine.Purchasing.StoreListing.Prices["diamond_550"] = "$4.99";
			EngineHost.Scenes["Main"] = MainScene;
			MatchPrefabs();
			EngineHost.Scenes["UIChooseCharacter"] = () => Root("ChooseHeroLogin", "ChooseHeroLogin");
			EngineHost.Scenes["UILobbyLanII"] = LobbyScene;
			EngineHost.Scenes["UILobbyLanII"] += CampaignScreens;
			EngineHost.Scenes["UILobbyLanII"] += ChooseCardPanel;
			LobbyPrefabs();
			MetaPrefabs();
			EconomyPrefabs();
			CardPrefabs();
			LinkDevicePanel();
			SocialPrefabs();
			EngineHost.Scenes["PVPLoading"] = PvpLoadingScene;
			EngineHost.Scenes[LoadingScene] = () => Root("UILoading", "UILoading");
		}

		// A root object carrying the named components (those in the build).
		public static GameObject Root(string name, params string[] components)
		{
			GameObject go = new GameObject(name);
			foreach (string typeName in components)
			{
				if (types.TryGetValue(typeName, out System.Type type))
				{
					go.AddComponent(type);
				}
				else
				{
					Missing.Add(typeName);
				}
			}
			return go;
		}

		// A child object carrying the named components.
		public static GameObject Child(GameObject parent, string name, params string[] components)
		{
			GameObject go = Root(name, components);
			go.transform.SetParent(parent.transform, false);
			return go;
		}

		static GameObject Hidden(GameObject parent, string name) => Part(parent, name, false);

		// Blank sound clips under the names the code plays them by.
		static AudioClip[] Clips(params string[] names) => names.Select(n => new AudioClip { name = n }).ToArray();

		// Sets a serialized field of a component, as the editor would; enum values by name.
		public static GameObject Set(this GameObject go, string component, string field, object value)
		{
			Component c = go.GetComponents<Component>().FirstOrDefault(x => x.GetType().Name == component);
			FieldInfo f = c?.GetType().GetField(field, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			if (f != null)
			{
				f.SetValue(c, f.FieldType.IsEnum && value is string s ? Enum.Parse(f.FieldType, s) : f.FieldType.IsInstanceOfType(value) ? value : Convert.ChangeType(value, f.FieldType));
			}
			return go;
		}
	}
}
