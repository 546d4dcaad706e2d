/*
 * Shows a dialog that walks a chain of dependent lookups over the tables of one DataSet: an
 * operation combo, a CorrProv grid, a FinSource combo, a SelectProv combo with debit and credit
 * EKR combos, debit and credit KBK combos, and a label fed from ProvFullText. Each user choice
 * stores its key in a field and fires a view event carrying the keys gathered so far. The public
 * Change methods rebind from the tables and cascade down the chain, each step calling the next. On
 * OK, the active rows are copied into OutTable's first row and sent as the selection.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Infragistics.Win.Misc;
using Infragistics.Win.UltraWinGrid;
using Allabex.Core.Collections;
using Allabex.Core.Views.Events;
using Allabex.Core.Views.ViewStates;
using Allabex.Core.WinViews.Utils;
using Allabex.Smeta.Views.UI;
using Allabex.Smeta.WinViews.Utils;
using Allabex.Smeta.DomainObjects.OutcomeIdentifiers;
using Allabex.Core.WinViews.UI.Abstract;

namespace Allabex.Smeta.WinViews.UI
{
    /// <summary>
    /// Keeps the current key of each level in int and string fields; for several levels an int key
    /// of 0 means none chosen yet and is replaced by the first row of the matching table.
    /// </summary>
    public class SelectDictHOViewUI : NestedFormView, ISelectDictHOView
    {
        /// <summary>
        /// Every table the view reads comes from this DataSet, and the cast throws
        /// InvalidCastException if Model.Outcome is not a RelationalOutcome. Tables are looked up
        /// on each access, so a table replaced between calls is picked up on the next rebind.
        /// </summary>
        private DataSet Data
        {
            get { return ((Allabex.Core.Data.RelationalOutcome)Model.Outcome).Data; }
        }

        /// <summary>
        /// Raised from the CorrProv grid's row activation with the operation, account, corr pair
        /// and department keys; CSource is not set.
        /// </summary>
        public event ViewEventHandler<ISelectDictHOView, LoadFinSourceEventArgs> OnChangeCorrProv;

        /// <summary>
        /// Raised when the operation combo changes to a nonzero link; debit and credit links are
        /// passed as 0 while the account fields keep their old values.
        /// </summary>
        public event ViewEventHandler<ISelectDictHOView, LoadFinSourceEventArgs> ChangeSelectHozOperation;

        /// <summary>
        /// Raised on a FinSource choice; these are the only args that carry CSource.
        /// </summary>
        public event ViewEventHandler<ISelectDictHOView, LoadFinSourceEventArgs> OnChangeFinSource;

        /// <summary>
        /// Raised on a SelectProv choice with account, department, KBK and EKR keys but no
        /// operation link.
        /// </summary>
        public event ViewEventHandler<ISelectDictHOView, LoadFinSourceEventArgs> OnChangeSelectProv;

        /// <summary>
        /// Raised by either KBK combo through LoadProvFullText; the args carry only account, KBK
        /// and EKR keys.
        /// </summary>
        public event ViewEventHandler<ISelectDictHOView, LoadFinSourceEventArgs> OnChangeKBK;

        /// <summary>
        /// Operation LINK, seeded from the identifier in Draw and, when still 0, set in Configure
        /// to the first row of table 0.
        /// </summary>
        private int m_hozLink;

        private int m_depLink;

        /// <summary>
        /// Debit and credit of the active CorrProv row; each side is replaced separately by the
        /// first row's value while it is 0.
        /// </summary>
        private int m_dtCorr;

        private int m_ktCorr;

        /// <summary>
        /// Account pair used to find the SelectProv row by DT and KT together; unlike the other
        /// keys, no first-row default applies to it.
        /// </summary>
        private int m_dtAcc;

        private int m_ktAcc;

        /// <summary>
        /// Code of the active FinSource row, matched against the CODE column.
        /// </summary>
        private String m_cFinSource;

        /// <summary>
        /// Set by ConfigureGrid so the CorrProv grid columns are laid out once, although the grid's
        /// DataSource is reassigned on every rebind.
        /// </summary>
        private Boolean m_corrProvConfigured;

        /// <summary>
        /// EKR keys, taken from the D_EKR and K_EKR cells of the active SelectProv row, or from the
        /// EKR combos when the user picks there.
        /// </summary>
        private int m_dtEkr;

        private int m_ktEkr;

        /// <summary>
        /// KBK LINK keys; a 0 is replaced by the first row of DebetKBK or KreditKBK in StateKBK.
        /// </summary>
        private int m_dtKbk;

        private int m_ktKbk;

        /// <summary>
        /// One-time flags with the same role for the FinSource combo, the SelectProv and EKR
        /// combos, and the KBK combos.
        /// </summary>
        private Boolean m_configFin;

        private Boolean m_configSelectProv;

        private Boolean m_configKBK;

        private System.ComponentModel.IContainer components;

        private UltraCombo ultraComboHozOper;

        private UltraCombo ultraComboFinSource;

        private UltraLabel ultraLabel1;

        private UltraLabel ultraLabel2;

        private UltraLabel ultraLabel3;

        private Allabex.Core.WinViews.KSControls.KSLine2 ksLine21;

        private UltraCombo ultraComboKreditKBK;

        private UltraLabel ultraLabel5;

        private UltraLabel ultraLabel6;

        private UltraButton ultraButtonSelect;

        private UltraButton ultraButtonCancel;

        private Allabex.Core.WinViews.KSControls.KSGrid2 ksGridListCorrProv;

        private UltraCombo ultraComboSelectProv;

        private UltraCombo ultraComboDebetEKR;

        private UltraCombo ultraComboKreditEKR;

        private UltraCombo ultraComboDebetKBK;

        private Allabex.Core.WinViews.Controls.KSPanel ksPanel1;

        private Allabex.Core.WinViews.KSControls.KSLabel2 ksLabelDebet;

        /// <summary>
        /// With AutoScaleMode None, WinForms applies no automatic scaling; Draw scales the form
        /// itself through FormUtils.ScaleForm.
        /// </summary>
        public SelectDictHOViewUI()
        {
            this.AutoScaleMode = AutoScaleMode.None;
            this.InitializeComponent();
        }

        /// <summary>
        /// Order matters: the identifier keys must be in the fields before Configure looks them up,
        /// and scaling runs before Configure because Configure sizes the operation combo's columns
        /// from its current Width.
        /// </summary>
        public override void Draw(IViewState viewState)
        {
            InitParamIdentifier();
            FormUtils.ScaleForm(this);
            FormUtils.SetPlatformSpecificFont(this);
            Configure();
            base.Draw(viewState);
        }

        /// <summary>
        /// Copies the incoming keys into the fields; m_dtCorr, m_ktCorr and m_cFinSource are not
        /// seeded here.
        /// </summary>
        private void InitParamIdentifier()
        {

            SelectDictHOIdentifier identifier = (SelectDictHOIdentifier)Model.OutcomeIdentifier;
            m_hozLink = identifier.HozOperation;
            m_dtAcc = identifier.DebitAcc;
            m_ktAcc = identifier.CreditAcc;
            m_dtEkr = identifier.DebitEkr;
            m_ktEkr = identifier.CreditEkr;
            m_dtKbk = identifier.DebitKbk;
            m_ktKbk = identifier.CreditKbk;
            m_depLink = identifier.Department;
        }

        /// <summary>
        /// When table 0 has no rows the method returns before binding anything, so no handlers are
        /// attached here and the cascade never runs.
        /// </summary>
        private void Configure()
        {           
            if (Data.Tables[0].Rows.Count == 0)
            {
                return;
            }
            ultraComboHozOper.DataSource = Data.Tables[0];
            ultraComboHozOper.DisplayMember = "OPERTEXT";
            ultraComboHozOper.DropDownStyle = UltraComboStyle.DropDownList;
            ComboUtils.Configure(ultraComboHozOper);
            ultraComboHozOper.DisplayLayout.Bands[0].ColHeadersVisible = false;
            GridUtils2.ApplyVisualSchema(ultraComboHozOper.DisplayLayout, new Dictionary<string, string>() { { "OPERTEXT", "Наименование" }, { "JURNTEXT", "Код" } });
            // A link of 0 from the identifier counts as none given, and the first row's LINK is
            // used instead.
            m_hozLink = m_hozLink != default(int) ? m_hozLink : (int)Data.Tables[0].Rows[0]["LINK"];

            // Cleared so that StateFinSource either finds a row with this code or falls back to
            // the first FinSource row's CODE.
            m_cFinSource = string.Empty;
            if (ultraComboHozOper.Rows.Count != 0)
            {
                object[] pars = { m_hozLink };
                UltraGridRow row = ComboUtils.FindRowByParam(ultraComboHozOper.DisplayLayout, "LINK", pars);
                ultraComboHozOper.ActiveRow = row;
            }
            // Attached only after the initial ActiveRow is set, so that selection cannot fire
            // ChangeSelectHozOperation.
            ultraComboHozOper.ValueChanged += new EventHandler(ultraComboHozOper_ValueChanged);
            GridUtils2.AutoSizeColumnsByTextLength(ultraComboHozOper.DisplayLayout.Bands[0]);
            ColumnsCollection columns = ultraComboHozOper.DisplayLayout.Bands[0].Columns;
            // JURNTEXT gets at least 40, and OPERTEXT is widened to fill the rest of the combo but
            // never narrowed: with Width 470 and JURNTEXT auto-sized to 25, JURNTEXT becomes 40
            // and an OPERTEXT of 200 becomes 430, while an OPERTEXT of 500 stays 500.
            columns["JURNTEXT"].Width = (columns["JURNTEXT"].Width < 40) ? 40 : columns["JURNTEXT"].Width;
            columns["OPERTEXT"].Width = ultraComboHozOper.Width - columns["JURNTEXT"].Width < columns["OPERTEXT"].Width ? columns["OPERTEXT"].Width : ultraComboHozOper.Width - columns["JURNTEXT"].Width;
            // The grid handler is attached here, then detached and reattached around each rebind
            // by StateGridCorrProv.
            ksGridListCorrProv.UltraGrid.AfterRowActivate += new EventHandler(gridListCorrProv_AfterRowActivate);
            // Starts the cascade with the tables already in the DataSet.
            ChangeHozOperation();
        }

        /// <summary>
        /// Runs once, from StateGridCorrProv, after DataSource is set, since it reads the bound
        /// band's PROV_TEXT column.
        /// </summary>
        private void ConfigureGrid()
        {
            UltraGrid grid = ksGridListCorrProv.UltraGrid;
            grid.DisplayLayout.Bands[0].ColHeadersVisible = false;                      
            GridUtils2.ApplyVisualSchema(grid.DisplayLayout, new Dictionary<string, string>() { { "PROV_TEXT", "Наименование" } });
            grid.DisplayLayout.Bands[0].Columns["PROV_TEXT"].Width = 92;

            GridUtils.SetColumnProperties(grid, false, true);
            m_corrProvConfigured = true;
        }

        /// <summary>
        /// Sets the client area to the right edge of the operation combo and the bottom of
        /// ksLabelDebet, each plus 5 units scaled by the screen factor; with Left 10, Width 470,
        /// Top 239 and Height 55 that gives 480 by 294 before the spacing.
        /// </summary>
        protected override void OnShown(EventArgs e)
        {
            base.OnShown(e);
            SizeF scale = ControlUtils.GetScalingFactor();
            int horizontalSpacing = ControlUtils.ScaleX(5, scale);
            int verticalSpacing = ControlUtils.ScaleY(5, scale);

            this.ClientSize = new System.Drawing.Size(ultraComboHozOper.Left + ultraComboHozOper.Width + horizontalSpacing, ksLabelDebet.Top + ksLabelDebet.Height + verticalSpacing);
        }

        /// <summary>
        /// Ignores activation of a missing row or of a row that is not a data row, so only real
        /// CorrProv rows change m_dtCorr and m_ktCorr.
        /// </summary>
        private void gridListCorrProv_AfterRowActivate(object sender, EventArgs e)
        {
            UltraGridRow selectRow = ((UltraGrid)sender).ActiveRow;
            if (selectRow == null || !selectRow.IsDataRow)
            {
                return;
            }
            m_dtCorr = (int)selectRow.GetCellValue("DT");
            m_ktCorr = (int)selectRow.GetCellValue("KT");
            ViewEventUtils.Fire(OnChangeCorrProv, this, new LoadFinSourceEventArgs { HozLink = m_hozLink, DebitLink = m_dtAcc, CreditLink = m_ktAcc, DebitCorrLink = m_dtCorr, CreditCorrLink = m_ktCorr, DepLink = m_depLink });
        }

        /// <summary>
        /// Public entry to the cascade: rebinds the CorrProv grid, then everything below it.
        /// </summary>
        public void ChangeHozOperation()
        {
            StateGridCorrProv();
            ChangeCorrProv();
        }

        /// <summary>
        /// The grid handler is removed while DataSource and ActiveRow change, so rebinding fires no
        /// OnChangeCorrProv.
        /// </summary>
        private void StateGridCorrProv()
        {
            UltraGrid grid = ksGridListCorrProv.UltraGrid;
            System.Data.DataTable dt = Data.Tables["CorrProv"];
            grid.AfterRowActivate -= new EventHandler(this.gridListCorrProv_AfterRowActivate);
            grid.DataSource = dt;
            if (!m_corrProvConfigured)
            {
                ConfigureGrid();
            }
            if (dt.Rows.Count != 0)
            {
                // Each side falls back to the first row only when it is 0; a nonzero key kept from
                // an earlier choice is looked up as it is.
                m_dtCorr = m_dtCorr != default(int) ? m_dtCorr : (int)dt.Rows[0]["DT"];
                m_ktCorr = m_ktCorr != default(int) ? m_ktCorr : (int)dt.Rows[0]["KT"];
            }


            if (grid.Rows.Count != 0)
            {
                // The column list DT,KT is paired in order with the two values.
                object[] pars = { m_dtCorr, m_ktCorr };
                UltraGridRow row = ComboUtils.FindRowByParam(grid.DisplayLayout, "DT,KT", pars);
                grid.ActiveRow = row;
            }
            grid.AfterRowActivate += new EventHandler(this.gridListCorrProv_AfterRowActivate);
        }

        /// <summary>
        /// Each Change method runs its own State step and then the next Change, so calling one
        /// refreshes its level and all levels below it, ending at ChangeKBK.
        /// </summary>
        public void ChangeCorrProv()
        {
            StateFinSource();
            ChangeFinSource();
        }        

        public void ChangeFinSource()
        {
            StateSelectProv();
            ChangeSelectProv();
        }

        public void ChangeSelectProv()
        {
            StateKBK();
            ChangeKBK();
        }

        /// <summary>
        /// Last step: shows strResult from the first ProvFullText row; with no rows the label keeps
        /// its previous text.
        /// </summary>
        public void ChangeKBK()
        {
            if (Data.Tables["ProvFullText"].Rows.Count != 0)
                ksLabelDebet.Text = Data.Tables["ProvFullText"].Rows[0]["strResult"].ToString();
        }

        private void StateFinSource()
        {
            // Detached so that rebinding and the code-set ActiveRow fire no OnChangeFinSource; it
            // is reattached at the end even when the table is missing or empty.
            ultraComboFinSource.ValueChanged -= new EventHandler(this.ultraComboFinSource_ValueChanged);
            ultraComboFinSource.DataSource = Data.Tables["FinSource"];
            // DataTableCollection returns null for an unknown table name, so when there is no
            // FinSource table the combo stays unbound and unconfigured.
            if(ultraComboFinSource.DataSource != null)
            {
                if (!m_configFin)
                {
                    ConfigComboFinSource();
                }
                object[] pars = { m_cFinSource };
                UltraGridRow row = ComboUtils.FindRowByParam(ultraComboFinSource.DisplayLayout, "CODE", pars);
                if (Data.Tables["FinSource"].Rows.Count != 0)
                {
                    // If no row has the remembered code, the first row's CODE is stored instead,
                    // and ActiveRow is set to the row holding the stored code.
                    m_cFinSource = row != null ? m_cFinSource : (string)Data.Tables["FinSource"].Rows[0]["CODE"];
                    ultraComboFinSource.ActiveRow = row ?? ComboUtils.FindRowByParam(ultraComboFinSource.DisplayLayout, "CODE", new object[] { m_cFinSource });
                }
            }
            ultraComboFinSource.ValueChanged += new EventHandler(this.ultraComboFinSource_ValueChanged);
        }

        /// <summary>
        /// Uses the same width rule as the operation combo: CODE gets at least 40, and NAME is
        /// widened to fill the rest of the combo width but never narrowed.
        /// </summary>
        private void ConfigComboFinSource()
        {
            ultraComboFinSource.DisplayMember = "NAME";
            ultraComboFinSource.DropDownStyle = UltraComboStyle.DropDownList;
            ComboUtils.Configure(ultraComboFinSource);
            ultraComboFinSource.DisplayLayout.Bands[0].ColHeadersVisible = false;
            GridUtils2.ApplyVisualSchema(ultraComboFinSource.DisplayLayout, new Dictionary<string, string>() { { "NAME", "Наименование" }, { "CODE", "Код" } });
            GridUtils2.AutoSizeColumnsByTextLength(ultraComboFinSource.DisplayLayout.Bands[0]);
            ColumnsCollection columns = ultraComboFinSource.DisplayLayout.Bands[0].Columns;
            columns["CODE"].Width = (columns["CODE"].Width < 40) ? 40 : columns["CODE"].Width;
            columns["NAME"].Width = (ultraComboFinSource.Width - columns["CODE"].Width < columns["NAME"].Width) ? columns["NAME"].Width : ultraComboFinSource.Width - columns["CODE"].Width;
            m_configFin = true;
        }

        /// <summary>
        /// Sets up the SelectProv combo and both EKR combos in one pass, each with a single visible
        /// name column as wide as its combo.
        /// </summary>
        private void ConfigComboSelectProv()
        {
            ultraComboSelectProv.DisplayMember = "PROVTEXT";
            ultraComboSelectProv.DropDownStyle = UltraComboStyle.DropDownList;
            ComboUtils.Configure(ultraComboSelectProv);
            ultraComboSelectProv.DisplayLayout.Bands[0].ColHeadersVisible = false;
            GridUtils2.ApplyVisualSchema(ultraComboSelectProv.DisplayLayout, new Dictionary<string, string>() { { "PROVTEXT", "Наименование" } });
            GridUtils2.AutoSizeColumnsByTextLength(ultraComboSelectProv.DisplayLayout.Bands[0]);
            ultraComboSelectProv.DisplayLayout.Bands[0].Columns["PROVTEXT"].Width = ultraComboSelectProv.Width;

            ultraComboDebetEKR.DisplayMember = "NAME";
            ultraComboDebetEKR.DropDownStyle = UltraComboStyle.DropDownList;
            ComboUtils.Configure(ultraComboDebetEKR);
            ultraComboDebetEKR.DisplayLayout.Bands[0].ColHeadersVisible = false;
            GridUtils2.ApplyVisualSchema(ultraComboDebetEKR.DisplayLayout, new Dictionary<string, string>() { { "NAME", "Наименование" } });
            GridUtils2.AutoSizeColumnsByTextLength(ultraComboDebetEKR.DisplayLayout.Bands[0]);
            ultraComboDebetEKR.DisplayLayout.Bands[0].Columns["NAME"].Width = ultraComboDebetEKR.Width;

            ultraComboKreditEKR.DisplayMember = "NAME";
            ultraComboKreditEKR.DropDownStyle = UltraComboStyle.DropDownList;
            ComboUtils.Configure(ultraComboKreditEKR);
            ultraComboKreditEKR.DisplayLayout.Bands[0].ColHeadersVisible = false;
            GridUtils2.ApplyVisualSchema(ultraComboKreditEKR.DisplayLayout, new Dictionary<string, string>() { { "NAME", "Наименование" } });
            GridUtils2.AutoSizeColumnsByTextLength(ultraComboKreditEKR.DisplayLayout.Bands[0]);
            ultraComboKreditEKR.DisplayLayout.Bands[0].Columns["NAME"].Width = ultraComboKreditEKR.Width;
            m_configSelectProv = true;
        }

        /// <summary>
        /// Both KBK drop-downs get fixed column widths of 130, 30 and 150, 310 in total, which is
        /// wider than the 220-wide combos.
        /// </summary>
        private void ConfigComboKBK()
        {
            ultraComboDebetKBK.DisplayMember = "CODE";
            ultraComboDebetKBK.DropDownStyle = UltraComboStyle.DropDownList;
            ComboUtils.Configure(ultraComboDebetKBK);
            ultraComboDebetKBK.DisplayLayout.Bands[0].ColHeadersVisible = false;
            GridUtils2.ApplyVisualSchema(ultraComboDebetKBK.DisplayLayout, new Dictionary<string, string>() { { "CODE", "Код" }, { "TYPE_STR", "ВКР" }, { "NAME", "Наименование" } });
            ColumnsCollection columns = ultraComboDebetKBK.DisplayLayout.Bands[0].Columns;
            columns["CODE"].Width = 130;
            columns["TYPE_STR"].Width = 30;
            columns["NAME"].Width = 150;

            ultraComboKreditKBK.DisplayMember = "CODE";
            ultraComboKreditKBK.DropDownStyle = UltraComboStyle.DropDownList;
            ComboUtils.Configure(ultraComboKreditKBK);
            ultraComboKreditKBK.DisplayLayout.Bands[0].ColHeadersVisible = false;
            GridUtils2.ApplyVisualSchema(ultraComboKreditKBK.DisplayLayout, new Dictionary<string, string>() { { "CODE", "Код" }, { "TYPE_STR", "ВКР" }, { "NAME", "Наименование" } });
            columns = ultraComboKreditKBK.DisplayLayout.Bands[0].Columns;
            columns["CODE"].Width = 130;
            columns["TYPE_STR"].Width = 30;
            columns["NAME"].Width = 150;
            m_configKBK = true;
        }        

        /// <summary>
        /// Rebinds the SelectProv combo and both EKR combos with all three handlers detached, so
        /// that selecting the remembered account row and syncing the EKR combos fires neither
        /// OnChangeSelectProv nor the EKR handlers.
        /// </summary>
        public void StateSelectProv()
        {
            ultraComboSelectProv.ValueChanged -= new EventHandler(this.ultraComboSelectProv_ValueChanged);
            ultraComboDebetEKR.ValueChanged -= new EventHandler(this.ultraComboDtEKR_ValueChanged);
            ultraComboKreditEKR.ValueChanged -= new EventHandler(this.ultraComboKtEKR_ValueChanged);
            ultraComboSelectProv.DataSource = Data.Tables["SelectProv"];
            ultraComboDebetEKR.DataSource = Data.Tables["DebetEKR"];
            ultraComboKreditEKR.DataSource = Data.Tables["KreditEKR"];
            if (!m_configSelectProv)
            {
                ConfigComboSelectProv();
            }
            if (ultraComboSelectProv.Rows.Count != 0)
            {
                // The row is found by the stored account pair; if the new table has no such pair,
                // no first-row default is applied here.
                object[] pars = { m_dtAcc, m_ktAcc };
                UltraGridRow row = ComboUtils.FindRowByParam(ultraComboSelectProv.DisplayLayout, "DT,KT", pars);
                ultraComboSelectProv.ActiveRow = row;
            }
            // Runs after the SelectProv row is set, because it reads D_EKR and K_EKR from that
            // row.
            ActiveRowEkr();
            ultraComboSelectProv.ValueChanged += new EventHandler(this.ultraComboSelectProv_ValueChanged);
            ultraComboDebetEKR.ValueChanged += new EventHandler(this.ultraComboDtEKR_ValueChanged);
            ultraComboKreditEKR.ValueChanged += new EventHandler(this.ultraComboKtEKR_ValueChanged);
        }
        
        /// <summary>
        /// Follows the same detach, bind, select and reattach pattern for the KBK combos; the debit
        /// and credit sides are handled independently, and a side with an empty table keeps its
        /// key.
        /// </summary>
        public void StateKBK()
        {
            ultraComboDebetKBK.ValueChanged -= new EventHandler(this.ultraComboDtKBK_ValueChanged);
            ultraComboKreditKBK.ValueChanged -= new EventHandler(this.ultraComboKtKBK_ValueChanged);
            ultraComboDebetKBK.DataSource = Data.Tables["DebetKBK"];
            ultraComboKreditKBK.DataSource = Data.Tables["KreditKBK"];
            if (!m_configKBK)
            {
                ConfigComboKBK();
            }
            if (Data.Tables["DebetKBK"].Rows.Count != 0)
            {
                m_dtKbk = m_dtKbk != default(int) ? m_dtKbk : (int)Data.Tables["DebetKBK"].Rows[0]["LINK"];
                object[] pars = { m_dtKbk };
                UltraGridRow row = ComboUtils.FindRowByParam(ultraComboDebetKBK.DisplayLayout, "LINK", pars);
                ultraComboDebetKBK.ActiveRow = row;
            }
            if (Data.Tables["KreditKBK"].Rows.Count != 0)
            {
                m_ktKbk = m_ktKbk != default(int) ? m_ktKbk : (int)Data.Tables["KreditKBK"].Rows[0]["LINK"];
                object[] pars = { m_ktKbk };
                UltraGridRow row = ComboUtils.FindRowByParam(ultraComboKreditKBK.DisplayLayout, "LINK", pars);
                ultraComboKreditKBK.ActiveRow = row;
            }
            ultraComboDebetKBK.ValueChanged += new EventHandler(this.ultraComboDtKBK_ValueChanged);
            ultraComboKreditKBK.ValueChanged += new EventHandler(this.ultraComboKtKBK_ValueChanged);
        }

        /// <summary>
        /// Moves each EKR combo to the row whose LINK equals the active SelectProv row's D_EKR or
        /// K_EKR; Convert.ToInt32 accepts any numeric cell type. A DBNull cell leaves that side's
        /// key and combo as they were, and when no LINK matches, FirstOrDefault yields null for the
        /// active row.
        /// </summary>
        private void ActiveRowEkr()
        {
            if ((ultraComboSelectProv.ActiveRow == null) || (ultraComboSelectProv.Rows.Count == 0))
            {
                return;
            }
            if (ultraComboDebetEKR.Rows.Count != 0)
            {
                var debet = ultraComboSelectProv.ActiveRow.GetCellValue("D_EKR");
                if (!(debet is DBNull))
                {
                    m_dtEkr = Convert.ToInt32(debet);
                    ultraComboDebetEKR.ActiveRow = ultraComboDebetEKR.Rows.FirstOrDefault(r => Convert.ToInt32(r.GetCellValue("LINK")) == m_dtEkr);
                }
            }
            if (ultraComboKreditEKR.Rows.Count != 0)
            {
                var kredit = ultraComboSelectProv.ActiveRow.GetCellValue("K_EKR");
                if (!(kredit is DBNull))
                {
                    m_ktEkr = Convert.ToInt32(kredit);
                    ultraComboKreditEKR.ActiveRow = ultraComboKreditEKR.Rows.FirstOrDefault(r => Convert.ToInt32(r.GetCellValue("LINK")) == m_ktEkr);
                }
            }
        }        

        /// <summary>
        /// Reads the Link cell of the chosen row; a link of 0 fires nothing.
        /// </summary>
        private void ultraComboHozOper_ValueChanged(object sender, EventArgs e)
        {
            UltraGridRow selectRow = ((UltraCombo)sender).ActiveRow;
            if (selectRow == null || !selectRow.IsDataRow)
            {
                return;
            }
            m_hozLink = (int)selectRow.GetCellValue("Link");
            if(m_hozLink != 0)
                ViewEventUtils.Fire(ChangeSelectHozOperation, this, new LoadFinSourceEventArgs { HozLink = m_hozLink, DebitLink = 0, CreditLink = 0, DepLink = m_depLink });
        }

        /// <summary>
        /// Stores the chosen CODE and passes it as CSource together with the account and corr keys.
        /// </summary>
        private void ultraComboFinSource_ValueChanged(object sender, EventArgs e)
        {
            UltraGridRow selectRow = ((UltraCombo)sender).ActiveRow;
            if (selectRow == null || !selectRow.IsDataRow)
            {
                return;
            }
            m_cFinSource = (string)selectRow.GetCellValue("CODE");
            ViewEventUtils.Fire(OnChangeFinSource, this, new LoadFinSourceEventArgs { HozLink = m_hozLink, DebitLink = m_dtAcc, CreditLink = m_ktAcc, DebitCorrLink = m_dtCorr, CreditCorrLink = m_ktCorr, CSource = m_cFinSource, DepLink = m_depLink });
        }

        /// <summary>
        /// ActiveRowEkr runs first so that m_dtEkr and m_ktEkr already match the new account row
        /// when they go into the event args.
        /// </summary>
        private void ultraComboSelectProv_ValueChanged(object sender, EventArgs e)
        {
            UltraGridRow selectRow = ((UltraCombo)sender).ActiveRow;
            if (selectRow == null || !selectRow.IsDataRow)
            {
                return;
            }
            ActiveRowEkr();
            m_dtAcc = (int)selectRow.GetCellValue("DT");
            m_ktAcc = (int)selectRow.GetCellValue("KT");
            ViewEventUtils.Fire(OnChangeSelectProv, this, new LoadFinSourceEventArgs {DebitLink = m_dtAcc, CreditLink = m_ktAcc,
                                                                                    DepLink = m_depLink, DebitKbk = m_dtKbk,
                                                                                    CreditKbk = m_ktKbk, DebitEkr = m_dtEkr,
                                                                                    CreditEkr = m_ktEkr});
            
        }

        /// <summary>
        /// Shared by both KBK handlers; sends the current account, KBK and EKR keys.
        /// </summary>
        private void LoadProvFullText()
        {
            ViewEventUtils.Fire(OnChangeKBK, this, new LoadFinSourceEventArgs { DebitLink = m_dtAcc, CreditLink = m_ktAcc,
                                                                                DebitKbk = m_dtKbk, CreditKbk = m_ktKbk,
                                                                                DebitEkr = m_dtEkr, CreditEkr = m_ktEkr});
        }

        /// <summary>
        /// Each KBK handler stores only its own side's LINK, so the event carries the new value on
        /// that side and the kept value on the other.
        /// </summary>
        private void ultraComboDtKBK_ValueChanged(object sender, EventArgs e)
        {
            UltraGridRow selectRow = ((UltraCombo)sender).ActiveRow;
            if (selectRow == null || !selectRow.IsDataRow)
            {
                return;
            }
            m_dtKbk = (int)selectRow.GetCellValue("LINK");
            LoadProvFullText();
        }

        private void ultraComboKtKBK_ValueChanged(object sender, EventArgs e)
        {
            UltraGridRow selectRow = ((UltraCombo)sender).ActiveRow;
            if (selectRow == null || !selectRow.IsDataRow)
            {
                return;
            }
            m_ktKbk = (int)selectRow.GetCellValue("LINK");
            LoadProvFullText();
        }

        /// <summary>
        /// Picking a debit EKR moves SelectProv to the first row whose D_EKR equals it, skipping
        /// rows with DBNull there; with several matches the earliest wins, and with none, null is
        /// assigned.
        /// </summary>
        private void ultraComboDtEKR_ValueChanged(object sender, EventArgs e)
        {
            UltraGridRow selectRow = ((UltraCombo)sender).ActiveRow;
            if (selectRow == null || !selectRow.IsDataRow)
            {
                return;
            }
            m_dtEkr = (int)selectRow.GetCellValue("Link");
            ultraComboSelectProv.ActiveRow = ultraComboSelectProv.Rows.FirstOrDefault(r => !(r.GetCellValue("D_EKR") is DBNull) && (int)r.GetCellValue("D_EKR") == m_dtEkr);
        }

        /// <summary>
        /// Credit counterpart of the debit EKR handler, matching on K_EKR.
        /// </summary>
        private void ultraComboKtEKR_ValueChanged(object sender, EventArgs e)
        {
            UltraGridRow selectRow = ((UltraCombo)sender).ActiveRow;
            if (selectRow == null || !selectRow.IsDataRow)
            {
                return;
            }
            m_ktEkr = (int)selectRow.GetCellValue("Link");
            ultraComboSelectProv.ActiveRow = ultraComboSelectProv.Rows.FirstOrDefault(r => !(r.GetCellValue("K_EKR") is DBNull) && (int)r.GetCellValue("K_EKR") == m_ktEkr);
        }

        /// <summary>
        /// Expects OutTable to hold a row already and writes into its first row; a combo with no
        /// active data row leaves its output columns with their earlier values. Source and output
        /// names differ, for example D_ACC_CODE goes to D_ACCT_CODE, and the EKR name comes from
        /// NAME2.
        /// </summary>
        private void FillOutTable()
        {
            var outTable = Data.Tables["OutTable"];
            var outRow = outTable.Rows[0];
            outRow.BeginEdit();
            UltraGridRow row = ultraComboHozOper.ActiveRow;
            if(row != null && row.IsDataRow)
            {
                outRow["XO_LINK"] = row.GetCellValue("LINK");
                outRow["XO_CODE"] = row.GetCellValue("XO_CODE");
                outRow["XO_NAME"] = row.GetCellValue("XO_NAME");
            }

            row = ultraComboSelectProv.ActiveRow;
            if (row != null && row.IsDataRow)
            {
                outRow["D_ACCOUNT"] = row.GetCellValue("DT");
                outRow["D_ACCT_CODE"] = row.GetCellValue("D_ACC_CODE");
                outRow["K_ACCOUNT"] = row.GetCellValue("KT");
                outRow["K_ACCT_CODE"] = row.GetCellValue("K_ACC_CODE");
                outRow["D_SGU"] = row.GetCellValue("DSGU");
                outRow["D_SGU_CODE"] = row.GetCellValue("D_SGU_CODE");
                outRow["D_SGU_NAME"] = row.GetCellValue("D_SGU_NAME");
                outRow["K_SGU"] = row.GetCellValue("KSGU");
                outRow["K_SGU_CODE"] = row.GetCellValue("K_SGU_CODE");
                outRow["K_SGU_NAME"] = row.GetCellValue("K_SGU_NAME");
            }

            row = ultraComboDebetKBK.ActiveRow;
            if (row != null && row.IsDataRow)
            {
                outRow["D_KBK"] = row.GetCellValue("LINK");
                outRow["D_KBK_CODE"] = row.GetCellValue("CODE");
                outRow["D_KBK_NAME"] = row.GetCellValue("NAME");
            }

            row = ultraComboKreditKBK.ActiveRow;
            if (row != null && row.IsDataRow)
            {
                outRow["K_KBK"] = row.GetCellValue("LINK");
                outRow["K_KBK_CODE"] = row.GetCellValue("CODE");
                outRow["K_KBK_NAME"] = row.GetCellValue("NAME");
            }

            row = ultraComboDebetEKR.ActiveRow;
            if (row != null && row.IsDataRow)
            {
                outRow["D_EKR"] = row.GetCellValue("LINK");
                outRow["D_EKR_CODE"] = row.GetCellValue("CODE");
                outRow["D_EKR_NAME"] = row.GetCellValue("NAME2");
            }

            row = ultraComboKreditEKR.ActiveRow;
            if (row != null && row.IsDataRow)
            {
                outRow["K_EKR"] = row.GetCellValue("LINK");
                outRow["K_EKR_CODE"] = row.GetCellValue("CODE");
                outRow["K_EKR_NAME"] = row.GetCellValue("NAME2");
            }

            outRow.EndEdit();
            // Commits the edit so the output row is in the Unchanged state before it is read.
            outTable.AcceptChanges();
        }

        /// <summary>
        /// Only an OK result, set by ultraButtonSelect, sends a selection. Because they follow the
        /// await, the handler removal and the base close logic run only after FireSelectedAsync has
        /// finished.
        /// </summary>
        protected async override void OnFormViewClosed(FormClosedEventArgs e)
        {
            if (DialogResult == DialogResult.OK)
            {
                FillOutTable();
                var outRow = Data.Tables["OutTable"].Rows[0];
                // Maps every OutTable column name to its value in the row, giving a one-item list.
                var row = outRow.Table.Columns.OfType<DataColumn>().Select(c => c.ColumnName).ToDictionary(field => field, field => outRow[field]);
                DictionaryList selectedData = new DictionaryList { row };
                await FireSelectedAsync(new Core.Views.Events.SelectedViewEventArgs(selectedData));
            }
            ksGridListCorrProv.AfterRowActivate -= new EventHandler(this.gridListCorrProv_AfterRowActivate);
            ultraComboDebetEKR.ValueChanged -= new EventHandler(this.ultraComboDtEKR_ValueChanged);
            ultraComboDebetKBK.ValueChanged -= new EventHandler(this.ultraComboDtKBK_ValueChanged);
            ultraComboFinSource.ValueChanged -= new EventHandler(this.ultraComboFinSource_ValueChanged);
            ultraComboHozOper.ValueChanged -= new EventHandler(this.ultraComboHozOper_ValueChanged);
            ultraComboKreditEKR.ValueChanged -= new EventHandler(this.ultraComboKtEKR_ValueChanged);
            ultraComboKreditKBK.ValueChanged -= new EventHandler(this.ultraComboKtKBK_ValueChanged);
            ultraComboSelectProv.ValueChanged -= new EventHandler(this.ultraComboSelectProv_ValueChanged);
            base.OnFormViewClosed(e);
        }

        /// <summary>
        /// Disposes the designer container when present, then the base form.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Gives a combo's drop-down grid its colours, borders and click behaviour;
        /// InitializeComponent calls it for every combo before setting position and size.
        /// </summary>
        private static void ApplyComboLayout(UltraCombo combo)
        {
            UltraGridLayout layout = combo.DisplayLayout;

            Infragistics.Win.Appearance layoutAppearance = new Infragistics.Win.Appearance();
            layoutAppearance.BackColor = SystemColors.Window;
            layoutAppearance.BorderColor = SystemColors.InactiveCaption;
            layout.Appearance = layoutAppearance;
            layout.BorderStyle = Infragistics.Win.UIElementBorderStyle.Solid;
            layout.CaptionVisible = Infragistics.Win.DefaultableBoolean.False;

            Infragistics.Win.Appearance groupByBoxAppearance = new Infragistics.Win.Appearance();
            groupByBoxAppearance.BackColor = SystemColors.ActiveBorder;
            groupByBoxAppearance.BackColor2 = SystemColors.ControlDark;
            groupByBoxAppearance.BackGradientStyle = Infragistics.Win.GradientStyle.Vertical;
            groupByBoxAppearance.BorderColor = SystemColors.Window;
            layout.GroupByBox.Appearance = groupByBoxAppearance;

            Infragistics.Win.Appearance bandLabelAppearance = new Infragistics.Win.Appearance();
            bandLabelAppearance.ForeColor = SystemColors.GrayText;
            layout.GroupByBox.BandLabelAppearance = bandLabelAppearance;
            layout.GroupByBox.BorderStyle = Infragistics.Win.UIElementBorderStyle.Solid;

            Infragistics.Win.Appearance promptAppearance = new Infragistics.Win.Appearance();
            promptAppearance.BackColor = SystemColors.ControlLightLight;
            promptAppearance.BackColor2 = SystemColors.Control;
            promptAppearance.BackGradientStyle = Infragistics.Win.GradientStyle.Horizontal;
            promptAppearance.ForeColor = SystemColors.GrayText;
            layout.GroupByBox.PromptAppearance = promptAppearance;
            layout.MaxColScrollRegions = 1;
            layout.MaxRowScrollRegions = 1;

            Infragistics.Win.Appearance activeCellAppearance = new Infragistics.Win.Appearance();
            activeCellAppearance.BackColor = SystemColors.Window;
            activeCellAppearance.ForeColor = SystemColors.ControlText;
            layout.Override.ActiveCellAppearance = activeCellAppearance;

            Infragistics.Win.Appearance activeRowAppearance = new Infragistics.Win.Appearance();
            activeRowAppearance.BackColor = SystemColors.Highlight;
            activeRowAppearance.ForeColor = SystemColors.HighlightText;
            layout.Override.ActiveRowAppearance = activeRowAppearance;
            layout.Override.BorderStyleCell = Infragistics.Win.UIElementBorderStyle.Dotted;
            layout.Override.BorderStyleRow = Infragistics.Win.UIElementBorderStyle.Dotted;

            Infragistics.Win.Appearance cardAreaAppearance = new Infragistics.Win.Appearance();
            cardAreaAppearance.BackColor = SystemColors.Window;
            layout.Override.CardAreaAppearance = cardAreaAppearance;

            Infragistics.Win.Appearance cellAppearance = new Infragistics.Win.Appearance();
            cellAppearance.BorderColor = Color.Silver;
            cellAppearance.TextTrimming = Infragistics.Win.TextTrimming.EllipsisCharacter;
            layout.Override.CellAppearance = cellAppearance;
            layout.Override.CellClickAction = CellClickAction.EditAndSelectText;
            layout.Override.CellPadding = 0;

            Infragistics.Win.Appearance groupByRowAppearance = new Infragistics.Win.Appearance();
            groupByRowAppearance.BackColor = SystemColors.Control;
            groupByRowAppearance.BackColor2 = SystemColors.ControlDark;
            groupByRowAppearance.BackGradientAlignment = Infragistics.Win.GradientAlignment.Element;
            groupByRowAppearance.BackGradientStyle = Infragistics.Win.GradientStyle.Horizontal;
            groupByRowAppearance.BorderColor = SystemColors.Window;
            layout.Override.GroupByRowAppearance = groupByRowAppearance;

            Infragistics.Win.Appearance headerAppearance = new Infragistics.Win.Appearance();
            headerAppearance.TextHAlignAsString = "Left";
            layout.Override.HeaderAppearance = headerAppearance;
            layout.Override.HeaderClickAction = HeaderClickAction.SortMulti;
            layout.Override.HeaderStyle = Infragistics.Win.HeaderStyle.WindowsXPCommand;

            Infragistics.Win.Appearance rowAppearance = new Infragistics.Win.Appearance();
            rowAppearance.BackColor = SystemColors.Window;
            rowAppearance.BorderColor = Color.Silver;
            layout.Override.RowAppearance = rowAppearance;
            layout.Override.RowSelectors = Infragistics.Win.DefaultableBoolean.False;

            Infragistics.Win.Appearance templateAddRowAppearance = new Infragistics.Win.Appearance();
            templateAddRowAppearance.BackColor = SystemColors.ControlLight;
            layout.Override.TemplateAddRowAppearance = templateAddRowAppearance;
            layout.ScrollBounds = ScrollBounds.ScrollToFill;
            layout.ScrollStyle = ScrollStyle.Immediate;
            layout.ViewStyleBand = ViewStyleBand.OutlookGroupBy;
        }

        /// <summary>
        /// Builds the controls and places them inside ksPanel1. Every combo except the operation
        /// combo gets its ValueChanged handler here; the operation combo's handler is attached in
        /// Configure. The Select and Cancel buttons set DialogResult OK and Cancel and serve as
        /// AcceptButton and CancelButton.
        /// </summary>
        private void InitializeComponent()
        {
            this.ultraComboHozOper = new UltraCombo();
            this.ultraComboFinSource = new UltraCombo();
            this.ultraLabel1 = new UltraLabel();
            this.ultraLabel2 = new UltraLabel();
            this.ultraLabel3 = new UltraLabel();
            this.ksLine21 = new Allabex.Core.WinViews.KSControls.KSLine2();
            this.ultraComboDebetKBK = new UltraCombo();
            this.ultraComboDebetEKR = new UltraCombo();
            this.ultraComboSelectProv = new UltraCombo();
            this.ultraComboKreditEKR = new UltraCombo();
            this.ultraComboKreditKBK = new UltraCombo();
            this.ultraLabel5 = new UltraLabel();
            this.ultraLabel6 = new UltraLabel();
            this.ultraButtonSelect = new UltraButton();
            this.ultraButtonCancel = new UltraButton();
            this.ksGridListCorrProv = new Allabex.Core.WinViews.KSControls.KSGrid2();
            this.ksPanel1 = new Allabex.Core.WinViews.Controls.KSPanel();
            this.ksLabelDebet = new Allabex.Core.WinViews.KSControls.KSLabel2();
            ((System.ComponentModel.ISupportInitialize)(this.ultraComboHozOper)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ultraComboFinSource)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ultraComboDebetKBK)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ultraComboDebetEKR)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ultraComboSelectProv)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ultraComboKreditEKR)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ultraComboKreditKBK)).BeginInit();
            this.ksPanel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // ultraComboHozOper
            // 
            ApplyComboLayout(this.ultraComboHozOper);
            this.ultraComboHozOper.Location = new Point(10, 10);
            this.ultraComboHozOper.Name = "ultraComboHozOper";
            this.ultraComboHozOper.Size = new System.Drawing.Size(470, 25);
            this.ultraComboHozOper.TabIndex = 0;
            // 
            // ultraComboFinSource
            // 
            ApplyComboLayout(this.ultraComboFinSource);
            this.ultraComboFinSource.Location = new Point(10, 40);
            this.ultraComboFinSource.Name = "ultraComboFinSource";
            this.ultraComboFinSource.Size = new System.Drawing.Size(470, 25);
            this.ultraComboFinSource.TabIndex = 0;
            this.ultraComboFinSource.ValueChanged += new EventHandler(this.ultraComboFinSource_ValueChanged);
            // 
            // ultraLabel1
            // 
            this.ultraLabel1.AutoSize = true;
            this.ultraLabel1.Location = new Point(175, 75);
            this.ultraLabel1.Name = "ultraLabel1";
            this.ultraLabel1.Size = new System.Drawing.Size(66, 17);
            this.ultraLabel1.TabIndex = 3;
            this.ultraLabel1.Text = "Проводка";
            // 
            // ultraLabel2
            // 
            this.ultraLabel2.AutoSize = true;
            this.ultraLabel2.Location = new Point(175, 105);
            this.ultraLabel2.Name = "ultraLabel2";
            this.ultraLabel2.Size = new System.Drawing.Size(52, 17);
            this.ultraLabel2.TabIndex = 3;
            this.ultraLabel2.Text = "ЭКР(Д)";
            // 
            // ultraLabel3
            // 
            this.ultraLabel3.AutoSize = true;
            this.ultraLabel3.Location = new Point(175, 135);
            this.ultraLabel3.Name = "ultraLabel3";
            this.ultraLabel3.Size = new System.Drawing.Size(31, 17);
            this.ultraLabel3.TabIndex = 3;
            this.ultraLabel3.Text = "КБК";
            // 
            // ksLine21
            // 
            this.ksLine21.AllowEmpty = false;
            this.ksLine21.AltVisible = false;
            this.ksLine21.BindingPropertyName = null;
            this.ksLine21.DictionaryEnabled = false;
            this.ksLine21.IsBindable = false;
            this.ksLine21.KSControls = null;
            this.ksLine21.LabelControl = null;
            this.ksLine21.Location = new Point(180, 167);
            this.ksLine21.Name = "ksLine21";
            this.ksLine21.Orientation = System.Windows.Forms.Orientation.Horizontal;
            this.ksLine21.ProfileEnabled = false;
            this.ksLine21.ProfileKey = null;
            this.ksLine21.ReadOnly = false;
            this.ksLine21.Schema = null;
            this.ksLine21.Size = new System.Drawing.Size(300, 2);
            this.ksLine21.TabIndex = 5;
            this.ksLine21.TabStop = false;
            // 
            // ultraComboDebetKBK
            // 
            ApplyComboLayout(this.ultraComboDebetKBK);
            this.ultraComboDebetKBK.Location = new Point(260, 135);
            this.ultraComboDebetKBK.Name = "ultraComboDebetKBK";
            this.ultraComboDebetKBK.Size = new System.Drawing.Size(220, 25);
            this.ultraComboDebetKBK.TabIndex = 0;
            this.ultraComboDebetKBK.ValueChanged += new EventHandler(this.ultraComboDtKBK_ValueChanged);
            // 
            // ultraComboDebetEKR
            // 
            ApplyComboLayout(this.ultraComboDebetEKR);
            this.ultraComboDebetEKR.Location = new Point(260, 105);
            this.ultraComboDebetEKR.Name = "ultraComboDebetEKR";
            this.ultraComboDebetEKR.Size = new System.Drawing.Size(220, 25);
            this.ultraComboDebetEKR.TabIndex = 0;
            this.ultraComboDebetEKR.ValueChanged += new EventHandler(this.ultraComboDtEKR_ValueChanged);
            // 
            // ultraComboSelectProv
            // 
            ApplyComboLayout(this.ultraComboSelectProv);
            this.ultraComboSelectProv.Location = new Point(260, 75);
            this.ultraComboSelectProv.Name = "ultraComboSelectProv";
            this.ultraComboSelectProv.Size = new System.Drawing.Size(220, 25);
            this.ultraComboSelectProv.TabIndex = 0;
            this.ultraComboSelectProv.ValueChanged += new EventHandler(this.ultraComboSelectProv_ValueChanged);
            // 
            // ultraComboKreditEKR
            // 
            ApplyComboLayout(this.ultraComboKreditEKR);
            this.ultraComboKreditEKR.Location = new Point(260, 175);
            this.ultraComboKreditEKR.Name = "ultraComboKreditEKR";
            this.ultraComboKreditEKR.Size = new System.Drawing.Size(220, 25);
            this.ultraComboKreditEKR.TabIndex = 0;
            this.ultraComboKreditEKR.ValueChanged += new EventHandler(this.ultraComboKtEKR_ValueChanged);
            // 
            // ultraComboKreditKBK
            // 
            ApplyComboLayout(this.ultraComboKreditKBK);
            this.ultraComboKreditKBK.Location = new Point(260, 205);
            this.ultraComboKreditKBK.Name = "ultraComboKreditKBK";
            this.ultraComboKreditKBK.Size = new System.Drawing.Size(220, 25);
            this.ultraComboKreditKBK.TabIndex = 0;
            this.ultraComboKreditKBK.ValueChanged += new EventHandler(this.ultraComboKtKBK_ValueChanged);
            // 
            // ultraLabel5
            // 
            this.ultraLabel5.AutoSize = true;
            this.ultraLabel5.Location = new Point(175, 175);
            this.ultraLabel5.Name = "ultraLabel5";
            this.ultraLabel5.Size = new System.Drawing.Size(52, 17);
            this.ultraLabel5.TabIndex = 3;
            this.ultraLabel5.Text = "ЭКР(Д)";
            // 
            // ultraLabel6
            // 
            this.ultraLabel6.AutoSize = true;
            this.ultraLabel6.Location = new Point(175, 205);
            this.ultraLabel6.Name = "ultraLabel6";
            this.ultraLabel6.Size = new System.Drawing.Size(31, 17);
            this.ultraLabel6.TabIndex = 3;
            this.ultraLabel6.Text = "КБК";
            // 
            // ultraButtonSelect
            // 
            this.ultraButtonSelect.DialogResult = DialogResult.OK;
            this.ultraButtonSelect.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(204)));
            this.ultraButtonSelect.Location = new Point(396, 239);
            this.ultraButtonSelect.Name = "ultraButtonSelect";
            this.ultraButtonSelect.Size = new System.Drawing.Size(84, 25);
            this.ultraButtonSelect.TabIndex = 7;
            this.ultraButtonSelect.Text = "Выбрать>>";
            // 
            // ultraButtonCancel
            // 
            this.ultraButtonCancel.DialogResult = DialogResult.Cancel;
            this.ultraButtonCancel.Location = new Point(396, 269);
            this.ultraButtonCancel.Name = "ultraButtonCancel";
            this.ultraButtonCancel.Size = new System.Drawing.Size(84, 25);
            this.ultraButtonCancel.TabIndex = 7;
            this.ultraButtonCancel.Text = "Отмена";
            // 
            // ksGridListCorrProv
            // 
            this.ksGridListCorrProv.AddRowPluginName = null;
            this.ksGridListCorrProv.AllowEmpty = false;
            this.ksGridListCorrProv.AltVisible = false;
            this.ksGridListCorrProv.BindingPropertyName = null;
            this.ksGridListCorrProv.DictionaryEnabled = false;
            this.ksGridListCorrProv.EnableAddRowOnEnter = false;
            this.ksGridListCorrProv.EnabledGroup = false;
            this.ksGridListCorrProv.KSControls = null;
            this.ksGridListCorrProv.LabelControl = null;
            this.ksGridListCorrProv.Location = new Point(10, 75);
            this.ksGridListCorrProv.Margin = new Padding(4, 4, 4, 4);
            this.ksGridListCorrProv.Name = "ksGridListCorrProv";
            this.ksGridListCorrProv.ProfileKey = null;
            this.ksGridListCorrProv.Schema = null;
            this.ksGridListCorrProv.Size = new System.Drawing.Size(153, 157);
            this.ksGridListCorrProv.TabIndex = 8;
            // 
            // ksPanel1
            // 
            this.ksPanel1.AutoScroll = false;
            this.ksPanel1.Controls.Add(this.ultraComboDebetKBK);
            this.ksPanel1.Controls.Add(this.ultraComboKreditEKR);
            this.ksPanel1.Controls.Add(this.ultraComboDebetEKR);
            this.ksPanel1.Controls.Add(this.ksLabelDebet);
            this.ksPanel1.Controls.Add(this.ultraComboSelectProv);
            this.ksPanel1.Controls.Add(this.ultraComboKreditKBK);
            this.ksPanel1.Controls.Add(this.ultraLabel1);
            this.ksPanel1.Controls.Add(this.ultraComboHozOper);
            this.ksPanel1.Controls.Add(this.ultraLabel2);
            this.ksPanel1.Controls.Add(this.ultraLabel3);
            this.ksPanel1.Controls.Add(this.ultraLabel5);
            this.ksPanel1.Controls.Add(this.ultraLabel6);
            this.ksPanel1.Controls.Add(this.ksGridListCorrProv);
            this.ksPanel1.Controls.Add(this.ultraComboFinSource);
            this.ksPanel1.Controls.Add(this.ultraButtonCancel);
            this.ksPanel1.Controls.Add(this.ultraButtonSelect);
            this.ksPanel1.Controls.Add(this.ksLine21);
            this.ksPanel1.Dock = DockStyle.Fill;
            this.ksPanel1.Location = new Point(0, 0);
            this.ksPanel1.Name = "ksPanel1";
            this.ksPanel1.Size = new System.Drawing.Size(491, 304);
            this.ksPanel1.TabIndex = 9;
            // 
            // ksLabelDebet
            // 
            this.ksLabelDebet.AllowEmpty = false;
            this.ksLabelDebet.AltVisible = false;
            this.ksLabelDebet.BindingPropertyName = null;
            this.ksLabelDebet.DictionaryEnabled = false;
            this.ksLabelDebet.Font = new Font("Microsoft Sans Serif", 10F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(204)));
            this.ksLabelDebet.IsBindable = false;
            this.ksLabelDebet.KSControls = null;
            this.ksLabelDebet.LabelControl = null;
            this.ksLabelDebet.Location = new Point(10, 239);
            this.ksLabelDebet.Name = "ksLabelDebet";
            this.ksLabelDebet.ProfileEnabled = false;
            this.ksLabelDebet.ProfileKey = null;
            this.ksLabelDebet.ReadOnly = false;
            this.ksLabelDebet.Schema = null;
            this.ksLabelDebet.Size = new System.Drawing.Size(380, 55);
            this.ksLabelDebet.TabIndex = 4;
            // 
            // SelectDictHOViewUI
            // 
            this.AcceptButton = this.ultraButtonSelect;
            this.AutoScaleMode = AutoScaleMode.None;
            this.CancelButton = this.ultraButtonCancel;
            this.Caption = "Выбор хозяйственных операций";
            this.ClientSize = new System.Drawing.Size(491, 304);
            this.Controls.Add(this.ksPanel1);
            this.FormBorderStyle = FormBorderStyle.FixedToolWindow;
            this.Name = "SelectDictHOViewUI";
            this.Text = "Выбор хозяйственных операций";
            ((System.ComponentModel.ISupportInitialize)(this.ultraComboHozOper)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ultraComboFinSource)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ultraComboDebetKBK)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ultraComboDebetEKR)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ultraComboSelectProv)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ultraComboKreditEKR)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ultraComboKreditKBK)).EndInit();
            this.ksPanel1.ResumeLayout(false);
            this.ksPanel1.PerformLayout();
            this.ResumeLayout(false);
        }
    }
}
