/*
 * Provides accessors that read and write one character property over a range of runs in a piece
 * table. A read returns the first run's value when every later run in the range matches it, and
 * the type's default otherwise. A write applies a RunPropertyModifier across the range. Value-type
 * accessors wrap their modifier to yield nullable results, and AssignCharacterPropertiesAccessor
 * copies a whole property set through CharacterPropertiesModifier.
 */
using System;
using CYMENEX.IxriVik.Model;
using CYMENEX.Utils;
using CYMENEX.Utils.Commands;
namespace CYMENEX.IxriVik.API.Native.Implementation {
	using CYMENEX.Office;

	public abstract class CharactersPropertyAccessor<T> : SmartPropertyAccessor<T> {
		readonly PieceTable pieceTable;
		readonly DocumentLogPosition from;
		readonly int length;
		/// <summary>
		/// This is called once per read and once per write; subclasses either return a stored
		/// modifier or build a new one.
		/// </summary>
		protected internal abstract RunPropertyModifier<T> CreateModifier();
		protected CharactersPropertyAccessor(PieceTable pieceTable, DocumentLogPosition from, int length) {
			Guard.ArgumentNotNull(pieceTable, "pieceTable");
			this.pieceTable = pieceTable;
			this.from = from;
			this.length = length;
		}
		protected PieceTable PieceTable { get { return pieceTable; } }
		protected internal override T CalculateValueCore() {
			// An empty or negative range has no runs to compare, so it reads as default, which is
			// null for strings and nullable types.
			if (length <= 0)
				return default(T);
			RunInfo runiInfo = pieceTable.FindRunInfo(from, length);
			// Start must be a valid index and End must be no earlier than Start; otherwise the
			// range is treated as having no runs and default is returned.
			if (runiInfo.Start.RunIndex >= new RunIndex(0) && runiInfo.End.RunIndex >= runiInfo.Start.RunIndex) {
				RunPropertyModifier<T> propertyModifier = CreateModifier();
				T val = propertyModifier.GetRunPropertyValue(pieceTable.Runs[runiInfo.Start.RunIndex]);
				// The loop stops at the first run that differs from the first run. For runs 4 to 6
				// holding true, true, false, run 6 fails the compare and the result is default,
				// which is null.
				for (RunIndex i = runiInfo.Start.RunIndex + 1; i <= runiInfo.End.RunIndex; i++) {
					T val1 = propertyModifier.GetRunPropertyValue(pieceTable.Runs[i]);
					if (!Compare(val1, val))
						return default(T);
				}
				return val;
			} else
				return default(T);
		}
		protected internal virtual bool Compare(T value, T result) {
			return value.Equals(result);
		}
		/// <summary>
		/// This returns true for any positive length, whether or not a run actually changed.
		/// </summary>
		protected internal override bool SetValueCore(T value) {
			if (length <= 0)
				return false;
			RunPropertyModifier<T> modifier = CreateModifier();
			pieceTable.ApplyCharacterFormatting(from, length, modifier, value);
			return true;
		}
	}

	/// <summary>
	/// This accessor holds one modifier and returns the same instance on every read and write.
	/// </summary>
	public class CharactersSimplePropertyAccessor<T> : CharactersPropertyAccessor<T> {
		readonly RunPropertyModifier<T> modifier;
		public CharactersSimplePropertyAccessor(PieceTable pieceTable, DocumentLogPosition from, int length, RunPropertyModifier<T> modifier)
			: base(pieceTable, from, length) {
			Guard.ArgumentNotNull(modifier, "modifier");
			this.modifier = modifier;
		}
		protected internal override RunPropertyModifier<T> CreateModifier() {
			return modifier;
		}
	}

	public abstract class CharactersValuePropertyAccessor<T> : CharactersPropertyAccessor<T?> where T : struct {
		protected internal abstract RunPropertyModifier<T> CreateModifierCore();
		protected CharactersValuePropertyAccessor(PieceTable pieceTable, DocumentLogPosition from, int length) : base(pieceTable, from, length) { }
		/// <summary>
		/// A null value does not count as a write, so it returns false without touching the runs.
		/// </summary>
		protected internal override bool SetValueCore(T? value) {
			if (!value.HasValue)
				return false;
			return base.SetValueCore(value.Value);
		}
		/// <summary>
		/// The plain modifier is wrapped in RunNullablePropertyModifier so the base class can work
		/// with T?.
		/// </summary>
		protected internal override RunPropertyModifier<T?> CreateModifier() {
			RunPropertyModifier<T> valueModifier = CreateModifierCore();
			return new RunNullablePropertyModifier<T>(valueModifier);
		}
	}

	public class CharactersSimpleValuePropertyAccessor<T> : CharactersValuePropertyAccessor<T> where T : struct {
		readonly RunPropertyModifier<T> modifier;
		public CharactersSimpleValuePropertyAccessor(PieceTable pieceTable, DocumentLogPosition from, int length, RunPropertyModifier<T> modifier)
			: base(pieceTable, from, length) {
			Guard.ArgumentNotNull(modifier, "modifier");
			this.modifier = modifier;
		}
		protected internal override RunPropertyModifier<T> CreateModifierCore() {
			return modifier;
		}
	}
	/// <summary>
	/// A new RunFontNameSmartPropertyModifier is created for every read and write instead of
	/// holding one.
	/// </summary>
	public class FontNameSmartPropertyAccessor : CharactersPropertyAccessor<string> {
		public FontNameSmartPropertyAccessor(PieceTable pieceTable, DocumentLogPosition from, int length)
			 : base(pieceTable, from, length) { }
		protected internal override RunPropertyModifier<string> CreateModifier() {
			return new RunFontNameSmartPropertyModifier();
		}
	}
	public class AssignCharacterPropertiesAccessor : PropertyAccessor<CharacterPropertiesBase> {
		readonly PieceTable pieceTable;
		readonly DocumentLogPosition from;
		readonly int length;
		public AssignCharacterPropertiesAccessor(PieceTable pieceTable, DocumentLogPosition from, int length) {
			this.pieceTable = pieceTable;
			this.from = from;
			this.length = length;
		}
		/// <summary>
		/// Reading a whole property set is not supported, so this throws.
		/// </summary>
		public override CharacterPropertiesBase GetValue() {
			throw new InvalidOperationException();
		}
		public override bool SetValue(CharacterPropertiesBase value) {
			if (length <= 0)
				return false;
			CharacterPropertiesModifier modifier = new CharacterPropertiesModifier();
			pieceTable.ApplyCharacterFormatting(from, length, modifier, value);
			// Unlike the other accessors, this one reports whether any run changed rather than
			// whether a write was attempted.
			return modifier.HasModified;
		}
		public override void ResetCache() {
		}
	}

	public class CharacterPropertiesModifier : RunPropertyModifier<CharacterPropertiesBase> {
		public bool HasModified { get; private set; }
		/// <summary>
		/// Only ModifyTextRun does work; both reads throw, and an input position is left unchanged.
		/// </summary>
		public override CharacterPropertiesBase GetInputPositionPropertyValue(InputPosition pos) {
			throw new InvalidOperationException();
		}
		public override CharacterPropertiesBase GetRunPropertyValue(TextRunBase run) {
			throw new InvalidOperationException();
		}
		public override void ModifyInputPosition(InputPosition pos, CharacterPropertiesBase value) {
		}
		public override void ModifyTextRun(TextRunBase run, RunIndex runIndex, CharacterPropertiesBase value) {
			// The final run in the piece table is skipped and leaves the flag as it was.
			if (runIndex >= new RunIndex(run.Paragraph.PieceTable.Runs.Count - 1))
				return;
			CopyCharacterPropertiesHelper helper = new CopyCharacterPropertiesHelper();
			// Collected over all runs, so the flag is set once any run changed.
			HasModified |= helper.Copy(run.CharacterProperties, value);
		}
	}
}
