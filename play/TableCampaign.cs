// The scene table's way into a match: in the lobby, the level map the hub opens (its canvas is the map's own object) and
// the hero screen a level's Ready, PVE or PVP opens (UIChooseHeroCampaign: the hero tiles, the hero's stats, the item,
// card, bomb and skin slots, Play); the "PVPLoading" scene with a card per player. Art stays blank.
using System.Linq;
using UnityEngine;

namespace Play
{
	public static partial class SceneTable
	{
		// Runs after LobbyScene (SceneTable.Register adds it), before the filler: the hub's map canvas is the map.
		static void CampaignScreens()
		{
			GameObject hub = EngineHost.SceneObjects().First(g => g.name == "SceneUIController");
			GameObject map = EngineHost.SceneObjects().First(g => g.name == "canvasChooseLevel");
			map.SetActive(false);
			hub.Set("SceneUIController", "canvasChooseLevel", map);

			GameObject screen = Root("canvasChooseHero", "UIChooseHeroCampaign");
			screen.SetActive(false);
			Items(screen, "UIChooseHeroCampaign", "listInfoItemSelect", Enumerable.Range(0, 3).Select(i => Slot(screen, "item" + i)));
			Items(screen, "UIChooseHeroCampaign", "listInfoPowerupCardSelect", Enumerable.Range(0, 3).Select(i => Slot(screen, "powerupCard" + i)));
			screen.Set("UIChooseHeroCampaign", "bombStyleSelect", Slot(screen, "bombStyle")).Set("UIChooseHeroCampaign", "bombFxSelect", Slot(screen, "bombFx"))
				.Set("UIChooseHeroCampaign", "skinSelect", Slot(screen, "skin"))
				.Set("UIChooseHeroCampaign", "btPlay", Child(screen, "btPlay", "Image", "Button"));
			GameObject tile = Asset("ElementHeroCampaign", "ElementHeroCampaign");
			tile.Set("ElementHeroCampaign", "button", Child(tile, "button", "Image", "Button").GetComponent(Type("Button")));
			screen.Set("UIChooseHeroCampaign", "prefabElementHeroCampaign", tile);
			GameObject info = Child(screen, "infoHero", "InfoHeroCampaign");
			Items(info, "InfoHeroCampaign", "listStarHero", Enumerable.Range(0, 5).Select(i => Child(info, "star" + i)));
		}

		static Component Slot(GameObject screen, string name)
		{
			GameObject slot = Child(screen, name, "InfoItemSelect");
			return slot.GetComponent(Type("InfoItemSelect"));
		}
	
		// "PVPLoading": the players' cards (the own one first, up to four), the heroes' pictures by client hero id.
		public static void PvpLoadingScene()
		{
			GameObject loading = Root("PVPLoadingController", "PVPLoadingController");
			GameObject list = Child(loading, "uiListPlayer", "GridLayoutGroup");
			loading.Set("PVPLoadingController", "uiListPlayer", list).Set("PVPLoadingController", "imgVS", Hidden(loading, "imgVS"));
			Items(loading, "PVPLoadingController", "listPlayerJoin", Enumerable.Range(0, 4).Select(i =>
			{
				GameObject card = Child(list, "player" + i, "UIPlayerPVPElement");
				card.SetActive(i == 0);
				return card.GetComponent(Type("UIPlayerPVPElement"));
			}));
			Items(loading, "PVPLoadingController", "listHero", Sprites("hero", 11));
		}
	}
}
