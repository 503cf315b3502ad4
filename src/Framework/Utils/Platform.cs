/*
 * The target mobile platforms, Android and iOS.
 */
namespace H.Framework.Utils
{
    public enum Platform
    {
        Android,
        iOS
    }
}
