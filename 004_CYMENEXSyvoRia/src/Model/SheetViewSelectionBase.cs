/*
 * Holds the selection state shared by sheet views: an ordered list of selected drawing indexes and
 * the container that drawing objects are addressed in, which starts as the sheet. Adding, removing
 * and toggling raise SelectionChanged after the list changes. Clearing, Reset, CopyFrom and
 * RestoreDrawingContainer change state silently. Subclasses decide through SelectedChart which
 * selection counts as a chart.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using CYMENEX.Office;
using CYMENEX.Office.Core;
using CYMENEX.Utils;
using System.Linq;
using CYMENEX.SyvoRia.ConditionalFormatting;
using CYMENEX.SyvoRia.Layout.Engine;
using CYMENEX.Export.Xl;
using CYMENEX.Import.Xls;

namespace CYMENEX.SyvoRia.Model {
    public abstract class SheetViewSelectionBase : ISupportsResetState, ISupportsCopyFrom<SheetViewSelectionBase> {
        readonly InternalSheetBase sheet;
        /// <summary>
        /// Duplicates are not rejected, so adding the same index twice stores it twice.
        /// </summary>
        readonly List<int> selectedDrawingIndexes;

        protected SheetViewSelectionBase(InternalSheetBase sheet) {
            Guard.ArgumentNotNull(sheet, nameof(sheet));
            this.sheet = sheet;
            this.selectedDrawingIndexes = new List<int>();
            // The sheet is the default container, and IsDefaultContainer and IsDefaultState
            // compare against it by reference.
            this.CurrentContainer = sheet;
        }

        protected InternalSheetBase Sheet { [DebuggerStepThrough]get { return sheet; } }

        /// <summary>
        /// Returns the live list, so callers who change it directly raise no event.
        /// </summary>
        public List<int> SelectedDrawingIndexes { [DebuggerStepThrough]get { return selectedDrawingIndexes; } }
        public bool IsDrawingSelected { get { return SelectedDrawingIndexes.Count > 0; } }
        public bool IsChartSelected { get { return SelectedChart != null; } }
        public bool IsDrawingMultiSelection { get { return SelectedDrawingIndexes.Count > 1; } }

        public IDrawingObjectsContainer CurrentContainer { get; private set; }

        /// <summary>
        /// Raises exactly one event, because clearing is silent and only the add raises.
        /// </summary>
        public void SetSelectedDrawingIndex(int index) {
            ClearDrawingSelection();
            AddSelectedDrawingIndex(index);
        }

        public void ClearDrawingSelection() {
            this.selectedDrawingIndexes.Clear();
        }

        public virtual void AddSelectedDrawingIndex(int index) {
            this.selectedDrawingIndexes.Add(index);
            RaiseSelectionChanged();
        }

        public void RemoveSelectedDrawingIndex(int index) {
            // List.Remove drops only the first match and does nothing if the index is absent, yet
            // the event is still raised.
            this.selectedDrawingIndexes.Remove(index);
            RaiseSelectionChanged();
        }

        /// <summary>
        /// Starting from [2, 5], toggling 5 gives [2], while toggling 7 gives [2, 5, 7].
        /// </summary>
        public void ToggleDrawingSelection(int index) {
            if (SelectedDrawingIndexes.Contains(index))
                RemoveSelectedDrawingIndex(index);
            else
                AddSelectedDrawingIndex(index);
        }

        public void SetDrawingContainer(IDrawingObjectsContainer container) {
            if (!Object.ReferenceEquals(this.CurrentContainer, container))
                this.CurrentContainer = container;
        }

        /// <summary>
        /// Leaves a nested container and returns to the sheet. If the container is itself a drawing
        /// object at index 4, the selection becomes [4]. Otherwise the selection is kept.
        /// </summary>
        protected internal void RestoreDrawingContainer() {
            if (this.IsDefaultContainer)
                return;
            IDrawingObject drawingObject = this.CurrentContainer as IDrawingObject;
            if (drawingObject != null) {
                ClearDrawingSelection();
                this.selectedDrawingIndexes.Add(drawingObject.IndexInCollection);
            }
            this.CurrentContainer = this.sheet;
        }

        protected internal void ResetDrawingContainer() {
            if (!IsDefaultContainer)
                this.CurrentContainer = this.sheet;
        }

        protected internal bool IsDefaultContainer { get { return Object.ReferenceEquals(this.CurrentContainer, this.sheet); } }

        public abstract IChartBase SelectedChart { get; }

        event EventHandler onSelectionChanged;
        internal event EventHandler SelectionChanged { add { this.onSelectionChanged += value;  } remove { this.onSelectionChanged -= value; } }

        protected internal virtual void RaiseSelectionChanged() {
            // The null check avoids invoking an event that has no subscribers.
            if (this.onSelectionChanged != null)
               this.onSelectionChanged(this, EventArgs.Empty);
        }
        
        #region ISupportsResetState implementation
        public virtual void Reset() {
            this.SelectedDrawingIndexes.Clear();
            ResetDrawingContainer();
        }

        public virtual bool IsDefaultState() {
            return SelectedDrawingIndexes.Count == 0 && Object.ReferenceEquals(CurrentContainer, this.sheet);
        }
        #endregion

        /// <summary>
        /// Copies only the indexes. CurrentContainer stays as it is, and no event is raised.
        /// </summary>
        public void CopyFrom(SheetViewSelectionBase value) {
            SelectedDrawingIndexes.Clear();
            SelectedDrawingIndexes.AddRange(value.SelectedDrawingIndexes);
        }
    }
}
