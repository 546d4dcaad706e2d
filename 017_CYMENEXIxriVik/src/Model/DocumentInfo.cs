/*
 * Holds one set of document-wide settings (default tab width, hyphenation options, separate odd
 * and even pages, mirror margins, gutter position, font embedding, form shading and a page
 * background color index) as a mutable value object. Instances are copied field by field, either
 * within one model or between two models; in the cross-model case the color index is translated
 * between the models' color caches. Equality compares every setting by value. The cache class at
 * the end builds the default item and converts its twip-based widths into the model's units.
 */
#region Using Directives

using System;
using CYMENEX.Office;
using CYMENEX.Office.Model;

#endregion

namespace CYMENEX.IxriVik.Model {
	#region DocumentInfo
	public class DocumentInfo : ICloneable<DocumentInfo>, ISupportsCopyFromOtherModel<DocumentInfo>, ISupportsCopyFrom<DocumentInfo>, ISupportsSizeOf {
		#region Fields
		/// <summary>
		/// These published defaults are not read by the instance fields below. HyphenateCaps and
		/// ShadeFormData get their true starting values from their own field initializers instead.
		/// </summary>
		public const bool HyphenateDocumentDefaultValue = false;
		public const bool HyphenateCapsDefaultValue = true;
		public const int HyphenationZoneDefaultValue = 360;
		public const bool ShadeFormDataDefaultValue = true;
		int defaultTabWidth = default(int);
		bool hyphenateDocument = default(bool);
		bool differentOddAndEvenPages = default(bool);
		bool removePersonalInformation = default(bool);
		bool displayBackgroundShape = default(bool);
		UpdateDocVariablesBeforePrint updateDocVariablesBeforePrint = default(UpdateDocVariablesBeforePrint);
		/// <summary>
		/// Holds an index into a model's color cache rather than a color, which is why a
		/// cross-model copy converts it instead of copying it.
		/// </summary>
		int pageBackColorIndex = default(int);
		bool hyphenateCaps = true;
		int consecutiveHyphenLimit = default(int);
		int hyphenationZone = default(int);
		bool mirrorMargins = default(bool);
		bool gutterAtTop = default(bool);
		bool shouldEmbeddedFonts = default(bool);
		bool shadeFormData = true;
		CharacterSpacingControl characterSpacingControl = default(CharacterSpacingControl);
		#endregion
		#region Properties
		public int DefaultTabWidth { get { return defaultTabWidth; } set { defaultTabWidth = value; } }
		public bool HyphenateDocument { get { return hyphenateDocument; } set { hyphenateDocument = value; } }
		public bool DifferentOddAndEvenPages { get { return differentOddAndEvenPages; } set { differentOddAndEvenPages = value; } }
		public bool RemovePersonalInformation { get { return removePersonalInformation; } set { removePersonalInformation = value; } }
		public bool DisplayBackgroundShape { get { return displayBackgroundShape; } set { displayBackgroundShape = value; } }
		public UpdateDocVariablesBeforePrint UpdateDocVariablesBeforePrint { get { return updateDocVariablesBeforePrint; } set { updateDocVariablesBeforePrint = value; } }
		public int PageBackColorIndex { get { return pageBackColorIndex; } set { pageBackColorIndex = value; } }
		public bool HyphenateCaps { get { return hyphenateCaps; } set { hyphenateCaps = value; } }
		public int ConsecutiveHyphenLimit { get { return consecutiveHyphenLimit; } set { consecutiveHyphenLimit = value; } }
		public int HyphenationZone { get { return hyphenationZone; } set { hyphenationZone = value; } }
		public bool MirrorMargins { get { return mirrorMargins; } set { mirrorMargins = value; } }
		public bool GutterAtTop { get { return gutterAtTop; } set { gutterAtTop = value; } }
		public bool ShadeFormData { get { return shadeFormData; } set { shadeFormData = value; } }
		public bool EmbedFonts { get { return shouldEmbeddedFonts; } set { shouldEmbeddedFonts = value; } }
		public CharacterSpacingControl CharacterSpacingControl { get { return characterSpacingControl; } set { characterSpacingControl = value; } }
		#endregion
		#region ICloneable<DocumentInfo> Members
		/// <summary>
		/// Creates a fresh instance and runs the same-model CopyFrom, so the clone keeps the raw
		/// PageBackColorIndex and refers to the same model's color cache as the source.
		/// </summary>
		public DocumentInfo Clone() {
			DocumentInfo result = new DocumentInfo();
			result.CopyFrom(this);
			return result;
		}
		#endregion
		public override bool Equals(object obj) {
			DocumentInfo info = (DocumentInfo)obj;
			return
				DefaultTabWidth == info.DefaultTabWidth &&
				HyphenateDocument == info.HyphenateDocument &&
				DifferentOddAndEvenPages == info.DifferentOddAndEvenPages &&
				RemovePersonalInformation == info.RemovePersonalInformation &&
                UpdateDocVariablesBeforePrint == info.UpdateDocVariablesBeforePrint &&
				PageBackColorIndex == info.PageBackColorIndex &&
				DisplayBackgroundShape == info.DisplayBackgroundShape &&
				HyphenateCaps == info.HyphenateCaps &&
				ConsecutiveHyphenLimit == info.ConsecutiveHyphenLimit &&
				HyphenationZone == info.HyphenationZone &&
				MirrorMargins == info.MirrorMargins &&
				GutterAtTop == info.GutterAtTop &&
				EmbedFonts == info.EmbedFonts &&
				ShadeFormData == info.ShadeFormData &&
				CharacterSpacingControl == info.CharacterSpacingControl;
		}
		public override int GetHashCode() {
			return base.GetHashCode();
		}
		/// <summary>
		/// Same-model copy: the color index is taken as is because both infos index one color
		/// cache.
		/// </summary>
		public void CopyFrom(DocumentInfo info) {
			CopyFromCore(info);
			PageBackColorIndex = info.PageBackColorIndex;
		}
		/// <summary>
		/// Cross-model copy: every setting except the color index is copied unchanged. The index
		/// goes through ColorModelInfo.ConvertColorIndex with both models' color caches, so the
		/// result indexes targetModel's cache rather than sourceModel's.
		/// </summary>
		public void CopyFrom(DocumentInfo info, DocumentModel sourceModel, DocumentModel targetModel) {
			CopyFromCore(info);
			PageBackColorIndex = ColorModelInfo.ConvertColorIndex(sourceModel.Cache.ColorModelInfoCache, info.PageBackColorIndex, targetModel.Cache.ColorModelInfoCache);
		}
		/// <summary>
		/// Copies every setting except PageBackColorIndex. Each public CopyFrom sets that one
		/// itself, because its handling depends on whether the source and target models differ.
		/// </summary>
		private void CopyFromCore(DocumentInfo info) {
			DefaultTabWidth = info.DefaultTabWidth;
			HyphenateDocument = info.HyphenateDocument;
			DifferentOddAndEvenPages = info.DifferentOddAndEvenPages;
			RemovePersonalInformation = info.RemovePersonalInformation;
			DisplayBackgroundShape = info.DisplayBackgroundShape;
            UpdateDocVariablesBeforePrint = info.UpdateDocVariablesBeforePrint;
			HyphenateCaps = info.HyphenateCaps;
			ConsecutiveHyphenLimit = info.ConsecutiveHyphenLimit;
			HyphenationZone = info.HyphenationZone;
			MirrorMargins = info.MirrorMargins;
			GutterAtTop = info.GutterAtTop;
			EmbedFonts = info.EmbedFonts;
			ShadeFormData = info.ShadeFormData;
			CharacterSpacingControl = info.CharacterSpacingControl;
		}
		#region ISupportSizeOf Members
		/// <summary>
		/// Delegates size estimation for this instance to ObjectSizeHelper.
		/// </summary>
		public int SizeOf() {
			return ObjectSizeHelper.CalculateApproxObjectSize32(this, true);
		}
		#endregion
	}
	#endregion
	#region DocumentInfoCache
	/// <summary>
	/// Cache of DocumentInfo items whose default entry is built by CreateDefaultItem with the
	/// model's unit converter.
	/// </summary>
	public class DocumentInfoCache : UniqueItemsCache<DocumentInfo> {
		public DocumentInfoCache(DocumentModelUnitConverter unitConverter)
			: base(unitConverter) {
		}
		/// <summary>
		/// Returns a new info with the values from SetDefaultValues. Fields that method leaves
		/// alone keep their initial values, for example MirrorMargins false and
		/// ConsecutiveHyphenLimit 0.
		/// </summary>
		protected override DocumentInfo CreateDefaultItem(IDocumentModelUnitConverter unitConverter) {
			DocumentInfo info = new DocumentInfo();
			SetDefaultValues(info, unitConverter);
			return info;
		}
		/// <summary>
		/// Widths are given in twips and then converted, so the stored numbers depend on the
		/// converter. At 1440 twips per inch, 720 twips is half an inch and 360 is a quarter inch;
		/// a converter whose model unit is the twip stores them unchanged. HyphenateCaps and
		/// ShadeFormData are set to true here, re-asserting the values a new instance already
		/// starts with.
		/// </summary>
		internal static void SetDefaultValues(DocumentInfo info, IDocumentModelUnitConverter unitConverter) {
			info.DefaultTabWidth = unitConverter.TwipsToModelUnits(720);
			info.HyphenateDocument = false;
			info.HyphenationZone = unitConverter.TwipsToModelUnits(360);
			info.HyphenateCaps = true;
			info.ShadeFormData = true;
		}
	}
	#endregion
}
