/*
 * Print preview ribbon form for a spreadsheet that adds a left-docked settings panel and a ribbon
 * check button that toggles it. The constructor attaches the exporter's printing system and builds
 * the document. OnShown then creates the panel and subscribes to page, settings and print events,
 * and OnClosed unsubscribes before disposing the panel. Settings changes rebuild the preview, and
 * the StartPrint handler copies the copy count, collation and page range from the panel into the
 * printer settings.
 */
namespace CYMENEX.SyvoRia.Forms {
    using System;
    using System.Windows.Forms;
    using CYMENEX.XtraPrinting;
    using CYMENEX.XtraPrinting.Preview;
    using CYMENEX.Utils;
    using CYMENEX.SyvoRia.Forms.Design;
    using CYMENEX.SyvoRia.Localization;
    using CYMENEX.Drawing.Printing.Internal;
    using CYMENEX.Printing.Native;
    using CYMENEX.XtraBars;
    using CYMENEX.XtraBars.Ribbon;
    using CYMENEX.XtraBars.Docking;

    public class EnhancedPrintPreviewRibbonForm : PrintPreviewRibbonFormEx {
        #region Fields
        readonly ComponentExporter exporter;
        readonly SpreadsheetControl spreadsheet;
        PrintPreviewSettingsControl settingsControl;
        /// <summary>
        /// Page count from a build that finished before the panel existed; zero means no such build
        /// happened, and InitializeSettingsPanel then ignores it.
        /// </summary>
        int totalPageCount;
        System.ComponentModel.IContainer components = null;
        RibbonPageGroup rpgSettings;
        BarCheckItem bciShowSettings;
        #endregion
        public EnhancedPrintPreviewRibbonForm(ComponentExporter exporter, SpreadsheetControl spreadsheet) {
            Guard.ArgumentNotNull(exporter, nameof(exporter));
            Guard.ArgumentNotNull(spreadsheet, nameof(spreadsheet));
            this.exporter = exporter;
            this.spreadsheet = spreadsheet;
            InitializeComponent();
            string text = SyvoRiaLocalizer.GetString(SyvoRiaStringId.PrintPreview_Settings);
            this.bciShowSettings.Caption = text;
            this.rpgSettings.Text = text;
            // The settings group goes first on the first ribbon page, ahead of the groups already
            // there.
            RibbonControl.Pages[0].Groups.Insert(0, this.rpgSettings);
            this.PrintingSystem = exporter.PrintingSystemBase;
            // Subscribed before UpdatePreview so that the page count of the first build is
            // captured.
            PrintingSystem.AfterBuildPages += this.OnAfterBuildPages;
            UpdatePreview();
        }
        void OnAfterBuildPages(object sender, EventArgs e) {
            PrintingSystemBase ps = (PrintingSystemBase)sender;
            int pageCount = ps.Document.PageCount;
            // Before OnShown creates the panel, the count is only remembered and is handed over
            // when the panel is created.
            if (settingsControl != null)
                settingsControl.SetMaxPageIndex(pageCount);
            else
                this.totalPageCount = pageCount;
        }
        void UpdatePreview() {
            // Clearing first makes CreateDocument rebuild the pages from the current settings.
            this.exporter.ClearDocument();
            this.exporter.CreateDocument();
        }

        #region Handling Events
        protected override void OnShown(EventArgs e) {
            base.OnShown(e);
            InitializeSettingsPanel();
            SubscribeEvents();
        }

        protected override void OnClosed(EventArgs e) {
            UnsubscribeEvents();
            ReleaseSettingsControl();
            base.OnClosed(e);
        }

        void ReleaseSettingsControl() {
            settingsControl.Dispose();
            this.settingsControl = null;
        }
        void InitializeSettingsPanel() {
            this.settingsControl = new PrintPreviewSettingsControl(spreadsheet, RibbonControl.Manager, this);
            settingsControl.Dock = DockStyle.Fill;
            settingsControl.LookAndFeel.ParentLookAndFeel = PrintControl.LookAndFeel;
            if (totalPageCount != 0)
                settingsControl.SetMaxPageIndex(totalPageCount);
            UpdateCurrentSheetName();
            // Editors are initialized and enabled here only when no sheet name maps to the
            // selected page.
            if (string.IsNullOrEmpty(settingsControl.CurrentSheetName)) {
                settingsControl.InitializeEditors();
                settingsControl.UpdateEditorsEnabled();
            }
            string captionSettings = SyvoRiaLocalizer.GetString(SyvoRiaStringId.PrintPreview_Settings);
            DockPanel settingsPanel = PrintControl.DockManager.AddPanel(this.settingsControl, DockingStyle.Left, captionSettings);
            settingsPanel.Width = GetSettingsPanelWidth();
            // Hiding the panel through the dock manager unchecks the ribbon item, keeping the two
            // in step.
            settingsPanel.VisibilityChanged += (s, e) => { 
                this.bciShowSettings.Checked = e.Visibility != DockVisibility.Hidden; 
            };
            // Set before CheckedChanged is subscribed, so this initial check does not change the
            // panel's visibility.
            this.bciShowSettings.Checked = true;
            this.bciShowSettings.CheckedChanged += (s, e) => { 
                settingsPanel.Visibility = ((BarCheckItem)s).Checked ? DockVisibility.Visible : DockVisibility.Hidden; 
            };
        }
        int GetSettingsPanelWidth() {
            // Without a ScaleDPI object the factor is 1. At factor 1.5 the base of 270 becomes 405
            // before ScaleUtils.ScaleValue is applied; at factor 1 it stays 270.
            float scaleFactorHorz = ScaleDPI?.ScaleFactorHorz ?? 1f;
            int settingsWidth = 270;
            if (scaleFactorHorz != 1f)
                settingsWidth = (int)(settingsWidth * scaleFactorHorz);
            return ScaleUtils.ScaleValue(settingsWidth, false);
        }
        void SubscribeEvents() {
            this.PrintControl.SelectedPageChanged += this.OnSelectedPageChanged;
            this.settingsControl.DocumentPropertiesChanged += this.OnDocumentPropertiesChanged;
            this.PrintingSystem.StartPrint += this.OnStartPrint;
        }
        void UnsubscribeEvents() {
            this.PrintControl.SelectedPageChanged -= this.OnSelectedPageChanged;
            this.settingsControl.DocumentPropertiesChanged -= this.OnDocumentPropertiesChanged;
            this.PrintingSystem.StartPrint -= this.OnStartPrint;
        }
        void OnSelectedPageChanged(object sender, EventArgs e) {
            UpdateCurrentSheetName();
        }
        void UpdateCurrentSheetName() {
            this.settingsControl.CurrentSheetName = spreadsheet.DocumentModel.PrintInfoProvider.GetSheetNameByPageIndex(PrintControl.SelectedPageIndex);
        }
        void OnDocumentPropertiesChanged(object sender, EventArgs e) {
            // Events are detached during the rebuild so that page changes it causes do not
            // re-enter these handlers. The finally block restores the selected page and sheet name
            // and reattaches the handlers even if the rebuild throws.
            int pageIndex = PrintControl.SelectedPageIndex;
            UnsubscribeEvents();
            try {
                UpdatePreview();
            } finally {
                PrintControl.SelectedPageIndex = pageIndex;
                UpdateCurrentSheetName();
                SubscribeEvents();
            }            
        }
        void OnStartPrint(object sender, PrintDocumentEventArgs e) {
            // Without a panel, before OnShown or after OnClosed, the printer settings are left as
            // they are.
            if (settingsControl == null)
                return;
            System.Drawing.Printing.PrinterSettings printerSettings = e.PrintDocument.PrinterSettings;
            printerSettings.Copies = this.settingsControl.Copies;
            printerSettings.Collate = this.settingsControl.Collate;
            PageScope printPageScope;
            Tuple<int, int> range = this.settingsControl.PageRange;
            // A range from the panel prints only those pages: (2, 5) sets FromPage 2 and ToPage 5.
            // Otherwise all pages print, for example 1 to 12 for a 12-page document.
            if (range != null) {
                printerSettings.PrintRange = System.Drawing.Printing.PrintRange.SomePages;
                printerSettings.FromPage = range.Item1;
                printerSettings.ToPage = range.Item2;
                printPageScope = new PageScope(range.Item1, range.Item2);
            } else {
                printerSettings.PrintRange = System.Drawing.Printing.PrintRange.AllPages;
                printerSettings.FromPage = 1;
                int pageCount = ((PrintingSystemBase)sender).Document.PageCount;
                printerSettings.ToPage = pageCount;
                printPageScope = new PageScope(1, pageCount);
            }
            // Print documents that implement IPrintDocumentExtension also receive the same range,
            // as the PageScope's page range.
            IPrintDocumentExtension printDocumentExtension = e.PrintDocument as IPrintDocumentExtension;
            if (printDocumentExtension != null) {
                printDocumentExtension.PageRange = printPageScope.PageRange;
            }
        }

        #endregion

        #region Dispose
        protected override void Dispose(bool disposing) {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        #endregion

        #region Windows Form Designer generated code
        /// <summary>
        /// Creates the settings group and its check button; the constructor sets their captions and
        /// inserts the group into the ribbon.
        /// </summary>
        void InitializeComponent() {
            System.ComponentModel.ComponentResourceManager resources = CYMENEX.Utils.Localization.XtraLocalizer.CreateComponentResourceManager(typeof(EnhancedPrintPreviewRibbonForm));
            this.rpgSettings = new RibbonPageGroup();
            this.bciShowSettings = new BarCheckItem();
            this.SuspendLayout();
            // 
            // rpgSettings
            // 
            this.rpgSettings.ItemLinks.Add(this.bciShowSettings);
            this.rpgSettings.Name = "rpgSettings";
            this.rpgSettings.AllowTextClipping = false;
            // 
            // bciShowSettings
            // 
            this.bciShowSettings.Id = 52;
            this.bciShowSettings.ImageOptions.SvgImage = (CYMENEX.Utils.Svg.SvgImage)resources.GetObject("bciShowSettings.ImageOptions.SvgImage");
            this.bciShowSettings.ImageOptions.SvgImageSize = new System.Drawing.Size(32, 32);
            this.bciShowSettings.Name = "bciShowSettings";
            // 
            // EnhancedPrintPreviewRibbonForm
            // 
            this.ClientSize = new System.Drawing.Size(802, 457);
            this.Name = "EnhancedPrintPreviewRibbonForm";
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        #endregion
    }
}
