/*
 * Data shapes for the server-list web service reply, which GetListServer deserializes with
 * Newtonsoft.Json.
 */
using System.Collections.Generic;

public class ServerInfo
{
	public string ip;

	public string ipv6;

	public int port;

	public int ping;
}

public class ServerResponse
{
	public int code;

	public ServerResponseData data;
}

public class ServerResponseData
{
	public string msg;

	public string storeUrl;

	public List< ServerInfo > servers;

	public CountryConfig countryConfig;
}
