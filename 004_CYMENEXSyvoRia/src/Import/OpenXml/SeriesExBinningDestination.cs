/*
 * Reads histogram binning settings into a HistogramBinning. On open it takes the intervalClosed
 * attribute, keeping the current value when the attribute is absent. It also takes the underflow
 * and overflow attributes, each either "auto" or an invariant-culture number. The binSize and
 * binCount children each store a non-negative value and switch the binning type to match.
 * Whichever of these children is read last decides the type.
 */
using System;
using System.Xml;

using CYMENEX.SyvoRia.Model;
using CYMENEX.SyvoRia.Internal;
using CYMENEX.Office;
using CYMENEX.SyvoRia.Export.OpenXml;
using System.Globalization;

namespace CYMENEX.SyvoRia.Import.OpenXml {
	#region SeriesExBinningDestination
	public class SeriesExBinningDestination : ElementDestination<SpreadsheetMLBaseImporter> {
		readonly HistogramBinning binning;
		static ElementHandlerTable<SpreadsheetMLBaseImporter> CreateElementHandlerTable() {
			ElementHandlerTable<SpreadsheetMLBaseImporter> result = new ElementHandlerTable<SpreadsheetMLBaseImporter>();
			result.Add("binSize", new ElementHandler<SpreadsheetMLBaseImporter>(OnBinSize));
			result.Add("binCount", new ElementHandler<SpreadsheetMLBaseImporter>(OnBinCount));
			return result;
		}
		static SeriesExBinningDestination GetThis(SpreadsheetMLBaseImporter importer) {
			return (SeriesExBinningDestination)importer.PeekDestination();
		}
		public SeriesExBinningDestination(SpreadsheetMLBaseImporter importer, HistogramBinning binning)
			: base(importer) {
			this.binning = binning;
		}
		protected override ElementHandlerTable<SpreadsheetMLBaseImporter> ElementHandlerTable { get { return handlerTable; } }
		static Destination OnBinSize(SpreadsheetMLBaseImporter importer, XmlReader reader) {
			CYMENEX.SyvoRia.Model.HistogramBinning binning = GetThis(importer).binning;
			// The size and the binning type are set together, so the stored type always matches
			// the value just read. A negative size goes to ThrowInvalidFile. Double.MinValue, the
			// fallback below, is negative, so it would be rejected too.
			Action<double> onValueDelegate = delegate(double size) {
				if (size < 0)
					importer.ThrowInvalidFile();
				binning.SetBinSizeCore(size);
				binning.SetBinningTypeCore((int)HistogramBinningType.BinSize);
			};
			return new DoubleValueDestination(importer, onValueDelegate, "val", Double.MinValue);
		}
		static Destination OnBinCount(SpreadsheetMLBaseImporter importer, XmlReader reader) {
			CYMENEX.SyvoRia.Model.HistogramBinning binning = GetThis(importer).binning;
			// This mirrors OnBinSize: a non-negative count is stored and the type becomes
			// BinCount. Int32.MinValue as the fallback is negative and would be rejected.
			Action<int> onValueDelegate = delegate(int count) {
				if (count < 0)
					importer.ThrowInvalidFile();
				binning.SetBinCountCore(count);
				binning.SetBinningTypeCore((int)HistogramBinningType.BinCount);
			};
			return new IntegerValueDestination(importer, onValueDelegate, "val", Int32.MinValue);
		}
		public override void ProcessElementOpen(System.Xml.XmlReader reader) {
			base.ProcessElementOpen(reader);
			// The exporter's table maps between the attribute text and the enum.
			// binning.IntervalClosed is the fallback, so an absent attribute writes back the
			// existing value.
			int intervalClosed = (int)Importer.GetWpEnumValue<HistogramIntervalClosed>(reader, "intervalClosed", RelationBasedExporter.HistogramIntervalClosedTable.Value, binning.IntervalClosed);
			binning.SetIntervalClosedCore(intervalClosed);
			// The same setter is passed for both the automatic and fixed cases. ProcessValue only
			// decides which bin-type value it receives.
			ProcessValue(reader, "underflow", binning.SetUnderflowTypeCore, binning.SetUnderflowTypeCore, binning.SetUnderflowCore);
			ProcessValue(reader, "overflow", binning.SetOverflowTypeCore, binning.SetOverflowTypeCore, binning.SetOverflowCore);
		}
		/// <summary>
		/// Empty or absent text changes nothing. "auto" sets only the Automatic type and leaves the
		/// stored value alone. Any other text must parse as a float in the invariant culture. For
		/// example, underflow="2.5" sets ExplicitValue and then the value 2.5, while "2,5" fails to
		/// parse and goes to ThrowInvalidFile.
		/// </summary>
		void ProcessValue(XmlReader reader, string tag, Action<int> setAutomatic, Action<int> setFixed, Action<double> setValue) {
			string value = Importer.ReadAttribute(reader, tag);
			if (!string.IsNullOrEmpty(value)) {
				if (value == "auto")
					setAutomatic((int)HistogramBinningBinType.Automatic);
				else {
					double doubleValue;
					if (Double.TryParse(value, NumberStyles.Float, CultureInfo.InvariantCulture, out doubleValue)) {
						setFixed((int)HistogramBinningBinType.ExplicitValue);
						setValue(doubleValue);
					}
					else
						Importer.ThrowInvalidFile();
				}
			}
		}
		static readonly ElementHandlerTable<SpreadsheetMLBaseImporter> handlerTable = CreateElementHandlerTable();
	}
	#endregion
}
