/*
 * Ways a share dialog opens; AUTOMATIC is zero and the default.
 */
namespace Facebook.Unity
{
    public enum ShareDialogMode
    {
        AUTOMATIC, 
        NATIVE, 
        WEB, 
        FEED
    }
}
