/*
 * Treats the integer operand as an offset into the data stream, reads a length-prefixed block of
 * property modifiers stored there, and traverses that block against the same container.
 */
using System;
using System.Collections.Generic;
using System.IO;
using CYMENEX.IxriVik.Import.Doc;
namespace CYMENEX.IxriVik.Import.Doc {
	#region DocCommandReadTableProperties
	public class DocCommandReadTableProperties : DocCommandIntPropertyValueBase {
		internal const short readTablePropertiesOpcode = 0x646b;
		[ThreadStatic]
		static HashSet<long> activeOffsets;
		public override short Opcode { get { return readTablePropertiesOpcode; } }
		public override ChangeActionTypes ChangeAction { get { return ChangeActionTypes.None; } }
		public override void Execute(DocPropertyContainer propertyContainer, BinaryReader dataStreamReader) {
			HashSet<long> offsets = activeOffsets ??= new HashSet<long>();
			long offset = Value;
			// An offset that is already in progress means the nested block leads back to itself,
			// so returning here stops endless recursion.
			if (!offsets.Add(offset))
				return;
			try {
				dataStreamReader.BaseStream.Seek(offset, SeekOrigin.Begin);
				int cbPrm = dataStreamReader.ReadUInt16();
				byte[] buffer = dataStreamReader.ReadBytes(cbPrm);
				DocCommandHelper.Traverse(buffer, propertyContainer, dataStreamReader);
			}
			finally {
				// Removing the offset in finally lets a later command read it again, even after an
				// exception.
				offsets.Remove(offset);
			}
		}
	}
	#endregion
}
