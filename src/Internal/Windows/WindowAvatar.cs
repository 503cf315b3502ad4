/*
 * A window type that adds nothing to WindowFromPoint's behavior.
 */
namespace H.Internal.Windows
{
    public class WindowAvatar : WindowFromPoint
    {
    }
}
