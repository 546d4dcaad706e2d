/*
 * Sets up a scheduler grid as a read-only agenda list. Execute clears borders, headers, the
 * indicator and grid lines, and turns on previews and multi-row selection. CreateGridColumns then
 * adds time, subject, date and resource columns and groups the rows by date, with each row's
 * description shown as preview text under it. Past the border change, nothing happens unless the
 * main view is a SchedulerGridView.
 */
#region Using Directives

using CYMENEX.Utils;
using CYMENEX.XtraScheduler;
using CYMENEX.XtraScheduler.Native;
using CYMENEX.XtraScheduler.Services;
using CYMENEX.XtraScheduler.Internal;
using CYMENEX.XtraGrid;
using CYMENEX.XtraGrid.Views.Grid;
using CYMENEX.XtraGrid.Columns;

#endregion

namespace CYMENEX.XtraScheduler.Internal {
    internal class AgendaGridBuilder {
        public const string ResourceColumnCaption = "Resource";
        public const string ResourceFieldName = "ResourceText";
        public const string DateFieldName = "Date";
        public const string TimeFieldName = "Time";
        public const string SubjectFieldName = "Subject";
        public const string DescriptionFieldName = "Description";
        /// <summary>
        /// A negative visible index keeps the date column out of the visible order, so dates appear
        /// only through grouping; time, subject and resource take positions 0, 1 and 2 from left to
        /// right.
        /// </summary>
        public const int DateColumnVisibleIndex = -1;
        public const int TimeColumnVisibleIndex = 0;
        public const int SubjectColumnVisibleIndex = 1;
        public const int ResourceColumnVisibleIndex = 2;

        public AgendaGridBuilder() { }

        public void Execute(GridControl grid) {
            // The border is cleared before the type check, so it applies to a main view of any
            // type.
            grid.MainView.BorderStyle = XtraEditors.Controls.BorderStyles.NoBorder;
            SchedulerGridView gridView = grid.MainView as SchedulerGridView;
            if (gridView == null)
                return;
            gridView.FocusRectStyle = DrawFocusRectStyle.RowFullFocus;
            gridView.OptionsView.ShowGroupPanel = false;
            gridView.OptionsView.ShowColumnHeaders = false;
            gridView.OptionsView.ShowDetailButtons = false;
            gridView.OptionsView.ShowGroupExpandCollapseButtons = false;
            gridView.OptionsView.ShowIndicator = false;
            gridView.OptionsView.ShowPreviewRowLines = DefaultBoolean.True;
            gridView.OptionsView.ShowPreview = true;
            gridView.OptionsView.ShowHorizontalLines = DefaultBoolean.False;
            gridView.OptionsBehavior.AutoExpandAllGroups = true;
            gridView.OptionsBehavior.AllowFixedGroups = DefaultBoolean.True;
            // Columns are not generated from the data source, so the view shows only what
            // CreateGridColumns adds.
            gridView.OptionsBehavior.AutoPopulateColumns = false;
            gridView.OptionsBehavior.Editable = false;
            gridView.OptionsView.ColumnAutoWidth = true;
            gridView.OptionsDetail.EnableMasterViewMode = false;
            gridView.OptionsView.GroupDrawMode = GroupDrawMode.Office;
            gridView.OptionsSelection.EnableAppearanceFocusedCell = false;
            gridView.OptionsSelection.MultiSelect = true;
            gridView.OptionsView.ShowVerticalLines = DefaultBoolean.False;
            gridView.OptionsView.AutoCalcPreviewLineCount = true;
            // Skin properties are refreshed after all option changes and before the columns are
            // built.
            gridView.UpdateSkinProperties();
            CreateGridColumns(gridView);
            // With ShowPreview and AutoCalcPreviewLineCount on, this field's text is drawn under
            // each row in as many lines as it needs.
            gridView.PreviewFieldName = DescriptionFieldName;
        }

        /// <summary>
        /// Each call adds four new columns to gridView.Columns, so running it again on the same
        /// view adds a second set.
        /// </summary>
        private void CreateGridColumns(SchedulerGridView gridView) {
            GridColumn dateColumn = new GridColumn();
            dateColumn.Caption = DateFieldName;
            dateColumn.FieldName = DateFieldName;
            dateColumn.VisibleIndex = DateColumnVisibleIndex;
            GridColumn resourceColumn = new GridColumn() { Caption = ResourceColumnCaption, FieldName = ResourceFieldName, VisibleIndex = 2 };
            // Resource and time keep fixed widths, so under ColumnAutoWidth the subject column
            // takes up width changes.
            resourceColumn.OptionsColumn.FixedWidth = true;

            GridColumn timeColumn = new GridColumn();
            timeColumn.Caption = TimeFieldName;
            timeColumn.FieldName = TimeFieldName;
            timeColumn.VisibleIndex = 0;
            timeColumn.OptionsColumn.FixedWidth = true;
            GridColumn subjectColumn = new GridColumn();
            subjectColumn.Caption = SubjectFieldName;
            subjectColumn.FieldName = SubjectFieldName;
            subjectColumn.VisibleIndex = 1;

            gridView.Columns.Add(timeColumn);
            gridView.Columns.Add(subjectColumn);
            gridView.Columns.Add(dateColumn);
            gridView.Columns.Add(resourceColumn);

            // Grouping runs after the Add calls, once the date column belongs to gridView;
            // AutoExpandAllGroups keeps every date group open.
            dateColumn.Group();
        }
    }
}
