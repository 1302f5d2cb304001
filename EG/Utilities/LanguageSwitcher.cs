/*
 * Reports whether the current UI culture writes right to left, so dialogs can mirror themselves.
 */
using System.Globalization;

namespace GARRETRA.EG.Utilities
{
	public class LanguageSwitcher
	{
		public static bool IsCurrentCultureRTL
		{
			get
			{
				return CultureInfo.CurrentUICulture.TextInfo.IsRightToLeft;
			}
		}
	}
}
