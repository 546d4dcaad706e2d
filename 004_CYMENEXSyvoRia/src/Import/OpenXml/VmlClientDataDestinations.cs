/*
 * Handles the text content of child elements inside VML client data, each destination writing one
 * parsed value into the VmlClientData it was constructed with. Enum-valued texts are looked up in
 * string tables with a fixed fallback. Some of these tables are local and built lazily, and others
 * are shared from the exporter. Row and column texts are parsed as integers and throw on a
 * negative result. Formula texts go through the document's data context and reach the model via a
 * setter delegate. Anchor values may arrive one per text node, so they are collected in a list
 * owned by the importer until eight are present.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Xml;
using CYMENEX.Office;
using CYMENEX.SyvoRia.Export.OpenXml;
using CYMENEX.SyvoRia.Internal;
using CYMENEX.SyvoRia.Model;
using CYMENEX.SyvoRia.Utils;
namespace CYMENEX.SyvoRia.Import.OpenXml {
	#region VmlClientDataTextHAlignDestination
	public class VmlClientDataTextHAlignDestination : LeafElementDestination<SpreadsheetMLBaseImporter> {
		/// <summary>
		/// Static and lazy, so the lookup table is built once by CreateTextHAlignTable and shared
		/// by every instance.
		/// </summary>
		static readonly LazyDictionary<string, CYMENEX.Export.Xl.XlHorizontalAlignment> table = new LazyDictionary<string, CYMENEX.Export.Xl.XlHorizontalAlignment>(CreateTextHAlignTable);
		readonly VmlClientData clientData;
		/// <summary>
		/// Maps the element's text to horizontal alignments. Text not in this table falls back to
		/// Left in ProcessText.
		/// </summary>
		static Dictionary<string, CYMENEX.Export.Xl.XlHorizontalAlignment> CreateTextHAlignTable() {
			Dictionary<string, CYMENEX.Export.Xl.XlHorizontalAlignment> result = new Dictionary<string, CYMENEX.Export.Xl.XlHorizontalAlignment>();
			result.Add("Left", CYMENEX.Export.Xl.XlHorizontalAlignment.Left);
			result.Add("Justify", CYMENEX.Export.Xl.XlHorizontalAlignment.Justify);
			result.Add("Center", CYMENEX.Export.Xl.XlHorizontalAlignment.Center);
			result.Add("Right", CYMENEX.Export.Xl.XlHorizontalAlignment.Right);
			result.Add("Distributed", CYMENEX.Export.Xl.XlHorizontalAlignment.Distributed);
			return result;
		}
		public VmlClientDataTextHAlignDestination(SpreadsheetMLBaseImporter importer, VmlClientData clientData)
			: base(importer) {
			this.clientData = clientData;
		}
		public override bool ProcessText(XmlReader reader) {
			// The lookup uses the lazily built table, with Left as the fallback value.
			clientData.TextHAlign = Importer.GetWpEnumValueCore<CYMENEX.Export.Xl.XlHorizontalAlignment>(reader.Value, table.Value, CYMENEX.Export.Xl.XlHorizontalAlignment.Left);
			return true;
		}
	}
	#endregion
	#region VmlClientDataTextVAlignDestination
	public class VmlClientDataTextVAlignDestination : LeafElementDestination<SpreadsheetMLBaseImporter> {
		/// <summary>
		/// Built once by CreateTextVAlignTable and shared by every instance.
		/// </summary>
		static readonly LazyDictionary<string, CYMENEX.Export.Xl.XlVerticalAlignment> table = new LazyDictionary<string, CYMENEX.Export.Xl.XlVerticalAlignment>(CreateTextVAlignTable);
		readonly VmlClientData clientData;
		static Dictionary<string, CYMENEX.Export.Xl.XlVerticalAlignment> CreateTextVAlignTable() {
			Dictionary<string, CYMENEX.Export.Xl.XlVerticalAlignment> result = new Dictionary<string, CYMENEX.Export.Xl.XlVerticalAlignment>();
			result.Add("Top", CYMENEX.Export.Xl.XlVerticalAlignment.Top);
			result.Add("Justify", CYMENEX.Export.Xl.XlVerticalAlignment.Justify);
			result.Add("Center", CYMENEX.Export.Xl.XlVerticalAlignment.Center);
			result.Add("Bottom", CYMENEX.Export.Xl.XlVerticalAlignment.Bottom);
			result.Add("Distributed", CYMENEX.Export.Xl.XlVerticalAlignment.Distributed);
			return result;
		}
		public VmlClientDataTextVAlignDestination(SpreadsheetMLBaseImporter importer, VmlClientData clientData)
			: base(importer) {
			this.clientData = clientData;
		}
		/// <summary>
		/// Text not in the table falls back to Top.
		/// </summary>
		public override bool ProcessText(XmlReader reader) {
			clientData.TextVAlign = Importer.GetWpEnumValueCore<CYMENEX.Export.Xl.XlVerticalAlignment>(reader.Value, table.Value, CYMENEX.Export.Xl.XlVerticalAlignment.Top);
			return true;
		}
	}
	#endregion
	#region VmlClientDataAnchorDestination
	public class VmlClientDataAnchorDestination : LeafElementDestination<SpreadsheetMLBaseImporter> {
		readonly VmlClientData clientData;
		public VmlClientDataAnchorDestination(SpreadsheetMLBaseImporter importer, VmlClientData clientData)
			: base(importer) {
			this.clientData = clientData;
		}
		/// <summary>
		/// Handles an anchor that arrives either whole or one part per text node. The pieces are
		/// kept in Importer.VmlAnchorParts rather than in this destination, so the count carries
		/// over between calls.
		/// </summary>
		public override bool ProcessText(XmlReader reader) {
			IList<string> parts = VmlAnchorData.ParseString(reader.Value);
			// For example, after seven single-part calls the list holds 7 entries, and the eighth
			// brings it to 8. That builds the anchor and clears the list for the next shape.
			if (parts.Count == 1) {
				Importer.VmlAnchorParts.Add(parts[0]);
				if (Importer.VmlAnchorParts.Count == 8) {
					// The worksheet is passed along so the anchor is built against the sheet that
					// owns this client data.
					clientData.Anchor = VmlAnchorData.FromStringList(Importer.VmlAnchorParts, clientData.Worksheet);
					// Clearing here keeps parts from one anchor from mixing into the next.
					Importer.VmlAnchorParts.Clear();
				}
			} else {
				// When several parts arrive together, the anchor is built directly and the shared
				// list is left untouched.
				clientData.Anchor = VmlAnchorData.FromStringList(parts, clientData.Worksheet);
			}
			return true;
		}
	}
	#endregion
	#region VmlClientDataRowDestination
	public class VmlClientDataRowDestination : LeafElementDestination<SpreadsheetMLBaseImporter> {
		readonly VmlClientData clientData;
		public VmlClientDataRowDestination(SpreadsheetMLBaseImporter importer, VmlClientData clientData)
			: base(importer) {
			this.clientData = clientData;
		}
		public override bool ProcessText(XmlReader reader) {
			// -1 is passed as the fallback, so a fallback result also fails the check below.
			clientData.Row = Importer.GetIntegerValue(reader.Value, NumberStyles.Integer, -1);
			// Any row below zero makes the import fail rather than being stored.
			if (clientData.Row < 0)
				Importer.ThrowInvalidFile();
			return true;
		}
	}
	#endregion
	#region VmlClientDataColumnDestination
	public class VmlClientDataColumnDestination : LeafElementDestination<SpreadsheetMLBaseImporter> {
		readonly VmlClientData clientData;
		public VmlClientDataColumnDestination(SpreadsheetMLBaseImporter importer, VmlClientData clientData)
			: base(importer) {
			this.clientData = clientData;
		}
		public override bool ProcessText(XmlReader reader) {
			// Uses the same -1 fallback as the row destination, so a fallback result also fails
			// the check below.
			clientData.Column = Importer.GetIntegerValue(reader.Value, NumberStyles.Integer, -1);
			if (clientData.Column < 0)
				Importer.ThrowInvalidFile();
			return true;
		}
	}
	#endregion
	#region VmlClientDataFormulaDestinationBase (abstract class)
	/// <summary>
	/// Shared base for the formula-valued elements. Subclasses only choose which VmlClientData
	/// setter receives the parsed expression.
	/// </summary>
	public abstract class VmlClientDataFormulaDestinationBase : LeafElementDestination<SpreadsheetMLBaseImporter> {
		/// <summary>
		/// Bound by each subclass to a method on its own VmlClientData instance, so the parsed
		/// result reaches that instance only.
		/// </summary>
		readonly Action<ParsedExpression> setter;
		protected VmlClientDataFormulaDestinationBase(SpreadsheetMLBaseImporter importer, Action<ParsedExpression> setter)
			: base(importer) {
			this.setter = setter;
		}
		/// <summary>
		/// Empty or null text is skipped, so the setter is never called and any earlier value
		/// stays.
		/// </summary>
		public override bool ProcessText(XmlReader reader) {
			string formula = reader.Value;
			if (!string.IsNullOrEmpty(formula))
				setter(Importer.DocumentModel.DataContext.ParseExpression(formula, OperandDataType.Default, false));
			return true;
		}
	}
	#endregion
	#region VmlClientDataCameraSourceRangeDestination
	public class VmlClientDataCameraSourceRangeDestination : VmlClientDataFormulaDestinationBase {
		/// <summary>
		/// Passes SetCameraPictureFormulaCore as the target for the parsed formula.
		/// </summary>
		public VmlClientDataCameraSourceRangeDestination(SpreadsheetMLBaseImporter importer, VmlClientData clientData)
			: base(importer, clientData.SetCameraPictureFormulaCore) {
		}
	}
	#endregion
	#region VmlClientDataFormulaMacroDestination
	public class VmlClientDataFormulaMacroDestination : VmlClientDataFormulaDestinationBase {
		/// <summary>
		/// Passes SetFormulaMacroCore as the target for the parsed formula.
		/// </summary>
		public VmlClientDataFormulaMacroDestination(SpreadsheetMLBaseImporter importer, VmlClientData clientData)
			: base(importer, clientData.SetFormulaMacroCore) {
		}
	}
	#endregion
	#region VmlClientDataListItemsSourceRangeDestination
	public class VmlClientDataListItemsSourceRangeDestination : VmlClientDataFormulaDestinationBase {
		/// <summary>
		/// Passes SetListItemsSourceRangeFormulaCore as the target for the parsed formula.
		/// </summary>
		public VmlClientDataListItemsSourceRangeDestination(SpreadsheetMLBaseImporter importer, VmlClientData clientData)
			: base(importer, clientData.SetListItemsSourceRangeFormulaCore) {
		}
	}
	#endregion
	#region VmlClientDataLinkedFormulaDestination
	public class VmlClientDataLinkedFormulaDestination : VmlClientDataFormulaDestinationBase {
		/// <summary>
		/// Passes SetLinkedFormulaCore as the target for the parsed formula.
		/// </summary>
		public VmlClientDataLinkedFormulaDestination(SpreadsheetMLBaseImporter importer, VmlClientData clientData)
			: base(importer, clientData.SetLinkedFormulaCore) {
		}
	}
	#endregion
	#region VmlClientDataSelectionTypeDestination
	public class VmlClientDataSelectionTypeDestination : LeafElementDestination<SpreadsheetMLBaseImporter> {
		readonly VmlClientData clientData;
		public VmlClientDataSelectionTypeDestination(SpreadsheetMLBaseImporter importer, VmlClientData clientData)
			: base(importer) {
			this.clientData = clientData;
		}
		public override bool ProcessText(XmlReader reader) {
			string selType = reader.Value;
			// Uses the exporter's table for this enum, so import and export read from the same
			// mapping. Text not in the table falls back to Single.
			clientData.SelectionType = Importer.GetWpEnumValueCore<VmlSelectionType>(selType, RelationBasedExporter.VmlSelectionTypeTable.Value, VmlSelectionType.Single);
			return true;
		}
	}
	#endregion
	#region VmlClientDataDropStyleDestination
	public class VmlClientDataDropStyleDestination : LeafElementDestination<SpreadsheetMLBaseImporter> {
		readonly VmlClientData clientData;
		public VmlClientDataDropStyleDestination(SpreadsheetMLBaseImporter importer, VmlClientData clientData)
			: base(importer) {
			this.clientData = clientData;
		}
		public override bool ProcessText(XmlReader reader) {
			string dropStyle = reader.Value;
			// Also uses the exporter's table. Text not in the table falls back to Combo.
			clientData.DropStyle = Importer.GetWpEnumValueCore<VmlDropStyle>(dropStyle, RelationBasedExporter.VmlDropStyleTable.Value, VmlDropStyle.Combo);
			return true;
		}
	}
	#endregion
	#region VmlClientDataCheckedStateDestination
	public class VmlClientDataCheckedStateDestination : LeafElementDestination<SpreadsheetMLBaseImporter> {
		readonly VmlClientData clientData;
		public VmlClientDataCheckedStateDestination(SpreadsheetMLBaseImporter importer, VmlClientData clientData)
			: base(importer) {
			this.clientData = clientData;
		}
		public override bool ProcessText(XmlReader reader) {
			string checkedState = reader.Value;
			// Text not in the exporter's table falls back to Unchecked.
			clientData.Checked = Importer.GetWpEnumValueCore<VmlCheckedState>(checkedState, RelationBasedExporter.VmlCheckedStateTable.Value, VmlCheckedState.Unchecked);
			return true;
		}
	}
	#endregion
	#region VmlClientDataMultiSelectedItemsDestination
	public class VmlClientDataMultiSelectedItemsDestination : LeafElementDestination<SpreadsheetMLBaseImporter> {
		readonly VmlClientData clientData;
		public VmlClientDataMultiSelectedItemsDestination(SpreadsheetMLBaseImporter importer, VmlClientData clientData)
			: base(importer) {
			this.clientData = clientData;
		}
		public override bool ProcessText(XmlReader reader) {
			string multiSelectedItems = reader.Value;
			// Empty text leaves SelectedItems as it was instead of parsing an empty list.
			if (!string.IsNullOrEmpty(multiSelectedItems))
				clientData.SelectedItems = VmlMultiSelectedItems.FromString(multiSelectedItems);
			return true;
		}
	}
	#endregion
	#region VmlClientDataClipboardFormatDestination
	public class VmlClientDataClipboardFormatDestination : LeafElementDestination<SpreadsheetMLBaseImporter> {
		/// <summary>
		/// Built lazily once by CreateClipboardFormatTable and shared by every instance.
		/// </summary>
		static readonly LazyDictionary<string, ClipboardFormat> table = new LazyDictionary<string, ClipboardFormat>(CreateClipboardFormatTable);
		readonly VmlClientData clientData;
		static Dictionary<string, ClipboardFormat> CreateClipboardFormatTable() {
			Dictionary<string, ClipboardFormat> result = new Dictionary<string, ClipboardFormat>();
			result.Add("Bitmap", ClipboardFormat.Bitmap);
			result.Add("Pict", ClipboardFormat.Pict);
			result.Add("PictOld", ClipboardFormat.PictOld);
			result.Add("PictPrint", ClipboardFormat.PictPrint);
			result.Add("PictScreen", ClipboardFormat.PictScreen);
			return result;
		}
		public VmlClientDataClipboardFormatDestination(SpreadsheetMLBaseImporter importer, VmlClientData clientData)
			: base(importer) {
			this.clientData = clientData;
		}
		public override bool ProcessText(XmlReader reader) {
			// Text not in the table falls back to ClipboardFormat.Empty.
			clientData.ClipboardFormat = Importer.GetWpEnumValueCore<ClipboardFormat>(reader.Value, table.Value, ClipboardFormat.Empty);
			return true;
		}
	}
	#endregion
}
