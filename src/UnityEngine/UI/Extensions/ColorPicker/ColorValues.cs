/*
 * Color picker channels: RGBA followed by hue, saturation and value.
 */
namespace UnityEngine.UI.Extensions.ColorPicker
{
    public enum ColorValues : int
    {
        R,
        G,
        B,
        A,
        Hue,
        Saturation,
        Value
    }
}
