/*
 * Loads and saves player data. On a conflict, onDataConflict receives two objects, and
 * ResolveConflict then selects LOCAL or REMOTE.
 */
using System;

namespace ALLATRO.Sdk.Services.Interfaces
{
    public enum DataId
    {
        LOCAL = 0,
        REMOTE = 1
    }

    public interface IPlayerDataManager : IG2Service
    {
        void RegisterListener(
            Action<int, object> onLoad,
            Action<int> onSave,
            Action<object, object> onDataConflict);

        void Initialize(int playerId = 0);

        void LoadPlayerData();

        void SavePlayerData(object playerData);

        void ResolveConflict(DataId selectedData);
    }
}
