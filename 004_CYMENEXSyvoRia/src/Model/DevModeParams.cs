/*
 * Reads orientation, paper size and paper dimensions from a raw DEVMODE byte buffer. Create picks
 * the layout via IsDevModeW, then copies only the members whose dmFields bits are set, leaving
 * defaults otherwise.
 */
using System;
using CYMENEX.Drawing.Printing;

namespace CYMENEX.SyvoRia.Model {
	class DevModeParams {
		const uint DM_ORIENTATION = 0x00000001;
		const uint DM_PAPERSIZE = 0x00000002;
		const uint DM_PAPERLENGTH = 0x00000004;
		const uint DM_PAPERWIDTH = 0x00000008;
		public static DevModeParams Create(byte[] devmode) {
			Utils.Guard.ArgumentNotNull(devmode, nameof(devmode));
			DevModeParams result = new DevModeParams();
			// A wide device name fills 64 bytes instead of 32, shifting every later member; in the
			// wide layout the mask sits at byte 72.
			int offset = IsDevModeW(devmode) ? 64 : 32;
			uint fields = BitConverter.ToUInt32(devmode, offset + 8);
			// Only a value of 1 means Portrait; any other value gives Landscape.
			if ((fields & DM_ORIENTATION) == DM_ORIENTATION)
				result.Orientation = (BitConverter.ToInt16(devmode, offset + 12) == 1) ? ModelPageOrientation.Portrait : ModelPageOrientation.Landscape;
			else
				result.Orientation = ModelPageOrientation.Default;
			if ((fields & DM_PAPERSIZE) == DM_PAPERSIZE) {
				short size = BitConverter.ToInt16(devmode, offset + 14);
				// Sizes of 256 or more, such as 300, become 0, the same as when the bit is unset.
				result.PaperSize = (DXPaperKind)((size >= 256) ? 0 : size); 
			}
			else
				result.PaperSize = (DXPaperKind)0; 
			if ((fields & DM_PAPERLENGTH) == DM_PAPERLENGTH)
				result.PaperLength = BitConverter.ToInt16(devmode, offset + 16);
			if ((fields & DM_PAPERWIDTH) == DM_PAPERWIDTH)
				result.PaperWidth = BitConverter.ToInt16(devmode, offset + 18);
			return result;
		}
		static bool IsDevModeW(byte[] data) {
			if (data.Length < 76)
				return false;
			short dmSpecVesion = BitConverter.ToInt16(data, 64);
			return dmSpecVesion == 0x401;
		}
		DevModeParams() {
		}
		public ModelPageOrientation Orientation { get; private set; }
		public DXPaperKind PaperSize { get; private set; }
		public int PaperLength { get; private set; }
		public int PaperWidth { get; private set; }
	}
}
