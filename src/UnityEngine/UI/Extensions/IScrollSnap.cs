/*
 * Scroll snap paging contract for changing and reading the current page.
 */
namespace UnityEngine.UI.Extensions
{
    interface IScrollSnap
    {
        void ChangePage(int page);
        void SetLerp(bool value);
        int CurrentPage();
        void StartScreenChange();
    }
}
