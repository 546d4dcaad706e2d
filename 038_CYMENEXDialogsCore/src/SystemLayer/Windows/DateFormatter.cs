/*
 * Formats a value as text: formattable values use the general "g" pattern with the caller's
 * provider and ignore the requested format, null stays null, and anything else uses ToString.
 */
using System;

namespace CYMENEX.Dialogs.Core.SystemLayer.Windows
{
	internal sealed class DateFormatter : IFormatter
	{
		#region IFormatProvider Members

		public object GetFormat(Type type)
		{
			// Serves as its own formatter for any requested type.
			return this;
		}

		#endregion

		#region ICustomFormatter Members

		public string Format(string format, object arg, IFormatProvider formatProvider)
		{
			IFormattable argFormattable = arg as IFormattable;
			if(argFormattable != null)
			{
				return argFormattable.ToString("g", formatProvider);
			}

			if(arg == null)
				return null;

			return arg.ToString();
		}

		#endregion
	}
}
