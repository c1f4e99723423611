/*
 * Fetches the server list from a web service, then sends a GET to each listed IP and reports the
 * first one that answers. At Start it clears GameManager.countryCode and asks the SDK location
 * manager for the country. After the list arrives, StartGetListServer waits for that code and uses
 * it to set isAllowOnline. GetAllServer picks the URL by server type and restarts the fetch
 * coroutine. FindFastestServer builds on GetAllServer and shares foundAFastest, serverFailCount
 * and servers with FastestServerFound across all the HTTP callbacks. Response codes 1 to 4 open
 * dialogs instead of, or before, passing the list on.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using BestHTTP;
using ALLATRO.Sdk.Services.Interfaces;
using ALLATRO.Sdk.Services.Manager;
using Newtonsoft.Json;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.Networking;

public class GetListServer : MonoBehaviour
{
	[SerializeField]
	private bool usePost = true;

	/// <summary>
	/// Serves as the production URL until GetAllServer overwrites it with the development or
	/// sandbox URL. After that it keeps the overwritten value for the life of this component.
	/// </summary>
	[SerializeField]
	private string webserviceUrl = string.Empty;

	[SerializeField]
	private string webserviceUrlSandbox = string.Empty;

	[SerializeField]
	private string webserviceUrlDevelopment = string.Empty;

	private UnityWebRequest www;

	/// <summary>
	/// Set by the first successful ping response; responses after that are only logged.
	/// </summary>
	private bool foundAFastest;

	private List< ServerInfo > servers;

	/// <summary>
	/// Counts failed pings in the current race; once it reaches servers.Count, every IP has failed.
	/// </summary>
	private int serverFailCount;

	/// <summary>
	/// The values match the literal codes tested in StartGetListServer.
	/// </summary>
	private enum responseCode
	{
		Normal = 0,
		Maintenance = 1,
		ForceUpdate = 2,
		NoServer = 3,
		ShouldUpdate = 4
	}

	private void Start()
	{
		SdkManager.Instance.LocationManager.RegisterListener(delegate( LocationData locationData )
			{
				this.OnGetLocationSuccess( locationData );
			},
			null,
			delegate( int code, string msg )
			{
				this.OnGetLocationFail( code, msg );
			},
			null
		);
		// null means no location reply yet, and StartGetListServer waits on it. A failed lookup
		// sets a non-null value, so that wait still ends.
		GameManager.instance.countryCode = null;
		SdkManager.Instance.LocationManager.GetLocation();
	}

	public void FindFastestServer( UnityAction< ServerInfo, bool > callback )
	{
		GetAllServer(
			delegate( List< ServerInfo > listServer )
			{
				// A null list means the web request failed or timed out; the callback then gets
				// (null, false).
				if ( listServer != null )
				{
					// Reset for each race so an earlier search's winner or failures do not carry
					// over.
					foundAFastest = false;
					serverFailCount = 0;
					servers = listServer;
					List< HTTPRequest > list = new List< HTTPRequest >();
					for ( int i = 0; i < listServer.Count; i++ )
					{
						// Only the ip field is pinged, over plain HTTP on the default port;
						// ServerInfo.port is not part of this URL.
						Uri uri = new Uri( string.Format( "http://{0}", listServer[ i ].ip ) );
						HTTPRequest item = new HTTPRequest( uri, HTTPMethods.Get, delegate( HTTPRequest originalRequest, HTTPResponse response )
							{
								FastestServerFound( originalRequest, response, callback );
							}
						);
						list.Add( item );
					}
					for ( int j = 0; j < listServer.Count; j++ )
					{
						list[ j ].Send();
					}
				}
				else
				{
					if ( callback != null )
					{
						callback( null, false );
					}
					Debug.Log( "Get list server error" );
				}
			}
		);
	}

	public void GetAllServer( UnityAction< List< ServerInfo > > callback )
	{
		// Any other server type keeps the current webserviceUrl.
		switch ( GameManager.instance.gameConnector.typeServer )
		{
		case TYPE_SERVER.DEVELOP:
			webserviceUrl = webserviceUrlDevelopment;
			break;
		case TYPE_SERVER.SANBOX:
			webserviceUrl = webserviceUrlSandbox;
			break;
		}
		// Only one fetch runs at a time: a new call stops an earlier coroutine, whose callback may
		// then never fire.
		StopAllCoroutines();
		StartCoroutine( StartGetListServer( callback ) );
	}

	private IEnumerator StartGetListServer( UnityAction< List< ServerInfo > > callback )
	{
		// The timeout is summed from Time.deltaTime, so the 10-second limit counts scaled frame
		// time.
		float elapsedTime = 0f;
		int platformCode = 1;
		if ( usePost )
		{
			WWWForm formData = new WWWForm();
			formData.AddField( "version", 19 );
			formData.AddField( "platform", platformCode );
			www = UnityWebRequest.Post( webserviceUrl, formData );
		}
		else
		{
			www = UnityWebRequest.Get( string.Format( "{0}?version={1}&platform={2}", webserviceUrl, 19, platformCode ) );
		}
		www.Send();
		bool isTimeoutBreak = false;
		while ( !www.isDone )
		{
			elapsedTime += Time.deltaTime;
			// On timeout the loop exits and the request is treated as failed, but it is not
			// aborted.
			if ( elapsedTime >= 10f )
			{
				isTimeoutBreak = true;
				Debug.Log( "Error: Connection Timeout" );
				break;
			}
			yield return null;
		}
		if ( www.isError || isTimeoutBreak )
		{
			Debug.Log( "Request timeout or Error: " + www.error );
			if ( callback != null )
			{
				callback( null );
			}
		}
		else
		{
			Debug.Log( "RESPONSE:\n" + www.downloadHandler.text );
			// Any code other than 1 to 4, including 0, counts as normal and passes the server list
			// on.
			ServerResponse response = JsonConvert.DeserializeObject< ServerResponse >( www.downloadHandler.text );
			// Code 2 only offers the store link and never calls the callback, so FindFastestServer
			// starts no race.
			if ( response.code == 2 )
			{
				string strMsg2 = "A new game version available, please update game.";
				DialogBehaviour.Instance.ShowDialog( string.Empty, strMsg2, delegate
				{
					Application.OpenURL( response.data.storeUrl );
				} );
			}
			else if ( response.code == 1 )
			{
				DialogBehaviour.Instance.ShowDialog( string.Empty, response.data.msg, delegate
				{
					Helper.QuitGame();
				} );
			}
			else if ( response.code == 4 )
			{
				// Code 4 passes the list on only through the dialog's second action; the first one
				// opens the store.
				DialogBehaviour.Instance.ShowDialog( string.Empty, "A new game version available, do you want to update game?", delegate
				{
					Application.OpenURL( response.data.storeUrl );
				}, delegate
				{
					if ( callback != null )
					{
						callback( response.data.servers );
					}
				} );
			}
			else if ( response.code == 3 )
			{
				DialogBehaviour.Instance.ShowDialog( string.Empty, "All servers are currently busy.\nPlease try again later!", delegate
				{
					Helper.QuitGame();
				} );
			}
			else
			{
				Debug.Log( "LIST SERVER " + response.data );
				if ( callback != null )
				{
					callback( response.data.servers );
				}
			}
			// Runs for every response code. With allowOnline true the list holds the allowed
			// countries; with it false the list holds the blocked ones.
			// The list can come before the location reply, which sets countryCode (null until then, see Start).
			yield return new WaitUntil( () => GameManager.instance.countryCode != null );
			// Without a countryConfig, isAllowOnline keeps whatever value it had before.
			if ( response.data.countryConfig != null )
			{
				if ( response.data.countryConfig.allowOnline )
				{
					GameManager.instance.isAllowOnline = response.data.countryConfig.countries.Contains( GameManager.instance.countryCode );
				}
				else
				{
					GameManager.instance.isAllowOnline = !response.data.countryConfig.countries.Contains( GameManager.instance.countryCode );
				}
			}
		}
	}

	private void FastestServerFound( HTTPRequest originalRequest, HTTPResponse response, UnityAction< ServerInfo, bool > callback )
	{
		if ( foundAFastest )
		{
			Debug.Log( "Slower server response " + originalRequest.Uri );
		}
		else if ( response != null && response.IsSuccess )
		{
			foundAFastest = true;
			string ip = originalRequest.Uri.ToString().Replace( "http:", string.Empty ).Replace( "/", string.Empty );
			Debug.Log( "Fastest server " + ip );
			for ( int i = 0; i < servers.Count; i++ )
			{
				if ( ip.Equals( servers[ i ].ip ) )
				{
					if ( callback != null )
					{
						callback( servers[ i ], false );
					}
					break;
				}
			}
		}
		else
		{
			serverFailCount++;
			// Runs only after every server has failed. The first server is returned with true,
			// which the log describes as a switch to IPv6.
			if ( serverFailCount >= servers.Count )
			{
				Debug.Log( "Cannot connect to all ipv4 server. Try connect to ipv6" );
				callback( servers[ 0 ], true );
			}
		}
	}

	private void OnGetLocationSuccess( LocationData data )
	{
		// Stored upper-case for the country-list check in StartGetListServer.
		GameManager.instance.countryCode = data.CountryCode.ToUpper();
	}

	private void OnGetLocationFail( int code, string msg )
	{
		// Set to an empty string rather than left null, so the WaitUntil in StartGetListServer
		// ends even when the lookup fails.
		GameManager.instance.countryCode = string.Empty;
	}
}
