/*
 * Holds a value tied to a rectangular cell region as a node of a two-dimensional tree, with a list
 * type for groups of such entries. The region comes from the base node's coordinates and is shown
 * as a cell-reference range in the text form.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using CYMENEX.SyvoRia.Model;

#region RTree classes presr
namespace CYMENEX.SyvoRia.Utils.Trees {

    public class EntryList<T> : List<Entry<T>> {
        public EntryList() : base() { }
    }

    public class Entry<T> : Node {
        T value;

        public Entry(int columnIndex, int rowIndex, int width, int height, T value)
            : base(columnIndex, rowIndex, width, height, true) {

            this.value = value;
        }
        #region Props
        public T Value {
            get { return value; }
            set { this.value = value; }
        }
        /// <summary>
        /// A new rectangle is built on each read, so it follows later coordinate changes.
        /// </summary>
        public Rectangle Rectangle { get { return new Rectangle(ColumnIndex, RowIndex, Width, Height); } }

        #endregion
         #region Methods

        /// <summary>
        /// Copies the pattern's coordinates through the base class, then its value.
        /// </summary>
        public void ChangeCoordinateAndValue(Entry<T> pattern) {
            ChangeCoordinate(pattern);
            Value = pattern.value;
        }

        public override string ToString() {
            return $"Entry, region: {CYMENEX.SyvoRia.Model.CellReferenceParser.ToString(new CYMENEX.SyvoRia.Model.CellPosition(ColumnIndex, RowIndex))}:{CYMENEX.SyvoRia.Model.CellReferenceParser.ToString(new CYMENEX.SyvoRia.Model.CellPosition(LastColumnIndex, LastRowIndex))}, value: {value}";
        }

        /// <summary>
        /// Joins every failed check into one message, so the list holds zero or one string; Width 0
        /// plus a default value gives "EntryRTree2D&lt;T&gt; has negative or zero Width has default
        /// Value ".
        /// </summary>
        public override List<string> FullIntegrityCheck(CheckIntegrityFlags checkFlags) {
            List<string> result = new List<string>(1);
            System.Text.StringBuilder errors = new System.Text.StringBuilder();

            bool noParent = Parent == null;
            if (noParent)
                errors.Append("has null Parent ");
            if (Height <= 0)
                errors.Append("has negative or zero Height ");
            if (Width <= 0)
                errors.Append("has negative or zero Width ");
            // A value equal to default(T), such as null or 0, counts as a failure.
            if (EqualityComparer<T>.Default.Equals(value, default(T)))
                errors.Append("has default Value ");

            if (errors.Length > 0) {
                errors.Insert(0, $"EntryRTree2D<{typeof(T)}> ");
                result.Add(errors.ToString());
            }

            return result;
        }
        #endregion
   }


}
#endregion
