/*
 * Computes the results of fields that show document metadata, and of a form check box field. Each
 * class pairs a static Create factory with a type name and a switch table built once per class.
 * Subject and title fields read one document property directly. INFO and DOCPROPERTY fields store
 * their first argument as a property name in Initialize, so Initialize must run before evaluation;
 * evaluation then looks that name up in a per-class table of getters. DOCPROPERTY also falls back
 * to custom properties, and the check box field builds a separate result model holding a check box
 * run.
 */
using System;
using System.Collections.Generic;
using System.Text;
using CYMENEX.IxriVik.Model;
namespace CYMENEX.IxriVik.Fields {
	public class SubjectField : CalculatedFieldBase {
		public static readonly string FieldType = "SUBJECT";
		/// <summary>
		/// Built once when the type initializes and shared by every instance through
		/// SwitchesWithArguments.
		/// </summary>
		static readonly Dictionary<string, bool> switchesWithArgument = CreateSwitchesWithArgument();
		public static CalculatedFieldBase Create() {
			return new SubjectField();
	}
		protected override string FieldTypeName { get { return FieldType; } }
		protected override Dictionary<string, bool> SwitchesWithArguments { get { return switchesWithArgument; } }
		/// <summary>
		/// Reads the subject from the document that owns the given piece table; the mail merge mode
		/// and the field itself play no part in the result.
		/// </summary>
		public override CalculatedFieldValue GetCalculatedValueCore(PieceTable sourcePieceTable, MailMergeDataMode mailMergeDataMode, Field documentField) {
			DocumentProperties properties = sourcePieceTable.DocumentModel.DocumentProperties;
			return new CalculatedFieldValue(properties.Subject);
		}
	}
	public class TitleField : CalculatedFieldBase {
		public static readonly string FieldType = "TITLE";
		static readonly Dictionary<string, bool> switchesWithArgument = CreateSwitchesWithArgument();
		public static CalculatedFieldBase Create() {
			return new TitleField();
		}
		protected override string FieldTypeName { get { return FieldType; } }
		protected override Dictionary<string, bool> SwitchesWithArguments { get { return switchesWithArgument; } }
		/// <summary>
		/// Same pattern as SubjectField, returning the document's Title property unchanged.
		/// </summary>
		public override CalculatedFieldValue GetCalculatedValueCore(PieceTable sourcePieceTable, MailMergeDataMode mailMergeDataMode, Field documentField) {
			DocumentProperties properties = sourcePieceTable.DocumentModel.DocumentProperties;
			return new CalculatedFieldValue(properties.Title);
		}
	}
	/// <summary>
	/// Resolves a field's value by name: Initialize stores the name, and GetPropertyValue finds it
	/// in the subclass's PropertyGetters table and calls the matching static getter below.
	/// </summary>
	public abstract class DocumentInfoFieldBase : CalculatedFieldBase {
		static readonly Dictionary<string, bool> switchesWithArgument = CreateSwitchesWithArgument();
		/// <summary>
		/// Stays null until Initialize runs, and GetPropertyValue returns null while it is null or
		/// empty.
		/// </summary>
		string propertyName;
		/// <summary>
		/// Keys are the property names accepted as the field's first argument; values read one
		/// document property from a piece table.
		/// </summary>
		protected abstract Dictionary<string, Func<PieceTable, object>> PropertyGetters { get; }
		protected static object GetAuthor(PieceTable pieceTable) {
			return pieceTable.DocumentModel.DocumentProperties.Creator;
		}
		protected static object GetComments(PieceTable pieceTable) {
			return pieceTable.DocumentModel.DocumentProperties.Description;
		}
		protected static object GetCreateTime(PieceTable pieceTable) {
			return pieceTable.DocumentModel.DocumentProperties.Created;
		}
		protected static object GetKeywords(PieceTable pieceTable) {
			return pieceTable.DocumentModel.DocumentProperties.Keywords;
		}
		protected static object GetPrintDate(PieceTable pieceTable) {
			return pieceTable.DocumentModel.DocumentProperties.LastPrinted;
		}
		protected static object GetLastSavedBy(PieceTable pieceTable) {
			return pieceTable.DocumentModel.DocumentProperties.LastModifiedBy;
}
		protected static object GetLastSavedTime(PieceTable pieceTable) {
			return pieceTable.DocumentModel.DocumentProperties.Modified;
		}
		protected static object GetRevisionNumber(PieceTable pieceTable) {
			return pieceTable.DocumentModel.DocumentProperties.Revision;
}
		protected static object GetSubject(PieceTable pieceTable) {
			return pieceTable.DocumentModel.DocumentProperties.Subject;
		}
		protected static object GetTitle(PieceTable pieceTable) {
			return pieceTable.DocumentModel.DocumentProperties.Title;
		}
		/// <summary>
		/// Returns an empty string rather than null, so a recognised but unsupported name yields
		/// empty text. In DocumentPropertyField it also never falls through to the custom property
		/// lookup.
		/// </summary>
		protected static object GetUnsupportedPropertyValue(PieceTable pieceTable) {
			return String.Empty;
		}
		protected static object GetCategory(PieceTable pieceTable) {
			return pieceTable.DocumentModel.DocumentProperties.Category;
		}
		protected static object GetTemplate(PieceTable pieceTable) {
			return pieceTable.DocumentModel.DocumentProperties.Template;
		}
		protected static object GetCompany(PieceTable pieceTable) {
			return pieceTable.DocumentModel.DocumentProperties.Company;
		}
		protected static object GetManager(PieceTable pieceTable) {
			return pieceTable.DocumentModel.DocumentProperties.Manager;
		}
		protected static object GetNameOfApplication(PieceTable pieceTable) {
			return pieceTable.DocumentModel.DocumentProperties.Application;
		}
		protected override Dictionary<string, bool> SwitchesWithArguments { get { return switchesWithArgument; } }
		protected internal string PropertyName { get { return propertyName; } }
		/// <summary>
		/// Only the first argument is kept; for a DOCPROPERTY field with argument Title,
		/// propertyName becomes "Title".
		/// </summary>
		public override void Initialize(PieceTable pieceTable, InstructionCollection switches) {
			base.Initialize(pieceTable, switches);
			this.propertyName = switches.GetArgumentAsString(0);
		}
		public override CalculatedFieldValue GetCalculatedValueCore(PieceTable sourcePieceTable, MailMergeDataMode mailMergeDataMode, Field documentField) {
			object value = GetPropertyValue(sourcePieceTable);
			return new CalculatedFieldValue(value);
		}
		protected virtual object GetPropertyValue(PieceTable sourcePieceTable) {
			Func<PieceTable, object> getter;
			// The tables are created without a comparer, so matching is case-sensitive: "Author"
			// finds GetAuthor but "author" finds nothing and the method returns null.
			if (!String.IsNullOrEmpty(this.propertyName) && PropertyGetters.TryGetValue(this.propertyName, out getter))
				return getter(sourcePieceTable);
			return null;
		}
	}
	public class DocumentPropertyField : DocumentInfoFieldBase {
		/// <summary>
		/// Built once per type; names the field recognises but does not compute are mapped to
		/// GetUnsupportedPropertyValue so they resolve to empty text.
		/// </summary>
		static readonly Dictionary<string, Func<PieceTable, object>> getters = CreateGetters();
		public static readonly string FieldType = "DOCPROPERTY";
		static Dictionary<string, Func<PieceTable, object>> CreateGetters() {
			Dictionary<string, Func<PieceTable, object>> dictionary = new Dictionary<string, Func<PieceTable, object>>();
			dictionary.Add("Author", GetAuthor);
			dictionary.Add("Bytes", GetUnsupportedPropertyValue);
			dictionary.Add("Category", GetCategory);
			dictionary.Add("Characters", GetUnsupportedPropertyValue);
			dictionary.Add("CharactersWithSpaces", GetUnsupportedPropertyValue);
			dictionary.Add("Comments", GetComments);
			dictionary.Add("Company", GetCompany);
			dictionary.Add("CreateTime", GetCreateTime);
			dictionary.Add("HyperlinkBase", GetUnsupportedPropertyValue);
			dictionary.Add("Keywords", GetKeywords);
			dictionary.Add("LastPrinted", GetPrintDate);
			dictionary.Add("LastSavedBy", GetLastSavedBy);
			dictionary.Add("LastSavedTime", GetLastSavedTime);
			dictionary.Add("Lines", GetUnsupportedPropertyValue);
			dictionary.Add("Manager", GetManager);
			dictionary.Add("NameofApplication", GetNameOfApplication);
			dictionary.Add("ODMADocId", GetUnsupportedPropertyValue);
			dictionary.Add("Pages", GetUnsupportedPropertyValue);
			dictionary.Add("Paragraphs", GetUnsupportedPropertyValue);
			dictionary.Add("RevisionNumber", GetRevisionNumber);
			dictionary.Add("Security", GetUnsupportedPropertyValue);
			dictionary.Add("Subject", GetSubject);
			dictionary.Add("Template", GetTemplate);
			dictionary.Add("Title", GetTitle);
			dictionary.Add("TotalEditingTime", GetUnsupportedPropertyValue);
			dictionary.Add("Words", GetUnsupportedPropertyValue);
			return dictionary;
		}
		public static CalculatedFieldBase Create() {
			return new DocumentPropertyField();
		}
		protected override string FieldTypeName { get { return FieldType; } }
		protected override Dictionary<string, Func<PieceTable, object>> PropertyGetters { get { return getters; } }
		/// <summary>
		/// Tries the built-in table first, and consults custom properties only when that yields
		/// null. That happens for a name not in the table, or for a built-in getter that itself
		/// returned null.
		/// </summary>
		protected override object GetPropertyValue(PieceTable sourcePieceTable) {
			object propertyValue = base.GetPropertyValue(sourcePieceTable);
			// Example: for argument "ProjectCode", which is not a built-in key, the base returns
			// null and the custom property named ProjectCode is used instead.
			if (propertyValue == null && !String.IsNullOrEmpty(PropertyName)) {
				CustomProperties customProperties = sourcePieceTable.DocumentModel.CustomProperties;
				if (customProperties.TryGetValue(PropertyName, out propertyValue)) {
					// A boolean custom property is shown as localized text, so true becomes the
					// Yes string and false the No string; other types pass through unchanged.
					if (propertyValue is bool) {
						if ((bool)propertyValue)
							propertyValue = IxriVik.Localization.IxriVikLocalizer.GetString(IxriVik.Localization.IxriVikStringId.Yes);
						else
							propertyValue = IxriVik.Localization.IxriVikLocalizer.GetString(IxriVik.Localization.IxriVikStringId.No);
					}
				}
			}
			return propertyValue;
		}
	}
	/// <summary>
	/// Uses its own key names for some shared getters, such as CreateDate for GetCreateTime, RevNum
	/// for GetRevisionNumber and SaveDate for GetLastSavedTime. It has no custom property fallback,
	/// so an unknown name gives null.
	/// </summary>
	public class InfoField : DocumentInfoFieldBase {
		static readonly Dictionary<string, Func<PieceTable, object>> getters = CreateGetters();
		public static readonly string FieldType = "INFO";
		static Dictionary<string, Func<PieceTable, object>> CreateGetters() {
			Dictionary<string, Func<PieceTable, object>> dictionary = new Dictionary<string, Func<PieceTable, object>>();
			dictionary.Add("Author", GetAuthor);
			dictionary.Add("Comments", GetComments);
			dictionary.Add("CreateDate", GetCreateTime);
			dictionary.Add("EditTime", GetUnsupportedPropertyValue);
			dictionary.Add("FileName", GetUnsupportedPropertyValue);
			dictionary.Add("FileSize", GetUnsupportedPropertyValue);
			dictionary.Add("Keywords", GetKeywords);
			dictionary.Add("LastSavedBy", GetLastSavedBy);
			dictionary.Add("NumChars", GetUnsupportedPropertyValue);
			dictionary.Add("NumPages", GetUnsupportedPropertyValue);
			dictionary.Add("NumWords", GetUnsupportedPropertyValue);
			dictionary.Add("PrintDate", GetPrintDate);
			dictionary.Add("RevNum", GetRevisionNumber);
			dictionary.Add("SaveDate", GetLastSavedTime);
			dictionary.Add("Subject", GetSubject);
			dictionary.Add("Template", GetTemplate);
			dictionary.Add("Title", GetTitle);
			return dictionary;
		}
		public static CalculatedFieldBase Create() {
			return new InfoField();
		}
		protected override string FieldTypeName { get { return FieldType; } }
		protected override Dictionary<string, Func<PieceTable, object>> PropertyGetters { get { return getters; } }
	}
	public class CheckBoxField : CalculatedFieldBase {
		public static readonly string FieldType = "FORMCHECKBOX";
		static readonly Dictionary<string, bool> switchesWithArgument = CreateSwitchesWithArgument();
		public static CalculatedFieldBase Create() {
			return new CheckBoxField();
		}
		protected override string FieldTypeName { get { return FieldType; } }
		protected override Dictionary<string, bool> SwitchesWithArguments { get { return switchesWithArgument; } }
		public override CalculatedFieldValue GetCalculatedValueCore(PieceTable sourcePieceTable, MailMergeDataMode mailMergeDataMode, Field documentField) {
			// When the field's current result already contains a check box run, that result is
			// kept as is instead of being rebuilt.
			CheckBoxRun resultRun = documentField.GetResultRun<CheckBoxRun>();
			if (resultRun != null)
				return CalculatedFieldValue.KeepOldResult;
			// Otherwise a separate result model is filled with a single check box run at the first
			// paragraph and position zero.
			DocumentModel resultModel = sourcePieceTable.DocumentModel.GetFieldResultModel();
			resultModel.BeginUpdate();
			// The finally block keeps BeginUpdate and EndUpdate paired even if inserting the run
			// throws.
			try {
				resultModel.MainPieceTable.InsertCheckBoxRunCore(ParagraphIndex.Zero, DocumentLogPosition.Zero);
			}
			finally {
				resultModel.EndUpdate();
			}
			// The whole result model, rather than a text value, becomes the field's calculated
			// value.
			return new CalculatedFieldValue(resultModel);
		}
	}
}
