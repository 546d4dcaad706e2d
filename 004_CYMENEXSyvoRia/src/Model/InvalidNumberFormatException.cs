/*
 * Defines an exception that carries, besides its message, the format string it concerns, exposed
 * as a read-only FormatString property.
 */
using System;

namespace CYMENEX.SyvoRia.Model
{
    #region InvalidNumberFormatException
    public class InvalidNumberFormatException : Exception
    {
        public InvalidNumberFormatException(string message, string formatString) : base(message)
        {
            FormatString = formatString;
        }
        public string FormatString { get; private set;  }
    }
    #endregion
}
