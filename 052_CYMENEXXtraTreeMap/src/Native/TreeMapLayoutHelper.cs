/*
 * Converts a fractional child rectangle into whole pixels. Edges within rounding of the next
 * integer snap up, and sizes grow by one so that neighbours touch. The size is cut by one pixel
 * where it would pass the right or bottom edge of the bounds.
 */
using System;
using System.Drawing;
using CYMENEX.TreeMap;

namespace CYMENEX.XtraTreeMap.Native {
	public static class TreeMapLayoutHelper {
		public static Rectangle RoundChildLayoutInternal(TreeMapRect childLayout, RectangleF bounds) {
			bool needCeilX = (Math.Round(childLayout.X - Math.Floor(childLayout.X), 3) >= 1);
			bool needCeilY = (Math.Round(childLayout.Y - Math.Floor(childLayout.Y), 3) >= 1);
			double x = needCeilX ? Math.Ceiling(childLayout.X) : Math.Floor(childLayout.X);
			double y = needCeilY ? Math.Ceiling(childLayout.Y) : Math.Floor(childLayout.Y);
			double xlostAbility = (childLayout.X + childLayout.Width - Math.Floor(childLayout.Width)) - x;
			double ylostAbility = (childLayout.Y + childLayout.Height - Math.Floor(childLayout.Height)) - y;
			// For example, X 4.9996 snaps to 5. With Width 10.3 the leftover 4.9996+0.3-5 rounds
			// to 0.3, so the width is 10+1=11, cut to 10 if 5+11 passes the right edge.
			double width = Math.Round(xlostAbility, 3) >= 1 ? (Math.Floor(childLayout.Width + 1) + 1) : (Math.Floor(childLayout.Width) + 1);
			double height = Math.Round(ylostAbility, 3) >= 1 ? (Math.Floor(childLayout.Height + 1) + 1) : (Math.Floor(childLayout.Height) + 1);
			width = width + x > bounds.X + bounds.Width ? width - 1 : width;
			height = height + y > bounds.Y + bounds.Height ? height - 1 : height;
			return new Rectangle((int)x, (int)y, (int)width, (int)height);
		}
	}
}
