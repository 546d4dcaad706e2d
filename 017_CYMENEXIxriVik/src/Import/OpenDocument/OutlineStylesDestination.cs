/*
 * Reads line-numbering settings and the outline numbering style from OpenDocument XML into the
 * importer's state. LineNumberingConfigDestination sets the visibility, step, distance, start
 * number and restart type each time its element opens, and fills in defaults for missing
 * attributes. OutlineStyleDestination passes each outline-level-style child to an
 * OutlineLevelStyleDestination. That destination builds an OpenDocumentOutlineNumberingLevel and
 * hands it to Importer.OutlineStyle. OpenDocumentOutlineStyle keeps only levels that have a
 * positive number and a format, keyed by level, and TryGetLevel looks them up later. Each handler
 * table is static and shared by all instances of its class.
 */
using System.Collections.Generic;
using CYMENEX.Xml;
using CYMENEX.Office;
using CYMENEX.Office.Utils;
using CYMENEX.Office.NumberConverters;
using CYMENEX.IxriVik.Export.OpenDocument;


namespace CYMENEX.IxriVik.Import.OpenDocument {
	#region LineNumberingConfigDestination
	public class LineNumberingConfigDestination : ElementDestination {
		/// <summary>
		/// No child handlers are registered for the line-numbering configuration element.
		/// </summary>
		static readonly ElementHandlerTable handlerTable = CreateElementHandlerTable();
		static ElementHandlerTable CreateElementHandlerTable() {
			ElementHandlerTable result = new ElementHandlerTable();
			return result;
		}
		public LineNumberingConfigDestination(OpenDocumentTextImporter importer)
			: base(importer) {
		}
		protected internal override ElementHandlerTable ElementHandlerTable { get { return handlerTable; } }
		public override void ProcessElementOpen(System.Xml.XmlReader reader) {
			string lines = ImportHelper.GetTextStringAttribute(reader, "number-lines");
			// Any value other than the exact string "false", including a missing attribute, turns
			// numbering on. The offset check below can still turn it off.
			Importer.LineNumbering.ShowLineNumbering = lines == "false" ? false : true;
			bool restartOnPage = ImportHelper.GetTextBoolAttribute(reader, "restart-on-page", false);
			ValueInfo increment = ImportHelper.GetTextAttributeInfo(reader, "increment");
			// A missing increment gives a step of 5. Otherwise the attribute's numeric value is
			// cast to int.
			Importer.LineNumbering.Step = ReferenceEquals(increment, ValueInfo.Empty) ? 5 : (int)increment.Value;
			ValueInfo offset = ImportHelper.GetTextAttributeInfo(reader, "offset");
			// A missing or negative offset is replaced by 0 cm and also hides line numbering, even
			// when number-lines is "true". For example, offset="-1cm" yields Distance 0 and
			// ShowLineNumbering false.
			if (ReferenceEquals(offset, ValueInfo.Empty) || offset.Value < 0) {
				offset = new ValueInfo(0, "cm");
				Importer.LineNumbering.ShowLineNumbering = false;
			}
			// The offset is converted from its document unit to model units before it is stored as
			// the distance.
			Importer.LineNumbering.Distance = (int)UnitsConverter.ValueUnitToModelUnitsF(offset, false);
			// The start number is always 1, because no start attribute is read here.
			Importer.LineNumbering.StartingLineNumber = 1;
			// restart-on-page defaults to false, so without it numbering continues across pages.
			Importer.LineNumbering.NumberingRestartType = restartOnPage ? CYMENEX.IxriVik.Model.LineNumberingRestart.NewPage : CYMENEX.IxriVik.Model.LineNumberingRestart.Continuous;
		}
	}
	#endregion
	#region OutlineStyleDestination
	public class OutlineStyleDestination : ElementDestination {
		static readonly ElementHandlerTable handlerTable = CreateElementHandlerTable();
		static ElementHandlerTable CreateElementHandlerTable() {
			ElementHandlerTable result = new ElementHandlerTable();
			// Only outline-level-style children are dispatched, and each one gets its own
			// OutlineLevelStyleDestination.
			result.Add("outline-level-style", OnOutlineLevelStyle);
			return result;
		}
		public OutlineStyleDestination(OpenDocumentTextImporter importer)
			: base(importer) {
		}
		protected internal override ElementHandlerTable ElementHandlerTable { get { return handlerTable; } }
		string StyleName { get; set; }
		public override void ProcessElementOpen(System.Xml.XmlReader reader) {
			StyleName = ImportHelper.GetStyleStringAttribute(reader, "name");
		}
		static Destination OnOutlineLevelStyle(OpenDocumentTextImporter importer, System.Xml.XmlReader reader) {
			return new OutlineLevelStyleDestination(importer);
		}
	}
	#endregion
	#region OutlineLevelStyleDestination
	public class OutlineLevelStyleDestination : ElementDestination {
		static readonly ElementHandlerTable handlerTable = CreateElementHandlerTable();
		static ElementHandlerTable CreateElementHandlerTable() {
			ElementHandlerTable result = new ElementHandlerTable();
			return result;
		}
		public OutlineLevelStyleDestination(OpenDocumentTextImporter importer)
			: base(importer) {
		}
		protected internal override ElementHandlerTable ElementHandlerTable { get { return handlerTable; } }
		public override void ProcessElementOpen(System.Xml.XmlReader reader) {
			OpenDocumentOutlineNumberingLevel level = new OpenDocumentOutlineNumberingLevel();
			// A missing level attribute gives 0, which OpenDocumentOutlineStyle treats as an empty
			// level and drops.
			level.Level = ImportHelper.GetTextIntegerAttribute(reader, "level", 0);
			level.Prefix = ImportHelper.GetStyleStringAttribute(reader, "num-prefix");
			level.Suffix = ImportHelper.GetStyleStringAttribute(reader, "num-suffix");
			string format = ImportHelper.GetStyleStringAttribute(reader, "num-format");
			// display-levels defaults to 1 when the attribute is absent.
			level.DisplayLevels = ImportHelper.GetTextIntegerAttribute(reader, "display-levels", 1);
			// Format stays None when num-format is absent or empty, so AddLevel drops that level.
			// A non-empty string that is not in the table falls back to Decimal.
			NumberingFormat numberingFormat = NumberingFormat.None;
			if (!string.IsNullOrEmpty(format))
				numberingFormat = OpenDocumentHelper.NumberingFormatTable.GetEnumValue(format, NumberingFormat.Decimal, true);
			level.Format = numberingFormat;
			Importer.OutlineStyle.AddLevel(level);
		}
	}
	#endregion
	#region OpenDocumentOutlineNumberingLevel
	public class OpenDocumentOutlineNumberingLevel {
		#region Properties
		public int Level { get; set; }
		public string Prefix { get; set; }
		public string Suffix { get; set; }
		public NumberingFormat Format { get; set; }
		public int DisplayLevels { get; set; }
		#endregion
	}
	#endregion
	#region OpenDocumentOutlineStyle
	public class OpenDocumentOutlineStyle {
		/// <summary>
		/// Outline levels keyed by their Level number. Only non-empty levels are stored here.
		/// </summary>
		readonly Dictionary<int, OpenDocumentOutlineNumberingLevel> levels = new Dictionary<int, OpenDocumentOutlineNumberingLevel>();
		bool IsEmptyLevel(OpenDocumentOutlineNumberingLevel level) {
			// A level counts as empty when its number is zero or negative, or when it has no
			// numbering format.
			return level.Level <= 0 || level.Format == NumberingFormat.None;
		}
		public void AddLevel(OpenDocumentOutlineNumberingLevel level) {
			// Empty levels are ignored. A later level with the same number replaces an earlier
			// one, so two level="2" entries leave only the second.
			if (!IsEmptyLevel(level))
				levels[level.Level] = level;
		}
		/// <summary>
		/// Returns the stored level for outlineLevel. It returns null when no level with that
		/// number was added or when the one added was empty.
		/// </summary>
		public OpenDocumentOutlineNumberingLevel TryGetLevel(int outlineLevel) {
			OpenDocumentOutlineNumberingLevel level;
			if (levels.TryGetValue(outlineLevel, out level))
				return level;
			return null;
		}
	}
	#endregion
}
