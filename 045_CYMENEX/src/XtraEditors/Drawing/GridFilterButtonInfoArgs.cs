/*
 * Holds the layout and state of a grid filter button: the icon and text rectangles, caption,
 * filtered flag, parent header object and a minimum size that painters fill in. The base class
 * wraps a private glyph-kind EditorButton, and every appearance it creates is a FrozenAppearance.
 * The two empty subclasses exist only as types, so that painters can treat in-column buttons
 * differently by testing the argument's type.
 */
using System.ComponentModel;
using System.Drawing;
using CYMENEX.Utils;
using CYMENEX.Utils.Drawing;
using CYMENEX.XtraEditors.Controls;

namespace CYMENEX.XtraEditors.Drawing {
	public class GridInColumnFilterButtonInfoArgs : GridBaseFilterButtonInfoArgs {
		public GridInColumnFilterButtonInfoArgs() { }
	}
	public class GridFilterButtonInfoArgs : GridBaseFilterButtonInfoArgs {
		public GridFilterButtonInfoArgs() { }
	}
	public class GridBaseFilterButtonInfoArgs : EditorButtonObjectInfoArgs, ISupportObjectInfo, IDrawElementInfoSize {
		public GridBaseFilterButtonInfoArgs() : base(new FilterButton()) { }
		[Browsable(false), EditorBrowsable(EditorBrowsableState.Never), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public bool StretchVertical { get; set; }
		private sealed class FilterButton : EditorButton {
			private readonly FrozenAppearance appearance = new FrozenAppearance();
			public FilterButton() : base(ButtonPredefines.Glyph) { }
			protected sealed override AppearanceObject CreateAppearance() {
				return appearance;
			}
		}
		AppearanceObject textAppearance;
		public AppearanceObject TextAppearance {
			// Falls back to the button's Appearance until a separate text appearance is assigned.
			get { return textAppearance ?? Appearance; }
			set { textAppearance = value; }
		}
		public bool Filtered { get; set; }
		public override void OffsetContent(int x, int y) {
			base.OffsetContent(x, y);
			// A zero-size TextBounds means no caption was laid out, so it is left where it is.
			if(TextBounds.Size.IsEmpty) return;
			Rectangle rect = TextBounds;
			rect.Offset(x, y);
			TextBounds = rect;
		}
		public Rectangle IconBounds { get; set; }
		public Rectangle TextBounds { get; set; }
		public string Text { get; set; }
		public virtual ObjectInfoArgs ParentObject { get; set; }
		/// <summary>
		/// Set by the smart skin painter to the bare icon size, before any text width is added.
		/// </summary>
		public Size MinimumSize { get; internal set; }
		protected sealed override AppearanceObject CreateAppearance(AppearanceObject buttonAppearance, AppearanceDefault defaultAppearance) {
			return new FrozenAppearance(buttonAppearance, defaultAppearance);
		}
	}
}
