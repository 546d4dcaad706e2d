/*
 * Walks a parsed formula and looks at each external name reference. When its sheet definition
 * exists, is not a 3D reference and resolves to an external workbook, it makes sure that workbook
 * knows the name. A missing name is added at workbook level with an expression holding a single
 * #REF! error token.
 */
using System;
using CYMENEX.SyvoRia.Model;
using CYMENEX.SyvoRia.Model.External;

namespace CYMENEX.SyvoRia.Export.Xlsb {
	class ExternalNameRPNWalker : ParsedThingVisitor {

		readonly WorkbookDataContext context;

		public ExternalNameRPNWalker(WorkbookDataContext context) {
			this.context = context;
		}

		public override void Visit(ParsedThingNameX thing) {
			SheetDefinition definition = context.GetSheetDefinition(thing.SheetDefinitionIndex);
			if (definition == null || definition.Is3DReference)
				return;
			IModelWorkbook workbook = definition.GetWorkbook(context);
			ExternalWorkbook externalBook = workbook as ExternalWorkbook;
			string definedName = thing.DefinedName;

			if (externalBook != null && !ContainsDefinedName(externalBook, definedName)) {
				ParsedExpression expression = new ParsedExpression();
				expression.Add(new ParsedThingError(VariantValue.ErrorReference.ErrorValue));
				externalBook.DefinedNames.Add(new ExternalDefinedName(definedName, externalBook, expression, -1));
			}
		}

		/// <summary>
		/// Workbook-level names are checked first, then each sheet's names; a match anywhere counts
		/// as present.
		/// </summary>
		bool ContainsDefinedName(ExternalWorkbook externalBook, string definedName) {
			if (externalBook.DefinedNames.Contains(definedName))
				return true;

			foreach (ExternalWorksheet externalWorksheet in externalBook.Sheets) {
				if (externalWorksheet.DefinedNames.Contains(definedName))
					return true;
			}
			return false;
		}
	}
}
