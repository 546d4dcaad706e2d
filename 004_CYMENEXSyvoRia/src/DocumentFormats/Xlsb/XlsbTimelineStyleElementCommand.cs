/*
 * Handles one element of a timeline style: 12 bytes holding a 4-byte reserved field, a type code
 * and a differential format index. Reading maps the code to an element type, and writing maps the
 * type back to its code. Initialize appends the element to the last timeline style in the style
 * sheet. It therefore depends on the begin-timeline-style record having already added that style.
 */
using System;
using CYMENEX.Office.Utils;
using CYMENEX.SyvoRia.Import.Xlsb;
using CYMENEX.SyvoRia.Model;
using System.IO;
namespace CYMENEX.SyvoRia.DocumentFormats.Xlsb {
	public class XlsbTimelineStyleElementCommand : XlsbCommandBase {
		public TimelineStyleElementType Type { get; set; }
		public int DifferentialFormatIndex { get; set; }

		protected override void ReadCore(XlReader reader, XlsbContentBuilder contentBuilder) {
			reader.Seek(4, SeekOrigin.Current);
			Type = GetElementType(reader.ReadInt32());
			// The index is stored as read and is not passed through any translation table.
			DifferentialFormatIndex = reader.ReadInt32();
		}

		protected override void WriteCore(BinaryWriter writer) {
			writer.Write(0);
			writer.Write(GetElementTypeCode(Type));
			writer.Write(DifferentialFormatIndex);
		}

		public override void Initialize(XlsbContentBuilder contentBuilder) {
			TimelineStyleElement newTimelineElement = new TimelineStyleElement() { Type = Type, DifferentialFormatIndex = DifferentialFormatIndex };
			TimelineStyleCollection timelineStyles = contentBuilder.DocumentModel.StyleSheet.TimelineStyles;
			// Count - 1 selects the style most recently appended by
			// XlsbBeginTimelineStyleCommand.Initialize. An empty collection gives index -1.
			contentBuilder.DocumentModel.StyleSheet.TimelineStyles[timelineStyles.Count - 1].Elements.Add(newTimelineElement);
		}

		protected override int GetSize() {
			return 12;
		}

		public override IXlsbCommand GetInstance() {
			return this;
		}

		/// <summary>
		/// Codes that are not listed, such as 0x02, fall back to SelectionLabel, so such an element
		/// is written back as 0x24.
		/// </summary>
		TimelineStyleElementType GetElementType(int code) {
			switch (code) {
				case 0x00:
					return TimelineStyleElementType.WholeTable;
				case 0x01:
					return TimelineStyleElementType.HeaderRow;
				case 0x24:
					return TimelineStyleElementType.SelectionLabel;
				case 0x25:
					return TimelineStyleElementType.TimeLevel;
				case 0x26:
					return TimelineStyleElementType.PeriodLabel1;
				case 0x27:
					return TimelineStyleElementType.PeriodLabel2;
				case 0x28:
					return TimelineStyleElementType.SelectedTimeBlock;
				case 0x29:
					return TimelineStyleElementType.UnselectedTimeBlock;
				case 0x2A:
					return TimelineStyleElementType.SelectedTimeBlockSpace;
			};
			return TimelineStyleElementType.SelectionLabel;
		}
		/// <summary>
		/// Inverse of GetElementType for the nine listed types. Any other enum value is written as
		/// 0x24, the SelectionLabel code.
		/// </summary>
		int GetElementTypeCode(TimelineStyleElementType type) {
			switch (type) {
				case TimelineStyleElementType.WholeTable:
					return 0x00;
				case TimelineStyleElementType.HeaderRow:
					return 0x01;
				case TimelineStyleElementType.SelectionLabel:
					return 0x24;
				case TimelineStyleElementType.TimeLevel:
					return 0x25;
				case TimelineStyleElementType.PeriodLabel1:
					return 0x26;
				case TimelineStyleElementType.PeriodLabel2:
					return 0x27;
				case TimelineStyleElementType.SelectedTimeBlock:
					return 0x28;
				case TimelineStyleElementType.UnselectedTimeBlock:
					return 0x29;
				case TimelineStyleElementType.SelectedTimeBlockSpace:
					return 0x2A;
			};
			return 0x24;
		}
	}
}
