/*
 * Base for client-anchor drawing records, fixing their header to type code 0xF010 with version and
 * instance both zero.
 */
using CYMENEX.Office.Utils;

namespace CYMENEX.SyvoRia.Import.Xls {
	public abstract class OfficeArtClientAnchorBase : OfficeDrawingPartBase {
		public override int HeaderInstanceInfo { get { return 0x0000; } }
		public override int HeaderTypeCode { get { return 0xF010; } }
		public override int HeaderVersion { get { return 0x0000; } }
		protected OfficeArtClientAnchorBase() {
		}
	}
}
