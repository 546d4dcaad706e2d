/*
 * Returns the name of a month for a month number and a CultureInfo.
 */
using System.Globalization;
namespace CYMENEX.SyvoRia.Model.NumberFormatting {
	#region IMonthNamesProvider
	public interface IMonthNamesProvider {
		string GetMonthName(int month, CultureInfo culture);
	}
	#endregion
}
