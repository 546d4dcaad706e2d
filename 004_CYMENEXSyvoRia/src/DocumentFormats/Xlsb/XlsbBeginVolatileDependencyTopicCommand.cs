/*
 * Collects one real-time-data topic from its nested records and adds it to the document model.
 * Initialize gives the builder fresh reference and subtopic lists. The subtopic, reference and
 * value commands registered in the factory fill those lists and the cached value. Execute then
 * turns them into a topic under the application named by the enclosing server record.
 */
using System.Collections.Generic;
using CYMENEX.SyvoRia.Import.Xlsb;

namespace CYMENEX.SyvoRia.DocumentFormats.Xlsb {
	public class XlsbBeginVolatileDependencyTopicCommand : XlsbBeginCommand {
		protected override XlsbCommandFactory CreateFactory() {
			XlsbCommandFactory factory = new XlsbCommandFactory();
			factory.AddCommandInfo(new XlsCommandInfo(524, typeof(XlsbVolatileDependencyValueNumericCommand)));
			factory.AddCommandInfo(new XlsCommandInfo(525, typeof(XlsbVolatileDependencyValueErrorCommand)));
			factory.AddCommandInfo(new XlsCommandInfo(526, typeof(XlsbVolatileDependencyValueStringCommand)));
			factory.AddCommandInfo(new XlsCommandInfo(527, typeof(XlsbVolatileDependencyValueBooleanCommand)));
			factory.AddCommandInfo(new XlsCommandInfo(522, typeof(XlsbVolatileDependencySubtopicCommand)));
			factory.AddCommandInfo(new XlsCommandInfo(523, typeof(XlsbVolatileDependencyReferenceCommand)));
			factory.AddCommandInfo(new XlsCommandInfo(521, typeof(XlsbEndCommand)));
			return factory;
		}
		/// <summary>
		/// New lists for each topic keep the previous topic's references and subtopics out of this
		/// one.
		/// </summary>
		public override void Initialize(XlsbContentBuilder contentBuilder) {
			contentBuilder.CurrentRtdTopicReferences = new List<Model.ICell>();
			contentBuilder.CurrentRtdTopicSubtopics = new List<string>();
		}
		public override XlsbCommandReturnCode Execute(XlsbContentBuilder contentBuilder) {
			// OLAP formula dependencies, as set by the enclosing type record, produce no topic.
			if (contentBuilder.CurrentVolatileDependencyType != Model.VolatileDependencyType.OLAPFormulas) {
				if (contentBuilder.CurrentRtdTopicSubtopics == null || contentBuilder.CurrentRtdTopicSubtopics.Count < 2)
					throw new System.ArgumentException("Error reading volatile dependencies: dependency topic's subtopics count is less then 2 (xlsb importer)");
				// The first subtopic selects the application together with the server id. For
				// example, subtopics A, B and C give an application keyed by A and a topic built
				// from B and C.
				Model.RealTimeDataApplication application = contentBuilder.DocumentModel.RealTimeDataManager.PrepareApplication(contentBuilder.CurrentRtdApplicationId, contentBuilder.CurrentRtdTopicSubtopics[0], false);
				List<string> subtopics = contentBuilder.CurrentRtdTopicSubtopics;
				// This removes the entry from the builder's own list, not from a copy.
				subtopics.RemoveAt(0);
				Model.RealTimeTopic topic = application.AddTopic(subtopics.ToArray());
				topic.ReferencedCells.AddRange(contentBuilder.CurrentRtdTopicReferences);
				topic.CachedValue = contentBuilder.CurrentRtdTopicValue;
			}
			return XlsbCommandReturnCode.None;
		}
		public override IXlsbCommand GetInstance() {
			return this;
		}
	}
}
