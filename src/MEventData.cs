/*
 * Pairs one event entry with the player's usage record and the event schedule, and applies them. A
 * discount lowers a price and a bonus raises a quantity by Value percent, truncated toward zero,
 * so a price of 99 at 50% becomes 49. IsMax compares uses with the limit, where a limit of 0 means
 * unlimited, and IsEnd compares UTC now with the end time.
 */
using UnityEngine;
using ALLATRO.App.Common.TimeSchedules;
using ALLATRO.App.Events;

public class MEventData {
	public EventData data;
	public EventPlayerData playerData;
	public TimeSchedule schedule;
	public int itemId;

	#region CHECK FUNCTIONS

	public int GetTimed() {
		return playerData != null ? playerData.Time : 0;
	}

	public int GetPrice(int price) {
		if (data.Type == (int) EvenType.DISCOUNT) {
			return GetDiscount (price);
		}
		return price;
	}

	public int GetQuantity(int quantity) {
		if(data.Type == (int) EvenType.BONUS) {
			return GetBonus (quantity);
		}
		return quantity;
	}

	public int GetDiscount(int price) {
		return (int)(price - price*(data.Value)/100f);
	}

	public int GetBonus(int quantity) {
		return (int)(quantity+ quantity*(data.Value)/100f);
	}

	public int GetSaleOff() {
		if (data.Type == (int) EvenType.DISCOUNT) {
			return data.Value;
		}
		return 0;
	}

	public int GetBonus() {
		if(data.Type == (int) EvenType.BONUS) {
			return data.Value;
		}
		return 0;
	}

	// check time local
	public bool IsEnd() {
		return (System.DateTime.UtcNow - schedule.EndTime).TotalSeconds > 0;
	}

	// check so lan action
	public bool IsMax() {
		if (data.Time > 0) {
			return GetTimed () >= data.Time;
		}
		return false;
	}

	public double SecondsToEnd() {
		return (schedule.EndTime - System.DateTime.UtcNow).TotalSeconds;
	}

	#endregion
}
