/*
 * Formats a size column. A non-null value is unboxed as long, cast to ulong and rendered by
 * StrFormatKBSize. Null gives an empty string.
 */
using System;
using CYMENEX.Dialogs.Core.SystemLayer.Windows;

namespace CYMENEX.Dialogs.Core.SystemLayer.Windows
{
	internal sealed class SizeFormatter : IFormatter
	{
		#region IFormatProvider Members

		public object GetFormat(Type type)
		{
			return this;
		}

		#endregion

		#region ICustomFormatter Members

		public string Format(string format, object arg, IFormatProvider formatProvider)
		{
			if(arg != null)
			{
				return NativeMethods.Shell.StrFormatKBSize((ulong) ((long) arg));
			}

			return String.Empty;
		}

		#endregion
	}
}
