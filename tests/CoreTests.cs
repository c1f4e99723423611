using System;
using System.Collections.Generic;
using System.IO;
using ALLATRO.App.Common.TimeSchedules;
using ALLATRO.App.Events;
using Play;
using UnityEngine;
using Xunit;

/// <summary>
/// The rules of the game's core that the jobs rest on: login's data replies open the lobby, events reach the shop
/// screens, and the player's profile stays on the device.
/// </summary>
public class CoreTests
{
	/// <summary>
	/// Starts a phone with its own data folder from play/'s boot scene; the phone has played the offline tutorial.
	/// </summary>
	private static void Start(string dataPath)
	{
		EngineHost.Reset();
		EngineHost.Pace = 0f;
		EngineHost.DataPath = dataPath;
		PlayerPrefs.SetInt("tutorial", 1);
		// No server: the phone boots alone whatever an earlier test pointed the table at, as a developer's phone on port 0
		// (a released one would log in on the server that the SDK stand-in's list names).
		SceneTable.Port = 0;
		SceneTable.Register();
		EngineHost.Scenes[SceneTable.BootScene] = SceneTable.Boot;
		EngineHost.StartScene(SceneTable.BootScene);
		GameManager.instance.gameConnector.typeServer = TYPE_SERVER.DEVELOP;
		EngineHost.Step(2);
	}

	private static string NewPhone()
	{
		return Path.Combine(Path.GetTempPath(), "core-test-" + Guid.NewGuid().ToString("N"));
	}

	[Fact]
	public void LoginDataRepliesOpenTheLobbyThroughTheLoadingScene()
	{
		Start(NewPhone());
		GameManager manager = GameManager.instance;
		for (int i = 1; i < manager.numFileData; i++)
		{
			manager.LoadScene();
		}
		EngineHost.Step(2);
		Assert.False(manager.isLoadSucessData);
		Assert.Equal(SceneTable.BootScene, EngineHost.ActiveScene);

		manager.LoadScene();
		Assert.True(manager.isLoadSucessData);
		EngineHost.Step(2);
		Assert.Equal(SceneTable.LoadingScene, EngineHost.ActiveScene);
		Assert.True(EngineHost.RunUntil(() => EngineHost.ActiveScene == "UILobbyLanII", 5f));
		Assert.Same(manager, GameManager.instance);

		// Later event replies call it again; the lobby stays.
		manager.LoadScene();
		EngineHost.Step(2);
		Assert.Equal("UILobbyLanII", EngineHost.ActiveScene);
	}

	private static ALLATRO.App.Events.Event NewEvent(int id, double hoursLeft, params EventData[] rules)
	{
		ALLATRO.App.Events.Event e = new ALLATRO.App.Events.Event();
		e.Id = id;
		e.Data = new List<EventData>(rules);
		e.Schedule = new TimeSchedule();
		e.Schedule.EndTime = DateTime.UtcNow.AddHours(hoursLeft);
		return e;
	}

	private static EventData NewRule(int id, EventDataType type, int mode, int itemType, int value, int time, params int[] itemIds)
	{
		EventData rule = new EventData();
		rule.Id = id;
		rule.Type = (int)type;
		rule.Mode = mode;
		rule.ItemType = itemType;
		rule.Value = value;
		rule.Time = time;
		rule.ItemIds = new List<int>(itemIds);
		return rule;
	}

	[Fact]
	public void EventsAreFilledPerItemAndPickedByModeAndItem()
	{
		GameData data = new GameData();
		List<ALLATRO.App.Events.Event> events = new List<ALLATRO.App.Events.Event>
		{
			NewEvent(1, 2, NewRule(1, EventDataType.DISCOUNT, 0, ShopConfig.ID_GROUP_SHOP_ITEM, 50, 2, 5, 6),
				NewRule(2, EventDataType.BONUS, 1, ShopConfig.ID_GROUP_SHOP_DIAMOND, 20, 0, 5)),
			NewEvent(2, -1, NewRule(1, EventDataType.DISCOUNT, 0, ShopConfig.ID_GROUP_SHOP_ITEM, 10, 0, 7))
		};

		data.FillEventData(events, null);
		Assert.Equal(4, data.mEvents.Count);
		Assert.Equal(0, data.GetEventDataByItemId(6).GetTimed());

		EventPlayerData used = new EventPlayerData();
		used.EventId = 1;
		used.EventDataId = 1;
		used.ItemId = 6;
		used.Time = 2;
		data.FillEventData(events, new List<EventPlayerData> { used });

		List<MEventData> saleOff = data.GetEventByMode(0);
		Assert.Equal(new[] { 5, 6 }, saleOff.ConvertAll(a => a.itemId));
		Assert.Single(data.GetEventByMode(1));
		Assert.False(data.GetEventDataByItemId(5).IsMax());
		Assert.True(data.GetEventDataByItemId(6).IsMax());
		Assert.Equal(49, data.GetEventDataByItemId(5).GetPrice(99));
		Assert.Equal(6, data.GetEventDataByIAPId(5).GetQuantity(5));
		Assert.Null(data.GetEventDataByItemId(7));

		data.FillEventData(null, new List<EventPlayerData> { used });
		Assert.Empty(data.mEvents);
	}

	[Fact]
	public void TheProfileStaysOnTheDeviceAcrossStarts()
	{
		string phone = NewPhone();
		Start(phone);
		Assert.Equal(0, (int)ProfileManager.userProfile.idPlayer);
		ProfileManager.userProfile.idPlayer.Set(3);
		ProfileManager.userProfile.bundleVersionEnemy.Set(7);
		ProfileManager.userProfile.dataEnemy.Set("AAEC");

		Start(NewPhone());
		Assert.Equal(0, (int)ProfileManager.userProfile.idPlayer);
		Assert.Equal(string.Empty, ProfileManager.userProfile.dataEnemy.data);

		Start(phone);
		Assert.Equal(3, (int)ProfileManager.userProfile.idPlayer);
		Assert.Equal(7, (int)ProfileManager.userProfile.bundleVersionEnemy);
		Assert.Equal("AAEC", ProfileManager.userProfile.dataEnemy.data);
	}
}
