/*
 * Exposes a form field's name, its enabled and calculate-on-exit flags, its help and status texts
 * with their types, and its entry and exit macros. All of these sit over a shared
 * FormFieldPropertiesInfo from the document model's form field info cache. Every property follows
 * one pattern: the setter returns early when the new value equals the current one, and otherwise
 * passes its Core method to SetPropertyValue. The Core method writes the value into the info it
 * receives and returns the change actions that FormFieldFormattingChangeActionsCalculator gives
 * for that property. The Core methods are virtual, so a derived class can override how each value
 * is stored or which actions it reports.
 */
namespace CYMENEX.IxriVik.Model {
	public class FormFieldProperties : RichEditIndexBasedObject<FormFieldPropertiesInfo> {
		public FormFieldProperties(PieceTable pieceTable)
			: base(pieceTable) {
		}
		#region Properties
		public string Name {
			get { return Info.Name; }
			set {
				// String == compares by value, so assigning an equal string, or null when the name
				// is already null, is a no-op with no change actions.
				if (Info.Name == value)
					return;
				SetPropertyValue(SetNameCore, value);
			}
		}
		/// <summary>
		/// Changes only the info argument. The returned actions come from the Name entry of the
		/// form field calculator.
		/// </summary>
		protected internal virtual DocumentModelChangeActions SetNameCore(FormFieldPropertiesInfo info, string value) {
			info.Name = value;
			return FormFieldFormattingChangeActionsCalculator.CalculateChangeActions(FormFieldFormattingChangeType.Name);
		}
		public bool Enabled {
			get { return Info.Enabled; }
			set {
				if (Info.Enabled == value)
					return;
				SetPropertyValue(SetEnabledCore, value);
			}
		}
		protected internal virtual DocumentModelChangeActions SetEnabledCore(FormFieldPropertiesInfo info, bool value) {
			info.Enabled = value;
			return FormFieldFormattingChangeActionsCalculator.CalculateChangeActions(FormFieldFormattingChangeType.Enabled);
		}
		public bool CalculateOnExit {
			get { return Info.CalculateOnExit; }
			set {
				if (Info.CalculateOnExit == value)
					return;
				SetPropertyValue(SetCalculateOnExitCore, value);
			}
		}
		protected internal virtual DocumentModelChangeActions SetCalculateOnExitCore(FormFieldPropertiesInfo info, bool value) {
			info.CalculateOnExit = value;
			return FormFieldFormattingChangeActionsCalculator.CalculateChangeActions(FormFieldFormattingChangeType.CalculateOnExit);
		}
		public CYMENEX.IxriVik.API.Native.FormFieldTextType HelpTextType {
			get { return Info.HelpTextType; }
			set {
				// HelpTextType and HelpText are separate properties with separate change types, so
				// setting both runs SetPropertyValue twice.
				if (Info.HelpTextType == value)
					return;
				SetPropertyValue(SetHelpTextTypeCore, value);
			}
		}
		protected internal virtual DocumentModelChangeActions SetHelpTextTypeCore(FormFieldPropertiesInfo info, CYMENEX.IxriVik.API.Native.FormFieldTextType value) {
			info.HelpTextType = value;
			return FormFieldFormattingChangeActionsCalculator.CalculateChangeActions(FormFieldFormattingChangeType.HelpTextType);
		}
		public string HelpText {
			get { return Info.HelpText; }
			set {
				if (Info.HelpText == value)
					return;
				SetPropertyValue(SetHelpTextCore, value);
			}
		}
		protected internal virtual DocumentModelChangeActions SetHelpTextCore(FormFieldPropertiesInfo info, string value) {
			info.HelpText = value;
			return FormFieldFormattingChangeActionsCalculator.CalculateChangeActions(FormFieldFormattingChangeType.HelpText);
		}
		public CYMENEX.IxriVik.API.Native.FormFieldTextType StatusTextType {
			get { return Info.StatusTextType; }
			set {
				if (Info.StatusTextType == value)
					return;
				// The status properties map to Core methods and change types named StatusBar
				// rather than Status. This setter uses SetStatusBarTextTypeCore and the
				// StatusBarTextType change type.
				SetPropertyValue(SetStatusBarTextTypeCore, value);
			}
		}
		protected internal virtual DocumentModelChangeActions SetStatusBarTextTypeCore(FormFieldPropertiesInfo info, CYMENEX.IxriVik.API.Native.FormFieldTextType value) {
			info.StatusTextType = value;
			return FormFieldFormattingChangeActionsCalculator.CalculateChangeActions(FormFieldFormattingChangeType.StatusBarTextType);
		}
		public string StatusText {
			get { return Info.StatusText; }
			set {
				if (Info.StatusText == value)
					return;
				SetPropertyValue(SetStatusBarTextCore, value);
			}
		}
		/// <summary>
		/// Backs StatusText and reports the StatusBarText change type.
		/// </summary>
		protected internal virtual DocumentModelChangeActions SetStatusBarTextCore(FormFieldPropertiesInfo info, string value) {
			info.StatusText = value;
			return FormFieldFormattingChangeActionsCalculator.CalculateChangeActions(FormFieldFormattingChangeType.StatusBarText);
		}
		public string EntryMacro {
			get { return Info.EntryMacro; }
			set {
				if (Info.EntryMacro == value)
					return;
				SetPropertyValue(SetEntryMacroCore, value);
			}
		}
		/// <summary>
		/// Macro names are stored as plain strings, and nothing here checks their content.
		/// </summary>
		protected internal virtual DocumentModelChangeActions SetEntryMacroCore(FormFieldPropertiesInfo info, string value) {
			info.EntryMacro = value;
			return FormFieldFormattingChangeActionsCalculator.CalculateChangeActions(FormFieldFormattingChangeType.EntryMacro);
		}
		public string ExitMacro {
			get { return Info.ExitMacro; }
			set {
				if (Info.ExitMacro == value)
					return;
				SetPropertyValue(SetExitMacroCore, value);
			}
		}
		protected internal virtual DocumentModelChangeActions SetExitMacroCore(FormFieldPropertiesInfo info, string value) {
			info.ExitMacro = value;
			return FormFieldFormattingChangeActionsCalculator.CalculateChangeActions(FormFieldFormattingChangeType.ExitMacro);
		}
		#endregion
		/// <summary>
		/// Points the base class at the form field cache, which is separate from the check box
		/// cache used by CheckBoxProperties.
		/// </summary>
		protected internal override CYMENEX.Office.UniqueItemsCache<FormFieldPropertiesInfo> GetCache(DocumentModel documentModel) {
			return documentModel.Cache.FormFieldInfoCache;
		}
		/// <summary>
		/// Used for grouped edits. It returns the calculator's BatchUpdate entry instead of
		/// combining the per-property actions.
		/// </summary>
		public override DocumentModelChangeActions GetBatchUpdateChangeActions() {
			return FormFieldFormattingChangeActionsCalculator.CalculateChangeActions(FormFieldFormattingChangeType.BatchUpdate);
		}
		/// <summary>
		/// Equality compares info contents through FormFieldPropertiesInfo.Equals, not the cache
		/// index.
		/// </summary>
		public override bool Equals(object obj) {
			FormFieldProperties other = obj as FormFieldProperties;
			if (other == null)
				return false;
			return Info.Equals(other.Info);
		}
		/// <summary>
		/// Returns the cache index, while Equals compares info contents.
		/// </summary>
		public override int GetHashCode() {
			return Index;
		}
	}
}
