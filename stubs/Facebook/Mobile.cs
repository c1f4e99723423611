// Stand-in for the Facebook SDK for Unity: the names the vendored Mobile fragments in src/Facebook need. Not the real library.
namespace Facebook.Unity
{
	internal interface IFacebookCallbackHandler
	{
	}

	internal interface IFacebookResultHandler
	{
	}

	internal class ResultContainer
	{
	}
}
