/*
 * Defines field types whose calculated value comes from the document's properties, reached through
 * sourcePieceTable.DocumentModel.DocumentProperties. DateFieldBase handles the date-valued fields.
 * It reads two calendar switches during Initialize and wraps whatever DateTime its subclass
 * returns from GetDateTime. CreatedateField, PrintDateField and SaveDateField supply the created,
 * last printed and modified dates. The other fields derive straight from CalculatedFieldBase and
 * each wraps a single property (creator, description, keywords, last modifier, revision) in
 * GetCalculatedValueCore. Every class exposes its field name through a static FieldType string and
 * a static Create factory that returns a new instance.
 */
using System;
using System.Collections.Generic;
using CYMENEX.Utils;
using CYMENEX.IxriVik.Model;

namespace CYMENEX.IxriVik.Fields {
	#region DateFieldBase
	/// <summary>
	/// Template for date fields: subclasses override only GetDateTime, and GetCalculatedValueCore
	/// here turns that date into the field value, ignoring the mail-merge mode and the document
	/// field argument.
	/// </summary>
	public abstract class DateFieldBase : CalculatedFieldBase {
		/// <summary>
		/// Built once by CreateSwitchesWithArgument and returned through SwitchesWithArguments; the
		/// three date subclasses do not override that property, so they all share this one
		/// dictionary.
		/// </summary>
		readonly static Dictionary<string, bool> switchesWithArgument = CreateSwitchesWithArgument();
		/// <summary>
		/// Set only in Initialize from the h switch and read back through UseLunarCalendar; it
		/// stays false until Initialize runs.
		/// </summary>
		bool useLunarCalendar;
		/// <summary>
		/// Set only in Initialize from the s switch and exposed as UseSakaEraCalendar.
		/// </summary>
		bool useSakaEraCalendar;
		protected override Dictionary<string, bool> SwitchesWithArguments { get { return switchesWithArgument; } }
		public bool UseLunarCalendar { get { return useLunarCalendar; } }
		public bool UseSakaEraCalendar { get { return useSakaEraCalendar; } }
		public override void Initialize(PieceTable pieceTable, InstructionCollection instructions) {
			// The base call runs first, then the two calendar flags are taken from the same
			// instruction collection.
			base.Initialize(pieceTable, instructions);
			this.useLunarCalendar = instructions.GetBool("h");
			this.useSakaEraCalendar = instructions.GetBool("s");
		}
		/// <summary>
		/// Each subclass reads one DateTime from the document properties of the given piece table's
		/// model.
		/// </summary>
		protected abstract DateTime GetDateTime(PieceTable sourcePieceTable);
		public override CalculatedFieldValue GetCalculatedValueCore(PieceTable sourcePieceTable, MailMergeDataMode mailMergeDataMode, Field documentField) {
			return new CalculatedFieldValue(GetDateTime(sourcePieceTable));
		}
	}
	#endregion
	#region CreatedateField
	public class CreatedateField : DateFieldBase {
		public static readonly string FieldType = "CREATEDATE";
		public static CalculatedFieldBase Create() {
			return new CreatedateField();
		}
		protected override string FieldTypeName { get { return FieldType; } }
		/// <summary>
		/// CreatedateField is the only field in this group that overrides the mail-merge type, and
		/// it reports Mixed.
		/// </summary>
		protected override FieldMailMergeType MailMergeType() {
			return FieldMailMergeType.Mixed; 
		}
		protected override DateTime GetDateTime(PieceTable sourcePieceTable) {
			DocumentProperties properties = sourcePieceTable.DocumentModel.DocumentProperties;
			return properties.Created;
		}
	}
	#endregion
	#region AuthorField
	public class AuthorField : CalculatedFieldBase {
		public static readonly string FieldType = "AUTHOR";
		/// <summary>
		/// Each non-date field keeps its own dictionary, built the same way, rather than sharing
		/// the one in DateFieldBase.
		/// </summary>
		readonly static Dictionary<string, bool> switchesWithArgument = CreateSwitchesWithArgument();
		public static CalculatedFieldBase Create() {
			return new AuthorField();
		}
		protected override string FieldTypeName { get { return FieldType; } }
		protected override Dictionary<string, bool> SwitchesWithArguments { get { return switchesWithArgument; } }
		public override CalculatedFieldValue GetCalculatedValueCore(PieceTable sourcePieceTable, MailMergeDataMode mailMergeDataMode, Field documentField) {
			DocumentProperties properties = sourcePieceTable.DocumentModel.DocumentProperties;
			return new CalculatedFieldValue(properties.Creator);
		}
	}
	#endregion
	#region CommentsField
	public class CommentsField : CalculatedFieldBase {
		public static readonly string FieldType = "COMMENTS";
		readonly static Dictionary<string, bool> switchesWithArgument = CreateSwitchesWithArgument();
		public static CalculatedFieldBase Create() {
			return new CommentsField();
		}
		protected override string FieldTypeName { get { return FieldType; } }
		protected override Dictionary<string, bool> SwitchesWithArguments { get { return switchesWithArgument; } }
		public override CalculatedFieldValue GetCalculatedValueCore(PieceTable sourcePieceTable, MailMergeDataMode mailMergeDataMode, Field documentField) {
			DocumentProperties properties = sourcePieceTable.DocumentModel.DocumentProperties;
			// The COMMENTS field shows the Description property, not a property named Comments.
			return new CalculatedFieldValue(properties.Description);
		}
	}
	#endregion
	#region KeywordsField
	public class KeywordsField : CalculatedFieldBase {
		public static readonly string FieldType = "KEYWORDS";
		readonly static Dictionary<string, bool> switchesWithArgument = CreateSwitchesWithArgument();
		public static CalculatedFieldBase Create() {
			return new KeywordsField();
		}
		protected override string FieldTypeName { get { return FieldType; } }
		protected override Dictionary<string, bool> SwitchesWithArguments { get { return switchesWithArgument; } }
		public override CalculatedFieldValue GetCalculatedValueCore(PieceTable sourcePieceTable, MailMergeDataMode mailMergeDataMode, Field documentField) {
			DocumentProperties properties = sourcePieceTable.DocumentModel.DocumentProperties;
			return new CalculatedFieldValue(properties.Keywords);
		}
	}
	#endregion
	#region LastSavedByField
	public class LastSavedByField : CalculatedFieldBase {
		public static readonly string FieldType = "LASTSAVEDBY";
		readonly static Dictionary<string, bool> switchesWithArgument = CreateSwitchesWithArgument();
		public static CalculatedFieldBase Create() {
			return new LastSavedByField();
		}
		protected override string FieldTypeName { get { return FieldType; } }
		protected override Dictionary<string, bool> SwitchesWithArguments { get { return switchesWithArgument; } }
		public override CalculatedFieldValue GetCalculatedValueCore(PieceTable sourcePieceTable, MailMergeDataMode mailMergeDataMode, Field documentField) {
			DocumentProperties properties = sourcePieceTable.DocumentModel.DocumentProperties;
			return new CalculatedFieldValue(properties.LastModifiedBy);
		}
	}
	#endregion
	#region PrintDateField
	public class PrintDateField : DateFieldBase {
		public static readonly string FieldType = "PRINTDATE";
		public static CalculatedFieldBase Create() {
			return new PrintDateField();
		}
		protected override string FieldTypeName { get { return FieldType; } }
		protected override DateTime GetDateTime(PieceTable sourcePieceTable) {
			DocumentProperties properties = sourcePieceTable.DocumentModel.DocumentProperties;
			// PRINTDATE returns LastPrinted as stored, and GetCalculatedValueCore in DateFieldBase
			// wraps it unchanged.
			return properties.LastPrinted;
		}
	}
	#endregion
	#region ReviewNumberField
	public class ReviewNumberField : CalculatedFieldBase {
		public static readonly string FieldType = "REVNUM";
		readonly static Dictionary<string, bool> switchesWithArgument = CreateSwitchesWithArgument();
		public static CalculatedFieldBase Create() {
			return new ReviewNumberField();
		}
		protected override string FieldTypeName { get { return FieldType; } }
		protected override Dictionary<string, bool> SwitchesWithArguments { get { return switchesWithArgument; } }
		public override CalculatedFieldValue GetCalculatedValueCore(PieceTable sourcePieceTable, MailMergeDataMode mailMergeDataMode, Field documentField) {
			DocumentProperties properties = sourcePieceTable.DocumentModel.DocumentProperties;
			// The REVNUM field returns Revision as stored in the document properties; no counting
			// is done here.
			return new CalculatedFieldValue(properties.Revision);
		}
	}
	#endregion
	#region SaveDateField
	public class SaveDateField : DateFieldBase {
		public static readonly string FieldType = "SAVEDATE";
		public static CalculatedFieldBase Create() {
			return new SaveDateField();
		}
		protected override string FieldTypeName { get { return FieldType; } }
		protected override DateTime GetDateTime(PieceTable sourcePieceTable) {
			DocumentProperties properties = sourcePieceTable.DocumentModel.DocumentProperties;
			// SAVEDATE uses Modified, while LASTSAVEDBY above reads the separate LastModifiedBy
			// property.
			return properties.Modified;
		}
	}
	#endregion
}
