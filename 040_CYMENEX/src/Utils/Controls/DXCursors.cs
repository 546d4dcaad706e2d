/*
 * Maps standard WinForms cursors to replacements: Hand becomes a lazily loaded native system
 * cursor, and the split cursors become the matching resize cursors. GetOriginalCursor undoes only
 * the Hand mapping.
 */
using System;
using System.Windows.Forms;
using CYMENEX.Utils.Drawing;
using CYMENEX.LookAndFeel;
using CYMENEX.Utils.Design;
using CYMENEX.Utils.Drawing.Helpers;
using CYMENEX.Utils.Images;
namespace CYMENEX.Utils.Controls {
	public class DXCursors {
		static Cursor hand;
		#region Drawn cursors
		public static Cursor GetCursor(Cursor cursor, UserLookAndFeel lookAndFeel = null, Control control = null) {
			DXCursorTypeDescriptionProvider.Init();
			if(cursor == Cursors.Hand) return Hand;
			if(cursor == Cursors.VSplit) return Cursors.SizeWE;
			if(cursor == Cursors.HSplit) return Cursors.SizeNS;
			return cursor;
		}
		#endregion
		#region Native cursors
		public static Cursor Hand {
			get { 
				if(hand == null) 
					hand = new Cursor(NativeMethods.LoadCursor(IntPtr.Zero, new IntPtr(32649))); 
				return hand; 
			}
		}
		#endregion
		public static Cursor GetOriginalCursor(Cursor cursor) {
			if(ReferenceEquals(cursor, Hand)) return Cursors.Hand;
			return cursor;
		}
	}
}
