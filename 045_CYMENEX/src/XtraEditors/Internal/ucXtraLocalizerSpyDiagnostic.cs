/*
 * Records every localized string the XtraLocalizer reports through its three query events and
 * shows one row per distinct resource string ID. A rescan of the same ID updates the existing
 * row's translation flag and value. In async mode the list raises no change events; a 250 ms timer
 * on the UI thread instead pushes one ResetBindings after new or changed entries. Selecting rows
 * installs their values into a shared custom painter, which outlines matching drawn strings in red
 * while the handle exists. A path box and Save button write everything to a .resx file through
 * XtraLocalizer.WriteAllToXml.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;

using CYMENEX.Utils;
using CYMENEX.Utils.Behaviors;
using CYMENEX.Utils.Behaviors.Common;
using CYMENEX.Utils.Drawing;
using CYMENEX.Utils.Localization;
using CYMENEX.Utils.Paint;
using CYMENEX.XtraEditors.Controls;

namespace CYMENEX.XtraEditors.Internal {
    [ToolboxItem(false)]
    [Browsable(false)]
    [EditorBrowsable(EditorBrowsableState.Never)]
    public class ucXtraLocalizerSpyDiagnostic : ucDiagnosticBase, ucXtraLocalizerSpyDiagnostic.IResourceEntryOptions {
        /// <summary>
        /// Lets entries read the Show All checkbox, relabelled Show Full Namespaces, without
        /// holding the control type.
        /// </summary>
        interface IResourceEntryOptions {
            bool ShowFullNamespaces { get; }
        }        
        
        ButtonEdit saveToResXPathEdit;
        SimpleButton saveToResXPathButton;
        IDisposable filePathBehavior;
        readonly Timer asyncUpdateTimer;
        readonly BindingList<ResourceEntry> entries = new BindingList<ResourceEntry>();
        /// <summary>
        /// Maps resource string ID to its entry, so each ID becomes one row and repeats only sync
        /// that row.
        /// </summary>
        readonly ConcurrentDictionary<string, ResourceEntry> identityMap = new ConcurrentDictionary<string, ResourceEntry>();
        string intitialDirectory;
        bool isAsyncUpdateQueued;
        /// <summary>
        /// The last ShowAll value that OnUpdate applied; a mismatch means the Container column text
        /// must be refreshed.
        /// </summary>
        bool prevShowFullNamespaces;

        sealed class ResourceEntry : IEquatable<ResourceEntry> {
            readonly string resourceStringID;
            readonly IResourceEntryOptions options;
            readonly Type ContainerType;
            public ResourceEntry(IResourceEntryOptions options, XtraLocalizer.QueryLocalizedStringEventArgs args) {
                this.resourceStringID = args.ResourceStringID;
                this.options = options;
                this.ContainerType = args.ContainerType;
                // Strips the container's full name and one separator unless the container is an
                // XtraLocalizer. For example, container A.B.C with ID A.B.C.Foo gives Foo.
                this.ID = typeof(XtraLocalizer).IsAssignableFrom(args.ContainerType) ? args.ResourceStringID : args.ResourceStringID.Substring(ContainerType.FullName.Length + 1);
                this.IsTranslated = args.IsTranslated;
                this.Value = args.Value;
            }
            public bool Sync(XtraLocalizer.QueryLocalizedStringEventArgs args) {
                // Despite its name, eq is true when the flag or the value changed, so the caller
                // refreshes only on a real change.
                var eq = this.IsTranslated != args.IsTranslated || this.Value != args.Value;
                this.IsTranslated = args.IsTranslated;
                this.Value = args.Value;
                return eq;
            }
            [DisplayName("#")]
            public bool IsTranslated { get; private set; }
            /// <summary>
            /// Computed on every read, so toggling ShowAll needs only a binding reset, not rebuilt
            /// entries.
            /// </summary>
            public string Container { get { return options.ShowFullNamespaces ? ContainerType.FullName : ContainerType.Name; } }
            public string ID { get; private set; }
            public string Value { get; private set; }
            /// <summary>
            /// Identity is the full resource string ID alone; the value and translation flag are
            /// ignored.
            /// </summary>
            public bool Equals(ResourceEntry entry) {
                return entry != null && resourceStringID.Equals(entry.resourceStringID);
            }
            public sealed override int GetHashCode() {
                return resourceStringID.GetHashCode();
            }
            public sealed override bool Equals(object obj) {
                return Equals(obj as ResourceEntry);
            }
        }
        sealed class HighlightPaint : XPaint {
            /// <summary>
            /// The single shared painter; SetHighlightString changes state that every draw through
            /// it sees.
            /// </summary>
            public static readonly XPaint Instance = new HighlightPaint();
            HashSet<string> HighlightStrings;
            HighlightPaint() {
            }
            public static void SetHighlightString(HashSet<string> value) {
                ((HighlightPaint) Instance).HighlightStrings = value;
            }
            protected override void InternalDrawString(CYMENEX.Utils.Drawing.GraphicsCache cache, string s, Font font, Rectangle r, Brush foreBrush, StringFormat strFormat) {
                // Outlines the text rectangle with a 2-pixel red pen before the string is drawn,
                // but only for exact set matches.
                if(HighlightStrings != null && HighlightStrings.Contains(s)) cache.DrawRectangle(cache.GetPen(Color.Red, 2), r);
                base.InternalDrawString(cache, s, font, r, foreBrush, strFormat);
            }
            protected override void InternalDrawString(CYMENEX.Utils.Drawing.GraphicsCache cache, string s, Font font, Rectangle r, Brush foreBrush, StringFormatInfo strFormat) {
                if(HighlightStrings != null && HighlightStrings.Contains(s)) cache.DrawRectangle(cache.GetPen(Color.Red, 2), r);
                base.InternalDrawString(cache, s, font, r, foreBrush, strFormat);
            }
            protected override void InternalDrawString(GraphicsCache cache, string s, Font font, PointF point, Brush foreBrush, StringFormat stringFormat) {
                // A point overload has no rectangle, so the outline uses the measured text size at
                // that point.
                if(HighlightStrings != null && HighlightStrings.Contains(s)) cache.DrawRectangle(cache.GetPen(Color.Red, 2), new RectangleF(point, cache.CalcTextSize(s, font)));
                base.InternalDrawString(cache, s, font, point, foreBrush, stringFormat);
            }
        }
        public ucXtraLocalizerSpyDiagnostic(bool isAsync = false) {
            if(isAsync) {
                // In async mode the handler may run often, so list events are muted and the timer
                // flushes them in batches.
                entries.RaiseListChangedEvents = false;
                asyncUpdateTimer = new Timer();
                asyncUpdateTimer.Interval = 250;
                asyncUpdateTimer.Tick += OnAsyncUpdate;
                // Called only in async mode, where the handler can run off the UI thread; the lock
                // and BeginInvoke below rely on that.
                XtraLocalizer.HandleAllThreadEvents();
            }
            XtraLocalizer.QueryLocalizedString += XtraLocalizer_QueryLocalizedString;
            XtraLocalizer.QueryLocalizedStringNonTranslated += XtraLocalizer_QueryLocalizedString;
            XtraLocalizer.QueryLocalizedStringContainerResource += XtraLocalizer_QueryLocalizedString;
            this.dataGridView.SelectionChanged += DataGridView_SelectionChanged;
            XtraLocalizer.ClearAll(true);
        }
        protected override void Dispose(bool disposing) {
            if(asyncUpdateTimer != null) {
                this.isAsyncUpdateQueued = false;
                asyncUpdateTimer.Stop();
                asyncUpdateTimer.Tick -= OnAsyncUpdate;
                asyncUpdateTimer.Dispose();
            }
            this.filePathBehavior.Dispose();
            this.dataGridView.SelectionChanged -= DataGridView_SelectionChanged;
            XtraLocalizer.QueryLocalizedString -= XtraLocalizer_QueryLocalizedString;
            XtraLocalizer.QueryLocalizedStringNonTranslated -= XtraLocalizer_QueryLocalizedString;
            XtraLocalizer.QueryLocalizedStringContainerResource -= XtraLocalizer_QueryLocalizedString;
            base.Dispose(disposing);
        }
        protected override void InitializeAdditionalComponents() {
            this.saveToResXPathEdit = new ButtonEdit();
            this.saveToResXPathEdit.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.saveToResXPathEdit.Properties.AutoHeight = false;
            this.saveToResXPathEdit.Location = new System.Drawing.Point(360, 20);
            this.saveToResXPathEdit.Name = "saveToResXPathEdit";
            this.saveToResXPathEdit.Size = new System.Drawing.Size(520, 24);
            this.saveToResXPathEdit.TabIndex = 10;

            this.saveToResXPathButton = new SimpleButton();
            this.saveToResXPathButton.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.saveToResXPathButton.Location = new System.Drawing.Point(884, 20);
            this.saveToResXPathButton.Name = "saveToResXPathButton";
            this.saveToResXPathButton.Size = new System.Drawing.Size(60, 24);
            this.saveToResXPathButton.TabIndex = 10;
            this.saveToResXPathButton.Text = "Save";
            this.saveToResXPathButton.Enabled = false;
            this.saveToResXPathButton.Click += OnSaveToResXButtonClick;

            this.Controls.Add(this.saveToResXPathEdit);
            this.Controls.Add(this.saveToResXPathButton);

            this.filePathBehavior = BehaviorManager.Default.Attach<FilePathBehavior>(this.saveToResXPathEdit, settings => {
                settings.Properties.Filter = "resx files (*.resx)|*.resx|All files (*.*)|*.*";
            });

            this.saveToResXPathEdit.ButtonClick += OnSaveToResXPathEditButtonClick;
            this.saveToResXPathEdit.EditValueChanged += OnSaveToResXPathEditValueChanged;
            var assembly = Assembly.GetEntryAssembly();
            intitialDirectory = Path.GetDirectoryName(assembly.Location);
            // The default path is the entry assembly's folder and name with .resx, for example
            // C:\App\Tool.exe gives C:\App\Tool.resx. It is set after the handler is attached, so
            // Save is enabled at once.
            this.saveToResXPathEdit.EditValue = Path.Combine(intitialDirectory, Path.GetFileNameWithoutExtension(assembly.Location) + ".resx");
        }
        protected override void OnHandleCreated(EventArgs e) {
            base.OnHandleCreated(e);
            XPaint.CreateCustomPainter(HighlightPaint.Instance);
            // A flush requested before the handle existed could not start the timer then, so it
            // starts here.
            if(this.isAsyncUpdateQueued)
                asyncUpdateTimer.Start();
        }
        protected override void OnHandleDestroyed(EventArgs e) {
            // Removes the highlight painter when the handle goes away.
            XPaint.CreateCustomPainter(null);
            base.OnHandleDestroyed(e);
        }
        void OnSaveToResXPathEditButtonClick(object sender, ButtonPressedEventArgs e) {
            var edit = sender as ButtonEdit;
            using(var fileDialog = new OpenFileDialog()) {
                fileDialog.Multiselect = false;
                fileDialog.InitialDirectory = intitialDirectory;
                fileDialog.Filter = "Resource files (*.resx)|*.resx|All files (*.*)|*.*";
                fileDialog.Title = "Save as Resource file (*.resx)";
                // The dialog only picks a path; setting EditValue reruns the Save enable check.
                if(fileDialog.ShowDialog() == DialogResult.OK) {
                    edit.EditValue = fileDialog.FileName;
                }
            }
        }
        void OnSaveToResXPathEditValueChanged(object sender, EventArgs e) {
            // Save is enabled only for a non-empty path with a .resx extension, ignoring case. For
            // example, App.RESX enables it and App.txt disables it.
            this.saveToResXPathButton.Enabled = !string.IsNullOrEmpty(this.saveToResXPathEdit.Text) &&
                string.Equals(Path.GetExtension(this.saveToResXPathEdit.Text), ".resx", StringComparison.OrdinalIgnoreCase);
        }
        void OnSaveToResXButtonClick(object sender, EventArgs e) {
           XtraLocalizer.WriteAllToXml(this.saveToResXPathEdit.Text);
        }
        bool QueueAsyncUpdate() {
            // False means synchronous mode, so the caller must refresh the row itself.
            if(asyncUpdateTimer == null) return false;
            if(!this.isAsyncUpdateQueued) {
                this.isAsyncUpdateQueued = true;
                // Only the first request arms the timer, and BeginInvoke starts it on the
                // control's thread. Without a handle, OnHandleCreated starts it later.
                if(this.IsHandleCreated)
                    this.BeginInvoke(new Action(() => asyncUpdateTimer.Start()));
            }
            return true;
        }
        void OnAsyncUpdate(object sender, EventArgs e) {
            if(this.isAsyncUpdateQueued && this.IsHandleCreated) {
                this.isAsyncUpdateQueued = false;
                asyncUpdateTimer.Stop();
                // Uses the same lock as the handler's Add, so no entry is added while events are
                // briefly enabled for the reset.
                lock(entries) {
                    entries.RaiseListChangedEvents = true;
                    entries.ResetBindings();
                    entries.RaiseListChangedEvents = false;
                }
            }
        }
        void XtraLocalizer_QueryLocalizedString(object sender, XtraLocalizer.QueryLocalizedStringEventArgs e) {
            ResourceEntry entry;
            if(!identityMap.TryGetValue(e.ResourceStringID, out entry)) {
                lock(entries) {
                    entries.Add(entry = new ResourceEntry(this, e));
                }
                // The entry is listed before it is mapped. A second thread with the same ID that
                // misses the lookup in between can add a second row.
                identityMap.TryAdd(e.ResourceStringID, entry);
                QueueAsyncUpdate();
            } else {
                // The row is reset only when Sync reports a change and no async flush was queued
                // to cover it.
                if(entry.Sync(e) && !QueueAsyncUpdate())
                    entries.ResetItem(entries.IndexOf(entry));
            }
        }
        protected override object GetDataSource() {
            return entries;
        }
        protected override void OnUpdate() {
            // Resets when the namespace option changed since the last update, or whenever the
            // update is not an automatic one.
            if(prevShowFullNamespaces != ShowAll || !InAutoUpdate) {
                prevShowFullNamespaces = ShowAll;
                entries.ResetBindings();
            }
        }
        protected override void OnReset() {
            // Clears the localizer's state, the ID map and the rows together, so a later query for
            // any ID creates a fresh entry.
            XtraLocalizer.ClearAll(false);
            identityMap.Clear();
            entries.Clear();
        }
        protected override Size GetInitialSize() {
            return new Size(960, 584);
        }
        protected override string GetShowAllCaption() {
            return "Show Full Namespaces";
        }
        /// <summary>
        /// Routes the entries' namespace option to the Show All checkbox.
        /// </summary>
        bool IResourceEntryOptions.ShowFullNamespaces { get { return this.ShowAll; } }
        protected override bool? AutoUpdateInitialState { get { return true; } }
        protected override void SetUpColumns() {
            // Full-row selection makes SelectedRows reflect the user's selection, which the
            // highlight handler reads.
            this.dataGridView.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            this.dataGridView.Columns[0].Width = ScaleUtils.ScaleValue(32);
            this.dataGridView.Columns[1].Width = ScaleUtils.ScaleValue(200);
            this.dataGridView.Columns[2].Width = ScaleUtils.ScaleValue(240);
            this.dataGridView.Columns[3].Width = ScaleUtils.ScaleValue(480);
        }
        void DataGridView_SelectionChanged(object sender, EventArgs e) {
            // An empty selection passes null, which turns highlighting off.
            if(this.dataGridView.SelectedRows.Count == 0) {
                HighlightPaint.SetHighlightString(null);
                return;
            }
            // Uses an ordinal set of the selected rows' values, so only exact matches of drawn
            // text are outlined.
            HighlightPaint.SetHighlightString(new HashSet<string>(this.dataGridView.SelectedRows.OfType<DataGridViewRow>()
                .Select(x => x.DataBoundItem as ResourceEntry).Select(x => x.Value)
                , StringComparer.Ordinal));
        }
    }
}
