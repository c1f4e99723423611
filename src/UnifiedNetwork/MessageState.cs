/*
 * Values 0 to 3 in declaration order, EMPTY first, COMPLETED last.
 */
namespace UnifiedNetwork
{
	public enum MessageState
	{
		EMPTY,
		INCOMPLETE_HEADER,
		INCOMPLETE_BODY,
		COMPLETED
	}
}
