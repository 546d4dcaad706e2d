/*
 * Lets the user pick database server objects (stored procedures, functions, views, triggers) on
 * four tabs, each holding a checkbox grid, and give the selection a name. Each tab's list is
 * loaded the first time that tab is shown: TabSelected fogs an overlay and asks the owning
 * SmetaBuilderView for the list, passing this form. BindServerList then fills the grid, marks the
 * tab as loaded and removes the overlay. A saved selection arrives as '#'-joined names in the
 * constructor and is applied to each grid as it loads. On OK, ValidateThis blocks closing without
 * a name or a selection, and GetFileInfo packs the checked names into a new SubFilesInfo.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using Infragistics.Win;
using Infragistics.Win.UltraWinGrid;
using Allabex.Core.DomainObjects.Settings;
using Allabex.Core.Views.Abstract.Frame;
using Allabex.Core.WinViews.Abstract.HostForm;
using Allabex.Core.WinViews.Abstract.WinHostContainer;
using Allabex.Core.WinViews.Controls;
using Allabex.Core.WinViews.KSControls;
using Allabex.Core.WinViews.Utils;
using Allabex.Smeta.DomainObjects;
using Allabex.Smeta.WinViews.UI;
using Allabex.Smeta.WinViews.Utils;
using Allabex.Utilities;
using Infragistics.Win.UltraWinTabControl;
using Infragistics.Win.UltraWinToolbars;

namespace Allabex.Smeta.WinViews.Forms
{
    public partial class FormBuilderScript : Form
    {
        private readonly Infragistics.Win.ToolTip m_tooltip;
        private readonly WinHostContainer m_hostContainer;

        /// <summary>
        /// Reaches the builder view two owner levels up: this form's owner is itself owned by a
        /// HostForm whose host container nests a SmetaBuilderView. The casts fail if the form is
        /// opened under any other owner chain.
        /// </summary>
        private SmetaBuilderView GetOwner()
        {
            return (SmetaBuilderView)((HostForm)Owner.Owner).HostContainer.NestedForm;
        }

        /// <summary>
        /// Names from a saved selection. It stays null unless the form was built from a group-type
        /// SubFilesInfo, and BindServerList replaces it with what SetCheckedRows returns.
        /// </summary>
        private List<string> CheckedItems { get; set; }

        public FormBuilderScript()
        {
            InitializeComponent();

            ShowInTaskbar = false;
            FormBorderStyle = FormBorderStyle.SizableToolWindow;

            ksGrid21.Configure(GridSettingsMask.ThisGridLayout);
            ksGrid22.Configure(GridSettingsMask.ThisGridLayout);
            ksGrid23.Configure(GridSettingsMask.ThisGridLayout);
            ksGrid24.Configure(GridSettingsMask.ThisGridLayout);

            ButtonOK.DialogResult = DialogResult.OK;
            ButtonCancel.DialogResult = DialogResult.Cancel;
            AcceptButton = ButtonOK;
            CancelButton = ButtonCancel;

            // A busy overlay placed over the panel while a list is fetched. It is brought to the
            // front and sent to the back rather than created per load.
            m_hostContainer = new WinHostContainer(FrameType.Server)
            {
                Dock = DockStyle.Fill
            };
            ksPanel1.Controls.Add(m_hostContainer);

            
            this.SetPlatformSpecificFont();
            this.ScaleForm();
            this.LoadProfile(Name);
        }

        public FormBuilderScript(SubFilesInfo fileInfo, Infragistics.Win.ToolTip tooltip)
            :this()
        {
            m_tooltip = tooltip;
            // Only a group-type script carries a saved selection. Any other type, or null, leaves
            // the name empty and CheckedItems null.
            if (fileInfo == null || fileInfo.Type != ScriptType.Froup)
                return;

            // For example, "sp_a#fn_b" yields two names. An empty ScriptText yields one empty
            // entry, so Count is then 1.
            CheckedItems = fileInfo.ScriptText.Split('#').ToList();
            ultraTextEditor1.Text = fileInfo.Text;
        }

        /// <summary>
        /// Returns the first KSGrid2 on the tab's page, or null if the page has none.
        /// </summary>
        private KSGrid2 GetGrid(UltraTab tab)
        {
            return tab.TabPage.Controls.OfType<KSGrid2>().FirstOrDefault();
        }

        /// <summary>
        /// The handler is attached only after showing. The tab active at start is loaded by a
        /// direct call instead.
        /// </summary>
        protected override void OnShown(EventArgs e)
        {
            base.OnShown(e);
            ultraTabControl1.SelectedTabChanged += tabControl_SelectedTabChanged;
            TabSelected(ultraTabControl1.ActiveTab);
        }

        private void tabControl_SelectedTabChanged(object sender, SelectedTabChangedEventArgs e)
        {
            TabSelected(e.Tab);
        }


        /// <summary>
        /// BindServerList sets Tag, so a tab already loaded is skipped and is never fetched again.
        /// Tab indexes must follow the designer order; any other index leaves None and nothing is
        /// fetched.
        /// </summary>
        private void TabSelected(UltraTab tab)
        {
            if (tab == null || tab.Tag != null)
                return;

            var grid = GetGrid(tab);
            if (grid == null)
                return;

            var serverObjectType = ServerObjectType.None;
            switch (tab.Index)
            {
                case 0:
                    serverObjectType = ServerObjectType.StoredProcedure;
                    break;
                case 1:
                    serverObjectType = ServerObjectType.Function;
                    break;
                case 2:
                    serverObjectType = ServerObjectType.View;
                    break;
                case 3:
                    serverObjectType = ServerObjectType.Trigger;
                    break;
            }

            if (serverObjectType == ServerObjectType.None)
                return;
            var builder = GetOwner();

            // The overlay stays fogged and animated until BindServerList reverses these steps.
            m_hostContainer.BringToFront();
            m_hostContainer.Show();
            m_hostContainer.Fog();
            m_hostContainer.StartAnimation();

            builder.GetServerObjectsList(serverObjectType, this);
        }

        /// <summary>
        /// Only an OK close is validated. Resetting DialogResult to None and cancelling keeps the
        /// dialog open for correction.
        /// </summary>
        protected override void OnFormClosing(FormClosingEventArgs e)
        {
            if (DialogResult == DialogResult.OK)
            {
                if (!ValidateThis())
                {
                    DialogResult = DialogResult.None;
                    e.Cancel = true;
                }
            }
            base.OnFormClosing(e);
        }

        private bool ValidateThis()
        {
            if (string.IsNullOrEmpty(ultraTextEditor1.Text.Trim()))
            {
                ultraTextEditor1.ShowError("Введите название", m_tooltip);
                return false;
            }

            // UpdateData commits a pending cell edit so a checkbox just clicked is counted. Tabs
            // never opened have no DataSource and are skipped.
            var cnt = 0;
            foreach (var tab in ultraTabControl1.Tabs)
            {
                var grid = GetGrid(tab);
                if (grid != null && grid.UltraGrid.DataSource != null)
                {
                    grid.UltraGrid.UpdateData();
                    var table = ((DataTable)grid.UltraGrid.DataSource);
                    cnt += table.Select("CHECKED = 1").Length;
                }
            }

            // A non-empty saved selection still passes when no loaded grid has a checked row,
            // since those names may belong to tabs not yet opened.
            if (cnt == 0)
            {
                if (CheckedItems == null || CheckedItems.Count == 0)
                {
                    ultraTabControl1.ShowError("Не выбрано ни одного объекта", m_tooltip);
                    return false;
                }
            }

            return true;
        }

        protected override void OnFormClosed(FormClosedEventArgs e)
        {
            ultraTabControl1.SelectedTabChanged -= tabControl_SelectedTabChanged;
            this.SaveProfile(Name);
            base.OnFormClosed(e);
        }

        /// <summary>
        /// Maps the type to the same tab index TabSelected used; an unmatched type falls to tab 0.
        /// The first table of the data set is bound as the grid's source.
        /// </summary>
        public void BindServerList(DataSet dataSet, ServerObjectType serverObjectType)
        {
            var tabIndex = 0;
            switch (serverObjectType)
            {
                case ServerObjectType.StoredProcedure:
                    tabIndex = 0;
                    break;
                case ServerObjectType.Function:
                    tabIndex = 1;
                    break;
                case ServerObjectType.View:
                    tabIndex = 2;
                    break;
                case ServerObjectType.Trigger:
                    tabIndex = 3;
                    break;
            }
            var tab = ultraTabControl1.Tabs[tabIndex];
            tab.Tag = true;

            var grid = GetGrid(tab);
            if (grid != null)
            {
                grid.UltraGrid.DataSource = dataSet.Tables[0];

                grid.UltraGrid.ApplyVisualSchema(new Dictionary<string, string> { { "CHECKED", "~CHK_M" }, { "NAME", "Название" } });
                grid.UltraGrid.SetColumnProperties(false, true, true);
                // Saved names are matched against the NAME column and set in CHECKED. CheckedItems
                // becomes the list SetCheckedRows returns.
                if (CheckedItems != null && CheckedItems.Count > 0)
                {
                    CheckedItems = grid.UltraGrid.SetCheckedRows("CHECKED", "NAME", CheckedItems.ToArray());
                    // сохраним сразу справочник отмеченных
                    grid.UltraGrid.UpdateData();
                }
            }

            m_hostContainer.StopAnimation();
            m_hostContainer.Refresh();
            m_hostContainer.Unfog();
            m_hostContainer.SendToBack();
        }

        // получение параметров для письма/файла скрипта
        public SubFilesInfo GetFileInfo()
        {
            // A grid without a DataSource sets reloadAll. The saved names are then added so that
            // choices on unopened tabs survive; once every tab is loaded, only the checked rows
            // count.
            var checkedItems = new List<string>();
            var reloadAll = false;
            foreach (var tab in ultraTabControl1.Tabs)
            {
                var grid = GetGrid(tab);
                if (grid != null)
                {
                    if (grid.UltraGrid.DataSource == null)
                        reloadAll = true;
                    else
                    {
                        grid.UltraGrid.UpdateData();
                        var table = ((DataTable)grid.UltraGrid.DataSource);
                        checkedItems.AddRange(table.Select("CHECKED = 1").Select(r => r["NAME"].ToString()));
                    }
                }
            }

            if (reloadAll && CheckedItems != null && CheckedItems.Count > 0)
            {
                checkedItems.AddRange(CheckedItems);
            }

            // Names are joined with '#', the separator the constructor splits on, and the type is
            // set to group so that a later reopening restores them.
            return new SubFilesInfo
            {
                Text = ultraTextEditor1.Text.Trim(),
                ScriptText = checkedItems.ToString("#"),
                Type = ScriptType.Froup
            };
        }
    }
}
