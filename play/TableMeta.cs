// The scene table's meta part: the screens of the profile, the spin, the missions, the settings (with the feedback form)
// and the road map ads, as Resources "UI/<name>" prefabs with the item templates their controllers instantiate. Art stays
// blank.
using System;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

namespace Play
{
	public static partial class SceneTable
	{
		// The header's flying coins, diamonds and experience (spin, missions, daily gift): five icons each that fly to the
		// counter.
		static void LobbyEffects(GameObject header)
		{
			foreach (string field in new[] { "effectCoin", "effectDiamond", "effectExp" })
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
			// The profile: the name, avatar and flag panels, hidden until the profile opens one (each listens to op 15's reply
			// while shown); the avatar cells, and the flag cells sorted under a letter group whose header text is the first
			// child of its first child.
			EngineHost.Prefabs["UI/ProfileController"] = () =>
			{
				GameObject profile = Root("ProfileController", "Canvas", "ProfileController");
				Part(profile, "changeNameController", false, "ChangeNameController");
				Part(profile, "changeAvatarController", false, "ChangeAvatarController").Set("ChangeAvatarController", "gAvatarItemPrefab", Asset("AvatarItem", "ElementUIChangeAvatar"));
				GameObject group = EngineHost.BuildAsset(() =>
				{
					GameObject g = Root("GroupFlag");
					Child(Child(g, "header"), "txtGroup", "Text");
					return g;
				});
				Part(profile, "changeFlagController", false, "ChangeFlagController").Set("ChangeFlagController", "gGroupFlagPrefab", group)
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
					ButtonTo(r, "btMission", r.GetComponent(Type("ElementMission")), "RecieveGift");
					return r;
				});
				return layer.Set("MissionController", "prefabElementMission", row);
			};
			// The settings with the feedback form, hidden until the settings' feedback button shows it (wired in the editor to
			// the form's SetActive(true)): four rows of five stars, each star wired to its row's ChooseStar* with its count
			// (tap starControl4: four stars), the comment (textComment), send and cancel.
			EngineHost.Prefabs["UI/SettingController"] = () =>
			{
				GameObject layer = Root("SettingController", "Canvas", "UISetting");
				GameObject form = Part(layer, "uiFeedback", false, "UIFeedbackController");
				foreach (string row in starRows)
				{
					Items(form, "UIFeedbackController", "listStar" + row, Enumerable.Range(1, 5).Select(n =>
					{
						GameObject star = Child(form, "star" + row + n, "Image", "Button");
						star.GetComponent<Button>().onClick.AddListener(Wired<UnityAction>(star.GetComponent<Image>(), nameof(ChooseStar)));
						return star.GetComponent<Image>();
					}));
				}
				ButtonTo(form, "btSendFeedback", form.GetComponent(Type("UIFeedbackController")), "ClickSend");
				ButtonTo(form, "btCancelFeedback", form.GetComponent(Type("UIFeedbackController")), "ClickCancel");
				Child(layer, "btFeedback", "Image", "Button").GetComponent<Button>().onClick.AddListener(Wired<UnityAction>(form, nameof(Show)));
				return layer;
			};
		}

		static readonly string[] starRows = { "Control", "Gameplay", "Graphics", "Other" };

		// A star's tap: its row's ChooseStar* with the star's count (its place in the row's list).
		static void ChooseStar(Image star)
		{
			Component form = star.transform.parent.GetComponent(Type("UIFeedbackController"));
			foreach (string row in starRows)
			{
				int count = Array.IndexOf((Image[])form.GetType().GetField("listStar" + row).GetValue(form), star) + 1;
				if (count > 0)
				{
					form.GetType().GetMethod("ChooseStar" + row).Invoke(form, new object[] { count });
				}
			}
		}

		static void Show(GameObject go) => go.SetActive(true);

		// A call wired in the editor with a fixed argument: a static method of the table bound to the object it acts on, so
		// that the copy of a prefab calls it on the object's copy.
		static T Wired<T>(object target, string method) where T : Delegate =>
			(T)Delegate.CreateDelegate(typeof(T), target, typeof(SceneTable).GetMethod(method, BindingFlags.Static | BindingFlags.NonPublic));
	}
}
