/*
 * Customizes a diagram control to serve as an embedded editor surface by supplying its own view
 * info, scrolling controller, background painter and adorner factory. Page and background colors
 * come from the current skin's window colors, and scroll bars are laid out with right-to-left
 * taken into account. Selection draws size grips only, and connectors get thicker when selected.
 * The constructor turns off grid, rulers, panels and page breaks and binds undo, redo, open and
 * save commands to empty handlers. It applies skin colors and pointer drag mode once, then again
 * on every look-and-feel style change.
 */
using System;
using System.ComponentModel;
using System.Linq;
using CYMENEX.Diagram.Core;
using CYMENEX.Skins;
using System.Drawing;
using System.Windows.Forms;
using CYMENEX.LookAndFeel;
using CYMENEX.Utils;
using CYMENEX.Utils.Drawing;
using CYMENEX.Utils.DPI.Internal;
using CYMENEX.XtraDiagram;
using CYMENEX.XtraDiagram.Adorners;
using CYMENEX.XtraDiagram.Extensions;
using CYMENEX.XtraDiagram.Native;
using CYMENEX.XtraDiagram.Paint;
using CYMENEX.XtraDiagram.ViewInfo;
using CYMENEX.XtraEditors;

namespace CYMENEX.DataAccess.UI.Native.Sql {
    [ToolboxItem(false)]
    public class EditorDiagramControl : DiagramControl, IDiagramControl {
        /// <summary>
        /// Explicit interface implementation: it makes the diagram build its selection, part and
        /// connector adorners through EditorDiagramAdornerFactory, which creates the customized
        /// adorners defined below.
        /// </summary>
        IAdornerFactory IDiagramControl.CreateAdornerFactory() => new EditorDiagramAdornerFactory(this);

        private sealed class EditorDiagramViewInfo : DiagramControlViewInfo {
            /// <summary>
            /// Scaling uses the horizontal factor only. The cast requires the owner control to
            /// implement IScaleDpiProvider, or an InvalidCastException is thrown.
            /// </summary>
            protected internal override float DpiScaleFactor { get => ((IScaleDpiProvider)OwnerControl).ScaleDPI.ScaleFactorHorz; }
            public EditorDiagramViewInfo(DiagramControl owner) : base(owner) {
            }
            protected override DiagramBackgroundPainter CreateBackgroundPainter() => new EditorDiagramBackgroundPainter();
            /// <summary>
            /// A new element named "Diagram" is built on each call. It copies the skin's form
            /// element and then takes the Window and WindowText colors, so the page shares its
            /// colors with window content rather than with the form.
            /// </summary>
            protected internal override SkinElement GetPageSkinElement() {
                Skin skin = CommonSkins.GetSkin(LookAndFeel);
                SkinElement element = new SkinElement(skin, "Diagram", null);
                element.Assign(skin[CommonSkins.SkinForm]);
                element.Color.BackColor = skin.Colors.GetColor(CommonColors.Window);
                element.Color.ForeColor = skin.Colors.GetColor(CommonColors.WindowText);
                return element;
            }
        }
        private sealed class EditorDiagramScrollingController : DefaultDiagramScrollingController {
            readonly DiagramControl owner;

            /// <summary>
            /// The base computes the rectangles first, and then each visible bar is rebuilt so the
            /// two bars meet at one shared corner. Example: ClientRect 0,0,300x200 with both bars
            /// 17 px. Left-to-right gives an h-bar at (0,183) sized 283x17 and a v-bar at (283,0)
            /// sized 17x183. Right-to-left moves the h-bar to x=17 and the v-bar to x=0.
            /// </summary>
            protected override void CalcRects() {
                base.CalcRects();
                // A hidden bar is not reassigned, so its rectangle keeps whatever the base
                // computed.
                Rectangle barRect = Rectangle.Empty;
                if(HScrollVisible) {
                    int x = owner.RightToLeft == RightToLeft.Yes ? ClientRect.X + VScrollWidth : ClientRect.X;
                    barRect.Location = new Point(x, ClientRect.Bottom - HScrollHeight);
                    barRect.Size = new Size(ClientRect.Width - (VScrollVisible ? VScrollWidth : 0), HScrollHeight);
                    hScrollRect = barRect;
                }
                if(VScrollVisible) {
                    int x = owner.RightToLeft == RightToLeft.Yes ? ClientRect.Left : ClientRect.Right - VScrollWidth;
                    barRect.Location = new Point(x, ClientRect.Y);
                    barRect.Size = new Size(VScrollWidth, ClientRect.Height - (HScrollVisible ? HScrollHeight : 0));
                    vScrollRect = barRect;
                }
            }

            public EditorDiagramScrollingController(DiagramControl owner) : base(owner) => this.owner = owner;
        }
        private sealed class EditorDiagramBackgroundPainter : DiagramBackgroundPainter {
            /// <summary>
            /// Read once from a temporary Control's default BackColor. It serves as the fallback
            /// system color for the corner square between the scroll bars.
            /// </summary>
            private static readonly Color controlBackColor;

            static EditorDiagramBackgroundPainter() {
                using(Control ctrl = new Control())
                    controlBackColor = ctrl.BackColor;
            }
            /// <summary>
            /// A new brush in the skin's window color is created and disposed on every paint, so
            /// skin changes take effect on the next draw.
            /// </summary>
            protected override void DrawBackground(DiagramBackgroundObjectInfoArgs args) {
                using(Brush brush = new SolidBrush(CommonSkins.GetSkin(args.LookAndFeel).Colors.GetColor(CommonColors.Window)))
                    args.Cache.FillRectangle(brush, args.Bounds);
                // The corner square is filled only when the painter is given non-empty corner
                // bounds.
                if(args.CornerBounds != Rectangle.Empty)
                    args.Cache.FillRectangle(LookAndFeelHelper.GetSystemColor(args.LookAndFeel, controlBackColor), args.CornerBounds);
            }
        }
        private sealed class EditorDiagramAdornerFactory : DiagramAdornerFactory, IAdornerFactory {
            public EditorDiagramAdornerFactory(DiagramControl diagram) : base(diagram) { }
            IAdorner<ISelectionAdorner> IAdornerFactory.CreateSelectionAdorner(DefaultSelectionLayerHandler handler, double? selectionMargin) {
                // The multi-selection flag is read when the adorner is created, not while it
                // draws.
                return GetController().Create(x => new EditorAdorner(handler, selectionMargin, Diagram.IsMultipleSelection(), x));
            }
            IAdorner<ISelectionPartAdorner> IAdornerFactory.CreateSelectionPartAdorner(IDiagramItem item, bool isPrimarySelection) {
                return GetController().Create(x => new EditorPartAdorner(item, isPrimarySelection, x));
            }
            IAdorner<IConnectorAdorner> IAdornerFactory.CreateConnectorSelectionAdorner(IDiagramConnector connector) {
                // Grip size comes from the current view info, so connector handles follow the same
                // sizing as shape size grips.
                return GetController().Create(x => new EditorConnectorAdorner(connector, GetViewInfo().SelectionSizeGripSize, Diagram.IsMultipleSelection(), x));
            }
        }
        private sealed class EditorConnectorAdorner : DiagramConnectorSelectionAdorner {
            public EditorConnectorAdorner(IDiagramConnector connector, SizeF pointSize, bool isMultipleSelection, IAdornerController controller)
                : base(connector, pointSize, isMultipleSelection, controller) {
            }
            /// <summary>
            /// Left empty so that selected connectors draw no protection marker.
            /// </summary>
            internal override void DrawProtectionMarker(RectangleF displayRect, GraphicsCache cache, DiagramControlViewInfo viewInfo) { }
        }
        private sealed class EditorAdorner : DiagramSelectionAdorner {
            public EditorAdorner(DefaultSelectionLayerHandler layerHandler, double? margins, bool isMultiSelection, IAdornerController controller)
                : base(layerHandler, margins, isMultiSelection, controller) {
            }
            /// <summary>
            /// Builds fresh info args from the cache and view info, then draws only the size grips
            /// of the selection.
            /// </summary>
            public override void Draw(GraphicsCache cache, DiagramControlViewInfo viewInfo) {
                DiagramSelectionAdornerObjectInfoArgs args = new DiagramSelectionAdornerObjectInfoArgs { Cache = cache };
                args.Initialize(viewInfo, viewInfo.DefaultAppearances, this);
                DiagramSelectionAdorner.DrawSizeGrips(args);
            }
        }
        private sealed class EditorPartAdorner : DiagramSelectionPartAdorner {
            public EditorPartAdorner(IDiagramItem item, bool isPrimarySelection, IAdornerController controller)
                : base(item, isPrimarySelection, controller) {
            }
            /// <summary>
            /// Empty, so a selected item gets no per-item selection outline of its own.
            /// </summary>
            public override void Draw(GraphicsCache cache, DiagramControlViewInfo viewInfo) {
            }
        }
        /// <summary>
        /// Protected, so this control can be created only through a subclass. DirectX painting is
        /// turned off, which keeps drawing on the GDI path where the painters above run.
        /// </summary>
        protected EditorDiagramControl() {
            UseDirectXPaint = DefaultBoolean.False;
            OptionsView.CanvasSizeMode = CanvasSizeMode.ContentBounds;
            OptionsView.PageMargin = new Padding(0);
            OptionsView.ShowGrid = false;
            OptionsView.ShowPageBreaks = false;
            OptionsView.ShowRulers = false;
            OptionsView.FitToDrawingMargin = new Padding(10);
            OptionsView.PropertiesPanelVisibility = PropertiesPanelVisibility.Closed;
            OptionsView.ToolboxVisibility = ToolboxVisibility.Closed;
            // Scrolling is limited to the document extent, and the canvas size is taken from the
            // content bounds.
            OptionsBehavior.ScrollMode = DiagramScrollMode.FitToDocument;
            OptionsBehavior.SnapToItems = false;
            OptionsConnector.LineJumpPlacement = LineJumpPlacement.None;
            // Each of these commands is bound to an empty lambda, so invoking undo, redo, open,
            // save or save-as has no effect in this control.
            Commands.RegisterHandlers(registrator => {
                registrator.RegisterHandler(DiagramCommandsBase.UndoCommand, () => { });
                registrator.RegisterHandler(DiagramCommandsBase.RedoCommand, () => { });
                registrator.RegisterHandler(DiagramCommandsBase.OpenFileCommand, () => { });
                registrator.RegisterHandler(DiagramCommandsBase.SaveFileCommand, () => { });
                registrator.RegisterHandler(DiagramCommandsBase.SaveFileAsCommand, () => { });
            }, false);
            // Applied once during construction and again from the StyleChanged handler below, so
            // skin or touch-mode changes are picked up.
            UpdateSkinColors();
            UpdatePointerToolDragMode();
            LookAndFeel.StyleChanged += (_, __) => {
                UpdateSkinColors();
                UpdatePointerToolDragMode();
            };
        }
        protected const double DiagramSelectionStrokeThickness = 0;

        /// <summary>
        /// Sets the control's back color to the skin window color. It also passes the look-and-feel
        /// to each item that implements ISupportSkinColors and skips all other items.
        /// </summary>
        public void UpdateSkinColors() {
            BackColor = CommonSkins.GetSkin(LookAndFeel).Colors.GetColor(CommonColors.Window);
            foreach(DiagramItem item in Items)
                UpdateItemSkinColors(item);
        }
        protected void UpdateItemSkinColors(DiagramItem item) => (item as ISupportSkinColors)?.UpdateSkinColors(LookAndFeel);
        /// <summary>
        /// Restyles every connector before the base raises its handlers, so they already see the
        /// new appearance. Selected connectors get border 4 and arrows 7/4 = 1.75, and unselected
        /// ones get border 2 and arrows 3.5.
        /// </summary>
        protected override void OnSelectionChanged(DiagramSelectionChangedEventArgs e) {
            foreach(var connector in Items.OfType<DiagramConnector>()) {
                bool isSelected = connector.IsSelected;
                connector.Appearance.BorderSize = isSelected ? 4 : 2;
                var arrowSize = new SizeF(7f / connector.Appearance.BorderSize, 7f / connector.Appearance.BorderSize);
                connector.BeginArrowSize = arrowSize;
                connector.EndArrowSize = arrowSize;
            }
            base.OnSelectionChanged(e);
        }
        /// <summary>
        /// The scroll position is saved before the base resize logic and restored afterwards, so
        /// resizing does not move the view.
        /// </summary>
        protected override void OnSizeChanged(EventArgs e) {
            PointF pt = ScrollPos;
            base.OnSizeChanged(e);
            ScrollPos = pt;
        }
        protected override void OnHandleCreated(EventArgs e) {
            base.OnHandleCreated(e);
            // Once the window handle exists, the view starts scrolled to the origin.
            ScrollPos = new PointF(0, 0);
        }
        protected override DiagramControlViewInfo CreateViewInfo() => new EditorDiagramViewInfo(this);
        protected override DefaultDiagramScrollingController CreateScrollingController() => new EditorDiagramScrollingController(this);
        /// <summary>
        /// When no input state is active and nothing is selected, Escape is not claimed as an input
        /// key. WinForms then processes it as a dialog key for the containing form.
        /// </summary>
        protected override bool IsInputKey(Keys keyData) {
            if(keyData == Keys.Escape && !Controller.IsActiveInputState() && SelectedItems.Count == 0)
                return false;
            return base.IsInputKey(keyData);
        }

        /// <summary>
        /// In touch UI mode, dragging with the pointer tool can either select or drag. Otherwise
        /// the default drag mode is used.
        /// </summary>
        private void UpdatePointerToolDragMode() =>
            OptionsBehavior.PointerToolDragMode =
            WindowsFormsSettings.TouchUIMode == CYMENEX.LookAndFeel.TouchUIMode.True ? PointerToolDragMode.SelectOrDrag : PointerToolDragMode.Default;
    }
}
