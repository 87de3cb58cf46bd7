/*
 * Maps DateTime.MinValue to null, treating it as no date; other values pass unchanged.
 */
using System;

namespace MINEVEX.DAL
{
	public static class DateTimeExt
	{
		public static DateTime? MinValueToNull(this DateTime? dateTime)
		{
			if (dateTime == null || dateTime == DateTime.MinValue)
			{
				dateTime = null;
			}
			return dateTime;
		}
	}
}
