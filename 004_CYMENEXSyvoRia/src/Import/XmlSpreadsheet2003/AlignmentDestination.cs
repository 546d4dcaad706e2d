/*
 * Turns the attributes of an XML Spreadsheet 2003 Alignment element into a cell alignment record
 * for a cell format. Reading starts from a copy of the cached default alignment, so any attribute
 * that is absent keeps its default value. Enum values are mapped from their text through three
 * lookup tables, which are built the first time they are used. The finished record is registered
 * with the importer's stylesheet. The returned index is stored in the format info shared with the
 * caller, and ApplyAlignment is set on it.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using CYMENEX.Office;
using CYMENEX.Export.Xl;
using CYMENEX.SyvoRia.Model;
using CYMENEX.SyvoRia.Internal;
using CYMENEX.SyvoRia.Utils;
using CYMENEX.Office.Diagnostics;
using CYMENEX.Office.Export.Xml;
namespace CYMENEX.SyvoRia.Import.XmlSpreadsheet2003 {
	public class AlignmentDestination : LeafElementDestination<XmlSpreadsheet2003Importer> {
		/// <summary>
		/// These tables map enum to text, so reading a horizontal value means scanning the values,
		/// as SetHorizontalAlignment does.
		/// </summary>
		internal static LazyDictionary<XlHorizontalAlignment, string> HorizontalAlignmentTable = new LazyDictionary<XlHorizontalAlignment, string>(CreateHorizontalAlignmentTable);
		internal static LazyDictionary<XlVerticalAlignment, string> VerticalAlignmentTable = new LazyDictionary<XlVerticalAlignment, string>(CreateVerticalAlignmentTable);
		internal static LazyDictionary<XlReadingOrder, string> ReadingOrderTable = new LazyDictionary<XlReadingOrder, string>(CreateReadingOrderTable);
		readonly ImportCellFormatInfo formatInfo;
		/// <summary>
		/// When VerticalText is on, this value replaces any rotation read from Rotate.
		/// </summary>
		public const int VerticalTextModelValue = 15300000;
		public const string JustifyDistributed = "JustifyDistributed";
		static Dictionary<XlHorizontalAlignment, string> CreateHorizontalAlignmentTable() {
			Dictionary<XlHorizontalAlignment, string> result = new Dictionary<XlHorizontalAlignment, string>();
			result.Add(XlHorizontalAlignment.CenterContinuous, "CenterAcrossSelection");
			result.Add(XlHorizontalAlignment.Fill, "Fill");
			result.Add(XlHorizontalAlignment.Left, "Left");
			result.Add(XlHorizontalAlignment.Right, "Right");
			result.Add(XlHorizontalAlignment.Justify, "Justify");
			result.Add(XlHorizontalAlignment.Distributed, "Distributed");
			result.Add(XlHorizontalAlignment.Center, "Center");
			result.Add(XlHorizontalAlignment.General, "Automatic");
			return result;
		}
		static Dictionary<XlVerticalAlignment, string> CreateVerticalAlignmentTable() {
			Dictionary<XlVerticalAlignment, string> result = new Dictionary<XlVerticalAlignment, string>();
			result.Add(XlVerticalAlignment.Top, "Top");
			result.Add(XlVerticalAlignment.Bottom, "Bottom");
			result.Add(XlVerticalAlignment.Center, "Center");
			result.Add(XlVerticalAlignment.Justify, "Justify");
			result.Add(XlVerticalAlignment.Distributed, "Distributed");
			return result;
		}
		static Dictionary<XlReadingOrder, string> CreateReadingOrderTable() {
			Dictionary<XlReadingOrder, string> result = new Dictionary<XlReadingOrder, string>();
			result.Add(XlReadingOrder.RightToLeft, "RightToLeft");
			result.Add(XlReadingOrder.LeftToRight, "LeftToRight");
			result.Add(XlReadingOrder.Context, "Context");
			return result;
		}
		public AlignmentDestination(XmlSpreadsheet2003Importer importer, ImportCellFormatInfo formatInfo)
			: base(importer) {
			this.formatInfo = formatInfo;
		}
		public override void ProcessElementOpen(XmlReader reader) {
			// Cloning leaves the shared cached default unchanged when the fields below are set.
			CellAlignmentInfo info = Importer.DocumentModel.Cache.CellAlignmentInfoCache.DefaultItem.Clone();
			string horizontalAlignment = Importer.ReadAttribute(reader, "Horizontal", Importer.SpreadsheetNamespace);
			SetHorizontalAlignment(info, horizontalAlignment);
			info.ReadingOrder = Importer.GetWpEnumValue(reader, "ReadingOrder", ReadingOrderTable.Value, info.ReadingOrder, Importer.SpreadsheetNamespace);
			info.Indent = (byte)Importer.GetIntegerValue(reader, "Indent", info.Indent, Importer.SpreadsheetNamespace);
			// The default passed in is the current rotation, so when Rotate is absent the
			// comparison below skips conversion.
			float rotate = Importer.GetFloatValue(reader, "Rotate", info.TextRotation, Importer.SpreadsheetNamespace);
			if(rotate != info.TextRotation)
				info.TextRotation = Importer.DocumentModel.UnitConverter.DegreeToModelUnits(rotate < 0 ? 90 - rotate : rotate);
			info.ShrinkToFit = Importer.GetOnOffValue(reader, "ShrinkToFit", info.ShrinkToFit, Importer.SpreadsheetNamespace);
			info.VerticalAlignment = Importer.GetWpEnumValue(reader, "Vertical", VerticalAlignmentTable.Value, info.VerticalAlignment, Importer.SpreadsheetNamespace);
			// This is read after Rotate, so vertical text overrides any rotation read above.
			bool verticalText = Importer.GetOnOffValue(reader, "VerticalText", false, Importer.SpreadsheetNamespace);
			if(verticalText)
				info.TextRotation = VerticalTextModelValue;
			info.WrapText = Importer.GetOnOffValue(reader, "WrapText", info.WrapText, Importer.SpreadsheetNamespace);
			// Registration must come last, after every field is set, because the record is stored
			// as it is at this point.
			formatInfo.AlignmentIndex = Importer.StyleSheet.RegisterCellAlignment(info);
			formatInfo.ApplyAlignment = true;
		}
		/// <summary>
		/// A null or empty value leaves the default alignment unchanged. JustifyDistributed is not
		/// in the table, so it is handled first and sets Distributed together with JustifyLastLine.
		/// Any other text is matched by a linear scan of the table values, and unknown text leaves
		/// the alignment unchanged without an error.
		/// </summary>
		void SetHorizontalAlignment(CellAlignmentInfo info, string horizontalAlignment) {
			if (String.IsNullOrEmpty(horizontalAlignment))
				return;
			if (horizontalAlignment == AlignmentDestination.JustifyDistributed) {
				info.HorizontalAlignment = XlHorizontalAlignment.Distributed;
				info.JustifyLastLine = true;
			}
			else {
				Dictionary<XlHorizontalAlignment, string> tmp = HorizontalAlignmentTable.Value;
				foreach (XlHorizontalAlignment key in tmp.Keys) {
					if (tmp[key] == horizontalAlignment) {
						info.HorizontalAlignment = key;
						break;
					}
				}
			}
		}
	}
}
