/*
 * Holds the settings that govern how pasted or inserted content is formatted: tab stops, section
 * settings, list numbers in plain text, table-only insertion and unstyled RTF handling. Every
 * setter follows the same pattern. A value equal to the current one is ignored; otherwise the
 * field is replaced and OnChanged from RichEditNotificationOptions receives the property name with
 * the old and new values. ResetCore restores the defaults.
 */
using System.ComponentModel;
using System.Runtime.InteropServices;
using CYMENEX.IxriVik.Native;
using CYMENEX.IxriVik.Model;
using CYMENEX.IxriVik.API.Native.Internal;
using CYMENEX.IxriVik.Services;
using CYMENEX.IxriVik.Internal;
using CYMENEX.IxriVik.API.Native;
namespace CYMENEX.IxriVik {
	#region CopyPasteOptions
	[ComVisible(true)]
	public class CopyPasteOptions : RichEditNotificationOptions {
		/// <summary>
		/// These constants feed both the DefaultValue attributes and ResetCore, so the declared
		/// default and the reset value stay equal.
		/// </summary>
		const CYMENEX.IxriVik.API.Native.InsertOptions defaultInsertOptions = CYMENEX.IxriVik.API.Native.InsertOptions.MatchDestinationFormatting;
		const PasteMode defaultPasteUnstyledRtfMode = PasteMode.UseDestinationStyles;
		#region Fields
		CYMENEX.IxriVik.API.Native.InsertOptions insertOptions;
		CYMENEX.IxriVik.API.Native.InsertOptions tabInsertOptions;
		bool maintainDocumentSectionSettings;
		bool retainListItemNumbersInPlainText;
		bool isInsertOnlyTableProperties;
		PasteMode pasteUnstyledRtfMode;
		#endregion
		#region Properties
		[
		DefaultValue(defaultInsertOptions),
		Description("Gets or sets options specifying how formatting is applied to pasted content.")
		]
		public CYMENEX.IxriVik.API.Native.InsertOptions InsertOptions {
			get { return insertOptions; }
			// Because of the early return, assigning the current value raises no OnChanged
			// notification. The previous value is captured before the field is overwritten so the
			// notification carries both values.
			set {
				if (insertOptions == value)
					return;
				CYMENEX.IxriVik.API.Native.InsertOptions prevValue = insertOptions;
				insertOptions = value;
				OnChanged("InsertOptions", prevValue, value);
			}
		}
		[
		Browsable(false),
		EditorBrowsable(EditorBrowsableState.Never),
		DefaultValue(CYMENEX.IxriVik.API.Native.InsertOptions.KeepSourceFormatting),
		Description("Gets or sets how to set tab stops in the inserted paragraph.")
		]
		public CYMENEX.IxriVik.API.Native.InsertOptions TabInsertOptions {
			get { return tabInsertOptions; }
			set {
				if (tabInsertOptions == value)
					return;
				CYMENEX.IxriVik.API.Native.InsertOptions prevValue = tabInsertOptions;
				tabInsertOptions = value;
				OnChanged("TabInsertOptions", prevValue, value);
			}
		}
		/// <summary>
		/// True only for KeepSourceFormatting; any other TabInsertOptions value, such as
		/// MatchDestinationFormatting, makes this false.
		/// </summary>
		internal bool KeepSourceFormattingTabs { get { return tabInsertOptions == CYMENEX.IxriVik.API.Native.InsertOptions.KeepSourceFormatting; } }
		[
		DefaultValue(false),
		Description("Gets or sets whether to retain section settings of a blank document after appending RTF content.")
		]
		public bool MaintainDocumentSectionSettings {
			get { return maintainDocumentSectionSettings; }
			set {
				if (maintainDocumentSectionSettings == value)
					return;
				bool prevValue = maintainDocumentSectionSettings;
				maintainDocumentSectionSettings = value;
				OnChanged("MaintainDocumentSectionSettings", prevValue, value);
			}
		}
		[DefaultValue(false)]
		protected internal bool RetainListItemNumbersInPlainText {
			get { return retainListItemNumbersInPlainText; }
			set {
				if (retainListItemNumbersInPlainText == value)
					return;
				bool prevValue = retainListItemNumbersInPlainText;
				retainListItemNumbersInPlainText = value;
				OnChanged("RetainListItemNumbersInPlainText", prevValue, value);
			}
		}
		[
		Browsable(false),
		EditorBrowsable(EditorBrowsableState.Never),
		DefaultValue(defaultPasteUnstyledRtfMode),
		Description("Specifies how to apply formatting to the pasted RTF text which has no defined styles.")
		]
		public PasteMode PasteUnstyledRtfMode {
			get { return pasteUnstyledRtfMode; }
			set {
				if (pasteUnstyledRtfMode == value)
					return;
				PasteMode prevValue = pasteUnstyledRtfMode;
				pasteUnstyledRtfMode = value;
				OnChanged("PasteUnstyledRtfMode", prevValue, value);
			}
		}
		[DefaultValue(false)]
		protected internal bool IsInsertOnlyTableProperties {
			get { return isInsertOnlyTableProperties; }
			set {
				if (isInsertOnlyTableProperties == value)
					return;
				var prevValue = isInsertOnlyTableProperties;
				isInsertOnlyTableProperties = value;
				OnChanged("IsInsertOnlyTableProperties", prevValue, value);
			}
		}
		#endregion
		/// <summary>
		/// Resets through the property setters, so each option whose value differs from its default
		/// raises its own OnChanged call. For example, InsertOptions set to KeepSourceFormatting
		/// produces one change from KeepSourceFormatting to MatchDestinationFormatting.
		/// </summary>
		protected internal override void ResetCore() {
			InsertOptions = defaultInsertOptions;
			TabInsertOptions = CYMENEX.IxriVik.API.Native.InsertOptions.KeepSourceFormatting;
			MaintainDocumentSectionSettings = false;
			RetainListItemNumbersInPlainText = false;
			// Unlike the other options, PasteUnstyledRtfMode is written to its field directly, so
			// resetting it raises no OnChanged notification even when the value changes.
			this.pasteUnstyledRtfMode = defaultPasteUnstyledRtfMode;
			IsInsertOnlyTableProperties = false;
		}
	}
	#endregion
}
