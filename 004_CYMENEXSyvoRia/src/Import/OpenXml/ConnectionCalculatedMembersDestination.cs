/*
 * Collects the calculated members of one connection. Opening the element starts a fresh list of
 * OlapCalculatedMemberExt, and closing it stores that list on the Connection given to the
 * constructor. The handler table it exposes registers no child element names.
 */
using System.Collections.Generic;
using System.Xml;
using CYMENEX.Office;
using CYMENEX.SyvoRia.Internal;
using CYMENEX.SyvoRia.Model;
namespace CYMENEX.SyvoRia.Import.OpenXml {
	#region ConnectionCalculatedMembersDestination
	public class ConnectionCalculatedMembersDestination : ElementDestination<SpreadsheetMLBaseImporter> {
		static ElementHandlerTable<SpreadsheetMLBaseImporter> handlerTable = CreateElementHandlerTable();
		readonly Connection connection;
		/// <summary>
		/// Created anew in ProcessElementOpen, so it is null until the element opens, and each open
		/// replaces any earlier list.
		/// </summary>
		List<OlapCalculatedMemberExt> calcMems;
		static ElementHandlerTable<SpreadsheetMLBaseImporter> CreateElementHandlerTable() {
			ElementHandlerTable<SpreadsheetMLBaseImporter> result = new ElementHandlerTable<SpreadsheetMLBaseImporter>();
			return result;
		}
		public ConnectionCalculatedMembersDestination(SpreadsheetMLBaseImporter importer, Connection connection)
			: base(importer) {
			this.connection = connection;
		}
		protected override ElementHandlerTable<SpreadsheetMLBaseImporter> ElementHandlerTable { get { return handlerTable; } }
		public Connection Connection { get { return connection; } }
		public override void ProcessElementOpen(XmlReader reader) {
			calcMems = new List<OlapCalculatedMemberExt>();
		}
		public override void ProcessElementClose(XmlReader reader) {
				// Hands over the list reference itself rather than a copy, so the connection and
				// this destination share one list object.
				connection.CalculatedMembers = this.calcMems;
			}
		}
	#endregion
}
