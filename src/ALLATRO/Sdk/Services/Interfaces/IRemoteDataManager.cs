/*
 * Looks up remote data by key and passes two strings to onLoadSuccess.
 */
using System;

namespace ALLATRO.Sdk.Services.Interfaces
{
    public interface IRemoteDataManager : IG2Service
    {
        void LoadRemoteData(string key, Action<string, string> onLoadSuccess, string defaultData = "");
    }
}
