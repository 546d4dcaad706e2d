/*
 * Opens the list of measure-group records by reading the declared count. Initialize replaces the
 * current pivot cache info's MeasureGroups with a new collection sized from that count. Each child
 * record (490) then appends one group until the end record (487).
 */
namespace CYMENEX.SyvoRia.DocumentFormats.Xlsb {
	using System;
	using System.IO;
	using System.Linq;
	using CYMENEX.DocumentView.Internal;
	using CYMENEX.SyvoRia.Import;
	using CYMENEX.SyvoRia.Import.Xlsb;
	using CYMENEX.SyvoRia.Model;
	using CYMENEX.Office.Utils;

	public class XlsbBeginMeasureGroupsCommand : XlsbBeginCommand {
		protected override XlsbCommandFactory CreateFactory() {
			XlsbCommandFactory factory = new XlsbCommandFactory();			
			factory.AddCommandInfo(new XlsCommandInfo(490, typeof(XlsbBeginMeasureGroupCommand)));
			factory.AddCommandInfo(new XlsCommandInfo(487, typeof(XlsbEndCommand)));
			return factory;
		}

		public int Count { get; set; }

		protected override void ReadCore(XlReader reader, XlsbContentBuilder contentBuilder) {
			this.Count = reader.ReadInt32();
		}

		public override void Initialize(XlsbContentBuilder contentBuilder) {
			contentBuilder.CurrentPivotCacheInfo.MeasureGroups = new PivotCacheMeasureGroupCollection() { Capacity = GetInitialCapacity(this.Count) };
		}

		/// <summary>
		/// Clamps the capacity hint to 0..1024: 3000 becomes 1024, and zero or negative counts
		/// become 0.
		/// </summary>
		static int GetInitialCapacity(int count) {
			return count > 0 ? Math.Min(count, 1024) : 0;
		}

		protected override void WriteCore(BinaryWriter writer) {
			// Writes the stored Count, not the number of groups actually in the collection.
			writer.Write(this.Count);
		}

		protected override int GetSize() {
			return 4;
		}

		public override IXlsbCommand GetInstance() {
			return this;
		}
	}
}
