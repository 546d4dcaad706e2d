/*
 * Adds a pressed-state image to the context button. PressedGlyph and the pressed image options
 * both read and write the ItemPressed entry of a ContextButtonImageOptionsCollection, which the
 * two Create overrides install in place of the base types. Copying from another ContextButton
 * carries the pressed glyph across, and CreateViewInfo hands layout and drawing to a
 * ContextButtonViewInfo.
 */
using CYMENEX.Skins;
using CYMENEX.Utils.Drawing;
using CYMENEX.Utils.MVVM;
using CYMENEX.Utils.Svg;
using CYMENEX.XtraEditors;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Design;
using System.Windows.Forms;
namespace CYMENEX.Utils {
	public class ContextButton : ContextButtonBase {
		public ContextButton() {
		}
		[ Browsable(false), EditorBrowsable(EditorBrowsableState.Never), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), DXCategory("Appearance")]
		[ Description(""), DefaultValue((string)null)]
		[ Editor("CYMENEX.Utils.Design.DXImageEditor, CYMENEX.Design, Culture=neutral", typeof(UITypeEditor))]
		public virtual Image PressedGlyph {
			get {
				return ImageOptions.PressedImage;
			}
			set {
				ImageOptions.PressedImage = value;
			}
		}
		/// <summary>
		/// Runs the base copy first, then copies the pressed glyph only when the source is also a
		/// ContextButton; any other ContextItem stops after the base properties.
		/// </summary>
		protected override void AssignProperties(ContextItem item) {
			base.AssignProperties(item);
			ContextButton button = item as ContextButton;
			if(button == null) return;
			this.PressedGlyph = button.PressedGlyph;
		}
		[Browsable(false)]
		public bool HasPressedGlyph { get { return PressedGlyph != null || ImageOptions.PressedImage != null; } }
		[EditorBrowsable(EditorBrowsableState.Never)]
		public Image GetActualPressedGlyph(ISkinProvider provider = null) {
			if(ImageOptionsCollection.ItemNormal.HasSvgImage)
				return this.ImageOptions.GetImage(SvgPaletteHelper.GetSvgPalette(provider, ObjectState.Pressed));
			return ImageOptions.PressedImage ?? PressedGlyph;
		}
		[DXCategory("Appearance")]
		[Description("Provides access to image-related settings for each ContextButton visual state - Normal, Hovered, Pressed.")]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		public new ContextButtonImageOptionsCollection ImageOptionsCollection { get { return (ContextButtonImageOptionsCollection)base.ImageOptionsCollection; } }
		protected override ContextItemImageOptionsCollection CreateImageOptionsCollection() {
			return new ContextButtonImageOptionsCollection(this);
		}
		protected override ContextItemImageOptions CreateImageOptions() {
			return new ContextButtonImageOptions(ImageOptionsCollection);
		}
		[DXCategory("Appearance")]
		[Description("Provides access to all properties that allow you to assign and customize glyphs for this ContextButton.")]
		[Browsable(false), EditorBrowsable(EditorBrowsableState.Never), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public new ContextButtonImageOptions ImageOptions { get { return base.ImageOptions as ContextButtonImageOptions; } }
		protected internal override ContextItemViewInfo CreateViewInfo(ContextItemCollectionViewInfo collectionViewInfo) {
			return new ContextButtonViewInfo(this, collectionViewInfo);
		}
	}
}
