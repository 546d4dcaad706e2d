/*
 * Gathers the row height needed by several sources: Merge keeps the largest height and ORs in
 * thick top and bottom border flags, and border line styles are mapped to flags through a table.
 * SetTo then writes the result into a row height container. Height 0 means the normal style
 * height, the total is capped at 65535 twips, and each thick side adds one 15-twip pixel.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using CYMENEX.SyvoRia.Model;
using CYMENEX.Export.Xl;

namespace CYMENEX.SyvoRia.TileLayout {
	public class ModelRowHeight {
		public const int BorderPixelInTwips = 15;
		const byte normalBorder = 0;
		const byte thickBottom = 1;
		const byte thickTop = 2;
		const byte twoPixelWidth = 3;
		/// <summary>
		/// Bit flags per line style: bit 1 marks thick at the bottom, bit 2 at the top, and 3 sets
		/// both. Medium styles count only on the bottom edge, while Thick and Double count on both
		/// edges. A style missing from the table makes the indexer in IsThickBorder throw.
		/// </summary>
		static readonly Dictionary<XlBorderLineStyle, byte> thickBorderTable = CreateThickBorderTable();
		static Dictionary<XlBorderLineStyle, byte> CreateThickBorderTable() {
			Dictionary<XlBorderLineStyle, byte> result = new Dictionary<XlBorderLineStyle, byte>();
			result.Add(XlBorderLineStyle.None, normalBorder);
			result.Add(XlBorderLineStyle.Thin, normalBorder);
			result.Add(XlBorderLineStyle.Medium, thickBottom);
			result.Add(XlBorderLineStyle.Dashed, normalBorder);
			result.Add(XlBorderLineStyle.Dotted, normalBorder);
			result.Add(XlBorderLineStyle.Thick, twoPixelWidth);
			result.Add(XlBorderLineStyle.Double, twoPixelWidth);
			result.Add(XlBorderLineStyle.Hair, normalBorder);
			result.Add(XlBorderLineStyle.MediumDashed, thickBottom);
			result.Add(XlBorderLineStyle.DashDot, normalBorder);
			result.Add(XlBorderLineStyle.MediumDashDot, thickBottom);
			result.Add(XlBorderLineStyle.DashDotDot, normalBorder);
			result.Add(XlBorderLineStyle.MediumDashDotDot, thickBottom);
			result.Add(XlBorderLineStyle.SlantDashDot, thickBottom);
			return result;
		}
		public ModelRowHeight() {
		}
		public ModelRowHeight(int height)
			: this() {
			this.Height = height;
		}
		#region Properties
		int Height { get; set; }
		public bool ThickTop { get; private set; }
		public bool ThickBottom { get; private set; }
		#endregion
		/// <summary>
		/// A custom height is kept as is, but the thick flags are always copied.
		/// </summary>
		internal void SetTo(IRowHeightContainer container, DocumentModel documentModel) {
			if (!container.CustomHeight)
				container.RowHeight = GetHeight(documentModel);
			container.ThickTop = ThickTop;
			container.ThickBottom = ThickBottom;
		}
		public int GetHeightNoBorders(DocumentModel documentModel) {
			// The cap is 65535 twips, converted to model units.
			int maxHeight = documentModel.UnitConverter.TwipsToModelUnits(65535);
			int height = this.Height;
			if (height == 0)
				height = documentModel.RowHeightCalculator.NormalStyleModelHeight.Height;
			return Math.Min(maxHeight, height);
		}
		public int GetHeight(DocumentModel documentModel) {
			int borderPixelInModelUnits = documentModel.UnitConverter.TwipsToModelUnits(BorderPixelInTwips);
			return GetHeightNoBorders(documentModel) + (ThickTop ? borderPixelInModelUnits : 0) + (ThickBottom ? borderPixelInModelUnits : 0);
		}
		public void Merge(ModelRowHeight another) {
			Merge(another.Height, another.ThickTop, another.ThickBottom);
		}
		public void Merge(int anotherHeight, XlBorderLineStyle top, XlBorderLineStyle bottom) {
			bool anotherThickTop = IsThickBorder(top, thickTop);
			bool anotherThickBottom = IsThickBorder(bottom, thickBottom);
			Merge(anotherHeight, anotherThickTop, anotherThickBottom);
		}
		/// <summary>
		/// Merging is order-independent: height takes the maximum and the flags only ever turn on.
		/// </summary>
		void Merge(int anotherHeight, bool anotherThickTop, bool anotherThickBottom) {
			this.Height = Math.Max(Height, anotherHeight);
			this.ThickTop |= anotherThickTop;
			this.ThickBottom |= anotherThickBottom;
		}
		bool IsThickBorder(XlBorderLineStyle border, byte what) {
			return (thickBorderTable[border] & what) != 0;
		}
	}
}
