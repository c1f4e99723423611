// Stand-in for the Google Analytics v4 Unity plugin: does nothing; getInstance finds no tracker unless one is in the scene. Not the real library.
using UnityEngine;

/// <summary>
/// Logging calls and builder setters ignore their arguments and send nothing, unlike the Google
/// Analytics plugin, which sends hits.
/// </summary>
public class GoogleAnalyticsV4 : MonoBehaviour
{
	private static GoogleAnalyticsV4 instance;

	public static GoogleAnalyticsV4 getInstance()
	{
		return instance;
	}

	void Awake()
	{
		instance = this;
	}

	public void StartSession()
	{
	}

	public void StopSession()
	{
	}

	public void LogScreen(string title)
	{
	}

	public void LogEvent(EventHitBuilder builder)
	{
	}

	public void LogTransaction(TransactionHitBuilder builder)
	{
	}
}

public class EventHitBuilder
{
	public EventHitBuilder SetEventCategory(string eventCategory)
	{
		return this;
	}

	public EventHitBuilder SetEventAction(string eventAction)
	{
		return this;
	}

	public EventHitBuilder SetEventLabel(string eventLabel)
	{
		return this;
	}

	public EventHitBuilder SetEventValue(long eventValue)
	{
		return this;
	}
}

public class TransactionHitBuilder
{
	public TransactionHitBuilder SetTransactionID(string transactionID)
	{
		return this;
	}

	public TransactionHitBuilder SetAffiliation(string affiliation)
	{
		return this;
	}

	public TransactionHitBuilder SetRevenue(double revenue)
	{
		return this;
	}

	public TransactionHitBuilder SetCurrencyCode(string currencyCode)
	{
		return this;
	}
}
