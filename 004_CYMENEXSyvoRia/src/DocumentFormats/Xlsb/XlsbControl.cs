/*
 * Imports and exports the worksheet's control records. The begin command dispatches each control
 * record to XlsbActiveXCommand, which reads a shape id, a relationship id and a name. Execute
 * resolves the relationship to a part path and creates a FormControlProperties for it. The
 * properties are registered twice: under the part path, and under the sheet id and shape id pair.
 */
using System;
using CYMENEX.Office.Utils;
using CYMENEX.SyvoRia.Import.Xlsb;
using CYMENEX.Office;
using CYMENEX.SyvoRia.Export.OpenXml;
using CYMENEX.Office.Export.OpenXml;
using CYMENEX.SyvoRia.Model;
using CYMENEX.Data;
using CYMENEX.SyvoRia.Import.OpenXml;
using CYMENEX.SyvoRia.Import.Control;

namespace CYMENEX.SyvoRia.DocumentFormats.Xlsb {
	#region XlsbBeginActiveXCommand
	/// <summary>
	/// Container of control link records, closed by the end record 645 registered with XlsbEndCommand.
	/// </summary>
	public class XlsbBeginActiveXCommand : XlsbBeginCommand {
		protected override XlsbCommandFactory CreateFactory() {
			XlsbCommandFactory factory = new XlsbCommandFactory();
			factory.AddCommandInfo(new XlsCommandInfo((int)FutureRecordType.Activex, typeof(XlsbActiveXCommand)));
			factory.AddCommandInfo(new XlsCommandInfo(645, typeof(XlsbEndCommand)));
			return factory;
		}
		public override IXlsbCommand GetInstance() {
			return this;
		}
	}
	#endregion
	#region XlsbActiveXCommand
	public class XlsbActiveXCommand : XlsbCommandBase {
		public int ShapeId { get; set; }
		/// <summary>
		/// Stays null until ReadCore or SetRelationId runs; WriteCore and GetSize use it, and Name,
		/// without a null check.
		/// </summary>
		XLNullableWideString RelationId { get; set; }
		XLWideString Name { get; set; }
		public string GetRelationId() {
			// Returns null when no relationship id has been read or set.
			return RelationId?.Value;
		}
		public void SetRelationId(string relId) {
			if (RelationId == null)
				RelationId = new XLNullableWideString();
			RelationId.Value = relId;
		}
		public string GetName() {
			return Name?.Value;
		}
		public void SetName(string name) {
			if (Name == null)
				Name = new XLWideString();
			Name.Value = name;
		}
		public override IXlsbCommand GetInstance() {
			return this;
		}
		protected override void ReadCore(XlReader reader, XlsbContentBuilder contentBuilder) {
			ShapeId = reader.ReadInt32();
			RelationId = XLNullableWideString.FromStream(reader);
			Name = XLWideString.FromStream(reader);
		}
		public override XlsbCommandReturnCode Execute(XlsbContentBuilder contentBuilder) {
			var importer = contentBuilder.Importer;
			var relation = importer.DocumentRelations.LookupRelationById(GetRelationId());
			// Builds the target part path from the relationship and the document root folder.
			var relPath = OpenXmlImportRelationHelper.CalculateRelationTarget(relation, importer.DocumentRootFolder, String.Empty);
			var properties = new FormControlProperties(importer.DocumentModel);
			// Relationships of the control namespace type are marked as Pict objects and kept
			// among ActiveX relations; all others are treated as form controls.
			if (relation.Type == importer.GetNamespace(RelationBasedExporter.RelsControlNamespace)) {
				properties.ObjectType = ObjectType.Pict;
				importer.ActiveXFormControlRelations.Add(relPath, properties);
			}
			else
				importer.FormControlPropertiesRelations.Add(relPath, properties);
			// The sheet id and shape id key lets later shape import find the same properties
			// object.
			importer.FormControlProperties.Add(EmbeddedControlLocationInfo.Create(importer.CurrentSheet.SheetId, ShapeId), properties);
			return XlsbCommandReturnCode.None;
		}

		protected override void WriteCore(System.IO.BinaryWriter writer) {
			writer.Write((int)ShapeId);
			RelationId.Write(writer);
			Name.Write(writer);
		}
		protected override int GetSize() {
			// Four bytes of shape id plus the encoded sizes of both strings.
			return 4 + Name.Size + RelationId.Size;
		}
	}
	#endregion
}
