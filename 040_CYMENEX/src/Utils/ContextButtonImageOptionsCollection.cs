/*
 * Holds a button's per-state image options. It adds an ItemPressed entry, created in the
 * constructor, and replaces the normal entry with ContextButtonItemNormalImageOptions by
 * intercepting creation under the name "ItemNormal". ConvertPropertyName renames a change to the
 * pressed entry's Image as "PressedGlyph", so change notifications name the button property.
 */
using System.ComponentModel;
using System.Drawing;

namespace CYMENEX.Utils {
	[TypeConverter(typeof(ExpandableObjectConverter))]
	public class ContextButtonImageOptionsCollection : ContextItemImageOptionsCollection {
		ImageOptions itemPressed;
		public ContextButtonImageOptionsCollection(IContextItemChanged owner) : base(owner) {
			this.itemPressed = CreateImageOptions("ItemPressed");
		}
		protected override ImageOptions CreateImageOptionsInstance(string name) {
			if(name == "ItemNormal")
				return new ContextButtonItemNormalImageOptions();
			return base.CreateImageOptionsInstance(name);
		}
		[Description(""), DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		public ImageOptions ItemPressed { get { return itemPressed; } }
		bool ShouldSerializeItemPressed() { return ItemPressed.ShouldSerialize(); }
		void ResetItemPressed() { ItemPressed.Reset(); }
		[Description(""), DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		public new ContextButtonItemNormalImageOptions ItemNormal { get { return base.ItemNormal as ContextButtonItemNormalImageOptions; } }
		protected override string ConvertPropertyName(ImageOptionsCollectionItemChangedEventArgs e) {
			if(e.ImageOptions == ItemPressed && e.PropertyName == "Image")
				return "PressedGlyph";
			return base.ConvertPropertyName(e);
		}
	}
}
