// The device kind tracking sends; it sits here so the name does not resolve to UnityEngine.DeviceType.
namespace ALLATRO.Sdk.Services.Tracking
{
    public enum DeviceType
    {
        ANDROID,
        IOS,
        WEB
    }
}
