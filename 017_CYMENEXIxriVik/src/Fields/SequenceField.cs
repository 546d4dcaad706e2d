/*
 * Counts SEQ-style sequence fields that share one counter id and caches the value reached at each
 * counted field. On a cache miss, UpdateCounter walks the piece table's fields from just after the
 * last cached field up to the requested one. It parses each field's code and lets only
 * SequenceFields with the same Id change the value, either by resetting it or by incrementing it.
 * Because values are only ever appended, fields must be requested in document order once they are
 * past the cached ones.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using CYMENEX.IxriVik.Model;
using CYMENEX.Utils;
namespace CYMENEX.IxriVik.Fields {
	public class SequentialCounterItem {
		readonly Field field;
		readonly int value;
		public SequentialCounterItem(Field field, int value) {
			this.field = field;
			this.value = value;
		}
		public Field Field { get { return field; } }
		public int Value { get { return value; } }
	}
	public class SequentialFieldCounter {
		readonly string id;
		readonly List<SequentialCounterItem> values = new List<SequentialCounterItem>();
		public SequentialFieldCounter(string id) {
			this.id = id;
		}
		public string Id { get { return id; } }
		protected internal virtual int CalculateValue(Field field, PieceTable pieceTable) {
			// Searches the cached items in reverse order for this exact field and returns its
			// stored value on a hit.
			int index = Algorithms.BinarySearchReverseOrder<SequentialCounterItem, SequentialCounterItemAndFieldComparable>(values, new SequentialCounterItemAndFieldComparable(field));
			if(index >= 0)
				return values[index].Value;
			return UpdateCounter(field, pieceTable);
		}
		protected internal virtual int UpdateCounter(Field field, PieceTable pieceTable) {
			int fieldIndex;
			int value;
			if (values.Count > 0) {
				// The debug assert requires the new field to start after the last cached field.
				Debug.Assert(field.Code.Start > values[values.Count - 1].Field.Code.Start);
				fieldIndex = values[values.Count - 1].Field.Index;
				value = values[values.Count - 1].Value;
			}
			else {
				fieldIndex = -1;
				value = 0;
			}
			int stopIndex = field.Index;
			// For example, with the cache ending at field index 4 with value 2, asking for field 7
			// scans fields 5, 6 and 7 starting from 2.
			for (int i = fieldIndex + 1; i <= stopIndex; i++)
				value = UpdateCounterCore(pieceTable.Fields[i], value, pieceTable);
			return value;
		}
		protected internal virtual int UpdateCounterCore(Field field, int value, PieceTable pieceTable) {
			DocumentFieldIterator iterator = new DocumentFieldIterator(pieceTable, field);
			FieldScanner scanner = new FieldScanner(iterator, pieceTable);
			Token token = scanner.Scan();
			// A field whose code starts with an equals token is a formula, so it never changes the
			// counter.
			if(token.ActualKind == TokenKind.OpEQ || token.ActualKind == TokenKind.Eq)
				return value;
			SequenceField sequenceField = FieldCalculatorService.CreateField(token.Value) as SequenceField;
			if(sequenceField == null)
				return value;
			InstructionCollection instructions = FieldCalculatorService.ParseInstructions(scanner, sequenceField);
			sequenceField.Initialize(pieceTable, instructions);
			// Sequence fields with another Id pass the value through unchanged and are not cached.
			if(sequenceField.Id != Id)
				return value;
			// int.MinValue marks that no new value was given; a given value takes precedence over
			// incrementing.
			if(sequenceField.NewCounterValue != int.MinValue)
				value = sequenceField.NewCounterValue;
			else if(sequenceField.IncrementCounter)
				value++;
			values.Add(new SequentialCounterItem(field, value));
			return value;
		}
	}
}
