/*
 * A visitor that sends embedded object content to the exporter. An OLE object goes to
 * ExportOleObject and an ActiveX control goes to ExportActiveX, and both get the run and picture
 * supplied at construction. Each instance is bound to one embedded object.
 */
using System.Drawing.Drawing2D;
using CYMENEX.IxriVik.Model;
using CYMENEX.IxriVik.Import.Doc;
using CYMENEX.IxriVik.Export;
using CYMENEX.IxriVik.Compatibility;
using CYMENEX.IxriVik.Commands.Selection;
using CYMENEX.Office.Options;
namespace CYMENEX.IxriVik.Export.Doc {
	#region EmbeddedObjectContentExporter
	public class EmbeddedObjectContentExporter : IEmbeddedObjectContentVisitor {
		public EmbeddedObjectContentExporter(DocExporter exporter, DrawingObjectContainerRun run, ModelPicture embeddedObject) {
			this.Exporter = exporter;
			this.Run = run;
			this.EmbeddedObject = embeddedObject;
		}
		#region Properties
		DocExporter Exporter { get; }
		DrawingObjectContainerRun Run { get; }
		ModelPicture EmbeddedObject { get; }
		#endregion
		#region IEmbeddedObjectContentVisitor Members
		public void Visit(IOleObject oleObject) {
			Exporter.ExportOleObject(Run, oleObject, EmbeddedObject);
		}
		public void Visit(IActiveX activeX) {
			Exporter.ExportActiveX(Run, activeX, EmbeddedObject);
		}
		#endregion
	}
	#endregion
}
