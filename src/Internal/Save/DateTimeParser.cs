/*
 * Converts dates to and from fixed invariant-culture text. Text that cannot be parsed returns the
 * current local time instead of throwing.
 */
using System;
using System.Globalization;

namespace H.Internal.Save
{
	public static class DateTimeParser
	{
		/// <summary>
		/// The slashes are escaped so they stay literal instead of becoming the culture's date
		/// separator.
		/// </summary>
		private const string TIME_FORMAT_PATTERN = @"MM\/dd\/yyyy HH:mm:ss";

		public static string DateToString(DateTime dateTime)
		{
			return dateTime.ToString(TIME_FORMAT_PATTERN, CultureInfo.InvariantCulture);
		}

		public static DateTime StringToDate(string dateTimeText)
		{
			try
			{
				return DateTime.ParseExact(dateTimeText, TIME_FORMAT_PATTERN, CultureInfo.InvariantCulture);
			}
			catch (Exception)
			{
				return DateTime.Now;
			}
		}
	}
}
