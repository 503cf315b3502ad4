/*
 * Detects screens narrower than a width-to-height ratio of 0.528 and returns a 0.9 scale for them,
 * with z kept at 1. Other screens get unit scale.
 */
using UnityEngine;

namespace H.Internal.Resolutions
{
	public static class ResolutionHelper
	{
		private const float MIN_NORMAL_RATIO = 0.528f;

		private const float MINIMIZED_SCALE_FACTOR = 0.9f;

		public static bool IsUnderMinimalResolution()
		{
			// The float cast avoids integer division. Example: 1080x2340 gives about 0.4615, which
			// is below the limit, while 1080x1920 gives 0.5625, which is normal.
			float ratio = (float)Screen.width / Screen.height;
			return ratio < MIN_NORMAL_RATIO;
		}

		public static Vector3 GetCurrentIdentityScalingVector()
		{
			if (IsUnderMinimalResolution())
			{
				return new Vector3(MINIMIZED_SCALE_FACTOR, MINIMIZED_SCALE_FACTOR, 1f);
			}
			return Vector3.one;
		}
	}
}
