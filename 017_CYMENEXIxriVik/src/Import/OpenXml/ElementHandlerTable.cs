/*
 * Maps element names to the handlers that create destinations for child elements. Each destination
 * builds one such table and returns it from its ElementHandlerTable property.
 */
using System.Collections.Generic;
using CYMENEX.Office.Export.XmlUtils;
using CYMENEX.Office.Export.OpenXml;
using CYMENEX.Printing.Preview;
using CYMENEX.Utils;
using CYMENEX.IxriVik.Import.Doc;
using CYMENEX.Office.Model;
using CYMENEX.IxriVik.API.Native;
using CYMENEX.IxriVik.API.Native.Implementation;
using CYMENEX.Office;
using CYMENEX.Office.Import;
using CYMENEX.Office.Utils;
using CYMENEX.Office.Import.OpenXml;
using CYMENEX.Office.Export;
using CYMENEX.Office.Localization;
using CYMENEX.IxriVik.Model;
using CYMENEX.IxriVik.Export.OpenXml;
using CYMENEX.Printing;
using CYMENEX.Drawing;
using CYMENEX.Drawing.Imaging;
using CYMENEX.Data;
using CYMENEX.Drawing.Internal;
using CYMENEX.Office.AutoCorrect;
using CYMENEX.Office.AutoCorrect.Implementation;
using CYMENEX.Office.AutoCorrect.AutomaticFormatting;
using CYMENEX.Office.AutoCorrect.AutomaticFormatting.Implementation;

namespace CYMENEX.IxriVik.Import.OpenXml {
	public class ElementHandlerTable : Dictionary<string, ElementHandler> {
		/// <summary>
		/// A single shared instance for tables with no handlers. Because it is a mutable
		/// Dictionary, adding to it would change it for every user of Empty.
		/// </summary>
		static readonly ElementHandlerTable empty = new ElementHandlerTable();
		public static ElementHandlerTable Empty { get { return empty; } }
	}
}
