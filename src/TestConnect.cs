// The game's own TestConnect: a test object that, when present, points the
// development server choice at another address.
using UnityEngine;

public class TestConnect : MonoBehaviour
{
	public static TestConnect instance;

	public string ipAddress;

	public int port;

	void Awake()
	{
		instance = this;
	}
}
