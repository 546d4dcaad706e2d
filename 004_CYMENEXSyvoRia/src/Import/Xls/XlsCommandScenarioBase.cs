/*
 * Reads a scenario record through a command stream limited to the record's Size and turns the
 * parsed data into a Scenario on the current worksheet. Subclasses choose the reader in
 * GetScenarioReWriter. ReadCore stores the reader's result in Scenario, and ApplySheetContent then
 * consumes it.
 */
namespace CYMENEX.SyvoRia.Import.Xls
{
	using CYMENEX.SyvoRia.Utils;
	using CYMENEX.XtraExport.Xls;
	using CYMENEX.Office.Services;
	using CYMENEX.SyvoRia.Model;
	using CYMENEX.Office.Utils;
	using System.IO;
	public abstract class XlsCommandScenarioBase :XlsCommandRecordBase
	{
		/// <summary>
		/// Record type codes handed to XlsCommandStream together with Size when reading.
		/// </summary>
		private static readonly short[] typeCodes = new short[]{0x003C};

		public XlsScenarioReWriterBase Scenario { get; set; }

		#region Reading
		protected override void ReadCore(XlReader reader, XlsContentBuilder contentBuilder)
		{
			using (XlsCommandStream commandStream = new XlsCommandStream(contentBuilder, reader, typeCodes, (int)Size))
				using (BinaryReader binaryReader = new BinaryReader(commandStream))
					Scenario = GetScenarioReWriter(binaryReader, contentBuilder);
		}

		protected abstract XlsScenarioReWriterBase GetScenarioReWriter(BinaryReader reader, XlsContentBuilder contentBuilder);

		/// <summary>
		/// Left empty, so no position check runs after ReadCore.
		/// </summary>
		protected override void CheckPosition(XlReader reader, XlsContentBuilder contentBuilder, long initialPosition, long expectedPosition)
		{
		}
		#endregion

		protected override void ApplySheetContent(XlsContentBuilder contentBuilder)
		{
			// A scenario with 0 cells or more than 32 cells, such as 33, is skipped with a
			// warning. Otherwise its user, comment, hidden and locked settings and its input cells
			// are copied into a new Scenario, which is added to the collection.
			if(Scenario.NumberCells < 1 || Scenario.NumberCells > 32)
			{
				string message = string.Format("Number of Scenario records in the Worksheet is incorrect. Scenario was {0} removed", Scenario.Name);
				contentBuilder.LogMessage(LogCategory.Warning, message);
			}
			else
			{
				ScenarioCollection scenarios = contentBuilder.CurrentWorksheet.Scenarios;
				DocumentModel workbook = contentBuilder.CurrentWorksheet.Workbook;
				Scenario scenario = new Scenario(workbook, Scenario.Name);
				scenario.SetUserCore(Scenario.User);
				scenario.SetCommentCore(Scenario.Comment);
				scenario.SetHiddenCore(Scenario.IsHidden);
				scenario.SetLockedCore(Scenario.IsLocked);
				scenario.InputCells.AddRangeCore(Scenario.InputCells);
				scenarios.AddCore(scenario);
			}
		}

		#region IXlsCommand
		public override IXlsCommand GetInstance() {
			return this;
		}
		#endregion
	}
}
