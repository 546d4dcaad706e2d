/*
 * Imports chart data label extension elements. The destination opened for an ext element reads its
 * uri attribute, and its showDataLabelsRange child sets ShowDataLabelsRange on the data label
 * given at construction only when that uri equals a fixed GUID. A shared base class holds the
 * label, the uri check and the handler. Two subclasses, one for a DataLabels collection and one
 * for a single DataLabel, each build their own static element table from the same base
 * registration. Handlers are static and find their instance by peeking at the importer's
 * destination stack, which holds the open ext destination while its children are read.
 */
using System.Xml;
using CYMENEX.Drawing;
using CYMENEX.Office;
using CYMENEX.SyvoRia.Internal;
using CYMENEX.SyvoRia.Model;
using CYMENEX.Utils;

namespace CYMENEX.SyvoRia.Import.OpenXml {
	#region DataLabelExtDestinationBase
	public abstract class DataLabelExtDestinationBase : ElementDestination<SpreadsheetMLBaseImporter> {
		/// <summary>
		/// ProcessElementOpen sets this when the element opens, and the child handlers read it
		/// later, so the uri check has to happen before any child is dispatched.
		/// </summary>
		protected bool IsDataLabelExtC15;
		readonly DataLabelBase dataLabel;

		/// <summary>
		/// Puts the shared handlers into a subclass's table, so every subclass maps
		/// showDataLabelsRange the same way the base table does.
		/// </summary>
		protected static void AddDataLabelBaseHandlers(ElementHandlerTable<SpreadsheetMLBaseImporter> table) {
			table.Add("showDataLabelsRange", new ElementHandler<SpreadsheetMLBaseImporter>(OnShowDataLabelsRange));
		}
		#region CreateElementHandlerTable
		static ElementHandlerTable<SpreadsheetMLBaseImporter> CreateElementHandlerTable() {
			ElementHandlerTable<SpreadsheetMLBaseImporter> table = new ElementHandlerTable<SpreadsheetMLBaseImporter>();
			table.Add("showDataLabelsRange", new ElementHandler<SpreadsheetMLBaseImporter>(OnShowDataLabelsRange));
			return table;
		}
		#endregion
		/// <summary>
		/// Peeking works because child handlers run while this destination is on top of the
		/// importer's stack; the cast to the base type covers both subclasses.
		/// </summary>
		static DataLabelExtDestinationBase GetThis(SpreadsheetMLBaseImporter importer) {
			return (DataLabelExtDestinationBase)importer.PeekDestination();
		}

		public DataLabelExtDestinationBase(SpreadsheetMLBaseImporter importer, DataLabelBase dataLabel)
			: base(importer) {
			this.dataLabel = dataLabel;
		}
		protected override ElementHandlerTable<SpreadsheetMLBaseImporter> ElementHandlerTable { get { return handlerTable; } }
		static readonly ElementHandlerTable<SpreadsheetMLBaseImporter> handlerTable = CreateElementHandlerTable();

		static Destination OnShowDataLabelsRange(SpreadsheetMLBaseImporter importer, XmlReader reader) {
			DataLabelExtDestinationBase thisDestination = GetThis(importer);
			// When the uri did not match, an EmptyDestination consumes the element and its
			// content, and ShowDataLabelsRange is left unchanged.
			if(thisDestination.IsDataLabelExtC15)
				return new OnOffValueDestination(importer, value => { thisDestination.dataLabel.ShowDataLabelsRange = value; }, "val", false);
			else
				return new EmptyDestination<SpreadsheetMLBaseImporter>(importer);
		}

		public override void ProcessElementOpen(XmlReader reader) {
			string uri = Importer.ReadAttribute(reader, "uri");
			// The comparison ignores case, so upper- or lower-case hex digits in the GUID both
			// match; any other uri resets the flag to false for this element.
			IsDataLabelExtC15 = uri.CompareInvariantCultureIgnoreCase("{CE6537A1-D6FC-4f65-9D91-7224C49458BB}") == 0;
		}
	}
	#endregion

	#region DataLabelsExtDestination
	public class DataLabelsExtDestination : DataLabelExtDestinationBase {
		readonly DataLabels dataLabels;

		#region CreateElementHandlerTable
		static ElementHandlerTable<SpreadsheetMLBaseImporter> CreateElementHandlerTable() {
			ElementHandlerTable<SpreadsheetMLBaseImporter> table = new ElementHandlerTable<SpreadsheetMLBaseImporter>();
			AddDataLabelBaseHandlers(table);
			return table;
		}
		#endregion
		static DataLabelsExtDestination GetThis(SpreadsheetMLBaseImporter importer) {
			return (DataLabelsExtDestination)importer.PeekDestination();
		}

		public DataLabelsExtDestination(SpreadsheetMLBaseImporter importer, DataLabels dataLabels)
			: base(importer, dataLabels) {
			this.dataLabels = dataLabels;
		}
		/// <summary>
		/// Returns this subclass's own static table, which takes the place of the base table, so
		/// children are dispatched only through the handlers added by AddDataLabelBaseHandlers.
		/// </summary>
		protected override ElementHandlerTable<SpreadsheetMLBaseImporter> ElementHandlerTable { get { return handlerTable; } }
		static readonly ElementHandlerTable<SpreadsheetMLBaseImporter> handlerTable = CreateElementHandlerTable();
	}
	#endregion

	#region DataLabelExtDestination
	public class DataLabelExtDestination : DataLabelExtDestinationBase {
		#region CreateElementHandlerTable
		static ElementHandlerTable<SpreadsheetMLBaseImporter> CreateElementHandlerTable() {
			ElementHandlerTable<SpreadsheetMLBaseImporter> table = new ElementHandlerTable<SpreadsheetMLBaseImporter>();
			AddDataLabelBaseHandlers(table);
			return table;
		}
		#endregion
		static DataLabelExtDestination GetThis(SpreadsheetMLBaseImporter importer) {
			return (DataLabelExtDestination)importer.PeekDestination();
		}

		public DataLabelExtDestination(SpreadsheetMLBaseImporter importer, DataLabel dataLabel)
			: base(importer, dataLabel) {
		}
		protected override ElementHandlerTable<SpreadsheetMLBaseImporter> ElementHandlerTable { get { return handlerTable; } }
		static readonly ElementHandlerTable<SpreadsheetMLBaseImporter> handlerTable = CreateElementHandlerTable();
	}
	#endregion
}
