/*
 * Applies fetched remote values to a config and reports each fetch through a bool callback.
 */
using UnityEngine.Events;

namespace H.Framework.Config
{
    public interface IRemoteConfigService
    {
        void ApplyTimer(int fetchDelay);
        void ApplyRemoteConfig(AbstractConfig config);
        UnityAction<bool> OnConfigFetched { get; set; }
    }
}
