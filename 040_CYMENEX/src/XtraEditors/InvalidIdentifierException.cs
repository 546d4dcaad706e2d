/*
 * Exception whose message is the localized invalid-identifier text; ThrowIfAllow throws it only
 * while the static Allow flag is true.
 */
namespace CYMENEX.XtraEditors {
	using System;
	using CYMENEX.Utils.Controls.SvgImageBox;

	public sealed class InvalidIdentifierException : Exception {
		public static bool Allow = true;
		public InvalidIdentifierException() : base(SvgImageBoxLocalizer.GetString(StringId.InvalidIdentifierMessage)) { }
		public static void ThrowIfAllow() {
			if(Allow) {
				throw new InvalidIdentifierException();
			}
		}
	}
}
