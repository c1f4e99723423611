/*
 * Download progress with fixed values 0 to 2, starting at NOT_START.
 */
namespace ALLATRO.Sdk.AssetBundlesHelper
{
    public enum DownloadState
    {
        NOT_START = 0,
        DOWNLOADING = 1,
        COMPLETED = 2
    }
}
