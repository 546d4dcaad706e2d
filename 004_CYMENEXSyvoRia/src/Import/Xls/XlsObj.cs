/*
 * Picture formats, image environments and data validation kinds for drawing objects.
 */
using System.Drawing;
using CYMENEX.SyvoRia.Services;
using CYMENEX.SyvoRia.Services.Implementation;
using CYMENEX.SyvoRia.Model;

namespace CYMENEX.SyvoRia.Import.Xls {
	#region XlsObjPictureType
	public enum XlsObjPictureType { // 0x006F
		/// <summary>
		/// Unspecified is 65535; a 16-bit field read as a signed short gives -1, which has no name.
		/// </summary>
		Unspecified = 0xFFFF,
		EnhancedMetafile = 0x0002,
		Bitmap = 0x0009,
		Native = 0x000E
	}
	#endregion
	#region XlsObjImageEnvironment
	/// <summary>
	/// There is no zero member, so default(XlsObjImageEnvironment) has no name.
	/// </summary>
	public enum XlsObjImageEnvironment { // 0x0070
		MicrosoftWindows = 0x0001,
		AppleMacintosh = 0x0002
	}
	#endregion
	#region XlsObjDataValidation
	public enum XlsObjDataValidation { // 0x0082
		None = 0x00,
		Integer = 0x01,
		Number = 0x02,
		RangeReference = 0x03,
		Formula = 0x04
	}
	#endregion
}
