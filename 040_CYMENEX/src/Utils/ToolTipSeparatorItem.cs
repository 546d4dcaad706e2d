/*
 * Represents a separator entry in a tooltip. It reports no text, no image, the Separator item type
 * and a fixed Large icon size. It makes its own view info, and a painter chosen by the
 * look-and-feel style. Serialization writes and reads no data, so a separator is restored as a
 * fresh default instance.
 */
using System;
using System.ComponentModel;
using CYMENEX;
using CYMENEX.Utils.ViewInfo;
using CYMENEX.Utils.Drawing;
using CYMENEX.LookAndFeel;
using System.Runtime.Serialization;
using CYMENEX.Utils.Serializing;

namespace CYMENEX.Utils {
	[Serializable, TypeConverter(typeof(ToolTipTypeConverter))]
	public class ToolTipSeparatorItem : BaseToolTipItem, ISerializable {
		public ToolTipSeparatorItem() : base() {
		}
		protected internal override BaseToolTipItemViewInfo CreateViewInfo() {
			return new ToolTipSeparatorItemViewInfo(this);
		}
		protected internal override ObjectPainter CreatePainter() {
			// The skin painter is used only when the active style is Skin, otherwise the plain
			// separator painter.
			if (LookAndFeel.ActiveStyle == ActiveLookAndFeelStyle.Skin)
				return new SkinToolTipSeparatorItemPainter(LookAndFeel);
			return new ToolTipSeparatorItemPainter();
		}
		/// <summary>
		/// These typed views cast the base objects with "as", so they yield null when the base
		/// holds another type.
		/// </summary>
		protected internal new ToolTipSeparatorItemViewInfo ViewInfo { get { return base.ViewInfo as ToolTipSeparatorItemViewInfo; } }
		protected internal new ToolTipSeparatorItemPainter Painter { get { return base.Painter as ToolTipSeparatorItemPainter; } }
		protected internal override BaseToolTipItem CreateInstance() {
			return new ToolTipSeparatorItem();
		}
		protected override string GetText() {
			return string.Empty;
		}
		protected override object GetImage() {
			return null;
		}
		protected override ToolTipItemType GetItemType() {
			return ToolTipItemType.Separator;
		}
		protected override ToolTipIconSizeEx GetIconSize() {
			return ToolTipIconSizeEx.Large;
		}
		#region Serialization
		/// <summary>
		/// Only calls the default constructor, because GetObjectData stores nothing.
		/// </summary>
		private ToolTipSeparatorItem(SerializationInfo info, StreamingContext context)
			: this() {
		}
		void ISerializable.GetObjectData(SerializationInfo info, StreamingContext context) {
		}
		#endregion
	}
}
