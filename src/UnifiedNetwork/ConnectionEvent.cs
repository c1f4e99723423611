/*
 * Parameterless callback that Dispatcher runs on the frame loop, logging exceptions.
 */
namespace UnifiedNetwork
{
	public delegate void ConnectionEvent();
}
