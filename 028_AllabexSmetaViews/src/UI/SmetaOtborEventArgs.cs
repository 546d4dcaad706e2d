/*
 * Event data with only settable properties and no constructor. It holds several int links with
 * Last counterparts, mode and code strings, the AllLoad, LoadDict and LoadSchemaDict flags, a
 * nested ReportOtborEventArgs and an OrderedDictionary. Nothing here ties the Last values to the
 * current ones.
 */
using System;
using System.Collections.Specialized;

namespace Allabex.Smeta.Views.UI
{
	public class SmetaOtborEventArgs : EventArgs
	{
		public int OborotVedLink { get; set; }
		public int LastOborotVedLink { get; set; }
		public int FilterLink { get; set; }
		public string StartMacrosMode { get; set; }
		public string Comment { get; set; }
		public string ObjPrint { get; set; }
		public string ViewCode { get; set; }
		public bool AllLoad { get; set; }
		public bool LoadDict { get; set; }
		public bool LoadSchemaDict { get; set; }
		public string TypeFieldNastr { get; set; }
		public int LastLinkOtbor { get; set; }
		public int LinkOtbor { get; set; }
		public string ModeDictOrNastr { get; set; }
		public ReportOtborEventArgs ReportEventArgs { get; set; }

		public OrderedDictionary OrderedDictionary { get; set; }
	}
}
