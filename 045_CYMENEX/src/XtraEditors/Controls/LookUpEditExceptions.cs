/*
 * Exceptions for a lookup editor whose edit value type differs from its value member type; both
 * types are kept for inspection. The public exception takes its message from the active localizer.
 * The sealed warning subclass has a fixed message and can only be built inside Mute. Mute creates
 * the warning at most once per caller-held flag and hands it to PaintApiTrace.Mute under a fixed
 * API name, unless the global suppression option is True.
 */
namespace CYMENEX.XtraEditors.Controls {
	using System;
	using CYMENEX.Utils.Internal;

	public class InvalidLookUpEditValueTypeException : Exception {
		readonly Type editValueType;
		readonly Type valueMemberType;
		public InvalidLookUpEditValueTypeException(Type editValueType, Type valueMemberType)
			: this(Localizer.Active.GetLocalizedString(StringId.LookUpInvalidEditValueType), editValueType, valueMemberType) {
		}
		protected InvalidLookUpEditValueTypeException(string message, Type editValueType, Type valueMemberType)
			: base(message) {
			this.editValueType = editValueType; this.valueMemberType = valueMemberType;
		}
		public Type EditValueType { get { return editValueType; } }
		public Type ValueMemberType { get { return valueMemberType; } }
	}

	public sealed class InvalidLookUpEditValueTypeWarning : InvalidLookUpEditValueTypeException {
		const string KB_link = " ticket/details/a1023/lookupedit-text-disappears-after-moving-focus-from-the-editor";
		const string msg = "The lookup editor is bound to a value of incompatible type, which can lead to various issues. Please read the following KB article for information on how to set up the LookUp editor to avoid the possible issues: " + KB_link + ". "
					+ "To suppress this warning, enable the CYMENEX.XtraEditors.LookUpEditBase.SuppressInvalidLookUpEditValueTypeWarning option.";
		const string API = "LookUpEditBase.InvalidLookUpEditValueTypeWarning";


		/// <summary>
		/// Private, so Mute is the only place a warning is created.
		/// </summary>
		InvalidLookUpEditValueTypeWarning(Type editValueType, Type valueMemberType) : base(msg, editValueType, valueMemberType) { }

		/// <summary>
		/// With wasThrown false and suppression off, the flag is set and the trace result is
		/// returned. Later calls see the flag and return true without building another warning.
		/// With suppression on and the flag false, the result is false.
		/// </summary>
		public static bool Mute(Type editValueType, Type valueMemberType, ref bool wasThrown) {
			if(!wasThrown && CanThrow()) {
				wasThrown = true;
				var w = new InvalidLookUpEditValueTypeWarning(editValueType, valueMemberType);
				return PaintApiTrace.Mute(API, w);
			}
			return wasThrown;
		}
		static bool CanThrow() {
			// Only an explicit True suppresses the warning; False and Default both allow it.
			return LookUpEditBase.SuppressInvalidLookUpEditValueTypeWarning != CYMENEX.Utils.DefaultBoolean.True;
		}
	}
}
