/*
 * Declares a class in the tracking namespace that has no members.
 */
namespace ALLATRO.Sdk.Services.Tracking
{
	public class IOsSdkHelper
	{
		
	}
}
