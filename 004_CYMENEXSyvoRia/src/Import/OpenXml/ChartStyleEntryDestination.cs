/*
 * Fills one ChartExStyleEntry from a style entry element. Line, fill, effect and font reference
 * children each get a destination that reads a color and a style reference, with the index written
 * back through a setter. Property children hand off to shape, text character and text body
 * destinations. Open and close bracket all of this between BeginUpdate and EndUpdate on the entry,
 * and the mods attribute sets two override flags.
 */
using System;
using System.Linq;
using System.Xml;
using CYMENEX.Drawing;
using CYMENEX.Office;
using CYMENEX.Office.Drawing;
using CYMENEX.Office.Import.OpenXml;
using CYMENEX.Office.Localization;
using CYMENEX.SyvoRia.Internal;
using CYMENEX.SyvoRia.Model;
using CYMENEX.Utils;

namespace CYMENEX.SyvoRia.Import.OpenXml {
	#region ChartStyleEntryDestination
	public class ChartStyleEntryDestination : ElementDestination<SpreadsheetMLBaseImporter> {
		static readonly ElementHandlerTable<SpreadsheetMLBaseImporter> table = CreateElementHandlerTable();
		readonly ChartExStyleEntry styleEntry;

		static ElementHandlerTable<SpreadsheetMLBaseImporter> CreateElementHandlerTable() {
			ElementHandlerTable<SpreadsheetMLBaseImporter> result = new ElementHandlerTable<SpreadsheetMLBaseImporter>();
			result.Add("lnRef", OnLineReference);
			result.Add("lineWidthScale", OnLineWidthScale);
			result.Add("fillRef", OnFillReference);
			result.Add("effectRef", OnEffectReference);
			result.Add("fontRef", OnFontReference);
			result.Add("spPr", OnShapeReference);
			result.Add("defRPr", OnTextCharacterProperties);
			result.Add("bodyPr", OnTextBodyProperties);
			return result;
		}
		/// <summary>
		/// Recovers the owning destination from the top of the importer's stack, since the static
		/// handlers have no other route to the entry.
		/// </summary>
		static ChartStyleEntryDestination GetThis(SpreadsheetMLBaseImporter importer) {
			return (ChartStyleEntryDestination)importer.PeekDestination();
		}
		public ChartStyleEntryDestination(SpreadsheetMLBaseImporter importer, ChartExStyleEntry styleEntry) : base(importer) {
			this.styleEntry = styleEntry;
		}
		protected override ElementHandlerTable<SpreadsheetMLBaseImporter> ElementHandlerTable { get { return ChartStyleEntryDestination.table; } }
		#region DestinationMethods
		static Destination OnLineReference(SpreadsheetMLBaseImporter importer, XmlReader reader) {
			// The lambda captures this entry, so the index read by the child destination is stored
			// as LineReferenceIdx on the same entry whose LineColor and LineColorStyleRef it
			// fills.
			ChartExStyleEntry styleEntry = GetThis(importer).styleEntry;
			return new ChartStyleReferenceDestination(importer, styleEntry.LineColor, styleEntry.LineColorStyleRef, value => styleEntry.LineReferenceIdx = value);
		}
		static Destination OnLineWidthScale(SpreadsheetMLBaseImporter importer, XmlReader reader) {
			// Reads the val attribute into SetLineWidthScaleCore, passing 1.0 as the default.
			return new DoubleValueDestination(importer, GetThis(importer).styleEntry.SetLineWidthScaleCore, "val", 1.0);
		}
		static Destination OnFillReference(SpreadsheetMLBaseImporter importer, XmlReader reader) {
			ChartExStyleEntry styleEntry = GetThis(importer).styleEntry;
			return new ChartStyleReferenceDestination(importer, styleEntry.FillColor, styleEntry.FillColorStyleRef, value => styleEntry.FillReferenceIdx = value);
		}
		static Destination OnEffectReference(SpreadsheetMLBaseImporter importer, XmlReader reader) {
			ChartExStyleEntry styleEntry = GetThis(importer).styleEntry;
			return new ChartStyleReferenceDestination(importer, styleEntry.EffectColor, styleEntry.EffectColorStyleRef, value => styleEntry.EffectReferenceIdx = value);
		}
		static Destination OnFontReference(SpreadsheetMLBaseImporter importer, XmlReader reader) {
			ChartExStyleEntry styleEntry = GetThis(importer).styleEntry;
			// Font references use their own destination type, unlike the line, fill and effect
			// references.
			return new ChartFontStyleReferenceDestination(importer, styleEntry.FontColor, styleEntry.FontColorStyleRef, value => styleEntry.FontReferenceIdx = value);
		}
		static Destination OnShapeReference(SpreadsheetMLBaseImporter importer, XmlReader reader) {
			return new ShapePropertiesDestination(importer, GetThis(importer).styleEntry.ShapeProperties);
		}
		static Destination OnTextCharacterProperties(SpreadsheetMLBaseImporter importer, XmlReader reader) {
			return new DrawingTextCharacterPropertiesDestination(importer, GetThis(importer).styleEntry.TextCharacterProperties);
		}
		static Destination OnTextBodyProperties(SpreadsheetMLBaseImporter importer, XmlReader reader) {
			return new CYMENEX.Office.Import.OpenXml.DrawingTextBodyPropertiesDestination(importer, GetThis(importer).styleEntry.TextBodyProperties);
		}
		#endregion DestinationMethods

		public override void ProcessElementOpen(XmlReader reader) {
			// BeginUpdate here pairs with EndUpdate in ProcessElementClose, so every change the
			// child destinations make in between falls inside that bracket.
			styleEntry.BeginUpdate();
			string mods = Importer.ReadAttribute(reader, "mods");
			// The flags are set only when mods is present and non-empty; otherwise the values
			// already on the entry stay. The test is a substring match, so
			// mods="allowNoFillOverride" sets AllowNoFillOverride to true and AllowNoLineOverride
			// to false.
			if (!string.IsNullOrEmpty(mods)) {
				styleEntry.AllowNoFillOverride = mods.Contains("allowNoFillOverride");
				styleEntry.AllowNoLineOverride = mods.Contains("allowNoLineOverride");
			}
		}
		public override void ProcessElementClose(XmlReader reader) {
			styleEntry.EndUpdate();
		} 
	}
	#endregion
}
