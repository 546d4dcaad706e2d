/*
 * Rebuilds nested fields from the begin, separator and end marks met during import. Open fields
 * are kept on a stack that the caller supplies, so the caller shares that state. A begin pushes a
 * new info, and a separator updates the innermost open field. An end pops that field, completes it
 * through the helper and registers it with the enclosing field, if there is one.
 */
using System.Collections.Generic;
using CYMENEX.Utils;
using CYMENEX.IxriVik.Model;
using CYMENEX.IxriVik.Internal;
using CYMENEX.IxriVik.Model.History;
using CYMENEX.IxriVik.Utils;
using CYMENEX.IxriVik.Import.Doc.Commands;

namespace CYMENEX.IxriVik.Import.Doc {
	public class DocFieldsImporter {
		readonly ImportFieldHelper importFieldHelper;
		readonly Stack<ImportFieldInfo> fieldInfoStack;
		public DocFieldsImporter(PieceTable pieceTable, Stack<ImportFieldInfo> fieldInfoStack) {
			this.importFieldHelper = new ImportFieldHelper(pieceTable);
			this.fieldInfoStack = fieldInfoStack;
		}
		protected internal Stack<ImportFieldInfo> ImportFieldStack { get { return fieldInfoStack; } }
		protected ImportFieldHelper ImportFieldHelper { get { return importFieldHelper; } }
		public virtual void ProcessFieldBegin(InputPosition position) {
			ImportFieldInfo info = new ImportFieldInfo();
			ImportFieldHelper.ProcessFieldBegin(info, position);
			ImportFieldStack.Push(info);
		}
		public virtual void ProcessFieldSeparator(InputPosition position) {
			// A separator with no open field is ignored.
			if (ImportFieldStack.Count == 0)
				return;
			ImportFieldInfo info = ImportFieldStack.Peek();
			ImportFieldHelper.ProcessFieldSeparator(info, position);
		}
		public virtual void ProcessFieldEnd(InputPosition position, DocPropertyContainer propertyContainer) {
			// An end with no open field is ignored.
			if (ImportFieldStack.Count == 0)
				return;
			ImportFieldInfo info = ImportFieldStack.Pop();
			// The lock state comes from the end mark's field properties.
			info.Locked = (propertyContainer.FieldProperties & FieldProperties.Locked) != 0;
			Field field = importFieldHelper.ProcessFieldEnd(info, position);
			// Registering with the new top of the stack is what links a nested field to its
			// parent.
			if (ImportFieldStack.Count > 0)
				ImportFieldStack.Peek().RegisterNestedField(field);
		}
		public virtual void ProcessHyperlinkData(DocHyperlinkFieldData hyperlinkData) {
		}
		public void ProcessFormFieldData(DocFormFieldData formFieldData) {
			// Form field data applies to the innermost open field, and check-box settings are
			// copied only for check-box fields.
			ImportFieldInfo inf = ImportFieldStack.Peek();
			DocFormFieldInfo docFormFieldInfo = formFieldData.FormFieldInfo;
			inf.FormFieldProperties = docFormFieldInfo.GetFormFieldProperties(ImportFieldHelper.PieceTable).Info;
			if (docFormFieldInfo.FieldType == CheckBoxType.CheckBox)
				inf.CheckBoxProperties = docFormFieldInfo.GetCheckBoxProperties(ImportFieldHelper.PieceTable).Info;
		}
	}
}
