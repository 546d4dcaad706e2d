/*
 * Provides the text editors that the scheduler places over an appointment to edit its subject,
 * along with the wrapper that drives them. SchedulerInplaceEditorEx picks one of three
 * IInplaceEditor controls from the event arguments and initializes it hidden on the scheduler
 * control. Activate loads the subject, shows the editor and listens to its LostFocus, KeyDown and
 * CloseButtonClick events, which become CommitChanges or RollbackChanges; ApplyChanges writes the
 * text back. The full-cell ExtendedTextBox is a memo editor registered under "CustomEdit" with its
 * own repository item, view info and painters, which reserve a top band holding a skin-drawn close
 * button. SchedulerInplaceTextEdit separately implements the property-based
 * ISchedulerInplaceEditor and raises the same commit and rollback events itself.
 */
using CYMENEX.LookAndFeel;
using CYMENEX.Skins;
using CYMENEX.Utils;
using CYMENEX.XtraEditors;
using CYMENEX.XtraEditors.Drawing;
using CYMENEX.XtraEditors.ViewInfo;
using CYMENEX.XtraEditors.Registrator;
using CYMENEX.XtraEditors.Repository;
using CYMENEX.XtraEditors.TextEditController;
using CYMENEX.Utils.Drawing;
using CYMENEX.Utils.DirectXPaint;
using System;
using System.ComponentModel.Design.Serialization;
using System.ComponentModel;
using CYMENEX.XtraScheduler.Drawing;
using System.Drawing;
using System.Windows.Forms;
using CYMENEX.XtraScheduler.Accessibility;

namespace CYMENEX.XtraScheduler.Native {
    [DXToolboxItem(false)]
    [System.Runtime.InteropServices.ComVisible(false)]
    public class ExtendedTextBox : MemoEdit, IInplaceEditor {
        /// <summary>
        /// Registers the editor class info before the first instance is built, so the "CustomEdit"
        /// name can be resolved to this control's repository item, view info and painter.
        /// </summary>
        static ExtendedTextBox() {
            RepositoryItemExtendedTextBox.RegisterCustomEdit();
        }
        public ExtendedTextBox() {
        }
        /// <summary>
        /// Must match RepositoryItemExtendedTextBox.EditorName, the key under which
        /// RegisterCustomEdit adds the editor class info.
        /// </summary>
        public override string EditorTypeName { get { return "CustomEdit"; } }
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public new RepositoryItemExtendedTextBox Properties { get { return base.Properties as RepositoryItemExtendedTextBox; } }
        protected new ExtendedTextBoxViewInfo ViewInfo { get { return base.ViewInfo as ExtendedTextBoxViewInfo; } }
        protected override TextEditController CreateEditControllerInstance() {
            // Swapping in this controller makes the text-editing surface paint through
            // ExtendedTextBoxControllerPainter, so it draws the same background and close button
            // as the control painter.
            return new ExtendedTextBoxController(this);
        }
        protected override void OnMouseDown(MouseEventArgs e) {
            base.OnMouseDown(e);
            // CalcHitInfo sets Edit for any point inside Bounds, so None remains only for points
            // outside every tested region; such a press is treated as leaving the editor, and the
            // scheduler wrapper turns the resulting LostFocus into a commit.
            if (ViewInfo.CalcHitInfo(e.Location).HitTest == EditHitTest.None) {
                OnLostFocus(EventArgs.Empty);
            }
        }
        protected override void OnMouseUp(MouseEventArgs e) {
            base.OnMouseUp(e);
            // The click counts on release, and only if the release point lies within
            // CloseButtonBounds; the scheduler wrapper rolls back only when the left button was
            // used.
            if (ViewInfo.CalcHitInfo(e.Location).HitTest == EditHitTest.Button) {
                OnCloseButtonMouseClick(e);
            }
        }
        protected override void OnParentChanged(EventArgs e) {
            base.OnParentChanged(e);
            // Takes the parent's look and feel when the parent supplies one, so the close-button
            // skin element and selection colors follow the scheduler's skin.
            ISupportLookAndFeel supportLookAndFeel = base.Parent as ISupportLookAndFeel;
            if (supportLookAndFeel != null)
                this.LookAndFeel.Assign(supportLookAndFeel.LookAndFeel);
        }
        /// <summary>
        /// Also satisfies IInplaceEditor.CloseButtonClick implicitly, which is the event
        /// SchedulerInplaceEditorEx subscribes to.
        /// </summary>
        public event MouseEventHandler CloseButtonClick;
        protected virtual void OnCloseButtonMouseClick(MouseEventArgs e) {
            if (CloseButtonClick != null)
                CloseButtonClick(this, e);
        }
        #region IInplaceEditor implementation
        /// <summary>
        /// Hidden first and only shown in Activate, so the editor is parented, colored and
        /// positioned before it becomes visible; BackColor2 is later read by GetBorderColor as the
        /// band color.
        /// </summary>
        public void Initialize(SchedulerInplaceEditorEventArgs inplaceEditorArgs) {
            this.Visible = false;
            Properties.HideSelection = true;
            Parent = inplaceEditorArgs.Control;
            Properties.Appearance.BackColor = inplaceEditorArgs.BackColor;
            Properties.Appearance.BackColor2 = inplaceEditorArgs.BackColor2;
            Properties.Appearance.ForeColor = inplaceEditorArgs.ForeColor;
            Properties.Appearance.Font = inplaceEditorArgs.Font;
            Bounds = inplaceEditorArgs.Bounds;
            AccessibleName = AccSchedulerLocalizer.GetString(AccSchedulerStringId.InplaceAppointmentEditorAccessibleName);
            AccessibleRole = AccessibleRole.Document;
        }
        public void Activate(string subject, bool isNewAppointment) {
            Text = subject;
            Visible = true;
            // Focus comes before setting the selection. A new appointment gets the caret after the
            // last character with nothing selected; an existing subject is fully selected so
            // typing replaces it.
            Focus();
            if (isNewAppointment) {
                SelectionLength = 0;
                this.SelectionStart = this.Text.Length;
            }
            else {
                SelectAll();
            }
        }
        public void Deactivate() {
            Visible = false;
        }
        public string GetSubject() {
            return Text;
        }
        public void SetBounds(Rectangle bounds) {
            Bounds = bounds;
        }
        /// <summary>
        /// The interface events are forwarded straight to the control's own LostFocus and KeyDown
        /// events.
        /// </summary>
        event EventHandler IInplaceEditor.LostFocus {
            add { base.LostFocus += value; }
            remove { base.LostFocus -= value; }
        }
        event KeyEventHandler IInplaceEditor.KeyDown {
            add { base.KeyDown += value; }
            remove { base.KeyDown -= value; }
        }
        #endregion
    }
    #region ExtendedTextBoxController
    class ExtendedTextBoxController : MultilineTextEditController {
        public ExtendedTextBoxController(ITextEditControllerOwner owner)
            : base(owner) {
        }
        protected override TextEditControllerPainter CreatePainter() {
            return new ExtendedTextBoxControllerPainter();
        }
    }
    #endregion
    #region ExtendedTextBoxControllerPainter
    class ExtendedTextBoxControllerPainter : TextEditControllerPainter {
        protected override void DrawBackground(GraphicsCache cache, TextEditControllerViewInfo viewInfo) {
            // Both casts throw if the owner's view info or its painter is of another type, so this
            // painter only works inside ExtendedTextBox.
            ExtendedTextBoxViewInfo vi = (ExtendedTextBoxViewInfo)viewInfo.EditOwner.GetViewInfo();
            ExtendedTextBoxPainter painter = (ExtendedTextBoxPainter)vi.Painter;
            painter.DrawBackground(cache, vi.Bounds, vi);
            painter.DrawCloseButton(cache, vi);
        }
    }
    #endregion
    /// <summary>
    /// Repository item backing ExtendedTextBox; new instances start with no scroll bars.
    /// </summary>
    [UserRepositoryItem("RegisterExtendedTextBox")]
    public class RepositoryItemExtendedTextBox : RepositoryItemMemoEdit {
        public const string EditorName = "CustomEdit";
        static RepositoryItemExtendedTextBox() {
            RegisterCustomEdit();
        }
        public RepositoryItemExtendedTextBox() {
            ScrollBars = ScrollBars.None;
        }
        public override string EditorTypeName { get { return EditorName; } }
        /// <summary>
        /// Links the editor name to the control, repository item, view info and painter types, with
        /// memo-editor accessibility, under the "SchedulerControl" category.
        /// </summary>
        public static void RegisterCustomEdit() {
            EditorRegistrationInfo.Default.Editors.Add(new EditorClassInfo(EditorName, typeof(ExtendedTextBox), typeof(RepositoryItemExtendedTextBox), typeof(ExtendedTextBoxViewInfo), new ExtendedTextBoxPainter(), false, null, typeof(CYMENEX.Accessibility.MemoEditAccessible)) { Category = "SchedulerControl" });
        }
        public override void Assign(RepositoryItem item) {
            // Wrapping the base copy in BeginUpdate and EndUpdate groups its property changes; the
            // finally block ends the update even if the base Assign throws.
            this.BeginUpdate();
            try {
                base.Assign(item);
            }
            finally {
                this.EndUpdate();
            }
        }
    }
    /// <summary>
    /// Lays out ExtendedTextBox: the text area is inset by MaskPadding, and the close button is
    /// centred vertically in the top padding band at the right edge, or at the left edge for
    /// right-to-left.
    /// </summary>
    public class ExtendedTextBoxViewInfo : MemoEditViewInfo {
        /// <summary>
        /// Both fields are lazily filled caches. Only closeButtonSkinElement is cleared on a style
        /// change; selectionAppearance keeps the value it was first built with.
        /// </summary>
        AppearanceDefaultInfo selectionAppearance;
        CYMENEX.Skins.SkinElement closeButtonSkinElement;
        public ExtendedTextBoxViewInfo(RepositoryItem item)
            : base(item) {
            SubscribeEvents();
        }
        public override void CalcViewInfo(Graphics g) {
            base.CalcViewInfo(g);
            // The close button is placed after the base layout because it is measured from the
            // Bounds that the base calculation produces.
            CloseButtonBounds = CalcCloseButton();
        }
        protected override Rectangle CalcMaskBoxRect(Rectangle content, ref Rectangle contextImageBounds) {
            // contextImageBounds is left untouched. With MaskPadding (3, 25, 5, 5) and content (0,
            // 0, 200, 100), the text area is (3, 25, 192, 70).
            return new Rectangle(content.X + MaskPadding.Left, content.Top + MaskPadding.Top, content.Width - MaskPadding.Horizontal, content.Height - MaskPadding.Vertical);
        }
        protected ExtendedTextBox Editor { get { return OwnerEdit as ExtendedTextBox; } }
        protected float ScaleFactor { get { return DpiProvider.Default.DpiScaleFactor; } }
        /// <summary>
        /// Left, top, right and bottom insets, scaled by DPI and truncated. At a 1.5 scale factor
        /// they become 4, 37, 7 and 7.
        /// </summary>
        protected Padding MaskPadding { get { return new Padding((int)(3 * ScaleFactor), (int)(25 * ScaleFactor), (int)(5 * ScaleFactor), (int)(5 * ScaleFactor)); } }
        public override void Dispose() {
            UnsubscribeEvents();
            base.Dispose();
        }
        protected virtual void SubscribeEvents() {
            // Subscribed in the constructor and removed in Dispose, so the cached close-button
            // element is refetched after a skin change.
            LookAndFeel.StyleChanged += new EventHandler(StyleChanged);
        }
        protected virtual void UnsubscribeEvents() {
            if (LookAndFeel != null)
                LookAndFeel.StyleChanged -= StyleChanged;
        }
        protected void StyleChanged(object sender, EventArgs e) {
            closeButtonSkinElement = null;
        }
        public override EditHitInfo CalcHitInfo(Point p) {
            // The hit test is set in order, so the later, smaller region wins: Button over
            // MaskHotTrack over Edit. A point in the close button inside the top band is therefore
            // reported as Button.
            ExtendedTextBoxEditHitInfo hitInfo = this.CreateHitInfo(p) as ExtendedTextBoxEditHitInfo;
            if (hitInfo == null)
                return new EditHitInfo();
            if (this.Bounds.Contains(p))
                hitInfo.SetHitTest(EditHitTest.Edit);
            if (this.MaskBoxRect.Contains(p))
                hitInfo.SetHitTest(EditHitTest.MaskHotTrack);
            if (CloseButtonBounds.Contains(p))
                hitInfo.SetHitTest(EditHitTest.Button);
            return hitInfo;
        }
        protected override EditHitInfo CreateHitInfo(Point p) {
            return new ExtendedTextBoxEditHitInfo(p);
        }
        protected virtual AppearanceDefaultInfo SelectionAppearance {
            // Built from the skin's header selection appearance on first use, then reused.
            get { return selectionAppearance ?? (selectionAppearance = HeaderAppearanceSkinHelper.CreateSelectionAppearance(LookAndFeel, HorzAlignment.Center)); }
        }
        public Color GetBorderColor() {
            // An empty BackColor2 falls back to the skin's selection back color; otherwise the
            // appearance's second back color is used, which Initialize copies from the event
            // arguments.
            if (Editor.Properties.Appearance.BackColor2.IsEmpty)
                return SelectionAppearance.DefaultAppearance.BackColor;
            return Editor.Properties.Appearance.GetBackColor2();
        }
        public Rectangle CloseButtonBounds { get; set; }
        protected virtual Rectangle CalcCloseButton() {
            // Example: with MaskPadding.Top 25 and a 16x16 glyph, the offset is (25 - 16) / 2 = 4,
            // giving a 16x16 rectangle at Bounds.Right - 20, Bounds.Top + 4. The same offset is
            // used from the side edge.
            Size closeBoxSize = GetCloseButtonSkinElement().Glyph.ImagePartSize;
            int bottomOffset = (MaskPadding.Top - closeBoxSize.Height) / 2;
            return new Rectangle(RightToLeft ? Bounds.Left + bottomOffset : Bounds.Right - closeBoxSize.Width - bottomOffset, Bounds.Top + bottomOffset, closeBoxSize.Width, closeBoxSize.Height);
        }
        protected virtual SkinElement CloseButtonSkinElement {
            get {
                // Cache of GetCloseButtonSkinElement, cleared by StyleChanged.
                return closeButtonSkinElement ?? (closeButtonSkinElement = GetCloseButtonSkinElement());
            }
        }
        public Image GetCloseButtonImage() {
            if (this.CloseButtonSkinElement == null)
                return null;
            // Takes the image at index 1 of the glyph's image list; returns null when no skin
            // element is available.
            return CloseButtonSkinElement.Glyph.GetImages().Images[1];
        }
        protected virtual SkinElement GetCloseButtonSkinElement() {
            if (LookAndFeel == null)
                return null;
            // Uses the docking skin's active document tab button, falling back to the tab skin's
            // header button when that element is null.
            return DockingSkins.GetSkin(LookAndFeel)[DockingSkins.SkinDocumentGroupActiveTabPageButton] ?? TabSkins.GetSkin(LookAndFeel)[TabSkins.SkinTabHeaderButton];
        }
    }
    class ExtendedTextBoxPainter : MemoEditPainter {
        public override void Draw(ControlGraphicsInfoArgs info) {
            // DirectX painting keeps the base memo drawing; GDI painting fills the background and
            // draws the close button.
            if (info.Cache.UseDirectXPaint) {
                base.Draw(info);
                return;
            }
            ExtendedTextBoxViewInfo vi = (ExtendedTextBoxViewInfo)info.ViewInfo;
            DrawBackground(info.Cache, info.Bounds, vi);
            DrawCloseButton(info.Cache, vi);
        }
        protected internal virtual void DrawBackground(GraphicsCache cache, Rectangle bounds, ExtendedTextBoxViewInfo vi) {
            // The bounds argument is not used; the fill always covers the view info's full Bounds
            // in the border color.
            cache.FillRectangle(cache.GetSolidBrush(vi.GetBorderColor()), vi.Bounds);
        }
        protected internal virtual void DrawCloseButton(GraphicsCache cache, ExtendedTextBoxViewInfo vi) {
            if (vi.GetCloseButtonImage() == null)
                return;
            cache.DrawImage(vi.GetCloseButtonImage(), vi.CloseButtonBounds);
        }
    }
    class ExtendedTextBoxEditHitInfo : EditHitInfo {
        public ExtendedTextBoxEditHitInfo(Point hitPoint)
            : base(hitPoint) {
        }
        /// <summary>
        /// Re-exposes SetHitTest with "new" so ExtendedTextBoxViewInfo.CalcHitInfo can set the
        /// region on hit info it creates.
        /// </summary>
        public new void SetHitTest(EditHitTest hitTest) {
            base.SetHitTest(hitTest);
        }
    }
    [DXToolboxItem(false)]
    [System.Runtime.InteropServices.ComVisible(false)]
    public class TransparentBackColorReadyTextEdit : MemoEdit, IInplaceEditor {
        public TransparentBackColorReadyTextEdit() {
            // Without this style, a transparent BackColor from the event arguments would be
            // rejected by Windows Forms.
            SetStyle(ControlStyles.SupportsTransparentBackColor, true);
        }
        #region IInplaceEditor implementation
        void IInplaceEditor.Initialize(SchedulerInplaceEditorEventArgs inplaceEditorArgs) {
            this.Visible = false;
            Properties.ScrollBars = ScrollBars.None;
            this.BorderStyle = CYMENEX.XtraEditors.Controls.BorderStyles.NoBorder;
            Parent = inplaceEditorArgs.Control;
            BackColor = inplaceEditorArgs.BackColor;
            ForeColor = inplaceEditorArgs.ForeColor;
            Font = inplaceEditorArgs.Font;
            Bounds = inplaceEditorArgs.Bounds;
            AccessibleName = AccSchedulerLocalizer.GetString(AccSchedulerStringId.InplaceAppointmentEditorAccessibleName);
            AccessibleRole = AccessibleRole.Document;
        }
        void IInplaceEditor.Activate(string subject, bool isNewAppointment) {
            Text = subject;
            Visible = true;
            Focus();
            if (isNewAppointment) {
                SelectionLength = 0;
                this.SelectionStart = Text.Length;
            }
            else {
                SelectAll();
            }
        }
        void IInplaceEditor.Deactivate() {
            Visible = false;
        }
        void IInplaceEditor.SetBounds(Rectangle bounds) {
            Bounds = bounds;
        }
        string IInplaceEditor.GetSubject() {
            return Text;
        }
        event EventHandler IInplaceEditor.LostFocus {
            add { base.LostFocus += value; }
            remove { base.LostFocus -= value; }
        }
        event KeyEventHandler IInplaceEditor.KeyDown {
            add { base.KeyDown += value; }
            remove { base.KeyDown -= value; }
        }
        /// <summary>
        /// Empty accessors: handlers added here are discarded, so this editor never reports a
        /// close-button click.
        /// </summary>
        event MouseEventHandler IInplaceEditor.CloseButtonClick {
            add { }
            remove { }
        }
        #endregion
    }

    [DXToolboxItem(false)]
    [System.Runtime.InteropServices.ComVisible(false)]
    public class TransparentBackColorReadyTextBox : TextBox, IInplaceEditor {
        /// <summary>
        /// The Win32 copy and paste window messages handled in WndProc.
        /// </summary>
        const int WM_COPY = 0x0301;
        const int WM_PASTE = 0x0302;
        public TransparentBackColorReadyTextBox() {
            SetStyle(ControlStyles.SupportsTransparentBackColor, true);
        }
        public void Initialize(SchedulerInplaceEditorEventArgs inplaceEditorArgs) {
            this.Visible = false;
            this.Multiline = true;
            // Unlike ExtendedTextBox, the selection stays visible while this box lacks focus.
            this.HideSelection = false;
            this.BorderStyle = BorderStyle.None;
            Parent = inplaceEditorArgs.Control;
            BackColor = inplaceEditorArgs.BackColor;
            ForeColor = inplaceEditorArgs.ForeColor;
            Font = inplaceEditorArgs.Font;
            Bounds = inplaceEditorArgs.Bounds;
            AccessibleName = AccSchedulerLocalizer.GetString(AccSchedulerStringId.InplaceAppointmentEditorAccessibleName);
            AccessibleRole = AccessibleRole.Document;
        }
        public void Activate(string subject, bool isNewAppointment) {
            Text = subject;
            Visible = true;
            Focus();
            if (isNewAppointment) {
                SelectionLength = 0;
                this.SelectionStart = Text.Length;
            }
            else {
                SelectAll();
            }
        }
        public void Deactivate() {
            Visible = false;
        }
        public string GetSubject() {
            return Text;
        }
        public void SetBounds(Rectangle bounds) {
            Bounds = bounds;
        }
        public event MouseEventHandler CloseButtonClick;
        protected virtual void OnCloseButtonMouseClick(MouseEventArgs e) {
            if (CloseButtonClick != null)
                CloseButtonClick(this, e);
        }
        [System.Security.SecuritySafeCritical]
        protected override void WndProc(ref Message m) {
            switch (m.Msg) {
                case WM_COPY:
                    // The message is wrapped so the helper can run the default copy handling
                    // through Execute. If the helper reports success, the message as updated by
                    // that run, including its result, is copied back; either way the method
                    // returns without a second default run.
                    NativeClipboardOperation copyOperation = new NativeClipboardOperation(this, m);
                    if (CYMENEX.Data.Utils.SafeClipboardWin.Instance.PerformCopy(copyOperation.Execute, DataFormats.Text))
                        m = copyOperation.Msg;
                    return;
                case WM_PASTE:
                    NativeClipboardOperation pasteOperation = new NativeClipboardOperation(this, m);
                    if (CYMENEX.Data.Utils.SafeClipboardWin.Instance.PerformPaste(pasteOperation.Execute, DataFormats.Text))
                        m = pasteOperation.Msg;
                    return;
            }
            // All other messages get the default text box handling.
            BaseWndProc(ref m);
        }
        [System.Security.SecuritySafeCritical]
        void BaseWndProc(ref Message m) {
            base.WndProc(ref m);
        }
        #region IInplaceEditor implementation
        event EventHandler IInplaceEditor.LostFocus {
            add { base.LostFocus += value; }
            remove { base.LostFocus -= value; }
        }
        event KeyEventHandler IInplaceEditor.KeyDown {
            add { base.KeyDown += value; }
            remove { base.KeyDown -= value; }
        }
        #endregion
        /// <summary>
        /// Holds one clipboard message and replays it through the owning box's default handler when
        /// the clipboard helper invokes Execute.
        /// </summary>
        sealed class NativeClipboardOperation {
            readonly TransparentBackColorReadyTextBox textBox;
            public NativeClipboardOperation(TransparentBackColorReadyTextBox textBox, Message message) {
                this.textBox = textBox;
                this.Msg = message;
            }
            /// <summary>
            /// A public field, not a property, because Execute passes it by ref to BaseWndProc.
            /// </summary>
            public Message Msg;
            
            public void Execute() {
                textBox.BaseWndProc(ref Msg);
            }
        }
    }
    /// <summary>
    /// Wraps one IInplaceEditor for one appointment and turns its focus, key and close-button
    /// events into CommitChanges and RollbackChanges. The expected order is construction, Activate,
    /// Deactivate and Dispose.
    /// </summary>
    public class SchedulerInplaceEditorEx : ISchedulerInplaceEditorEx {
        IInplaceEditor editor;
        Font font;
        Appointment appointment;
        SchedulerControl control;
        public SchedulerInplaceEditorEx(SchedulerInplaceEditorEventArgs inplaceEditorArgs) {
            // This overload takes the appointment from the view info, so the view info must be
            // present; the other overload does not check it.
            Guard.ArgumentNotNull(inplaceEditorArgs.Control, "inplaceEditorArgs.Control");
            Guard.ArgumentNotNull(inplaceEditorArgs.ViewInfo, "inplaceEditorArgs.ViewInfo");
            Guard.ArgumentNotNull(inplaceEditorArgs.Font, "inplaceEditorArgs.Font");
            Initialize(inplaceEditorArgs, inplaceEditorArgs.ViewInfo.Appointment);
        }
        public SchedulerInplaceEditorEx(SchedulerInplaceEditorEventArgs inplaceEditorArgs, Appointment appointment) {
            Guard.ArgumentNotNull(inplaceEditorArgs.Control, "inplaceEditorArgs.Control");
            Guard.ArgumentNotNull(inplaceEditorArgs.Font, "inplaceEditorArgs.Font");
            Initialize(inplaceEditorArgs, appointment);
        }
        protected virtual IInplaceEditor CreateInplaceEditorInstance(SchedulerInplaceEditorEventArgs args) {
            // A full-cell editor wins; otherwise the choice depends on whether the scheduler
            // control sits on a DirectX form.
            if (args.UseFullCellEditor)
                return new ExtendedTextBox();
            if (DirectXProvider.IsInDirectXForm(args.Control))
                return new TransparentBackColorReadyTextEdit();
            else
                return new TransparentBackColorReadyTextBox();
        }
        protected internal IInplaceEditor Editor { get { return editor; } }
        protected Font Font { get { return font; } }
        protected Appointment Appointment { get { return appointment; } }
        protected SchedulerControl Control { get { return control; } }
        #region CommitChanges
        public event EventHandler CommitChanges;
        #endregion
        #region RollbackChanges
        public event EventHandler RollbackChanges;
        #endregion
        protected virtual void CreateTextBox(SchedulerInplaceEditorEventArgs inplaceEditorArgs) {
            // Called once from Initialize after the editor instance exists; the editor receives
            // the caller's font from the arguments, not the cloned copy.
            Editor.Initialize(inplaceEditorArgs);
        }
        #region IDisposable Members
        public void Dispose() {
            Dispose(true);
        }
        /// <summary>
        /// Disposes the editor and the cloned font, then clears references; the control reference
        /// is kept.
        /// </summary>
        protected virtual void Dispose(bool disposing) {
            if (disposing) {
                if (Editor != null) {
                    Editor.Dispose();
                    editor = null;
                }
                if (this.Font != null) {
                    Font.Dispose();
                    font = null;
                }
                appointment = null;
            }
        }
        #endregion
        #region ISchedulerInplaceEditorEx Members
        public virtual void Activate() {
            // Reads the subject and whether storage still counts the appointment as new, which
            // decides between caret-at-end and select-all. Events are subscribed only after the
            // editor is shown and focused.
            Editor.Activate(this.Appointment.Subject, Control.DataStorage.Appointments.IsNewAppointment(appointment));
            SubscribeTextBoxEvents();
        }
        public virtual void Deactivate() {
            // Handlers are removed before hiding, so any LostFocus raised while the editor hides
            // does not reach TextBox_LostFocus and cannot raise CommitChanges.
            UnsubscribeTextBoxEvents();
            Editor.Deactivate();
        }
        #endregion
        public virtual void ApplyChanges() {
            // Not called by the events here; it copies the editor's text into the appointment's
            // subject.
            this.Appointment.Subject = Editor.GetSubject();
        }
        protected internal virtual void SubscribeTextBoxEvents() {
            // Each Activate adds one set of handlers, so Activate and Deactivate must be paired to
            // avoid duplicates.
            Editor.LostFocus += new EventHandler(TextBox_LostFocus);
            Editor.KeyDown += new KeyEventHandler(TextBox_KeyDown);
            Editor.CloseButtonClick += TextBox_CloseButtonClick;
        }
        protected internal virtual void UnsubscribeTextBoxEvents() {
            // Removal with new delegate instances works because delegates compare equal by target
            // and method.
            Editor.LostFocus -= new EventHandler(TextBox_LostFocus);
            Editor.KeyDown -= new KeyEventHandler(TextBox_KeyDown);
            Editor.CloseButtonClick -= TextBox_CloseButtonClick;
        }
        protected internal virtual void TextBox_LostFocus(object sender, EventArgs e) {
            OnCommitChanges();
        }
        protected internal virtual void TextBox_CloseButtonClick(object sender, MouseEventArgs e) {
            // Right- or middle-button clicks on the close button are ignored.
            if(e.Button == MouseButtons.Left)
                OnRollbackChanges();
        }
        protected internal virtual void TextBox_KeyDown(object sender, KeyEventArgs e) {
            switch (e.KeyCode) {
                case Keys.Enter:
                    OnCommitChanges();
                    // Enter commits and Escape rolls back; both mark the key as handled for later
                    // handlers. Other keys pass through untouched.
                    e.Handled = true;
                    break;
                case Keys.Escape:
                    OnRollbackChanges();
                    e.Handled = true;
                    break;
            }
        }
        protected internal virtual void OnRollbackChanges() {
            if (RollbackChanges != null)
                RollbackChanges(this, EventArgs.Empty);
        }
        /// <summary>
        /// Split from RaiseCommitChanges so subclasses can override the trigger and the raising
        /// separately.
        /// </summary>
        protected internal virtual void OnCommitChanges() {
            RaiseCommitChanges();
        }
        protected internal virtual void RaiseCommitChanges() {
            if (this.CommitChanges != null)
                CommitChanges(this, EventArgs.Empty);
        }
        void Initialize(SchedulerInplaceEditorEventArgs inplaceEditorArgs, Appointment appointment) {
            this.editor = CreateInplaceEditorInstance(inplaceEditorArgs);
            this.control = inplaceEditorArgs.Control;
            this.appointment = appointment;
            // Cloned so Dispose can free its own copy without disposing the caller's font.
            this.font = (Font)inplaceEditorArgs.Font.Clone();
            CreateTextBox(inplaceEditorArgs);
        }
    }
    [DXToolboxItem(false)]
    [System.Runtime.InteropServices.ComVisible(false)]
    public class SchedulerInplaceTextEdit : MemoEdit, ISchedulerInplaceEditor {
        public SchedulerInplaceTextEdit() {
            this.BorderStyle = CYMENEX.XtraEditors.Controls.BorderStyles.NoBorder;
            this.Properties.ScrollBars = ScrollBars.None;
        }
        #region CommitChanges
        public event EventHandler CommitChanges;
        protected internal virtual void RaiseCommitChanges() {
            if (this.CommitChanges != null)
                CommitChanges(this, EventArgs.Empty);
        }
        #endregion
        #region RollbackChanges
        public event EventHandler RollbackChanges;
        protected internal virtual void RaiseRollbackChanges() {
            if (this.RollbackChanges != null)
                RollbackChanges(this, EventArgs.Empty);
        }
        #endregion
        protected override void OnKeyDown(KeyEventArgs e) {
            // Base handling runs first; the key is not marked handled here.
            base.OnKeyDown(e);
            switch (e.KeyCode) {
                case Keys.Enter:
                    RaiseCommitChanges();
                    break;
                case Keys.Escape:
                    RaiseRollbackChanges();
                    break;
            }
        }
        #region ISchedulerInplaceEditor Members
        Rectangle ISchedulerInplaceEditor.Bounds {
            get { return Bounds; }
            set { Bounds = value; }
        }
        Control ISchedulerInplaceEditor.Parent {
            get { return Parent; }
            set { Parent = value; }
        }
        event EventHandler ISchedulerInplaceEditor.LostFocus {
            add { base.LostFocus += value; }
            remove { base.LostFocus -= value; }
        }
        Color ISchedulerInplaceEditor.BackColor {
            get {
                return BackColor;
            }
            set {
                BackColor = value;
            }
        }
        Color ISchedulerInplaceEditor.ForeColor {
            get {
                return ForeColor;
            }
            set {
                ForeColor = value;
            }
        }
        Font ISchedulerInplaceEditor.Font {
            get {
                return Font;
            }
            set {
                Font = value;
            }
        }
        string ISchedulerInplaceEditor.Text {
            get {
                return Text;
            }
            set {
                Text = value;
            }
        }
        bool ISchedulerInplaceEditor.Visible {
            get {
                return Visible;
            }
            set {
                Visible = value;
            }
        }
        bool ISchedulerInplaceEditor.Focus() {
            return base.Focus();
        }
        void ISchedulerInplaceEditor.SelectAll() {
            base.SelectAll();
        }
        void ISchedulerInplaceEditor.SetPositionToTheEndOfText() {
            // Clears the selection, then places the caret after the last character; for "Lunch"
            // SelectionStart becomes 5.
            SelectionLength = 0;
            SelectionStart = Text.Length;
        }
        #endregion
    }
}
