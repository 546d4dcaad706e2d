/*
 * Holds the export settings of an SvgImageBox in the base class's named property store.
 * StoreAppearance picks which appearance settings an export saves, and None is the default.
 */
using System.ComponentModel;
using System.Drawing.Design;
using CYMENEX.Utils;
using CYMENEX.Utils.Editors;

namespace CYMENEX.XtraEditors {
	[TypeConverter(typeof(ExpandableObjectConverter))]
	public class SvgImageBoxOptionsExport : SvgImageBoxBaseOptions {
		SvgImageBox owner;
		/// <summary>
		/// With this constructor the owner stays null, so Control returns null for such instances.
		/// </summary>
		public SvgImageBoxOptionsExport() : this(null) { }
		public SvgImageBoxOptionsExport(SvgImageBox owner) {
			this.owner = owner;
			// This default matches the DefaultValue attribute on StoreAppearance, so None reads as
			// the unchanged value.
			InitPropertyDefaultValue<AppearanceTypes>("StoreAppearance", AppearanceTypes.None);
		}
		public void Assign(SvgImageBoxOptionsExport options) {
			base.Assign(options);
		}
		protected override SvgImageBox Control { get { return owner; } }
		[Editor(typeof(AttributesEditor), typeof(UITypeEditor)), DefaultValue(AppearanceTypes.None), Category("Behavior")]
		[Description("Gets or sets whether the ExportSvgImage method saves item appearance settings. The property allows you to choose which appearance settings to save.")]
		public AppearanceTypes StoreAppearance {
			get { return GetPropertyValue<AppearanceTypes>("StoreAppearance"); }
			set { SetPropertyValue<AppearanceTypes>("StoreAppearance", value); }
		}
		/// <summary>
		/// Any value other than None turns appearance storing on.
		/// </summary>
		internal bool CanStoreAppearance { get { return StoreAppearance != AppearanceTypes.None; } }
	}
}
