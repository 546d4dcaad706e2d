/*
 * Options for .dot templates: every .doc import setting is inherited unchanged, and only the
 * reported Format differs.
 */
#region Using Directives

using System.Runtime.InteropServices;
using CYMENEX.ComponentModel;

#endregion

namespace CYMENEX.IxriVik.Import {
	#region DotDocumentImporterOptions
	[ComVisible(true)]
	public class DotDocumentImporterOptions : DocDocumentImporterOptions {
		protected internal override DocumentFormat Format { get { return DocumentFormat.Dot; } }
	}
	#endregion
}
