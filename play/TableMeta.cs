// The scene table's meta part: the screens of the profile, the spin, the missions, the settings and the road map ads, as
// Resources "UI/<name>" prefabs with the item templates their controllers instantiate. Art stays blank.
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.Events;

namespace Play
{
	public static partial class SceneTable
	{
		// The header's flying coins and diamonds (spin, missions, daily gift): five icons each that fly to the counter.
		static void LobbyEffects(GameObject header)
		{
			foreach (string field in new[] { "effectCoin", "effectDiamond" })
			{
				GameObject effect = Child(header, field, "LobbyEffectReceive").Set("LobbyEffectReceive", "speed", 600f)
					.Set("LobbyEffectReceive", "timeScaleAppear", 0.3f).Set("LobbyEffectReceive", "rangeAppear", 40f);
				Items(effect, "LobbyEffectReceive", "gItems", Enumerable.Range(0, 5).Select(i =>
				{
					GameObject icon = Child(effect, "icon" + i);
					icon.SetActive(false);
					return icon;
				}));
				header.Set("UILobbyController", field, effect.GetComponent(Type("LobbyEffectReceive")));
			}
		}

		// The campaign map is the hub's map canvas; its turn for each band of five levels (CheckLevelPos): the map's angle
		// and its arrow's, which stays between the scroll's first and end positions (0 and 240) and picks the clay models
		// from 87 degrees on.
		static void CampaignMap(GameObject hub, GameObject map)
		{
			hub.Set("SceneUIController", "canvasChooseLevel", map);
			map.Set("ScrollMapController", "rotateLevelMap", Enumerable.Range(0, 8).Select(i => i * 30f).ToArray())
				.Set("ScrollMapController", "rotateArrow", Enumerable.Range(0, 8).Select(i => i * 30f).ToArray());
		}

		static void MetaPrefabs()
		{
			// The profile: the avatar cells, and the flag cells sorted under a letter group whose header text is the first
			// child of its first child.
			EngineHost.Prefabs["UI/ProfileController"] = () =>
			{
				GameObject profile = Root("ProfileController", "Canvas", "ProfileController");
				Child(profile, "changeAvatarController", "ChangeAvatarController").Set("ChangeAvatarController", "gAvatarItemPrefab", Asset("AvatarItem", "ElementUIChangeAvatar"));
				GameObject group = EngineHost.BuildAsset(() =>
				{
					GameObject g = Root("GroupFlag");
					Child(Child(g, "header"), "txtGroup", "Text");
					return g;
				});
				Child(profile, "changeFlagController", "ChangeFlagController").Set("ChangeFlagController", "gGroupFlagPrefab", group)
					.Set("ChangeFlagController", "gFlagItemPrefab", Asset("FlagItem", "ElementUIChangeFlag"));
				return profile;
			};
			// The spin: eight prize tiles, one per wheel slot; the wheel's start and finish events call the controller, as
			// wired in the editor.
			EngineHost.Prefabs["UI/SpinController"] = () =>
			{
				GameObject layer = Root("SpinController", "Canvas", "SpinController");
				Component spin = layer.GetComponent(Type("SpinController"));
				GameObject wheel = Child(layer, "wheel", "PrizeWheel");
				Items(layer, "SpinController", "listGifts", Enumerable.Range(1, 8).Select(i => Child(wheel, "gift" + i, "ElementGiftSpin").GetComponent(Type("ElementGiftSpin"))));
				I2.MiniGames.PrizeWheel prizeWheel = wheel.GetComponent<I2.MiniGames.PrizeWheel>();
				prizeWheel.onStartSpinning.AddListener((UnityAction)Delegate.CreateDelegate(typeof(UnityAction), spin, "StartSpining"));
				prizeWheel.onFinishSpinning.AddListener((UnityAction)Delegate.CreateDelegate(typeof(UnityAction), spin, "FinishSpin"));
				return layer;
			};
			// The missions and achievements: one row template for both lists, its claim button wired to RecieveGift as in the
			// editor.
			EngineHost.Prefabs["UI/MissionController"] = () =>
			{
				GameObject layer = Root("MissionController", "Canvas", "MissionController");
				GameObject row = EngineHost.BuildAsset(() =>
				{
					GameObject r = Root("ElementMission", "ElementMission");
					Child(r, "btMission", "Button").GetComponent<UnityEngine.UI.Button>().onClick
						.AddListener((UnityAction)Delegate.CreateDelegate(typeof(UnityAction), r.GetComponent(Type("ElementMission")), "RecieveGift"));
					return r;
				});
				return layer.Set("MissionController", "prefabElementMission", row);
			};
		}
	}
}
