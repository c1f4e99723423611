// The scene table's match part: the "Main" scene (MainScene; MainManage adds the mode's scene manager and map at run time) and the
// Resources prefabs a match loads, each a GameObject with the components the code looks up on it. Art stays blank.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace Play
{
	public static partial class SceneTable
	{
		// The root objects of "Main": the match coordinator with its data and pools, the camera, the match UI, the hp labels.
		public static void MainScene()
		{
			GameObject main = Root("MainManage", "MainManage", "DataCampaign", "PoolController");
			GameObject elements = Part(main, "itemMap", true, "ElementMap");
			Fill(elements, "ElementMap", "arrayItemMapSnow", 43, i => Element(TypeMapSnow, i + 1));
			Fill(elements, "ElementMap", "arrayItemMapDesert", 43, i => Element(TypeMapDesert, i + 1));
			Fill(elements, "ElementMap", "arrayItemMapJungle", 43, i => Element(TypeMapSnow, i + 1));
			Fill(elements, "ElementMap", "arrayItemMapCity", 43, i => Element(TypeMapSnow, i + 1));
			main.Set("MainManage", "itemMap", elements.GetComponent(Type("ElementMap")));
			// DataCampaign's inspector fields (the ones it does not load from Resources).
			main.Set("DataCampaign", "bombInvisible", Asset("BombInvisible", "BombInvisible"));
			Fill(main, "DataCampaign", "listPrefabBombPlayer", 1, i => Asset("BombPlayer", "BombPlayer").GetComponent(Type("BombPlayer")));
			Type emotion = Type("Emotion");
			int motions = emotion == null ? 0 : Convert.ToInt32(Enum.Parse(emotion, "NumberMotion"));
			Fill(main, "DataCampaign", "listMotion", motions, i => Asset("Motion" + i, "EmotionController"));
			main.Set("DataCampaign", "objMotionDie", Asset("MotionDie", "EmotionController"));
			main.Set("DataCampaign", "fxStunWonderWoman", Asset("FxStunWonderWoman"));
			Fill(main, "DataCampaign", "alertBoss", 3, i => Part(main, "alertBoss" + i, false));
			Fill(main, "DataCampaign", "listIconHeroPVE", 11, i => new Sprite { name = "hero" + i });

			Root("Main Camera", "Camera", "CameraController", "CameraShake");
			// The match's Facebook share panel (FacebookManager.Instance finds it and keeps it; a won level posts its score).
			GameObject facebook = Root("FacebookManager", "FacebookManager");
			facebook.Set("FacebookManager", "panelShare", Part(facebook, "panelShare", false)).Set("FacebookManager", "panelInvite", Part(facebook, "panelInvite", false));

			GameObject ui = Root("UIIngame", "Canvas", "UIIngame", "UISceneCampain", "UIScenePVE", "UIIngameOnline", "UISceneTutorial");
			Part(ui, "panelJoystick", false);
			Part(ui, "panelListButton", false);
			Part(ui, "btPause", true, "Image", "Button");
			// The pause panel: its resume button (UIIngame.Pause) and the leave button (op 102), as wired in the editor.
			GameObject pause = Part(ui, "pauseController", false, "PauseController", "EventClickButtonComplete");
			ButtonTo(pause, "btResume", ui.GetComponent(Type("UIIngame")), "Pause");
			ButtonTo(pause, "btLeave", pause.GetComponent(Type("EventClickButtonComplete")), "ClickLeaveRoom");
			ui.Set("UIIngame", "panelJoystick", ui.transform.Find("panelJoystick").gameObject)
				.Set("UIIngame", "panelListButton", ui.transform.Find("panelListButton").gameObject)
				.Set("UIIngame", "btPause", ui.transform.Find("btPause").GetComponent(Type("Button")))
				.Set("UIIngame", "pauseController", ui.transform.Find("pauseController").GetComponent(Type("PauseController")));
			GameObject items = Part(ui, "uiControllerItem", true, "UiControllerItem");
			Fill(items, "UiControllerItem", "btItems", 3, i => Part(items, "btItem" + i, false, "Image", "Button").GetComponent(Type("Button")));
			Fill(items, "UiControllerItem", "txtTime", 3, i => Part(items, "txtTime" + i, true, "Text").GetComponent(Type("Text")));
			Fill(items, "UiControllerItem", "imgIcon", 3, i => Part(items, "imgIcon" + i, true, "Image").GetComponent(Type("Image")));
			Fill(items, "UiControllerItem", "imgLoading", 3, i => Part(items, "imgLoading" + i, true, "Image").GetComponent(Type("Image")));
			// Where the tutorial's steps put the hand (UISceneTutorial): the first item slot (map 2 hides it until its drop is
			// picked up), the bomb button and the timer bomb's button.
			GameObject placeBomb = Part(ui, "btPlaceBomb", true, "Image", "Button");
			GameObject timer = Part(ui, "btActiveBombTimer", true, "Image", "Button");
			ui.Set("UIIngame", "btPlaceBomb", placeBomb.GetComponent(Type("Button"))).Set("UIIngame", "btActiveBombTimer", timer.GetComponent(Type("Button")))
				.Set("UISceneTutorial", "objItem1", items.transform.Find("btItem0").gameObject)
				.Set("UISceneTutorial", "objCirlePlaceBomb", placeBomb).Set("UISceneTutorial", "objCirleActiveTimer", timer);
			// The tutorials' prefabs (UISceneTutorial.Init): the step controller, the text panel, the joystick layout chooser.
			ui.Set("UISceneTutorial", "prefabTutControl", TutorialSteps())
				.Set("UISceneTutorial", "prefabCanvasIntroduct", TutorialTexts())
				.Set("UISceneTutorial", "gtutControl", Asset("TutChooseControl", "TutControl"));
			GameObject saveMe = Part(ui, "saveMe", false, "UISaveMeControl");
			ui.Set("UISceneCampain", "saveMe", saveMe.GetComponent(Type("UISaveMeControl")))
				.Set("UISceneCampain", "prefabsUIWinCampaign", EngineHost.BuildAsset(() =>
				{
					// The win panel with its reward card template and the card the chest opens to (each with its three quality
					// effects).
					GameObject win = Root("UIWinCampaign", "UIRewardCampaignWin", "EventClickButtonComplete");
					GameObject reward = Part(win, "uiReward", true, "UIRewardCampaign");
					GameObject card = Part(reward, "prefabCardReward", true, "ElementCardReward");
					Fill(card, "ElementCardReward", "fxPowerupCard", 3, i => Part(card, "fxPowerupCard" + i, false));
					GameObject result = Part(win, "prefabElementCardResult", false, "ElementCardResult");
					Fill(result, "ElementCardResult", "fxPowerupCard", 3, i => Part(result, "fxPowerupCard" + i, false));
					reward.Set("UIRewardCampaign", "prefabCardReward", card.GetComponent(Type("ElementCardReward")));
					return win.Set("UIRewardCampaignWin", "uiReward", reward.GetComponent(Type("UIRewardCampaign")))
						.Set("UIRewardCampaignWin", "prefabElementCardResult", result);
				}))
				.Set("UISceneCampain", "prefabsUILoseCampaign", Asset("UILoseCampaign", "UIRewardCampaignLose", "EventClickButtonComplete"));

			GameObject subHp = Root("UISubHp", "UISubHp");
			GameObject label = Asset("SubHp", "ElementSubHp");
			subHp.Set("UISubHp", "prefabSubHp", label);
		}

		// The tutorial's step controller with its inspector values. Map 1 (the offline tutorial, hero on cell 38): the path
		// down and right to cell 107, whose bomb breaks the brick on 108 (where the next step puts a wall), the blast fled
		// on 89, then the flight over that wall past column 6; arrow codes 0 up, 1 down, 2 right, 3 left. Map 2 (campaign
		// level 2, hero on 75 above the brick on 126 whose drop is the item): from the drop down and right to cell 145, where
		// the timer bomb reaches across the water the three monsters' islands (111, 147, 179), then out of its reach to 142.
		static GameObject TutorialSteps() => EngineHost.BuildAsset(() =>
		{
			GameObject steps = Root("TutControl", "TutorialController");
			foreach (string part in new[] { "objHandTutorial", "objFinshMove", "fxGround", "objWall", "objArrowDirVertical" })
			{
				steps.Set("TutorialController", part, Part(steps, part, false));
			}
			return steps.Set("TutorialController", "listObjDir", Enumerable.Range(0, 8).Select(i => Part(steps, "arrow" + i, false)).ToList())
				.Set("TutorialController", "listHandLevel1", Enumerable.Repeat(new Vector3(30, 0, 0), 5).ToList())
				.Set("TutorialController", "listIndexArrowLevel1", new List<int> { 38, 55, 72, 89, 106, 107 })
				.Set("TutorialController", "listDirArowLevel1", new List<int> { 1, 1, 1, 1, 2, 2 })
				.Set("TutorialController", "listIndexArrowLevel1Map3", new List<int> { 126, 143, 144, 145 })
				.Set("TutorialController", "listDirArowLevel1Map3", new List<int> { 1, 2, 2, 2 })
				.Set("TutorialController", "listIndexArrowLevel2Map3", new List<int> { 145, 144, 143, 142 })
				.Set("TutorialController", "listDirArowLevel2Map3", new List<int> { 3, 3, 3, 3 });
		});

		// The tutorial's text panel: the lower box tapped on (btNext) and the upper line.
		static GameObject TutorialTexts() => EngineHost.BuildAsset(() =>
		{
			GameObject panel = Root("CanvasIntroduct", "Canvas", "PanelTutorialController");
			GameObject down = Part(panel, "objTxtDown", false);
			GameObject up = Part(panel, "objTextUp", false);
			return panel.Set("PanelTutorialController", "objTxtDown", down).Set("PanelTutorialController", "objTextUp", up)
				.Set("PanelTutorialController", "txtDown", Part(down, "txtDown", true, "Text").GetComponent(Type("Text")))
				.Set("PanelTutorialController", "btNext", Part(down, "btNext", true, "Image", "Button").GetComponent(Type("Button")))
				.Set("PanelTutorialController", "txtUp", Part(up, "txtUp", true, "Text").GetComponent(Type("Text")));
		});

		const int TypeMapSnow = 2;

		const int TypeMapDesert = 4;

		// The map elements by theme and code (ElementMap.GetElement(typeMap, id)): the towers carry their scripts, the
		// traps an Animator child and an alert child, the rest (walls, bricks, decoration) are plain.
		static GameObject Element(int typeMap, int id)
		{
			bool snow = typeMap == TypeMapSnow;
			if ((snow && id == 18) || (!snow && id == 7))
			{
				return Asset("TowerPlayer", "TowerPlayer");
			}
			if ((snow && id == 19) || (!snow && id == 8))
			{
				return Asset("TowerEnemy", "TowerEnemy");
			}
			if ((snow && (id == 38 || id == 39)) || (!snow && (id == 9 || id == 10)))
			{
				return EngineHost.BuildAsset(() =>
				{
					GameObject trap = Root("Trap" + id);
					Part(trap, "ani", true, "Animator");
					Part(trap, "alert", false);
					return trap;
				});
			}
			return Asset("Element" + id);
		}

		// The prefabs of Resources paths a match loads.
		static void MatchPrefabs()
		{
			Prefab("Prefabs/Map/0");
			Prefab("Prefabs/Map/1");
			Prefab("Prefabs/Map/2");
			Prefab("Prefabs/Map/3");
			Prefab("Prefabs/Map/4");
			string[] heroes = { "00 Default", "01 Captain", "02 IronMan", "03 Hulk", "04 Wolverin", "05 HumanTouch", "06 WonderWoman", "07 SpiderMan",
				"08 Loki", "09 Hawkeye" };
			string[] skills = { "DataDefaultOffline", null, null, "DataHulkOffline", "DataWolverinOffline", null, "DataWonderWomanOffline",
				"DataSpiderManOffline", "DataLokiOffline", "DataHawkeyesOffline" };
			for (int h = 0; h < heroes.Length; h++)
			{
				for (int skin = 0; skin < 4; skin++)
				{
					Prefab("Prefabs/Player/" + heroes[h] + "/" + skin, Hero(skills[h]));
				}
			}
			// What the tutorial's heroes and step controller find at run time (TutorialController.instance, the hero, the map).
			foreach (string field in new[] { "IronManTutorial.tutorialController", "DefaultTutorial.tutorialController", "PlayerTutorial.tutorialController",
				"TutorialController.defaultTutorial", "TutorialController.ironManTutorial", "TutorialController.mapControl", "TutorialController.panelTutorial" })
			{
				EngineHost.EmptyFields.Add(field);
			}
			Prefab("Prefabs/PlayerTutorials/0", Hero("DataDefaultOffline", "DefaultTutorial"));
			Prefab("Prefabs/PlayerTutorials/1", Hero(null, "IronManTutorial"));
			Prefab("Prefabs/PlayerTutorials/2", Hero("DataDefaultOffline", "DefaultTutorial"));
			// Monsters by TypeMonster: the bomb layers first, then the movers.
			for (int i = 0; i < 9; i++)
			{
				Prefab("Prefabs/Enemy/Monster/" + i, i < 5 ? "MonsterPlaceBomb" : "MonsterMove", "ColliderEnemyControl", "CharacterController");
			}
			for (int i = 0; i < 5; i++)
			{
				Prefab("Prefabs/Enemy/Dragon/" + i, "Dragon", "ColliderEnemyControl", "CharacterController");
				Prefab("Prefabs/Enemy/Feature/" + i, "MonsterPlaceBomb", "ColliderEnemyControl", "CharacterController");
				// The mini boss of the second map (land) throws bombs; the others build stone walls.
				Prefab("Prefabs/Enemy/MimiBoss/" + i, i == 1 ? "ClayControl" : "HumanStone", "ColliderEnemyControl", "CharacterController");
			}
			Prefab("Prefabs/Enemy/Boss/0", "BossIce", "CharacterController");
			// Saturn's laser line (skill1) is a template: its second skill sets it up (TestLine.Init), then turns it on.
			EngineHost.Prefabs["Prefabs/Enemy/Boss/1"] = () =>
			{
				GameObject saturn = Root("1", "Saturn", "CharacterController");
				return saturn.Set("Saturn", "skill1", Part(saturn, "skill1", false, "TestLine").GetComponent(Type("TestLine")));
			};
			// Enemy bombs by TypeBomb.
			int bombTypes = Type("TypeBomb") == null ? 0 : Enum.GetValues(Type("TypeBomb")).Length;
			for (int i = 0; i < bombTypes; i++)
			{
				Prefab("Prefabs/Bombs/BombEnemy/" + i.ToString("00"), "BombEnemy");
			}
			// Bomb skins and their blast effects, by model id.
			for (int i = 0; i < 7; i++)
			{
				Prefab("Prefabs/Bombs/BombPlayer/" + i);
				Prefab("Prefabs/FXBomb/BombAura/" + i);
				Prefab("Prefabs/FXBomb/BombMid/" + i);
			}
			Prefab("Prefabs/FX/0");
			Prefab("Prefabs/FX/1");
			Prefab("Prefabs/FX/2", "SkillMeteorite");
			Prefab("Prefabs/FX/3");
			Prefab("Prefabs/FX/4", "Skill1BossSaturn");
			// The pick-ups by TypeItemIngame order (speed, bomb, range, freeze, magic, coin).
			for (int i = 0; i < 6; i++)
			{
				string type = new[] { "SPEED", "UP_NUMBER_BOMB", "UP_RANGE_EXPLOSION", "FREEZE", "MAGIC", "COIN" }[i];
				// Saved inactive, as pooled objects are: PoolController.SpawnItem switches a new copy off and on again.
				EngineHost.Prefabs["Prefabs/ItemIngame/" + i] = () =>
				{
					GameObject item = Root(type, "ControlItem").Set("ControlItem", "typeItem", type);
					item.SetActive(false);
					return item;
				};
				Prefab("Prefabs/FXUseItemIngame/" + i);
			}
			Type typeItem = Type("Typeitem");
			System.Reflection.FieldInfo stun = typeItem?.GetField("Stun02");
			if (stun != null)
			{
				Prefab("Prefabs/FXUseItemIngame/" + stun.GetValue(null), "HideObjPool");
			}
			foreach (string shop in new[] { "uphp", "icehammer", "pushbomb", "matrixpower", "timerbomb", "bombrocket", "shield" })
			{
				Prefab("Prefabs/FXUseItemShop/" + shop);
			}
			Prefab("Prefabs/FXIce/Ice");
			Prefab("Prefabs/FXIce/BreakIce");
			Prefab("Prefabs/FXStorm/Storm", "Storm");
			// The players' panel with its three ping icons (good, fair, poor).
			EngineHost.Prefabs["UI/PVP/PVPInfo"] = () =>
			{
				GameObject info = Root("PVPInfo", "UIPVPInfo");
				Fill(info, "UIPVPInfo", "listSprite", 3, i => new Sprite { name = "ping" + i });
				return info;
			};
			// The result panel: its win, lose and draw banners hidden until the result shows one, the rows' list, the Home and
			// Replay buttons.
			EngineHost.Prefabs["UI/PVP/PVPResult"] = () =>
			{
				GameObject result = Root("PVPResult", "PVPResultController", "EventClickButtonComplete");
				ButtonTo(result, "btHome", result.GetComponent(Type("EventClickButtonComplete")), "Home");
				ButtonTo(result, "btReplay", result.GetComponent(Type("EventClickButtonComplete")), "Replay");
				foreach (string banner in new[] { "win", "lose", "draw" })
				{
					result.Set("PVPResultController", banner, Part(result, banner, false));
				}
				return result.Set("PVPResultController", "trans", Part(result, "trans", true).transform);
			};
			Prefab("UI/PVP/prefabInfoPlayerIngame", "UIPlayerPVPElement");
			Prefab("UI/PVP/prefabInfoPlayerComplete", "PVPResultElement");
		}

		// A hero model: the player script is added by the scene manager (a tutorial hero carries its own).
		static string[] Hero(string skill, string tutorial = null)
		{
			return new[] { "PublicControllerPlayer", "CharacterController", "Animator", skill, tutorial }.Where(c => c != null).ToArray();
		}

		static void Prefab(string path, params string[] components)
		{
			string name = path.Substring(path.LastIndexOf('/') + 1);
			EngineHost.Prefabs[path] = () => Root(name, components);
		}

		// A prefab held by a scene field rather than loaded by path.
		static GameObject Asset(string name, params string[] components) => EngineHost.BuildAsset(() => Root(name, components));

		// A child object carrying the named components.
		static GameObject Part(GameObject parent, string name, bool active, params string[] components)
		{
			GameObject go = Child(parent, name, components);
			go.SetActive(active);
			return go;
		}

		// A button wired in the editor to a method of a component.
		static void ButtonTo(GameObject parent, string name, Component target, string method) =>
			Child(parent, name, "Image", "Button").GetComponent<UnityEngine.UI.Button>().onClick
				.AddListener((UnityEngine.Events.UnityAction)Delegate.CreateDelegate(typeof(UnityEngine.Events.UnityAction), target, method));

		// An array field given its size and its elements, as the editor's inspector list would.
		static void Fill(GameObject go, string component, string field, int count, Func<int, object> element) =>
			Items(go, component, field, Enumerable.Range(0, count).Select(element));

		static Type Type(string name) => types.TryGetValue(name, out Type t) ? t : typeof(GameObject).Assembly.GetType(name);
	}
}
