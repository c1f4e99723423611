// The scene table's social part: the screens the hub makes from Resources "UI/<name>" for mail, events, news, chat and
// the leaderboard, each with the row templates its list is made from (mail rows and reward tiles, offer rows and reward
// tiles, news banners, chat lines, leaderboard rows) and the event screen's two tabs. Art stays blank.
using System.Linq;
using UnityEngine;

namespace Play
{
	public static partial class SceneTable
	{
		static void SocialPrefabs()
		{
			EngineHost.Prefabs["UI/MailUIController"] = () => Root("MailUIController", "Canvas", "MailUIController")
				.Set("MailUIController", "gMailItemPrefab", Asset("MailItem", "ElementUIMail"))
				.Set("MailUIController", "gRewardPrefab", Asset("MailReward", "ElementUIMailReward"));
			EngineHost.Prefabs["UI/EventUIController"] = () =>
			{
				// The sale-off and quest tabs: a button each and the page it opens.
				GameObject layer = Root("EventUIController", "Canvas", "EventUIController");
				string[] tabs = { "SaleOff", "Quest" };
				Items(layer, "EventUIController", "btTabs", tabs.Select(t => Child(layer, "btTab" + t, "Image", "Button").GetComponent(Type("Button"))));
				Items(layer, "EventUIController", "gTabOpens", tabs.Select(t => (object)Child(layer, "gTabOpen" + t)));
				// An offer row: its badge, currency icons and level tag start hidden; the row shows those that apply.
				GameObject offer = EngineHost.BuildAsset(() =>
				{
					GameObject row = Root("EventItem", "ElementUIEvent").Set("ElementUIEvent", "gRewardPrefab", Asset("EventReward", "ElementUIEventReward"));
					foreach (string part in new[] { "gSaleOff", "gIconCoin", "gIconDiamond", "gLevelRequire" })
					{
						row.Set("ElementUIEvent", part, Part(row, part, false));
					}
					return row;
				});
				return layer.Set("EventUIController", "gEventPrefab", offer);
			};
			EngineHost.Prefabs["UI/NewsController"] = () => Root("NewsController", "Canvas", "NewsController")
				.Set("NewsController", "gNewItemPrefab", Asset("NewsItem", "ElementUINews"));
			// The reward popup (a mail's rewards, an offer bought): one big card, the hero reveal card, or a list of small cards;
			// each card has its three power-up effects (coins light the second, diamonds the third).
			EngineHost.Prefabs["UI/RewardController"] = () =>
			{
				GameObject layer = Root("RewardController", "Canvas", "RewardController");
				GameObject one = Part(layer, "gTabOne", false);
				layer.Set("RewardController", "gTabOne", one).Set("RewardController", "gTabMany", Part(layer, "gTabMany", false));
				layer.Set("RewardController", "uiInfoOne", Card(Part(one, "uiInfoOne", true), "ElementCardReward"));
				layer.Set("RewardController", "uiInfoChestSpecial", Card(Part(layer, "uiInfoChestSpecial", false), "ElementCardReward"));
				return layer.Set("RewardController", "gRewardPrefab", EngineHost.BuildAsset(() => Card(Root("CardResult"), "ElementCardResult").gameObject));
			};
			EngineHost.Prefabs["UI/ChatUIController"] = () => Root("ChatUIController", "Canvas", "ChatUIController")
				.Set("ChatUIController", "gChatItemPrefab", Asset("ChatItem", "ElementUIChat"));
			// The leaderboard: a row per player (its three order medals); the own Facebook avatar in a frame of its own, which
			// the header hides while it shows the game's avatar.
			EngineHost.Prefabs["UI/LeaderboardController"] = () =>
			{
				GameObject layer = Root("LeaderboardController", "Canvas", "LeaderboardController");
				GameObject row = Asset("LeaderboardRow", "ElementUILeaderboard");
				Items(row, "ElementUILeaderboard", "sprOrders", Sprites("order", 3));
				return layer.Set("LeaderboardController", "gItemPrefab", row)
					.Set("LeaderboardController", "imgMyFbAvatar", Child(Child(layer, "fbAvatarFrame"), "imgMyFbAvatar", "Image").GetComponent(Type("Image")));
			};
		}

		// A reward card on its object, with its three power-up effects.
		static Component Card(GameObject card, string component)
		{
			Component c = card.AddComponent(Type(component));
			Items(card, component, "fxPowerupCard", Enumerable.Range(0, 3).Select(i => (object)Part(card, "fxPowerupCard" + i, false)));
			return c;
		}
	}
}
