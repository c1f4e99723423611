/*
 * Tests GameData's event table: FillEventData makes one entry per item id of each rule, a player's
 * use records mark how far a rule is used, and lookups by mode, item id and IAP id read entries
 * back; the table is filled bare, with one use record, then with no events.
 */
using System;
using System.Collections.Generic;
using ALLATRO.App.Common.TimeSchedules;
using ALLATRO.App.Events;
using Xunit;

/// <summary>
/// The rules of the game's core that the jobs rest on: events reach the shop screens.
/// </summary>
public class CoreTests
{
	/// <summary>
	/// The end time is now plus hoursLeft, so event 2 below, at -1, has already ended.
	/// </summary>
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
		// Items 5 and 6, item 5 again under the bonus rule, and item 7 give four entries.
		Assert.Equal(4, data.mEvents.Count);
		Assert.Equal(0, data.GetEventDataByItemId(6).GetTimed());

		// Item 6 is used twice under rule 1 of event 1, matching that rule's Time of 2, so below
		// item 6 is at its cap while item 5 is not.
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

		// No events empties the table even though a use record is given.
		data.FillEventData(null, new List<EventPlayerData> { used });
		Assert.Empty(data.mEvents);
	}
}
