/*
 * Reads and writes the cached value of a real-time-data topic in four encodings: an eight-byte
 * double, a one-byte error, a wide string and a one-byte boolean. Each subclass converts its
 * payload into a VariantValue. The shared Execute stores it on the builder, and the topic record's
 * Execute copies it into the topic's CachedValue.
 */
using CYMENEX.Office.Utils;
using CYMENEX.SyvoRia.Import.Xlsb;

namespace CYMENEX.SyvoRia.DocumentFormats.Xlsb {
	public class XlsbVolatileDependencyValueNumericCommand : XlsbVolatileDependencyValueCommand {
		protected override void ReadCore(XlReader reader, XlsbContentBuilder contentBuilder) {
			// The double becomes a VariantValue through conversion on assignment.
			Value = reader.ReadDouble();
		}
		protected override void WriteCore(System.IO.BinaryWriter writer) {
			writer.Write(Value.NumericValue);
		}
		protected override int GetSize() {
			return 8;
		}
	}
	public class XlsbVolatileDependencyValueErrorCommand : XlsbVolatileDependencyValueCommand {
		protected override void ReadCore(XlReader reader, XlsbContentBuilder contentBuilder) {
			Value = BErr.FromStream(reader).Error.Value;
		}
		protected override void WriteCore(System.IO.BinaryWriter writer) {
			BErr err = new BErr(Value.ErrorValue);
			err.Write(writer);
		}
		protected override int GetSize() {
			return 1;
		}
	}
	public class XlsbVolatileDependencyValueStringCommand : XlsbVolatileDependencyValueCommand {
		readonly XLWideString wideString = new XLWideString();
		XLWideString WideString {
			get {
				// The getter copies Value into the buffer on each access, so WriteCore and GetSize
				// reflect the current Value rather than what was last read.
				wideString.Value = Value.InlineTextValue;
				return wideString;
			}
		}
		protected override void ReadCore(XlReader reader, XlsbContentBuilder contentBuilder) {
			wideString.Read(reader);
			Value = wideString.Value;
		}
		protected override void WriteCore(System.IO.BinaryWriter writer) {
			WideString.Write(writer);
		}
		protected override int GetSize() {
			return WideString.Size;
		}
	}
	public class XlsbVolatileDependencyValueBooleanCommand : XlsbVolatileDependencyValueCommand {
		protected override void ReadCore(XlReader reader, XlsbContentBuilder contentBuilder) {
			// Any nonzero byte reads as true; writing emits only 0 or 1.
			Value = reader.ReadByte() != 0;
		}
		protected override void WriteCore(System.IO.BinaryWriter writer) {
			writer.Write(Value.BooleanValue ? (byte)1 : (byte)0);
		}
		protected override int GetSize() {
			return 1;
		}
	}
	public abstract class XlsbVolatileDependencyValueCommand : XlsbCommandBase {
		public override IXlsbCommand GetInstance() {
			return this;
		}
		public Model.VariantValue Value { get; set; }
		public override XlsbCommandReturnCode Execute(XlsbContentBuilder contentBuilder) {
			// A later value record in the same topic replaces an earlier one.
			contentBuilder.CurrentRtdTopicValue = Value;
			return XlsbCommandReturnCode.None;
		}
	}
}
