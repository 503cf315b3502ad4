// Stand-in for the UnityEngine.Analytics namespace (Unity can't be had here): src has
// `using UnityEngine.Analytics;` but uses no type from it, so the namespace only has to exist.
namespace UnityEngine.Analytics
{
    /// <summary>A placeholder that makes the namespace exist.</summary>
    internal static class AnalyticsNamespace
    {
    }
}
