/*
 * Reads a scenario record by handing its stream to XlsScenarioReWriter for the current worksheet;
 * the base class applies the result.
 */
namespace CYMENEX.SyvoRia.Import.Xls
{
	using System.IO;
	public class XlsCommandScenario :XlsCommandScenarioBase
	{
		protected override XlsScenarioReWriterBase GetScenarioReWriter(BinaryReader reader, XlsContentBuilder contentBuilder)
		{
			return XlsScenarioReWriter.FromStream(reader, contentBuilder.CurrentWorksheet);
		}
	}
}
