/*
 * Chooses and runs painters for grid filter buttons. FilterButtonHelper selects a painter from a
 * border style or from the active look-and-feel. GridFilterButtonPainter delegates to a wrapped
 * EditorButtonPainter and adjusts size, bounds and state when that painter is the Windows XP one.
 * The skin variant picks its skin element from the Filtered flag, and the Office 2003 variant
 * outlines the button after the base drawing.
 */
using System;
using System.Drawing;
using CYMENEX.LookAndFeel;
using CYMENEX.Skins;
using CYMENEX.Utils.Drawing;
using CYMENEX.XtraEditors.Controls;

namespace CYMENEX.XtraEditors.Drawing {
	public class GridFilterButtonPainter : ObjectPainter {
		EditorButtonPainter buttonPainter;
		public GridFilterButtonPainter(EditorButtonPainter buttonPainter) {
			this.buttonPainter = buttonPainter;
		}
		public EditorButtonPainter ButtonPainter { get { return buttonPainter; } }
		public override Rectangle CalcObjectMinBounds(ObjectInfoArgs e) {
			Rectangle rect = ButtonPainter.CalcObjectMinBounds(e);
			// Keeps the height at least the width minus 2; for example, a 18x12 minimum becomes
			// 18x16, while 16x14 stays unchanged.
			rect.Height = Math.Max(rect.Width - 2, rect.Height);
			// Adds the two rows that DrawObject removes by shrinking the bounds one pixel at top
			// and bottom.
			if(IsXPPainter) rect.Height += 2;
			return rect;
		}
		protected virtual bool IsXPPainter { get { return ButtonPainter is WindowsXPEditorButtonPainter; } }
		public override void DrawObject(ObjectInfoArgs e) {
			GridBaseFilterButtonInfoArgs ee = e as GridBaseFilterButtonInfoArgs;
			Rectangle rect = ee.Bounds;
			// The original bounds are restored in the finally block, so the shrink cannot persist
			// even if drawing throws.
			if(IsXPPainter) ee.Bounds = Rectangle.Inflate(rect, 0, -1);
			try {
				// Under the XP painter, an unfiltered button in the Normal state is drawn as
				// Disabled so that it looks dimmed.
				if(!ee.Filtered && IsXPPainter && e.State == ObjectState.Normal) e.State = ObjectState.Disabled;
				ButtonPainter.DrawObject(e);
			}
			finally {
				ee.Bounds = rect;
			}
		}
	}
	public class SkinGridFilterButtonPainter : GridFilterButtonPainter {
		public SkinGridFilterButtonPainter(ISkinProvider provider) 
			: base(new SkinFilterEditorButtonPainter(provider)) { }
		class SkinFilterEditorButtonPainter : SkinEditorButtonPainter {
			public SkinFilterEditorButtonPainter(ISkinProvider provider) : base(provider) { }
			protected override bool IsCustomContent(ButtonPredefines kind) { return false; }
			protected override SkinElement GetSkinElement(EditorButtonObjectInfoArgs e, ButtonPredefines kind) {
				GridBaseFilterButtonInfoArgs ee = (GridBaseFilterButtonInfoArgs)e;
				// A filtered button uses the active filter skin element, and any other button uses
				// the plain one.
				string skinName = ee.Filtered ? GridSkins.SkinFilterButtonActive : GridSkins.SkinFilterButton;
				return GridSkins.GetSkin(Provider)[skinName];
			}
		}
	}
	public class Office2003GridFilterButtonPainter : GridFilterButtonPainter {
		public Office2003GridFilterButtonPainter() : base(EditorButtonHelper.GetPainter(BorderStyles.Office2003)) { }
		public override void DrawObject(ObjectInfoArgs e) {
			base.DrawObject(e);
			Rectangle rect = e.Bounds;
			// The outline uses the original bounds and is drawn only in the Normal state, on top
			// of the button.
			if(e.State == ObjectState.Normal)
				e.Paint.DrawRectangle(e.Graphics, SystemPens.Highlight, rect);
		}
	}
	public class FilterButtonHelper {
		public static ObjectPainter GetPainter(BorderStyles style) {
			return GetPainter(style, null);
		}
		public static ObjectPainter GetPainter(UserLookAndFeel lookAndFeel) {
			return GetPainter(BorderStyles.Default, lookAndFeel);
		}
		/// <summary>
		/// With the Default style, a null look-and-feel falls back to UserLookAndFeel.Default, and
		/// Office2003 or Skin styles get dedicated painters. An explicit Office2003 style always
		/// gets the Office 2003 painter, and every other style wraps EditorButtonHelper's painter.
		/// </summary>
		public static ObjectPainter GetPainter(BorderStyles style, UserLookAndFeel lookAndFeel) {
			if(style == BorderStyles.Default) {
				if(lookAndFeel == null) lookAndFeel = UserLookAndFeel.Default;
				switch(lookAndFeel.ActiveStyle) {
					case ActiveLookAndFeelStyle.Office2003:
						return new Office2003GridFilterButtonPainter();
					case ActiveLookAndFeelStyle.Skin:
						return new SkinGridFilterButtonPainter(lookAndFeel);
				}
				return new GridFilterButtonPainter(EditorButtonHelper.GetPainter(style, lookAndFeel));
			}
			if(style == BorderStyles.Office2003) return new Office2003GridFilterButtonPainter();
			return new GridFilterButtonPainter(EditorButtonHelper.GetPainter(style, lookAndFeel));
		}
		/// <summary>
		/// Every active style other than Skin and Office2003 gets the flat smart painter.
		/// </summary>
		public static ObjectPainter GetSmartPainter(UserLookAndFeel lookAndFeel) {
			if(lookAndFeel == null) lookAndFeel = UserLookAndFeel.Default;
			switch(lookAndFeel.ActiveStyle) {
				case ActiveLookAndFeelStyle.Skin:
					return new GridSmartSkinFilterButtonPainter(lookAndFeel);
				case ActiveLookAndFeelStyle.Office2003:
					return new GridSmartOffice2003FilterButtonPainter();
			}
			return new GridSmartFlatFilterButtonPainter();
		}
	}
}
