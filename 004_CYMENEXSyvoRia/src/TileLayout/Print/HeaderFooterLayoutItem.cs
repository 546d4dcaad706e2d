/*
 * Holds the left, center and right sections of one header or footer. They are added in that order,
 * so each section's enum value indexes its part in the list.
 */
using System.Collections.Generic;
using CYMENEX.Office;
using CYMENEX.Office.Layout;
using CYMENEX.SyvoRia.Commands;
using CYMENEX.SyvoRia.Model;
using CYMENEX.SyvoRia.Utils;

namespace CYMENEX.SyvoRia.TileLayout.Print
{
	public class HeaderFooterLayoutItem {
		public HeaderFooterLayoutItem() {
			this.parts = new List<HeaderFooterLayoutItemPart>();
			this.parts.Add(new HeaderFooterLayoutItemPart(HeaderFooterSection.Left));
			this.parts.Add(new HeaderFooterLayoutItemPart(HeaderFooterSection.Center));
			this.parts.Add(new HeaderFooterLayoutItemPart(HeaderFooterSection.Right));
		}
		public HeaderFooterLayoutItemPart this[HeaderFooterSection section] { get { return GetPart(section); } }
		public HeaderFooterLayoutItemPart Left { get { return GetPart(HeaderFooterSection.Left); } }
		public HeaderFooterLayoutItemPart Center { get { return GetPart(HeaderFooterSection.Center); } }
		public HeaderFooterLayoutItemPart Right { get { return GetPart(HeaderFooterSection.Right); } }
		/// <summary>
		/// Empty only when all three parts are empty. HasTotalPages is true if any part uses the
		/// total page count.
		/// </summary>
		public bool IsEmpty { get { return Left.IsEmpty && Center.IsEmpty && Right.IsEmpty; } }
		public bool HasTotalPages { get { return Left.HasTotalPages || Center.HasTotalPages || Right.HasTotalPages; } }
		/// <summary>
		/// This depends on the section's integer value matching the insertion order in the
		/// constructor.
		/// </summary>
		HeaderFooterLayoutItemPart GetPart(HeaderFooterSection section) {
			return parts[(int)section];
		}
		readonly List<HeaderFooterLayoutItemPart> parts;
	}
}
