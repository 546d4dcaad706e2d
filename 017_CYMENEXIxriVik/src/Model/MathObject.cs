/*
 * Represents math content in a document as objects covering a range of runs in a piece table. It
 * also maps each kind of math change to the document actions that change triggers. MathObject
 * holds the run range, index, parent and formatting, and defines equality from the object's type
 * and run range. OMathPara adds a justification and Accent adds an accent character, and each
 * folds its field into equality, hashing and copying. A copy is created in the copy manager's
 * target piece table, filled by the CopyCore chain from the most derived class down, then passed
 * to the copy manager.
 */
using System;
using System.Collections.Generic;
using CYMENEX.Office.Localization;
using CYMENEX.Utils;
using CYMENEX.Office.Utils;

namespace CYMENEX.IxriVik.Model {
    public static class MathObjectChangeActionsCalculator {
        /// <summary>
        /// Built once, when the class is first used.
        /// </summary>
        static readonly MathObjectChangeActionsTable table = CreateMathObjectChangeActionsTable();

        static MathObjectChangeActionsTable CreateMathObjectChangeActionsTable() {
            MathObjectChangeActionsTable result = new MathObjectChangeActionsTable();
            result.Add(MathObjectChangeType.None, DocumentModelChangeActions.None);
            // A view change only redraws and raises content changed. Every listed change other
            // than None and View also resets the primary, secondary and selection layouts and the
            // ruler.
            result.Add(MathObjectChangeType.View, DocumentModelChangeActions.Redraw | DocumentModelChangeActions.RaiseContentChanged);
            result.Add(MathObjectChangeType.DisplayType, DocumentModelChangeActions.Redraw | DocumentModelChangeActions.ResetPrimaryLayout | DocumentModelChangeActions.ResetSecondaryLayout | DocumentModelChangeActions.ResetSelectionLayout | DocumentModelChangeActions.ResetRuler);
            result.Add(MathObjectChangeType.Justification, DocumentModelChangeActions.Redraw | DocumentModelChangeActions.ResetPrimaryLayout | DocumentModelChangeActions.ResetSecondaryLayout | DocumentModelChangeActions.ResetSelectionLayout | DocumentModelChangeActions.ResetRuler);
            result.Add(MathObjectChangeType.Position, DocumentModelChangeActions.Redraw | DocumentModelChangeActions.ResetPrimaryLayout | DocumentModelChangeActions.ResetSecondaryLayout | DocumentModelChangeActions.ResetSelectionLayout | DocumentModelChangeActions.ResetRuler);
            result.Add(MathObjectChangeType.Size, DocumentModelChangeActions.Redraw | DocumentModelChangeActions.ResetPrimaryLayout | DocumentModelChangeActions.ResetSecondaryLayout | DocumentModelChangeActions.ResetSelectionLayout | DocumentModelChangeActions.ResetRuler);
            result.Add(MathObjectChangeType.Split, DocumentModelChangeActions.Redraw | DocumentModelChangeActions.ResetPrimaryLayout | DocumentModelChangeActions.ResetSecondaryLayout | DocumentModelChangeActions.ResetSelectionLayout | DocumentModelChangeActions.ResetRuler);
            result.Add(MathObjectChangeType.Join, DocumentModelChangeActions.Redraw | DocumentModelChangeActions.ResetPrimaryLayout | DocumentModelChangeActions.ResetSecondaryLayout | DocumentModelChangeActions.ResetSelectionLayout | DocumentModelChangeActions.ResetRuler);
            return result;
        }

        class MathObjectChangeActionsTable : Dictionary<MathObjectChangeType, DocumentModelChangeActions> {
        }

        /// <summary>
        /// Uses the dictionary indexer, so a change type missing from the table throws
        /// KeyNotFoundException.
        /// </summary>
        public static DocumentModelChangeActions CalculateChangeActions(MathObjectChangeType changeType) {
            return table[changeType];
        }
    }

    /// <summary>
    /// Base class of math objects. Run indexes start as RunIndex.DontCare and Index as -1 until
    /// they are assigned.
    /// </summary>
    public abstract class MathObject : IMathObject {
        #region Fields
        readonly PieceTable pieceTable;
        MathObject parent;
        #endregion

        protected MathObject(PieceTable pieceTable) {
            this.pieceTable = pieceTable;
        }

        #region Properties
        public RunIndex StartRunIndex { get { return startRunIndex; } internal set { startRunIndex = value; } }
        public RunIndex EndRunIndex { get { return endRunIndex; } internal set { endRunIndex = value; } }
        public int Index { get { return index; } set { index = value; } }
        public MathObject Parent { get { return parent; } set { parent = value; } }
        public CharacterFormattingBase CharacterFormatting { get; set; }
        public PieceTable PieceTable { get { return pieceTable; } }
        #endregion

        public abstract MathObjectType MathObjectType { get; }
        public abstract void Accept(IMathObjectVisitor visitor);
        /// <summary>
        /// Raises a failure through Exceptions.ThrowInvalidOperationException with the
        /// justification-failed message. Among the types here, only OMathPara overrides it to store
        /// the value.
        /// </summary>
        public virtual void ChangeJustification(MathParagraphJustification justification) {
            Exceptions.ThrowInvalidOperationException(OfficeStringId.Math_JustificationChangingFailed);
        }

        #region GetHashCode/Equals 
        /// <summary>
        /// Null or a non-MathObject is unequal, and the same reference is equal. Otherwise
        /// EqualsCore decides. Parent, Index and CharacterFormatting never take part.
        /// </summary>
        public override bool Equals(object obj) {
            MathObject other = obj as MathObject;
            if (other == null)
                return false;
            if (obj == this)
                return true;
            return EqualsCore(other);
        }
        protected virtual bool EqualsCore(MathObject mathObject) {
            if (mathObject == null)
                return false;
            return mathObject.MathObjectType == this.MathObjectType && StartRunIndex == mathObject.StartRunIndex && EndRunIndex == mathObject.EndRunIndex;
        }

        /// <summary>
        /// Hashes only the run range, which equal objects share, so it stays consistent with
        /// EqualsCore. Subclasses mix in their own fields.
        /// </summary>
        public override int GetHashCode() {
            return HashCodeHelper.CalculateGeneric(StartRunIndex, EndRunIndex);
        }
        #endregion

        public abstract MathObject Copy(DocumentModelCopyManager copyManager);
        /// <summary>
        /// Subclasses set their fields on the new object first, then call this base method. It
        /// hands the filled object to the copy manager and returns it.
        /// </summary>
        protected virtual MathObject CopyCore(DocumentModelCopyManager copyManager, MathObject mathObject) {
            copyManager.CopyMathObject(mathObject);
            return mathObject;
        }

        RunIndex startRunIndex = RunIndex.DontCare;
        RunIndex endRunIndex = RunIndex.DontCare;
        int index = -1;
        /// <summary>
        /// Moves both run indexes together. If the start would fall below zero, the object is left
        /// unchanged. With start 5 and end 8, an offset of -3 gives 2 and 5, while -6 leaves 5 and
        /// 8.
        /// </summary>
        internal void ShiftRunIndexes(int offset) {
            if (startRunIndex + offset < RunIndex.Zero)
                return;
            startRunIndex += offset;
            endRunIndex += offset;
        }
    }

    public class OMath : MathObject {
        public OMath(PieceTable pieceTable) : base(pieceTable) {
        }

        #region Properties
        public override MathObjectType MathObjectType { get { return MathObjectType.OMath; } }
        #endregion

        #region Methods
        public override void Accept(IMathObjectVisitor visitor) {
            visitor.Visit(this);
        }
        public override MathObject Copy(DocumentModelCopyManager copyManager) {
            return CopyCore(copyManager, new OMath(copyManager.TargetPieceTable));
        }
        #endregion
    }

    public class OMathPara : MathObject {
        public OMathPara(PieceTable pieceTable) : base(pieceTable) {
            // A new math paragraph takes the document's default math paragraph justification.
            this.Justification = pieceTable.DocumentModel.MathSettings.DefaultParagraphJustification;
        }

        #region Properties
        public override MathObjectType MathObjectType { get { return MathObjectType.OMathPara; } }
        public MathParagraphJustification Justification { get; set; }
        #endregion

        #region Methods
        public override void Accept(IMathObjectVisitor visitor) {
            visitor.Visit(this);
        }

        public override void ChangeJustification(MathParagraphJustification justification) {
            this.Justification = justification;
        }

        public override MathObject Copy(DocumentModelCopyManager copyManager) {
            return CopyCore(copyManager, new OMathPara(copyManager.TargetPieceTable));
        }
        protected override MathObject CopyCore(DocumentModelCopyManager copyManager, MathObject mathObject) {
            OMathPara current = (OMathPara)mathObject;
            current.Justification = Justification;
            return base.CopyCore(copyManager, current);
        }

        public override int GetHashCode() {
            return HashCodeHelper.CalculateGeneric(base.GetHashCode(), Justification);
        }
        /// <summary>
        /// For a non-OMathPara argument, other is null, base.EqualsCore(null) returns false, and
        /// the &amp;&amp; stops before other.Justification is read.
        /// </summary>
        protected override bool EqualsCore(MathObject mathObject) {
            OMathPara other = mathObject as OMathPara;
            return base.EqualsCore(other) && other.Justification == Justification;
        }
        #endregion
    }
    
    public class Accent : MathObject {
        public Accent(PieceTable pieceTable) : base(pieceTable) {
        }

        public override MathObjectType MathObjectType { get { return MathObjectType.Accent; } }
        /// <summary>
        /// Null means no accent character; two nulls compare equal in EqualsCore.
        /// </summary>
        public char? Character { get; set; }

        #region Methods
        public override void Accept(IMathObjectVisitor visitor) {
            visitor.Visit(this);
        }
        public override MathObject Copy(DocumentModelCopyManager copyManager) {
            return CopyCore(copyManager, new Accent(copyManager.TargetPieceTable));
        }
        protected override MathObject CopyCore(DocumentModelCopyManager copyManager, MathObject mathObject) {
            Accent current = (Accent)mathObject;
            current.Character = this.Character;
            return base.CopyCore(copyManager, current);
        }
        public override int GetHashCode() {
            return HashCodeHelper.CalculateGeneric(base.GetHashCode(), Character);
        }
        protected override bool EqualsCore(MathObject mathObject) {
            Accent other = mathObject as Accent;
            return base.EqualsCore(other) && other.Character == Character;
        }
        #endregion
    }
}
