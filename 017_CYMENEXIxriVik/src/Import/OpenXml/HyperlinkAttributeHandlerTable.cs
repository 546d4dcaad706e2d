/*
 * A string-keyed dictionary of HyperlinkAttributeHandler values that adds nothing to Dictionary.
 */
using System.Collections.Generic;

namespace CYMENEX.IxriVik.Import.OpenXml {
	public class HyperlinkAttributeHandlerTable : Dictionary<string, HyperlinkAttributeHandler> {
	}
}
