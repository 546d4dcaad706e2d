/*
 * Shows a user's organization settings, held in row 0 of the second table of the model's outcome
 * data: a SHOW_ALL flag and a linked department, whose name is looked up by LINK in the first
 * table. Toggling the check item updates the flag. A button press raises ChooseDepName, and the
 * chosen link comes back through UpdateLinkDep. Both paths may start a save, and OnOutcomeSaved
 * resets the check item after a failed one.
 */
using System;
using System.Linq;
using System.Data;
using System.Windows.Forms;
using Allabex.Core.Views.UI.Abstract;
using Allabex.Core.Views.Events;
using CYMENEX.XtraBars;
using Allabex.Smeta.Utils;
using System.Threading;
using System.Threading.Tasks;
using CYMENEX.XtraEditors.Controls;
using Allabex.Core.WinViews.Utils;
using Allabex.Core.ResourceProvider;
using Allabex.Core.DomainObjects;
using Allabex.Core.Data;
using Allabex.Smeta.Views.UI;
using Allabex.Smeta.Views.UI.Abstract;

namespace Allabex.Smeta.WinViews.UI
{
    public class UserOrganizationViewUI : Abstract.BaseView, IUserOrganizationView, IOutcomeSavedView
    {
        #region private fields
        /// <summary>
        /// Starts false and is set true only in OnOutcomeSaved after a null or failed result. While
        /// it is false, no handler here saves.
        /// </summary>
        private bool m_needToSave = false;
        private BarEditItem m_editItem;
        private BarCheckItem m_showAllCheckItem;

        private DataSet Data { get { return ((RelationalOutcome)Model.Outcome).Data; } }

        private bool ShowAll
        {
            get
            {
                // Row 0 must exist and SHOW_ALL must hold a bool, or this cast throws.
                return (bool)Data.Tables[1].Rows[0]["SHOW_ALL"];
            }
            set
            {
                Data.Tables[1].Rows[0]["SHOW_ALL"] = value;
            }
        }

        private async void ShowAllCheckItemClickHandler(object sender, EventArgs e)
        {
            ShowAll = m_showAllCheckItem.Checked;
            // The department editor is usable only while not showing all.
            m_editItem.Enabled = !ShowAll;
            if (m_needToSave) 
               await  FireSavingAsync(new SavingViewEventArgs());
           
        }

        private Task OnViewOutcomeEvent(IView sender, ClosedViewEventArgs args, CancellationToken cancellationToken)
        {
            this.ViewClosedAsync -= OnViewOutcomeEvent;
            return Task.CompletedTask;
        }

        public bool OnOutcomeSaved(DomainObjects.SaveResults.BaseSmetaSaveResult saveResult)
        {
            // The check item is reset to SmetaTask.ShowAll with m_needToSave cleared, so any
            // handler run during the reset skips saving. The method returns true in every case.
            if (saveResult == null || saveResult.ErrorID != 0) 
            {
              
              m_needToSave = false;
              m_showAllCheckItem.Checked = SmetaTask.ShowAll;
              m_needToSave = true;
           
            }
            return true;
        }

        #endregion

        public event EventHandler<EventArgs> ChooseDepName;
        public void UpdateLinkDep(int link)
        {
            Data.Tables[1].Rows[0]["LINK_DEP"] = link;
            // Marks the new LINK_DEP as unchanged in the table.
            Data.Tables[1].AcceptChanges();
            var row = Data.Tables[0].Select(string.Format("LINK = {0}", link)).FirstOrDefault();
            // If no department has that LINK, the editor value becomes null.
            m_editItem.EditValue = row?["NAME"];
            if (m_needToSave) 
              FireSavingAsync(new SavingViewEventArgs());
        }

        public UserOrganizationViewUI()
        {
        }

        #region Handlers
        private void hl(object sender, ButtonPressedEventArgs args)
        {
            ChooseDepName?.Invoke(this, new EventArgs());
        }
        #endregion
    }
}
