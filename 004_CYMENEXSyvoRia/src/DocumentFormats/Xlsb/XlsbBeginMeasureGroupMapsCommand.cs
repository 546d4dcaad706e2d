/*
 * Opens the list of measure-group map records by reading the declared count. Initialize gives the
 * current pivot cache info a fresh DimensionMaps collection, which the child map records (type
 * 492) then add to until the end record (489) closes the list.
 */
namespace CYMENEX.SyvoRia.DocumentFormats.Xlsb {
	using System;
	using System.IO;
	using System.Linq;
	using CYMENEX.DocumentView.Internal;
	using CYMENEX.SyvoRia.Import;
	using CYMENEX.SyvoRia.Import.Xlsb;
	using CYMENEX.Office.Utils;

	public class XlsbBeginMeasureGroupMapsCommand : XlsbBeginCommand {
		protected override XlsbCommandFactory CreateFactory() {
			XlsbCommandFactory factory = new XlsbCommandFactory();
			factory.AddCommandInfo(new XlsCommandInfo(492, typeof(XlsbBeginMeasureGroupMapCommand)));
			factory.AddCommandInfo(new XlsCommandInfo(489, typeof(XlsbEndCommand)));
			return factory;
		}

		public int Count { get; set; }

		protected override void ReadCore(XlReader reader, XlsbContentBuilder contentBuilder) {
			this.Count = reader.ReadInt32();
		}

		public override void Initialize(XlsbContentBuilder contentBuilder) {
			// Assigning a new collection drops any maps left from an earlier list.
			contentBuilder.CurrentPivotCacheInfo.DimensionMaps = new CYMENEX.SyvoRia.Model.PivotCacheDimensionMapCollection() { Capacity = GetInitialCapacity(this.Count) };
		}

		/// <summary>
		/// Clamps the capacity hint taken from the file to 0..1024. A count of 5000 yields 1024, 12
		/// stays 12, and 0 or -3 yields 0, so a large or negative count cannot reserve a huge
		/// buffer.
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
