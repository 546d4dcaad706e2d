/*
 * Holds one query parameter's type and two refresh flags, packed into a 16-bit word. FromStream is
 * the only way to read one, because Read is private. Write produces the same bit layout.
 */
using System;
using System.IO;
using CYMENEX.Office.Utils;
using CYMENEX.XtraExport.Xls;
using CYMENEX.SyvoRia.Model;

namespace CYMENEX.SyvoRia.Import.Xls {
	#region XlsQueryParameterInformation
	public class XlsQueryParameterInformation {
		public static XlsQueryParameterInformation FromStream(XlReader reader) {
			XlsQueryParameterInformation info = new XlsQueryParameterInformation();
			info.Read(reader);
			return info;
		}
		#region Properties
		public ConnectionParameterType Type { get; set; }
		public bool AutoRefresh { get; set; }
		public bool NeedRefresh { get; set; }
		#endregion
		void Read(XlReader reader) {
			short flags = reader.ReadInt16();
			// The low three bits give the parameter type, bit 8 AutoRefresh and bit 16
			// NeedRefresh. Example: flags 0x19 gives type 1 with both flags true.
			Type = (ConnectionParameterType)(flags & 7);
			AutoRefresh = (flags & 8) > 0;
			NeedRefresh = (flags & 16) > 0;
		}
		public void Write(BinaryWriter writer) {
			short flags = 0;
			// The type is masked to three bits here, so larger values cannot overwrite the refresh
			// flags.
			flags |= (short)((int)Type & 7);
			if (AutoRefresh) flags |= 8;
			if (NeedRefresh) flags |= 16;
			writer.Write(flags);
		}
	}
	#endregion
}
