/*
 * Holds inspector references to a level icon, level text and experience slider; no behaviour is
 * defined here.
 */
using H.Common;
using H.Framework.PlayerSave;
using UnityEngine;
using UnityEngine.UI;

namespace H.Internal.Windows
{
    public class PlayerLevelView : MonoBehaviour
    {
        [SerializeField] private Image levelIcon;
        [SerializeField] private Text levelField;
        [SerializeField] private Slider experienceBar;
    }
}
