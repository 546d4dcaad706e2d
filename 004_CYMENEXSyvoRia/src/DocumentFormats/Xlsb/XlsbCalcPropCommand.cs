/*
 * Reads and writes the workbook calculation-properties record: four 32-bit integers, a double and
 * a 16-bit flag word, 26 bytes in that order. ReadCore fills the private fields, and Execute
 * copies them into the document model's CalculationOptions between BeginUpdate and EndUpdate.
 * WriteCore emits the same fields in the same order and rebuilds the flag word from the booleans.
 * The public properties let export code fill the fields before writing. The stored mode integer is
 * kept raw and mapped to ModelCalculationMode only through the CalculationMode property.
 */
using System.IO;

using CYMENEX.SyvoRia.Import;
using CYMENEX.SyvoRia.Import.Xlsb;
using CYMENEX.Office.Utils;
using CYMENEX.SyvoRia.Model;

namespace CYMENEX.SyvoRia.DocumentFormats.Xlsb {
	#region XlsbCalcPropCommand
	public class XlsbCalcPropCommand : XlsbCommandBase {
		#region Fields
		int recalcId;
		int calculationMode;
		int calcCount;
		double delta;
		int userThreadCount;

		bool fullCalcOnLoad;
		bool refA1;
		bool iter;
		bool fullPrec;
		bool saveRecalc;
		bool mtrEnabled;
		bool userSetThreadCount;
		/// <summary>
		/// WriteCore writes this value in place of recalcId whenever recalcId is zero or negative.
		/// </summary>
		const int defaultRecalcId = 114210;
		#endregion
		public ModelCalculationMode CalculationMode {
			get {
				// Stored 0 maps to Manual, 2 to AutomaticExceptTables, and any other value,
				// including out-of-range ones, to Automatic.
				if (calculationMode == 0)
					return ModelCalculationMode.Manual;
				if (calculationMode == 2)
					return ModelCalculationMode.AutomaticExceptTables;
				return ModelCalculationMode.Automatic;
			}
			set {
				// Automatic and any other enum value store 1, so a raw value such as 5 read from a
				// file becomes 1 after a get and set.
				if (value == ModelCalculationMode.Manual)
					calculationMode = 0;
				else if (value == ModelCalculationMode.AutomaticExceptTables)
					calculationMode = 2;
				else
					calculationMode = 1;
			}
		}
		public int RecalcId { get { return recalcId; } set { recalcId = value; } }

		public int CalcCount { get { return calcCount; } set { calcCount = value; } }

		public double Delta { get { return delta; } set { delta = value; } }

		public int UserThreadCount { get { return userThreadCount; } set { userThreadCount = value; } }

		public bool FullCalcOnLoad { get { return fullCalcOnLoad; } set { fullCalcOnLoad = value; } }

		public bool RefA1 { get { return refA1; } set { refA1 = value; } }

		public bool Iter { get { return iter; } set { iter = value; } }

		public bool FullPrec { get { return fullPrec; } set { fullPrec = value; } }

		public bool SaveRecalc { get { return saveRecalc; } set { saveRecalc = value; } }

		public bool MTREnabled { get { return mtrEnabled; } set { mtrEnabled = value; } }

		public bool UserSetThreadCount { get { return userSetThreadCount; } set { userSetThreadCount = value; } }
		public override IXlsbCommand GetInstance() {
			return this;
		}
		protected override void ReadCore(XlReader reader, XlsbContentBuilder contentBuilder) {
			this.recalcId = (int)reader.ReadUInt32();
			this.calculationMode = (int)reader.ReadUInt32();
			this.calcCount = (int)reader.ReadUInt32();
			this.delta = reader.ReadDouble();
			this.userThreadCount = (int)reader.ReadUInt32();
			ushort flags = reader.ReadUInt16();
			// Bits are tested one at a time; bit 0x0010 is not read and is never written back.
			this.fullCalcOnLoad = (flags & 0x0001) > 0;
			this.refA1 = (flags & 0x0002) > 0;
			this.iter = (flags & 0x0004) > 0;
			// This bit is inverted: set means precision as displayed, so flags 0x0009 give
			// fullCalcOnLoad true and fullPrec false.
			this.fullPrec = (flags & 0x0008) == 0;
			this.saveRecalc = (flags & 0x0020) > 0;
			this.mtrEnabled = (flags & 0x0040) > 0;
			this.userSetThreadCount = (flags & 0x0080) > 0;
		}
		public override XlsbCommandReturnCode Execute(XlsbContentBuilder contentBuilder) {
			CalculationOptions options = contentBuilder.DocumentModel.Properties.CalculationOptions;
			options.BeginUpdate();

			options.CalculationId = recalcId;

			// Any mode named in the import options other than None is cast straight to
			// ModelCalculationMode and replaces the file's mode.
			CalculationModeOverride overrideCalculationMode = contentBuilder.Options.OverrideCalculationMode;
			if (overrideCalculationMode == CalculationModeOverride.None)
				options.CalculationMode = this.CalculationMode;
			else
				options.CalculationMode = (ModelCalculationMode)overrideCalculationMode;

			options.MaximumIterations = calcCount;
			// The thread count is applied only when both the user-set and multithreading flags are
			// on; otherwise the options keep their current count.
			if (userSetThreadCount && mtrEnabled)
				options.ThreadCount = userThreadCount;
			options.IterativeCalculationDelta = delta;
			options.FullCalculationOnLoad = fullCalcOnLoad;
			// A cleared A1 bit means the workbook uses R1C1 references.
			contentBuilder.DocumentModel.Properties.UseR1C1ReferenceStyle = !refA1;
			options.SetIterationsEnabledCore(iter);
			// fullPrec is negated again, so a set 0x0008 bit ends up enabling precision as
			// displayed.
			options.SetPrecisionAsDisplayedCore(!fullPrec);
			options.RecalculateBeforeSaving = saveRecalc;
			options.EnableMultiThreading = mtrEnabled;

			options.EndUpdate();
			return XlsbCommandReturnCode.None;
		}
		protected override void WriteCore(BinaryWriter writer) {
			// A zero or negative id is replaced by defaultRecalcId, so the record never carries a
			// non-positive id.
			if (recalcId > 0)
				writer.Write((uint)recalcId);
			else
				writer.Write((uint)defaultRecalcId);
			writer.Write((uint)calculationMode);
			writer.Write((uint)calcCount);
			writer.Write(delta);
			writer.Write((uint)userThreadCount);
			ushort flags = 0;
			if (this.fullCalcOnLoad)
				flags |= 0x0001;
			if (this.refA1)
				flags |= 0x0002;
			if (this.iter)
				flags |= 0x0004;
			// Mirrors ReadCore: the bit is set when full precision is off.
			if (!this.fullPrec)
				flags |= 0x0008;
			if (this.saveRecalc)
				flags |= 0x0020;
			if (this.mtrEnabled)
				flags |= 0x0040;
			if (this.userSetThreadCount)
				flags |= 0x0080;
			writer.Write(flags);
		}
		protected override int GetSize() {
			// 4 + 4 + 4 + 8 + 4 + 2 bytes, matching the fields WriteCore emits.
			return 26;
		}
	}
	#endregion
}
