/*
 * Writes the workbook's real-time data dependencies as nested XLSB records. The content is one
 * volatile-dependencies block holding a single real-time-data type block. For each application
 * registered in the workbook's real-time data manager, that type block holds a server block, and
 * each server block holds one topic block per topic. A topic block contains the cached value, the
 * subtopic strings and the cells that reference the topic.
 */
using System.Collections.Generic;
using System.IO;
using CYMENEX.SyvoRia.DocumentFormats.Xlsb;
using CYMENEX.SyvoRia.Model;

namespace CYMENEX.SyvoRia.Export.Xlsb {
	public class VolatileDependenciesBrtWriter : BrtWriterBase {
		public VolatileDependenciesBrtWriter(XlsbExporter exporter, BinaryWriter streamWriter)
			: base(streamWriter, exporter) {
		}
		protected override XlsbBeginCommand GetInitialCommand() {
			return new XlsbVolatileDependenciesInitialCommand();
		}
		protected override void WriteContentCore() {
			XlsbBeginVolatileDependenciesCommand command = new XlsbBeginVolatileDependenciesCommand();
			BeginCommand(command);
			WriteType();
			EndCommand();
		}
		void WriteType() {
			XlsbBeginVolatileDependencyTypeCommand command = new XlsbBeginVolatileDependencyTypeCommand() {
				Type = VolatileDependencyType.RealTimeData
			};
			BeginCommand(command);
			// One server block is written per registered application; with no applications the
			// type block is still written, but empty.
			foreach(RealTimeDataApplication application in Exporter.Workbook.RealTimeDataManager.Applications.Values)
				WriteServer(application);
			EndCommand();
		}
		void WriteServer(RealTimeDataApplication application) {
			XlsbBeginVolatileDependencyServerCommand command = new XlsbBeginVolatileDependencyServerCommand() {
				ServerIdOrConnection = application.ApplicationId,
			};
			// One server block holds all of the application's topics.
			BeginCommand(command);
			foreach(RealTimeTopic topic in application.Topics.Values)
				WriteTopic(topic, application.ServerName);
			EndCommand();
		}
		void WriteTopic(RealTimeTopic topic, string serverName) {
			XlsbBeginVolatileDependencyTopicCommand command = new XlsbBeginVolatileDependencyTopicCommand();
			BeginCommand(command);
			WriteTopicCachedValue(topic.CachedValue);
			// The server name is written as the first subtopic, followed by the topic's parameters
			// in order, so a topic with two parameters yields three subtopic records.
			List<string> cellReferences = new List<string>(1 + topic.Parameters.Length);
			cellReferences.Add(serverName);
			cellReferences.AddRange(topic.Parameters);
			foreach(string subtopic in cellReferences)
				WriteSubtopic(subtopic);
			// Each referencing cell becomes a reference record that carries its row, column and
			// sheet id.
			foreach(ICell cell in topic.ReferencedCells)
				WriteReference(cell);
			EndCommand();
		}
		void WriteTopicCachedValue(VariantValue value) {
			XlsbVolatileDependencyValueCommand command;
			// The cached value type selects the record kind; None and any unlisted type write no
			// value record at all.
			switch(value.Type) {
				case VariantValueType.Error:
					command = new XlsbVolatileDependencyValueErrorCommand();
					break;
				case VariantValueType.Boolean:
					command = new XlsbVolatileDependencyValueBooleanCommand();
					break;
				case VariantValueType.InlineText:
					command = new XlsbVolatileDependencyValueStringCommand();
					break;
				case VariantValueType.Numeric:
					command = new XlsbVolatileDependencyValueNumericCommand();
					break;
				case VariantValueType.None:
				default:
					return;
			}
			command.Value = value;
			WriteCommand(command);
		}
		void WriteSubtopic(string subtopic) {
			XlsbVolatileDependencySubtopicCommand command = new XlsbVolatileDependencySubtopicCommand() {
				Subtopic = subtopic
			};
			WriteCommand(command);
		}
		void WriteReference(ICell cell) {
			XlsbVolatileDependencyReferenceCommand command = new XlsbVolatileDependencyReferenceCommand() {
				Row = cell.RowIndex,
				Column = cell.ColumnIndex,
				TabIndex = cell.SheetId
			};
			WriteCommand(command);
		}
	}
}
