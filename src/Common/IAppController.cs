/*
 * Controls the app lifecycle through init, start and end calls, each paired with a settable
 * callback.
 */
using UnityEngine.Events;

namespace H.Common
{
    public interface IAppController
    {
        UnityAction OnAppStart { get; set; }
        UnityAction OnAppEnd { get; set; }
        UnityAction OnAppInit { get; set; }

        void InitApp();

        void AppStart();

        void AppEnd();
    }
}
