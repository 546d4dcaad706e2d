/*
 * Base for the public form-field wrappers. It holds a sub-document and a typed form-field run and
 * forwards the shared field properties to the run's FormFieldProperties. Most members call
 * CheckValid first, so once IsValid is cleared, later use throws the deleted-form-field error. The
 * field's document range is recomputed from the run's position on each request, so it follows
 * edits. Subclasses supply FieldType and the CreateFormField copy.
 */
#region #Using
using System;
using CYMENEX.IxriVik.Utils;
using CYMENEX.IxriVik.Model;
using CYMENEX.IxriVik.API.Native;
using CYMENEX.IxriVik.Localization;
using CYMENEX.Utils;
#endregion
namespace CYMENEX.IxriVik.API.Native.Implementation {
	#region NativeFormField
	public abstract class NativeFormField<T> : INativeFormField, FormField where T : FormFieldRun {
		readonly NativeSubDocument document;
		readonly T formFieldRun;
		bool isValid;
		protected NativeFormField(NativeSubDocument document, T formFieldRun) {
			Guard.ArgumentNotNull(document, "document");
			Guard.ArgumentNotNull(formFieldRun, "formFieldRun");
			this.document = document;
			this.formFieldRun = formFieldRun;
			this.isValid = true;
		}
		#region FormField Members
		public NativeSubDocument Document { get { return this.document; } }
		public FormFieldRun Run { get { return formFieldRun; } }
		/// <summary>
		/// Setting false makes the checked members throw; setting true makes them usable again.
		/// </summary>
		public bool IsValid { get { return isValid; } set { isValid = value; } }
		public abstract FormFieldType FieldType { get; }
		public DocumentRange Range {
			get {
				CheckValid();
				return GetRange();
			}
		}
		public string Name {
			get {
				CheckValid();
				return formFieldRun.FormFieldProperties.Name;
			}
			// Null is rejected and surrounding spaces are trimmed before storing, so " Name1 " is
			// stored as "Name1". A bookmark with the trimmed name is then created over the field's
			// one-run range, keeping the bookmark and the field name matched.
			set {
				CheckValid();
				Guard.ArgumentNotNull(value, "Name");
				value = value.Trim();
				formFieldRun.FormFieldProperties.Name = value;
				DocumentRange range = GetRange();
				document.PieceTable.CreateBookmark(range.Start.LogPosition, range.Length, value);
			}
		}
		public bool Enabled {
			get {
				CheckValid();
				return formFieldRun.FormFieldProperties.Enabled;
			}
			set {
				CheckValid();
				formFieldRun.FormFieldProperties.Enabled = value;
			}
		}
		public bool CalculateOnExit {
			get {
				CheckValid();
				return formFieldRun.FormFieldProperties.CalculateOnExit;
			}
			set {
				CheckValid();
				formFieldRun.FormFieldProperties.CalculateOnExit = value;
			}
		}
		public FormFieldTextType HelpTextType {
			get {
				CheckValid();
				return formFieldRun.FormFieldProperties.HelpTextType;
			}
			set {
				CheckValid();
				formFieldRun.FormFieldProperties.HelpTextType = value;
			}
		}
		public string HelpText {
			get {
				CheckValid();
				return formFieldRun.FormFieldProperties.HelpText;
			}
			set {
				CheckValid();
				formFieldRun.FormFieldProperties.HelpText = value;
			}
		}
		public FormFieldTextType StatusTextType {
			get {
				CheckValid();
				return formFieldRun.FormFieldProperties.StatusTextType;
			}
			set {
				CheckValid();
				formFieldRun.FormFieldProperties.StatusTextType = value;
			}
		}
		public string StatusText {
			get {
				CheckValid();
				return formFieldRun.FormFieldProperties.StatusText;
			}
			set {
				CheckValid();
				formFieldRun.FormFieldProperties.StatusText = value;
			}
		}
		public string EntryMacro {
			get {
				CheckValid();
				return formFieldRun.FormFieldProperties.EntryMacro;
			}
			set {
				CheckValid();
				formFieldRun.FormFieldProperties.EntryMacro = value;
			}
		}
		public string ExitMacro {
			get {
				CheckValid();
				return formFieldRun.FormFieldProperties.ExitMacro;
			}
			set {
				CheckValid();
				formFieldRun.FormFieldProperties.ExitMacro = value;
			}
		}
		#endregion
		protected internal T FormFieldRun { get { return formFieldRun; } }
		protected void CheckValid() {
			if (!isValid)
				RichEditExceptions.ThrowInvalidOperationException(IxriVikStringId.Msg_UseDeletedFormFieldError);
		}
		/// <summary>
		/// The range starts at the field's run and ends at the start of the next run, so it covers
		/// exactly that one run. The run index is fetched anew on every call.
		/// </summary>
		DocumentRange GetRange() {
			PieceTable pieceTable = document.PieceTable;
			RunIndex runIndex = formFieldRun.GetRunIndex();
			DocumentModelPosition start = DocumentModelPosition.FromRunStart(pieceTable, runIndex);
			DocumentModelPosition end = DocumentModelPosition.FromRunStart(pieceTable, runIndex + 1);
			return new NativeDocumentRange(document.MainDocument, start, end);
		}
		/// <summary>
		/// True when this field's range lies inside the given range, with touching ends counted as
		/// inside.
		/// </summary>
		public bool IsBelongToRange(DocumentRange range) {
			DocumentRange thisRange = GetRange();
			return thisRange.Start >= range.Start && thisRange.End <= range.End;
		}
		/// <summary>
		/// The explicit interface member forwards to the internal abstract method, so each derived
		/// class decides what copy is made.
		/// </summary>
		INativeFormField INativeFormField.CreateFormField() {
			return CreateFormField();
		}
		internal abstract INativeFormField CreateFormField();
	}
	#endregion
}
