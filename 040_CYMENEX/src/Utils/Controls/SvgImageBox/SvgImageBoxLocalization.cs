/*
 * Supplies localized strings for the SVG image box, keyed by StringId. The static constructor
 * installs a provider whose default is the ResX-based localizer. That localizer reads strings from
 * the LocalizationRes resources and passes a plain SvgImageBoxLocalizer, holding the English
 * strings below, to its base.
 */
using System.Resources;
using CYMENEX.Utils.Localization;
using CYMENEX.Utils.Localization.Internal;
namespace CYMENEX.Utils.Controls.SvgImageBox {
	class SvgImageBoxLocalizer : XtraLocalizer<StringId> {
		static SvgImageBoxLocalizer() {
			SetActiveLocalizerProvider(new DefaultActiveLocalizerProvider<StringId>(CreateDefaultLocalizer()));
		}
		public static XtraLocalizer<StringId> CreateDefaultLocalizer() { return new SvgImageBoxResXLocalizer(); }
		/// <summary>
		/// Wraps the static Active of XtraLocalizer&lt;StringId&gt;, which is shared by every
		/// localizer using this StringId type.
		/// </summary>
		public static XtraLocalizer<StringId> Active {
			get { return XtraLocalizer<StringId>.Active; }
			set { XtraLocalizer<StringId>.Active = value; }
		}
		public static string GetString(StringId id) {
			return Active.GetLocalizedString(id);
		}
		public override XtraLocalizer<StringId> CreateResXLocalizer() {
			return new SvgImageBoxResXLocalizer();
		}
		protected override void PopulateStringTable() {
			AddString(StringId.InvalidIdentifierMessage, "Please specify a unique identifier.");
			// The design-time text carries line-break and link markup, and the link is named
			// selectImage.
			AddString(StringId.DesignTimePlaceholderText, "No image data<br><br><href=selectImage>Select Vector Image</href>");
			AddString(StringId.PlaceholderText, "No image data");
		}
	}
	class SvgImageBoxResXLocalizer : XtraResXLocalizer<StringId> {
		const string baseName = "CYMENEX.Utils.Controls.SvgImageBox.LocalizationRes";
		public SvgImageBoxResXLocalizer()
			: base(new SvgImageBoxLocalizer()) {
		}
		protected override ResourceManager CreateResourceManagerCore() {
			return XtraLocalizer.CreateResourceManager(this, baseName, typeof(SvgImageBoxResXLocalizer));
		}
	}
}
