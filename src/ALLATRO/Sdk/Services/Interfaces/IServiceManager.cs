/*
 * Adds and removes service objects under a ServiceType slot.
 */
namespace ALLATRO.Sdk.Services.Interfaces
{
    public interface IServiceManager
    {
        void RegisterService(ServiceType serviceType, object service);

        void UnregisterService(ServiceType serviceType, object service);
    }
}
