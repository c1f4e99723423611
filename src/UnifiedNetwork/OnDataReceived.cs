namespace UnifiedNetwork
{
	/// <summary>
	/// Bytes read from the transport; only the first bytesNeedRead bytes of data count.
	/// </summary>
	public delegate void OnDataReceived(byte[] data, int bytesNeedRead);
}
