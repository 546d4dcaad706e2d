/*
 * Holds the scenario manager record of a worksheet. ReadCore reads the scenario count, the
 * selected and shown indexes and a list of cell areas. ApplySheetContent pushes these onto the
 * worksheet's ScenarioCollection, and WriteCore writes the same fields back in the same order.
 */
namespace CYMENEX.SyvoRia.Import.Xls
{
	using CYMENEX.Office.Utils;
	using System.Collections.Generic;
	using CYMENEX.SyvoRia.Model;
	using CYMENEX.XtraExport.Xls;
	using System.IO;
	public class XlsCommandScenMan :XlsCommandBase
	{
		/// <summary>
		/// Filled by ReadAreas and cleared by GetInstance, which hands out this same object, so
		/// areas from an earlier record do not pile up.
		/// </summary>
		private readonly List<CellRangeBase> ref8UList = new List<CellRangeBase>();
		private int countScenario;
		private int zeroIndex;
		private int showIndex;
		public List<CellRangeBase> Range{ get { return ref8UList;} }

		
		public int CountScenario
		{
			get
			{
				return countScenario;
			}
			set
			{
				countScenario = value;
			}
		}

		
		public int ZeroIndex
		{
			get
			{
				return zeroIndex;
			}
			set
			{
				zeroIndex = value;
			}
		}

		
		public int ShowIndex
		{
			get
			{
				return showIndex;
			}
			set
			{
				showIndex = value;
			}
		}

		protected override void ReadCore(XlReader reader, XlsContentBuilder contentBuilder)
		{
			CountScenario			= reader.ReadUInt16();
			ZeroIndex				= reader.ReadInt16();
			ShowIndex				= reader.ReadInt16();
			// The area count is the last fixed field and sets how many Ref8U structures follow.
			int countAreas			= reader.ReadInt16();
			ReadAreas(reader, contentBuilder, countAreas);
		}
		protected virtual void ReadAreas(XlReader reader, XlsContentBuilder contentBuilder, int areasCount)
		{
			for(int i = 0; i < areasCount; i++)
			{
				CellRangeInfo rangeInfo = Ref8U.FromStream(reader).CellRangeInfo;
				ref8UList.Add(new CellRange(contentBuilder.CurrentWorksheet, rangeInfo.First, rangeInfo.Last));
			}
		}

		protected override void ApplySheetContent(XlsContentBuilder contentBuilder)
		{
			ScenarioCollection scenarios = contentBuilder.CurrentWorksheet.Scenarios;
			// An out-of-range selected index falls back to 0; a count of 3 with index 5 selects
			// scenario 0.
			scenarios.SetSelectedIndexCore(ZeroIndex < CountScenario ? ZeroIndex : 0);
			scenarios.SetShowIndexCore(ShowIndex);
			// The collection's cell range is replaced only when at least one area was read.
			if(Range.Count > 0)
				scenarios.CellRange = new CellUnion(Range);
		}

		protected override void WriteCore(BinaryWriter writer)
		{
			int rangeCount = Range.Count;
			writer.Write((ushort)CountScenario);
			writer.Write((short)ZeroIndex);
			writer.Write((short)ShowIndex);
			writer.Write((short)rangeCount);
			Ref8U ref8U = new Ref8U();
			for(int i = 0; i < rangeCount; i++)
			{
				ref8U.CellRangeInfo = new CellRangeInfo(Range[i].TopLeft, Range[i].BottomRight);
				ref8U.Write(writer);
			}
		}

		protected override short GetSize()
		{
			// Eight bytes for the four fixed 16-bit fields plus eight per area, so two areas give
			// 24.
			return (short)(8 + Range.Count * 8);
		}

		public override IXlsCommand GetInstance() {
			Range.Clear();
			return this;
		}
	}
}
