/*
 * Throw helpers that build exception messages from localized strings looked up by SyvoRiaStringId.
 * Overloads taking a message append it after a colon and a space, so a localized "Invalid value"
 * with message "A1" becomes "Invalid value: A1".
 */
using System;
using System.Text;
using CYMENEX.SyvoRia.Localization;
using CYMENEX.Office.Utils;

namespace CYMENEX.SyvoRia.Utils {
    public static class SpreadsheetExceptions {
        /// <summary>
        /// These helpers return void, so the compiler does not treat a call as leaving the method;
        /// code after a call may still need its own return or throw.
        /// </summary>
        public static void ThrowInvalidOperationException(SyvoRiaStringId id) {
            Exceptions.ThrowInvalidOperationException(SyvoRiaLocalizer.GetString(id));
        }

        public static void ThrowInvalidOperationException(SyvoRiaStringId id, string message) {
            Exceptions.ThrowInvalidOperationException(SyvoRiaLocalizer.GetString(id) + ": " + message);
        }
        public static void ThrowArgumentOutOfRangeException(SyvoRiaStringId id, string parameterName) {
            Exceptions.ThrowArgumentOutOfRangeException(parameterName, SyvoRiaLocalizer.GetString(id));
        }
        public static void ThrowArgumentException(SyvoRiaStringId id) {
            throw new ArgumentException(SyvoRiaLocalizer.GetString(id));
        }
        public static void ThrowArgumentException(SyvoRiaStringId id, string message) {
            throw new ArgumentException(SyvoRiaLocalizer.GetString(id) + ": " + message);
        }
        public static void ThrowInvalidExpressionWithinDefinedNameException() {
            string message = SyvoRiaLocalizer.GetString(SyvoRiaStringId.Msg_InvalidDefinedNameReference);
            throw new ArgumentException(message);
        }
    }
}
