/*
 * Extends the context item image options with a PressedImage property that stores nothing itself.
 * It reads and writes the Image of the collection's ItemPressed entry, reached through Collection
 * cast to the button collection type.
 */
using CYMENEX.Utils.Drawing;
using CYMENEX.XtraEditors;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Design;

namespace CYMENEX.Utils {
	public class ContextButtonImageOptions : ContextItemImageOptions {
		public ContextButtonImageOptions(ContextButtonImageOptionsCollection collection) : base(collection) { }
		[DXCategory("Appearance")]
		[Description(""), DefaultValue((string)null)]
		[Editor("CYMENEX.Utils.Design.DXImageEditor, CYMENEX.Design, Culture=neutral", typeof(UITypeEditor))]
		public Image PressedImage {
			get { return Collection.ItemPressed.Image; }
			set { Collection.ItemPressed.Image = value; }
		}
		protected new ContextButtonImageOptionsCollection Collection { get { return (ContextButtonImageOptionsCollection)base.Collection; } }
	}
}
