/*
 * Hooks the Button on the same object, which the attribute makes required, so a click opens the
 * in-game shop through HCommon.Windows.
 */
using H.Common;
using UnityEngine;
using UnityEngine.UI;

namespace H.Games.Bouncy
{
    [RequireComponent(typeof(Button))]
    public class GetStarsButton : MonoBehaviour
    {
        void Start()
        {
            GetComponent<Button>().onClick.AddListener(OpenShopWindow);
        }

        void OpenShopWindow()
        {
            HCommon.Windows.OpenInGameShop();
        }
    }
}
