/*
 * Reads, writes and applies defined-name records. Reading unpacks flag bits, scope, name, formula
 * bytes and comment into an XlsbDefinedNameContent. Execute registers the name with the RPN
 * context so later formulas can resolve it, and queues the content on DefinedNameItems. Apply runs
 * for each queued item: it resolves the scope, parses the formula bytes and adds a DefinedName to
 * the workbook or to one sheet, skipping names that already exist there.
 */
using System;
using CYMENEX.Office;
using CYMENEX.Office.Services;
using CYMENEX.Office.Utils;
using CYMENEX.SyvoRia.DocumentFormats.Xlsx.SharedTypes;
using CYMENEX.SyvoRia.Import;
using CYMENEX.SyvoRia.Import.Xls;
using CYMENEX.SyvoRia.Import.Xlsb;
using CYMENEX.SyvoRia.Localization;
using CYMENEX.SyvoRia.Model;

namespace CYMENEX.SyvoRia.DocumentFormats.Xlsb {
	public class XlsbDefinedNameCommand : XlsbCommandBase {
		public XlsbDefinedNameCommand(XlsbDefinedNameContent content) {
			Content = content;
		}
		public XlsbDefinedNameCommand() {
			Content = new XlsbDefinedNameContent();
		}
		public XlsbDefinedNameContent Content { get; }
		public override IXlsbCommand GetInstance() {
			// Returns a new command with its own new content, unlike the begin commands here,
			// which return themselves.
			return new XlsbDefinedNameCommand();
		}
		protected override void ReadCore(XlReader reader, XlsbContentBuilder contentBuilder) {
			// Start position of the record, used below to tell whether unread bytes remain.
			long size = reader.Position;
			byte value = reader.ReadByte();
			Content.IsHidden = (value & 1) > 0;
			Content.IsXlmMacro = (value & 2) > 0;
			Content.IsVbaMacro = (value & 4) > 0;
			Content.IsMacro = (value & 8) > 0;
			Content.CanReturnArray = (value & 16) > 0;
			Content.IsBuiltIn = (value & 32) > 0;
			// FunctionCategory is split across two bytes. Its low two bits come from bits 6-7 of
			// the first byte, and its next seven bits come from bits 0-6 of the second. For
			// example, bytes 0xC0 and 0x03 give 3 | (3 << 2) = 15.
			Content.FunctionCategory = (short)(value >> 6);
			value = reader.ReadByte();
			Content.FunctionCategory |= (short)((value & 0x7f) << 2);
			Content.IsPublished = (value & 128) > 0;
			value = reader.ReadByte();
			Content.IsWorkbookParameter = (value & 1) > 0;
			Content.IsFutureFunction = (value & 2) > 0;
			reader.Seek(1, System.IO.SeekOrigin.Current);
			Content.Key = reader.ReadByte();
			Content.SheetIndex = reader.ReadInt32();
			Content.Name = XLWideString.FromStream(reader);
			Content.FormulaBytes = XlsbFormulaUtils.ReadFormula(reader);
			Content.Comment = XLNullableWideString.FromStream(reader);
			// Macro names may carry four extra nullable strings. They are read and dropped only
			// when the record size reaches past the comment.
			if (Content.IsMacro && Size + size > reader.Position) {
				for (int i = 0; i < 4; i++)
					XLNullableWideString.FromStream(reader);
			}
		}
		public override XlsbCommandReturnCode Execute(XlsbContentBuilder contentBuilder) {
			// Future-function names are registered once under scope -2, whatever SheetIndex holds,
			// and keep their name unchanged.
			if (Content.IsFutureFunction) {
				if (!contentBuilder.RPNContext.IsRegisteredDefinedName(Content.Name.Value, -2))
					contentBuilder.RPNContext.RegisterDefinedName(Content.Name.Value, -2);
			}
			else {
				string name = contentBuilder.RPNContext.GenerateName(Content.Name.Value, contentBuilder, Content.SheetIndex);
				// The prefixed name is written back into Content, so Apply later adds the same
				// name that was registered.
				if (Content.IsBuiltIn) {
					name = "_xlnm." + name;
					Content.Name.Value = name;
				}
				contentBuilder.RPNContext.RegisterDefinedName(name, Content.SheetIndex);
			}
			// Every record is queued, future functions included. The model objects are created
			// later by Apply.
			contentBuilder.DefinedNameItems.Add(Content);
			return XlsbCommandReturnCode.None;
		}
		protected override void WriteCore(System.IO.BinaryWriter writer) {
			byte value = 0;
			if (Content.IsHidden) value |= 1;
			if (Content.IsXlmMacro) value |= 2;
			if (Content.IsVbaMacro) value |= 4;
			if (Content.IsMacro) value |= 8;
			if (Content.CanReturnArray) value |= 16;
			if (Content.IsBuiltIn) value |= 32;
			// Mirrors ReadCore: bits 0-1 of FunctionCategory go to bits 6-7 of the first byte, and
			// bits 2-7 go to the second byte, whose bit 7 carries IsPublished.
			value |= (byte)((Content.FunctionCategory & 3) << 6);
			writer.Write(value);
			value = (byte)((Content.FunctionCategory & 252) >> 2);
			if (Content.IsPublished)
				value |= 128;
			writer.Write(value);
			value = 0;
			if (Content.IsWorkbookParameter)
				value |= 1;
			if (Content.IsFutureFunction)
				value |= 2;
			writer.Write(value);
			writer.Write((byte)0);
			writer.Write(Content.Key);
			writer.Write(Content.SheetIndex);
			Content.Name.Write(writer);
			writer.Write(Content.FormulaBytes);
			Content.Comment.Write(writer);
			// Four null strings keep the layout that GetSize counts for macro names.
			if (Content.IsMacro) {
				for (int i = 0; i < 4; i++)
					XLNullableWideString.WriteNullValue(writer);
			}
		}
		protected override int GetSize() {
			return Content.GetSize();
		}
	}

	public class XlsbDefinedNameContent {
		public bool IsBuiltIn { get; set; }
		public int SheetIndex { get; set; }
		public byte Key { get; set; }
		public bool IsWorkbookParameter { get; set; }
		public bool IsPublished { get; set; }
		public short FunctionCategory { get; set; }
		public bool CanReturnArray { get; set; }
		public bool IsMacro { get; set; }
		public bool IsVbaMacro { get; set; }
		public bool IsXlmMacro { get; set; }
		public XLNullableWideString Comment { get; set; } = new XLNullableWideString();
		public bool IsHidden { get; set; }
		public XLWideString Name { get; set; } = new XLWideString();
		public byte[] FormulaBytes { get; set; }
		public bool IsFutureFunction { get; set; }
		public void Apply(XlsbContentBuilder contentBuilder) {
			// Macro names whose formula starts with a zero byte get no model object.
			if (IsMacro && FormulaBytes[0] == 0)
				return;
			// SheetIndex -1 means workbook scope. Other values are looked up in BoundSheetTable,
			// which maps them to a position in SheetOrderCollection.
			if (SheetIndex == -1) {
				if (!contentBuilder.DocumentModel.DefinedNames.Contains(Name.Value, 0)) {
					// AddDefinedName pops the subject pushed here, so each push must be followed
					// by that call.
					contentBuilder.RPNContext.PushCurrentSubject(() => string.Format(SyvoRiaLocalizer.GetString(SyvoRiaStringId.Scope_DefinedName) + " \"{0}\" ({1})", Name.Value, SyvoRiaLocalizer.GetString(SyvoRiaStringId.Scope_Workbook)));
					AddDefinedName(-1, contentBuilder);
				}
			}
			else if (contentBuilder.BoundSheetTable.ContainsKey(SheetIndex)) {
				int sheetIndex = contentBuilder.BoundSheetTable[SheetIndex];
				Worksheet sheet = (Worksheet)contentBuilder.DocumentModel.SheetOrderCollection[sheetIndex];
				if (!sheet.DefinedNames.Contains(Name.Value)) {
					contentBuilder.RPNContext.PushCurrentSubject(() => string.Format(SyvoRiaLocalizer.GetString(SyvoRiaStringId.Scope_DefinedName) + " \"{0}\" ({1})", Name, sheet.Name));
					AddDefinedName(sheet.SheetId, contentBuilder);
				}
			}
			else {
				// A sheet index missing from BoundSheetTable only logs a warning, and the name is
				// dropped.
				string message = string.Format(SyvoRiaLocalizer.GetString(SyvoRiaStringId.Msg_DefinedNameHasInvalidScope), Name);
				contentBuilder.LogMessage(LogCategory.Warning, message);
			}
		}
		public int GetSize() {
			// There are nine fixed bytes: three flag bytes, one zero byte, Key and the four-byte
			// SheetIndex. The name, formula and comment follow them.
			int size = 9 + Name.Size + FormulaBytes.Length + Comment.Size;
			if (IsMacro)
				size += new XLNullableWideString().Size * 4;
			return size;
		}
		void AddDefinedName(int sheetId, XlsbContentBuilder contentBuilder) {
			XlsbRPNContext context = contentBuilder.RPNContext;
			ParsedExpression expression = GetParsedExpression(contentBuilder);
			context.CheckParsedExpression(Name.Value, SheetIndex, contentBuilder, expression);
			try {
				ParsedExpression convertedExpression = XlsParsedThingConverter.ToModelExpression(expression, contentBuilder.RPNContext);
				context.ValidateParsedExpression(Name.Value, SheetIndex, contentBuilder, convertedExpression);
				// An empty expression is stored as null, and AssignProperties then marks the name
				// as inner.
				if (convertedExpression.Count == 0)
					convertedExpression = null;
				DefinedName definedName = new DefinedName(contentBuilder.DocumentModel, Name.Value, convertedExpression, sheetId);
				((UndoableCollection<DefinedName>)contentBuilder.DocumentModel.DefinedNames).AddWithoutHistoryAndNotifications(definedName);
				AssignProperties(definedName);
			}
			finally {
				contentBuilder.RPNContext.PopCurrentSubject();
			}
		}
		ParsedExpression GetParsedExpression(XlsbContentBuilder contentBuilder) {
			XlsbRPNContext context = contentBuilder.RPNContext;
			// A placeholder defined name and current cell (0, 0) give BinaryToExpression its
			// context. The finally block pops both, so the workbook context stays balanced even
			// when parsing throws.
			context.WorkbookContext.PushDefinedNameProcessing(new DefinedName(contentBuilder.DocumentModel, "fakeDefinedName", "=", -1));
			context.WorkbookContext.PushCurrentCell(0, 0);
			ParsedExpression current;
			try {
				current = context.BinaryToExpression(FormulaBytes);
			}
			finally {
				context.WorkbookContext.PopDefinedNameProcessing();
				context.WorkbookContext.PopCurrentCell();
			}
			return current;
		}
		void AssignProperties(DefinedName definedName) {
			definedName.IsHidden = IsHidden;
			definedName.Comment = Comment.Value;
			definedName.IsXlmMacro = IsXlmMacro;
			definedName.IsVbaMacro = IsVbaMacro;
			definedName.IsMacro = IsMacro;
			definedName.FunctionGroupId = FunctionCategory;
			if (definedName.Expression == null || definedName.Expression.Count == 0)
				definedName.IsInner = true;
		}
	}
}
