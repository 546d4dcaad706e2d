/*
 * Parses a BIFF2 defined-name record into an XlsBiff2DefinedName, whose values the read-only
 * properties expose. Execute registers the name with the RPN context and appends the object to the
 * builder's Biff2DefinedNames list.
 */
using CYMENEX.Office.Utils;
using CYMENEX.SyvoRia.Utils;

namespace CYMENEX.SyvoRia.Import.Xls {
	/// <summary>
	///    <para>Specifies the class representing the Definedname (BIFF2) command.</para>
	/// </summary>
	public class XlsBiff2CommandDefinedName : XlsBiff2CommandBase {
		/// <summary>
		/// GetInstance replaces this object. Execute puts the object itself into a list, so reusing
		/// it would change names already added.
		/// </summary>
		private XlsBiff2DefinedName definedName = new XlsBiff2DefinedName();
		public bool IsMacro {
			get { return definedName.IsMacro; }
		}
		public bool CanReturnArray {
			get { return definedName.CanReturnArray; }
		}
		public bool IsVbaMacro {
			get { return definedName.IsVbaMacro; }
		}
		public bool IsXlmMacro {
			get { return definedName.IsXlmMacro; }
		}
		public byte Key {
			get { return definedName.Key; }
		}
		public string Name {
			get { return definedName.Name; }
		}
		public byte[] FormulaBytes {
			get { return definedName.FormulaBytes; }
		}
		protected override void ReadCore(XlReader reader, XlsContentBuilder contentBuilder) {
			byte flags = reader.ReadByte();
			definedName.IsMacro = (flags & 0x02) != 0;
			definedName.CanReturnArray = (flags & 0x04) != 0;
			flags = reader.ReadByte();
			definedName.IsXlmMacro = (flags & 0x01) != 0;
			definedName.IsVbaMacro = (flags & 0x02) != 0;
			definedName.Key = reader.ReadByte();
			// The key byte is always read, but it is kept only for a name that is both a macro and
			// a VBA macro.
			if(!definedName.IsMacro || !definedName.IsVbaMacro)
				definedName.Key = 0;
			int nameLength = reader.ReadByte();
			definedName.FormulaSize = reader.ReadByte();
			byte[] bytes = reader.ReadBytes(nameLength);
			definedName.Name = contentBuilder.ActualEncoding.GetString(bytes, 0, nameLength);
			// Six bytes are fixed: two flag bytes, the key, the name length, the formula size and
			// the trailing byte. Example: with Size 20 and a five-byte name, 9 formula bytes are
			// read. FormulaSize is stored but not used to size this read.
			int formulaLength = Size - (6 + nameLength);
			definedName.FormulaBytes = reader.ReadBytes(formulaLength);
			reader.ReadByte();
		}
		public override void Execute(XlsContentBuilder contentBuilder) {
			string name = definedName.Name;
			// Built-in names get the _xlnm. prefix. GenerateName's result is registered and
			// written back, so the object added to the list carries the registered name.
			if(XlBuiltInDefinedNames.IsBiff2BuiltIn(name))
				name = "_xlnm." + name;
			name = contentBuilder.RPNContext.GenerateName(name, contentBuilder, 0);
			contentBuilder.RPNContext.RegisterDefinedName(name, 0);
			definedName.Name = name;
			contentBuilder.Biff2DefinedNames.Add(definedName);
		}
		public override IXlsCommand GetInstance() {
			definedName = new XlsBiff2DefinedName();
			return this;
		}
	}
}
