/*
 * Binds the shared Office custom XML part implementation to ICustomXmlPart and adds no behavior of
 * its own.
 */
using CYMENEX.Spreadsheet;

namespace CYMENEX.SyvoRia.API.Native.Implementation
{
	public class NativeCustomXmlPart : CYMENEX.Office.API.Internal.NativeOfficeCustomXmlPart<ICustomXmlPart>, ICustomXmlPart
	{
		#region #Constructors (1)
		public NativeCustomXmlPart()
		{
		}
		#endregion #Constructors
	}
}
