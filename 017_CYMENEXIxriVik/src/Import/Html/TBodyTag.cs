/*
 * Reads an HTML dir attribute through a shared keyword table and, when it is present, sets the
 * importer's current character formatting to right-to-left or left-to-right; the three section-tag
 * classes add nothing to this, and the paragraph variant also sets paragraph direction.
 */
using System;
namespace CYMENEX.IxriVik.Import.Html {
	#region TBodyTag
	public class TBodyTag : SupportRtlTagBase {
		public TBodyTag(HtmlImporter importer)
			: base(importer) {
		}
	}
	#endregion
	#region THeadTag
	public class THeadTag : SupportRtlTagBase {
		public THeadTag(HtmlImporter importer)
			: base(importer) {
		}
	}
	#endregion
	#region TFootTag
	public class TFootTag : SupportRtlTagBase {
		public TFootTag(HtmlImporter importer)
			: base(importer) {
		}
	}
	#endregion
	#region SupportRtlTagBase
	public abstract class SupportRtlTagBase : TagBase {
		/// <summary>
		/// Built once per type and shared by every instance; it extends the base attribute table
		/// with a handler for the upper-cased key of dir.
		/// </summary>
		static readonly AttributeKeywordTranslatorTable attributeTable = AddAttributes();
		/// <summary>
		/// Stays null until a dir attribute is read, so formatting is left unchanged.
		/// </summary>
		Nullable<bool> rightToLeft;
		internal static AttributeKeywordTranslatorTable AddAttributes() {
			AttributeKeywordTranslatorTable result = TagBase.CreateAttributeTable();
			result.Add(ConvertKeyToUpper("dir"), new AttributeTranslateKeywordHandler(ReadingDirectionKeyword));
			return result;
		}
		static void ReadingDirectionKeyword(HtmlImporter importer, string value, TagBase tag) {
			SupportRtlTagBase _this = (SupportRtlTagBase)tag;
			// Case-insensitive: "rtl" gives true, while any other value, such as "ltr" or "auto",
			// gives false.
			_this.rightToLeft = value.ToUpperInvariant() == "RTL";
		}
		protected SupportRtlTagBase(HtmlImporter importer)
			: base(importer) {
		}
		public Nullable<bool> RightToLeft { get { return rightToLeft; } }
		protected internal override AttributeKeywordTranslatorTable AttributeTable { get { return attributeTable; } }
		protected internal override void ApplyTagProperties() {
			if (RightToLeft.HasValue)
				Importer.Position.CharacterFormatting.RightToLeft = RightToLeft.Value;
		}
	}
	#endregion
	#region SupportRtlParagraphTagBase
	public abstract class SupportRtlParagraphTagBase : SupportRtlTagBase {
		public SupportRtlParagraphTagBase(HtmlImporter importer)
			: base(importer) {
		}
		protected internal override void ApplyTagProperties() {
			// Runs first, so the direction is applied to both character and paragraph formatting.
			base.ApplyTagProperties();
			if (RightToLeft.HasValue)
				Importer.Position.ParagraphFormatting.RightToLeft = RightToLeft.Value;
		}
	}
	#endregion
}
