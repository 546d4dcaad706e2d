/*
 * Defines HTML tag handlers that change the importer's current position while a tag is open. Most
 * override ApplyTagProperties, run the base first and then set one character or paragraph
 * property, such as italic, script, strikeout, font or alignment. Many classes add nothing to
 * their base and only give the tag its own type. QTag writes quote characters into the piece table
 * when it opens and before it leaves the tag stack. RevisionTag extends the inherited attribute
 * table with cite and datetime handlers that fill Author and DateTime, which InsTag and DelTag use
 * to attach insert or delete revisions when change tracking is on.
 */
using System;
using System.Globalization;
using CYMENEX.Office;
using CYMENEX.IxriVik.Model;

namespace CYMENEX.IxriVik.Import.Html {
	#region EmTag
	public class EmphasizedTag : SupportRtlTagBase {
		public EmphasizedTag(HtmlImporter importer)
			: base(importer) {
		}
		protected internal override void ApplyTagProperties() {
			// The base runs first, so the italic flag set next is the value that stays even if the
			// base also sets it.
			base.ApplyTagProperties();
			Importer.Position.CharacterFormatting.FontItalic = true;
		}
	}
	#endregion
	#region SubTag
	public class SubScriptTag : SupportRtlTagBase {
		public SubScriptTag(HtmlImporter importer)
			: base(importer) {
		}
		protected internal override void ApplyTagProperties() {
			base.ApplyTagProperties();
			// Subscript and superscript share the Script property, so when both apply, the one
			// applied last wins.
			Importer.Position.CharacterFormatting.Script = CharacterFormattingScript.Subscript;
		}
	}
	#endregion
	#region SupTag
	public class SuperScriptTag : SupportRtlTagBase {
		public SuperScriptTag(HtmlImporter importer)
			: base(importer) {
		}
		protected internal override void ApplyTagProperties() {
			base.ApplyTagProperties();
			Importer.Position.CharacterFormatting.Script = CharacterFormattingScript.Superscript;
		}
	}
	#endregion
	#region SOrSDelTag
	public class StrikeoutTag : SupportRtlTagBase {
		public StrikeoutTag(HtmlImporter importer)
			: base(importer) {
		}
		protected internal override void ApplyTagProperties() {
			base.ApplyTagProperties();
			Importer.Position.CharacterFormatting.FontStrikeoutType = Model.StrikeoutType.Single;
		}
	}
	#endregion
	#region CenterTag
	public class CenterTag : SupportRtlParagraphTagBase {
		public CenterTag(HtmlImporter importer)
			: base(importer) {
		}
		protected internal override void ApplyTagProperties() {
			base.ApplyTagProperties();
			// Sets the default paragraph alignment, the default table row alignment and the
			// current paragraph alignment, so tables inside the tag are centered as well as text.
			Importer.Position.DefaultAlignment.AlignmentValue = ParagraphAlignment.Center;
			Importer.Position.DefaultTableAlignment.AlignmentValue = TableRowAlignment.Center;
			Importer.Position.ParagraphFormatting.Alignment = ParagraphAlignment.Center;
		}
		/// <summary>
		/// Replaces the base step with the shared paragraph routine from the base class.
		/// </summary>
		protected internal override void FunctionalTagProcess() {
			ParagraphFunctionalProcess();
		}
	}
	#endregion
	#region CodeTag
	public class CodeTag : HtmlTag {
		public CodeTag(HtmlImporter importer)
			: base(importer) {
		}
		protected internal override void ApplyTagProperties() {
			base.ApplyTagProperties();
			Importer.Position.CharacterFormatting.DoubleFontSize = 20; 
			// Fixed size and a monospaced font are set whatever the surrounding formatting is.
			HtmlImporter.SetFontName(Importer.Position.CharacterFormatting, "Courier New");
		}
	}
	#endregion
	#region BlockquoteTag
	public class BlockquoteTag : ParagraphTagBase {
		readonly int indent;
		public BlockquoteTag(HtmlImporter importer)
			: base(importer) {
			// 40 pixels at 96 DPI, about 0.42 inch, converted to model units once per tag
			// instance.
			indent = importer.UnitConverter.PixelsToModelUnits(40, 96f);
		}
		protected internal override ParagraphFormattingOptions ApplyCssProperties() {
			ParagraphFormattingOptions result = base.ApplyCssProperties();
			// Each side gets the extra indent only when the tag's CSS did not set it, so CSS with
			// a left indent still gets the 40 px on the right. The += adds to any indent already
			// there.
			if (!result.UseLeftIndent)
				Importer.Position.AdditionalLeftIndent += indent;
			if (!result.UseRightIndent)
				Importer.Position.AdditionalRightIndent += indent;
			return result;
		}
	}
	#endregion
	#region XmpTag
	public class XmpTag : SupportRtlTagBase {
		public XmpTag(HtmlImporter importer)
			: base(importer) {
		}
	}
	#endregion
	#region WbrTag
	public class WbrTag : SupportRtlTagBase {
		public WbrTag(HtmlImporter importer)
			: base(importer) {
		}
	}
	#endregion
	#region VarTag
	public class VarTag : SupportRtlTagBase {
		public VarTag(HtmlImporter importer)
			: base(importer) {
		}
	}
	#endregion
	#region TtTag
	public class TtTag : SupportRtlTagBase {
		public TtTag(HtmlImporter importer)
			: base(importer) {
		}
	}
	#endregion
	#region SampTag
	public class SampTag : SupportRtlTagBase {
		public SampTag(HtmlImporter importer)
			: base(importer) {
		}
	}
	#endregion
	#region QTag
	public class QTag : SupportRtlTagBase {
		public QTag(HtmlImporter importer)
			: base(importer) {
		}
		protected internal override void OpenTagProcessCore() {
			// An opening straight double quote goes in when the tag opens, and
			// BeforeDeleteTagFromStack adds the closing one, so the content ends up wrapped in
			// quotes.
			Importer.PieceTable.InsertText(Importer.Position, "\"", false);
		}
		protected internal override void BeforeDeleteTagFromStack(int indexOfDeletedTag) {
			// The closing quote is written before the base removal step runs.
			Importer.PieceTable.InsertText(Importer.Position, "\"", false);
			base.BeforeDeleteTagFromStack(indexOfDeletedTag);
		}
	}
	#endregion
	#region NobrTag
	public class NobrTag : SupportRtlTagBase {
		public NobrTag(HtmlImporter importer)
			: base(importer) {
		}
	}
	#endregion
	#region KbdTag
	public class KbdTag : SupportRtlTagBase {
		public KbdTag(HtmlImporter importer)
			: base(importer) {
		}
	}
	#endregion
	#region InTag
	public abstract class RevisionTag : SupportRtlTagBase {
		#region Static
		/// <summary>
		/// Built once for the type: the SupportRtlTagBase attributes plus cite and datetime
		/// handlers.
		/// </summary>
		static readonly AttributeKeywordTranslatorTable attributeTable = AddAttributes();
		private static AttributeKeywordTranslatorTable AddAttributes() {
			AttributeKeywordTranslatorTable result = SupportRtlTagBase.AddAttributes();
			// The keys go through ConvertKeyToUpper, the same as the other entries in the table.
			result.Add(ConvertKeyToUpper("cite"), new AttributeTranslateKeywordHandler(OnCite));
			result.Add(ConvertKeyToUpper("datetime"), new AttributeTranslateKeywordHandler(OnDateTime));
			return result;
		}
		private static void OnCite(HtmlImporter importer, string value, TagBase tag) {
			if (String.IsNullOrEmpty(value))
				return;
			// A "mailto:" prefix is removed, so "mailto:abc" stores "abc" as Author; an empty
			// value leaves Author unchanged.
			const string RefPrefix = "mailto:";
			if (value.StartsWith(RefPrefix))
				value = value.Remove(0, RefPrefix.Length);
			((RevisionTag)tag).Author = value;
		}
		static void OnDateTime(HtmlImporter importer, string value, TagBase tag) {
			DateTime dateTime;
			// The parse result is not checked. On failure the out value is DateTime.MinValue and
			// it is still assigned. AdjustToUniversal turns a value with an offset into UTC.
			System.DateTime.TryParse(value, CultureInfo.InvariantCulture, DateTimeStyles.AdjustToUniversal, out dateTime);
			((RevisionTag)tag).DateTime = dateTime;
		}
		#endregion
		public RevisionTag(HtmlImporter importer)
			: base(importer) {
		}
		protected string Author { get; set; }
		/// <summary>
		/// Null until the datetime attribute handler runs.
		/// </summary>
		protected DateTime? DateTime { get; set; }
		protected internal override AttributeKeywordTranslatorTable AttributeTable { get { return attributeTable; } }
		protected bool ShouldCreateRevision() {
			// Revisions depend on a global compatibility setting, not on the document being
			// imported.
			return RichEditControlCompatibility.UseTrackChanges;
		}
	}
	public class InsTag : RevisionTag {
		public InsTag(HtmlImporter importer)
			: base(importer) {
		}
		protected internal override void OpenTagProcessCore() {
			base.OpenTagProcessCore();
			// Uses the Author and DateTime stored by the attribute handlers; with tracking off the
			// tag only does the base open processing.
			if (ShouldCreateRevision())
				Importer.Position.RunRevisions.InsertRevision = new InsertRevision(Importer.PieceTable, Author, DateTime);
		}
	}
	#endregion
	#region DfnTag
	public class DfnTag : SupportRtlTagBase {
		public DfnTag(HtmlImporter importer)
			: base(importer) {
		}
	}
	#endregion
	#region DelTag
	public class DelTag : RevisionTag {
		public DelTag(HtmlImporter importer)
			: base(importer) {
		}
		protected internal override void OpenTagProcessCore() {
			base.OpenTagProcessCore();
			// Same as InsTag, but it sets the position's delete revision, so the runs that follow
			// are marked as deleted.
			if (ShouldCreateRevision())
				Importer.Position.RunRevisions.DeleteRevision = new DeleteRevision(Importer.PieceTable, Author, DateTime);
		}
	}
	#endregion
	#region CiteTag
	public class CiteTag : SupportRtlTagBase {
		public CiteTag(HtmlImporter importer)
			: base(importer) {
		}
	}
	#endregion
	#region BdoTag
	public class BdoTag : SupportRtlTagBase {
		public BdoTag(HtmlImporter importer)
			: base(importer) {
		}
	}
	#endregion
	#region DirTag
	public class DirTag : SupportRtlTagBase {
		public DirTag(HtmlImporter importer)
			: base(importer) {
		}
	}
	#endregion
	#region BaseFont
	public class BaseFontTag : FontTag {
		public BaseFontTag(HtmlImporter importer)
			: base(importer) {
		}
		protected internal override void ApplyTagProperties() {
			// Adds nothing beyond FontTag; the tag is handled exactly like a font tag.
			base.ApplyTagProperties();
		}
	}
	#endregion
	#region AddressTag
	public class AddressTag : SupportRtlTagBase {
		public AddressTag(HtmlImporter importer)
			: base(importer) {
		}
	}
	#endregion
	#region AcronymTag
	public class AcronymTag : SupportRtlTagBase {
		public AcronymTag(HtmlImporter importer)
			: base(importer) {
		}
	}
	#endregion
	#region AbberTag
	public class AbberTag : SupportRtlTagBase {
		public AbberTag(HtmlImporter importer)
			: base(importer) {
		}
	}
	#endregion
}
