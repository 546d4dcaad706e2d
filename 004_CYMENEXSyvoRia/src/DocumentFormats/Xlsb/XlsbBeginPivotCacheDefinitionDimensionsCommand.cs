/*
 * Opens the dimension list of a pivot cache definition by reading the declared count. Initialize
 * replaces the current pivot cache info's Dimensions with a new collection sized from that count.
 * Each child dimension record (275) appends to it until the end record (274).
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

	public class XlsbBeginPivotCacheDefinitionDimensionsCommand : XlsbBeginCommand {
		
		protected override XlsbCommandFactory CreateFactory() {
			XlsbCommandFactory factory = new XlsbCommandFactory();
			factory.AddCommandInfo(new XlsCommandInfo(275, typeof(XlsbBeginPivotCacheDefinitionDimensionCommand)));
			factory.AddCommandInfo(new XlsCommandInfo(274, typeof(XlsbEndCommand)));
			return factory;
		}

		public int Count { get; set; }

		protected override void ReadCore(XlReader reader, XlsbContentBuilder contentBuilder) {
			this.Count = reader.ReadInt32();
		}

		public override void Initialize(XlsbContentBuilder contentBuilder) {
			contentBuilder.CurrentPivotCacheInfo.Dimensions = new PivotCacheDimensionCollection(GetInitialCapacity(this.Count));
		}

		/// <summary>
		/// Clamps the size hint to 0..1024: 10 stays 10, 2000 becomes 1024, and 0 or a negative
		/// count becomes 0.
		/// </summary>
		static int GetInitialCapacity(int count) {
			return count > 0 ? Math.Min(count, 1024) : 0;
		}

		protected override void WriteCore(BinaryWriter writer) {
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
