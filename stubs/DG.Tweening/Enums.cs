// Stand-in for DOTween's enums Ease, RotateMode and LogBehaviour (DG.Tweening; DOTween can't be
// had here): only the values that the game names. Ease keeps DOTween's numbers, so an ease saved
// as a number means the same curve.
namespace DG.Tweening
{
    /// <summary>
    /// The curve a tween follows; DG.Tweening.Core.EaseCurve computes each one. A field left at 0
    /// (DOTween's Unset) eases as the default, OutQuad.
    /// </summary>
    public enum Ease
    {
        Linear = 1,
        OutQuad = 6,
        OutElastic = 24,
        InBack = 26,
        OutBack = 27
    }

    /// <summary>How DOLocalRotate reads its end value.</summary>
    public enum RotateMode
    {
        /// <summary>The value is added to the start rotation about the local axes, beyond 360° too.</summary>
        LocalAxisAdd = 3
    }

    /// <summary>
    /// DOTween's log level. The game only passes null to DOTween.Init, and the stand-in logs only
    /// errors caught in callbacks, so no level is declared.
    /// </summary>
    public enum LogBehaviour
    {
    }
}
