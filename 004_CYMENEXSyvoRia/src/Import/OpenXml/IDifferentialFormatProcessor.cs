/*
 * Single-method contract for handling a DifferentialFormat passed to Process, with no value
 * returned.
 */
#region Using Directives

using CYMENEX.SyvoRia.Model;

#endregion

namespace CYMENEX.SyvoRia.Import.OpenXml
{
    #region IDifferentialFormatProcessor
    public interface IDifferentialFormatProcessor {
		void Process(DifferentialFormat format);
	}
	#endregion
}
