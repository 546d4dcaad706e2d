/*
 * Generic undo/redo items that keep one or two cached values for a target object and exchange them
 * with the target's live values on every undo and redo. Subclasses say how to read the current
 * value, how to apply a value and how to write it. The typed bases fix the writing for bool,
 * float, and bool plus float, and for packed-value owners with byte or int payloads. Undo and redo
 * run the same swap, so the item always holds the value to apply next, and calls must alternate
 * for each swap to reverse the one before.
 */
using System.Diagnostics.CodeAnalysis;
using CYMENEX.SyvoRia.Utils;
using CYMENEX.Office.History;

namespace CYMENEX.SyvoRia.Model.History {
    /// <summary>
    /// Single-value form: the cached value starts as the constructor's value, and the first swap
    /// writes it to the target while keeping the target's prior value for the next swap.
    /// </summary>
    public abstract class SetValueHistoryItem<T, U> : HistoryItem {
        protected abstract U GetOldValue(T target);
        protected abstract void SetNewValue(T target, U value);
        protected abstract void WriteValue(IHistoryWriter writer, U value);
        protected SetValueHistoryItem(T target, U value, DocumentModel documentModel)
            : base(documentModel) {
            Target = target;
            CachedValue = value;
        }

        T Target { get; }
        U CachedValue { get; set; }
        protected override void UndoCore() {
            SwapValues();
        }
        protected override void RedoCore() {
            SwapValues();
        }
        /// <summary>
        /// The live value is read before it is overwritten, so the replaced value becomes the
        /// cached one. For example, with target 3 and cache 7, one swap leaves target 7 and cache
        /// 3, and a second swap restores target 3.
        /// </summary>
        void SwapValues() {
            U cachedValueTmp = GetOldValue(Target);
            SetNewValue(Target, CachedValue);
            CachedValue = cachedValueTmp;
        }
        #region Primitive properties
        public override object GetTargetObject() {
            return Target;
        }
        #endregion
        #region Write/read methods
        /// <summary>
        /// Writes the cached value as it stands now, after the base item's data; which of the two
        /// values that is alternates with each swap.
        /// </summary>
        public override void Write(IHistoryWriter writer) {
            base.Write(writer);
            WriteValue(writer, CachedValue);
        }
        #endregion
    }

    /// <summary>
    /// Two-value form of the same swap, in which the two values always move together as a pair.
    /// </summary>
    [SuppressMessage("Microsoft.Design", "CA1005")]
    public abstract class SetValueHistoryItem<T, U, V> : HistoryItem {
        protected abstract U GetOldValue(T target);
        protected abstract V GetOldValue2(T target);
        protected abstract void SetNewValue(T target, U value, V value2);
        protected abstract void WriteValue(IHistoryWriter writer, U value, V value2);
        protected SetValueHistoryItem(T target, U value, V value2, DocumentModel documentModel)
            : base(documentModel) {
            Target = target;
            CachedValue = value;
            CachedValue2 = value2;
        }

        T Target { get; }
        U CachedValue { get; set; }
        V CachedValue2 { get; set; }
        protected override void UndoCore() {
            SwapValues();
        }
        protected override void RedoCore() {
            SwapValues();
        }
        /// <summary>
        /// Both live values are captured before SetNewValue runs, since applying the pair first
        /// would lose the originals.
        /// </summary>
        void SwapValues() {
            U cachedValueTmp = GetOldValue(Target);
            V cachedValueTmp2 = GetOldValue2(Target);
            SetNewValue(Target, CachedValue, CachedValue2);
            CachedValue = cachedValueTmp;
            CachedValue2 = cachedValueTmp2;
        }
        #region Primitive properties
        public override object GetTargetObject() {
            return Target;
        }
        #endregion
        #region Write/read methods
        public override void Write(IHistoryWriter writer) {
            base.Write(writer);
            WriteValue(writer, CachedValue, CachedValue2);
        }
        #endregion
    }

    /// <summary>
    /// Bool specialization: only the writing is fixed here, while reading and applying the value
    /// are still left to subclasses.
    /// </summary>
    public abstract class SetBoolHistoryItem<T> : SetValueHistoryItem<T, bool> {
        protected SetBoolHistoryItem(T target, bool value, DocumentModel documentModel): base(target, value, documentModel) {
        }
        protected override void WriteValue(IHistoryWriter writer, bool value) {
            writer.Write(value);
        }
    }

    public abstract class SetFloatHistoryItem<T> : SetValueHistoryItem<T, float> {
        protected SetFloatHistoryItem(T target, float value, DocumentModel documentModel)
            : base(target, value, documentModel) {
        }
        protected override void WriteValue(IHistoryWriter writer, float value) {
            writer.Write(value);
        }
    }

    /// <summary>
    /// Writes the bool first and then the float, matching the order of the two cached values.
    /// </summary>
    public abstract class SetBoolFloatHistoryItem<T> : SetValueHistoryItem<T, bool, float> {
        protected SetBoolFloatHistoryItem(T target, bool value, float value2, DocumentModel documentModel)
            : base(target, value, value2, documentModel) {
        }
        protected override void WriteValue(IHistoryWriter writer, bool value, float value2) {
            writer.Write(value);
            writer.Write(value2);
        }
    }

    /// <summary>
    /// For objects that keep their state in a PackedValues property, reading and applying go
    /// straight through that property. The document model is taken from the owner, so the owner is
    /// dereferenced in the constructor and cannot be null.
    /// </summary>
    public abstract class SetPackedValuesHistoryItem<T> : SetValueHistoryItem<IPackedValuesOwner<T>, T> {
        protected SetPackedValuesHistoryItem(IPackedValuesOwner<T> owner, T newPackedValues)
            : base(owner, newPackedValues, owner.DocumentModel) {
        }
        protected override T GetOldValue(IPackedValuesOwner<T> target) {
            return target.PackedValues;
        }
        protected override void SetNewValue(IPackedValuesOwner<T> target, T value) {
            target.PackedValues = value;
        }
    }

    /// <summary>
    /// The byte and int packed forms differ only in which writer overload writes the value.
    /// </summary>
    public class SetBytePackedValuesHistoryItem : SetPackedValuesHistoryItem<byte> {
        public SetBytePackedValuesHistoryItem(IPackedValuesOwner<byte> owner, byte newPackedValues)
            : base(owner, newPackedValues) {
        }
        protected override void WriteValue(IHistoryWriter writer, byte value) {
            writer.Write(value);
        }
    }

    public class SetIntPackedValuesHistoryItem : SetPackedValuesHistoryItem<int> {
        public SetIntPackedValuesHistoryItem(IPackedValuesOwner<int> owner, int newPackedValues)
            : base(owner, newPackedValues) {
        }
        protected override void WriteValue(IHistoryWriter writer, int value) {
            writer.Write(value);
        }
    }
}
