/*
 * Selects which audio part a toggle applies to: both, sound effects, or music.
 */
using UnityEngine;
using UnityEngine.Audio;

namespace H.Framework.Audio
{
    public enum AudioToggleMode
    {
        Both,
        SFX,
        Music
    }
}
