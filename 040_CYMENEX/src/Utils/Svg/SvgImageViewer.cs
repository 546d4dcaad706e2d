/*
 * Interactive control that paints an SVG image and an optional glyph, lets the user pan by
 * dragging, zoom with the mouse wheel and pick elements by clicking. OnPaint draws a checkerboard
 * backdrop first, then the image, then the glyph centred over the image's rectangle, and finally a
 * hatched fill over the selected elements' paths. Selection is a Hashtable that maps each picked
 * element wrapper to true when it came from the image and to false when it came from the glyph. A
 * static copy of that table lets an instance rebuild the same picks in its own bitmaps. While
 * SynchronizeViewProperties is set, zoom, image location and selection offset are read from static
 * fields shared by every instance that has it set.
 */
namespace CYMENEX.Utils.Svg {
    using System;
    using System.Collections;
    using System.ComponentModel;
    using System.Drawing;
    using System.Drawing.Drawing2D;
    using System.Linq;
    using System.Windows.Forms;
    using CYMENEX.Skins;
    using CYMENEX.XtraEditors;

    [ToolboxItem(false)]
    public class SvgImageViewer : XtraUserControl {
        /// <summary>
        /// Side length in pixels of each checkerboard square drawn behind the image.
        /// </summary>
        private const float transparentPixelSize = 8f;
        /// <summary>
        /// Static counterparts of the view fields; they are read instead of the instance fields
        /// only while SynchronizeViewProperties is set.
        /// </summary>
        private static Point synchronizeImageLocationCore;
        /// <summary>
        /// Static copy of the last selection, with the same true/false image flag per wrapper;
        /// SynchronizeSelection maps it onto this instance's bitmaps.
        /// </summary>
        private static Hashtable synchronizeSelectionCore;
        private static Point synchronizeSelectionOffsetCore;
        private static double synchronizeZoomCore;
        /// <summary>
        /// Flipped by the highlight timer; while true, DrawSelection adds a translucent pink layer
        /// over the selection.
        /// </summary>
        private bool DrawHighlight;
        /// <summary>
        /// Top-left corner of the glyph in client coordinates, written during painting and used for
        /// glyph hit testing and selection drawing.
        /// </summary>
        private Point glyphLocation;
        private SvgPalette glyphStatePaletteCore;
        private SvgBitmap glyphSvgBitmapCore;
        private Point imageLocationCore;
        private SvgPalette imageStatePaletteCore;
        private SvgBitmap imageSvgBitmapCore;
        /// <summary>
        /// Last mouse position seen during a drag; each move adds only the difference from this
        /// point.
        /// </summary>
        private Point mouseDown;
        /// <summary>
        /// OnDragging is set while a button is held down, and OnMoving once the view has actually
        /// moved, so the following mouse-up is not treated as a click.
        /// </summary>
        private bool OnDragging;
        private bool OnMoving;
        private SvgElement selectedElementCore;
        protected SvgElementWrapper selectedItem;
        /// <summary>
        /// Location added to the selected element's path, either the image location or the glyph
        /// location depending on which bitmap holds the element.
        /// </summary>
        private Point selectionOffsetCore;
        private Hashtable selectionCore;
        /// <summary>
        /// The value itself carries no meaning; it is flipped on each selection change so that its
        /// setter raises SelectionUpdateChanged and repaints.
        /// </summary>
        private bool selectionUpdateCore;
        private SvgPalette skinPaletteCore;
        private double zoomCore;
        private Timer highlightTimer;
        private IContainer components;
        private readonly SolidBrush GraySolid = new SolidBrush(Color.FromArgb(191, 191, 191));
        private readonly SolidBrush WhiteSolid = new SolidBrush(Color.White);
        private readonly HatchBrush SelectionBrush = new HatchBrush(HatchStyle.LightUpwardDiagonal, Color.SkyBlue, Color.Transparent);
        private readonly SolidBrush HighlightBrush = new SolidBrush(Color.FromArgb(128, Color.DeepPink));

        public SvgImageViewer() {
            // Double buffering and painting only in WM_PAINT avoid flicker during the frequent
            // Refresh calls made while dragging and zooming; ResizeRedraw repaints on resize, and
            // Selectable lets the control take focus.
            SetStyle(ControlStyles.OptimizedDoubleBuffer | ControlStyles.AllPaintingInWmPaint | ControlStyles.ResizeRedraw, true);
            SetStyle(ControlStyles.Selectable, true);

            // This call is required by the Windows.Forms Form Designer.
            InitializeComponent();
            AllowZoomChange = true;
            AllowElementSelection = true;
            AllowDragIcon = true;
            AllowFitSvgImage = true;
            AllowDrawTransparentBackground = true;
            AllowMultiselectionByControlKey = true;
            SvgImageRenderingMode = SvgImageRenderingMode.SmoothingMode;
            BackColor = Color.White;
            // Replaces the static selection copy, so creating a viewer discards any selection
            // shared by earlier instances.
            synchronizeSelectionCore = new Hashtable();
        }

        /// <summary>
        /// Creates the highlight timer, which ticks into UpdateHighlight every 300 ms.
        /// </summary>
        void InitializeComponent() {
            this.components = new Container();

            this.highlightTimer = new Timer();
            this.highlightTimer.Interval = 300;
            this.highlightTimer.Tick += UpdateHighlight;

            this.AutoScaleMode = AutoScaleMode.Font;
        }

        /// <summary>
        /// Releases the timer and the four brushes created in the field initializers.
        /// </summary>
        protected override void Dispose(bool disposing) {
            if(disposing) {
                components?.Dispose();
                this.highlightTimer?.Dispose();
                this.GraySolid?.Dispose();
                this.WhiteSolid?.Dispose();
                this.SelectionBrush?.Dispose();
                this.HighlightBrush?.Dispose();
            }
            base.Dispose(disposing);
        }

        public event EventHandler SelectedElementChanged;

        public event EventHandler<ElementSelectionEventArgs> SelectedElementChanging;

        public event EventHandler SelectionChanged;

        public event EventHandler SelectionUpdateChanged;

        /// <summary>
        /// Empties both the instance selection and the shared copy, then flips SelectionUpdate to
        /// notify listeners and repaint.
        /// </summary>
        private void ClearSelection() {
            Selection.Clear();
            synchronizeSelectionCore.Clear();
            SelectionUpdate = !SelectionUpdate;
        }

        /// <summary>
        /// Unions the zoomed path of every selected element into one region, clips to it and fills
        /// it with the hatch brush, adding the pink layer while highlighting; nothing is drawn when
        /// selection is disabled or empty.
        /// </summary>
        private void DrawSelection(PaintEventArgs e) {
            if(!AllowElementSelection)
                return;

            if(Selection.Count == 0)
                return;

            Region selectionRegion = new Region();
            Matrix imageLocationMatrix = new Matrix(1, 0, 0, 1, ImageLocation.X, ImageLocation.Y);
            Matrix glyphLocationMatrix = new Matrix(1, 0, 0, 1, glyphLocation.X, glyphLocation.Y);
            selectionRegion.MakeEmpty();

            e.Graphics.SetClip(this.ClientRectangle);
            foreach(SvgElementWrapper element in Selection.Keys) {
                // Cloned so that the translation applies to a copy and not to the path object that
                // GetPath returned.
                GraphicsPath path = (element.GetPath(Zoom).Clone() as GraphicsPath);
                // Entries flagged true belong to the image and are moved by its location; entries
                // flagged false are moved by the glyph's location.
                path.Transform((bool)Selection[element] ? imageLocationMatrix : glyphLocationMatrix);
                selectionRegion.Union(path);
            }

            e.Graphics.SetClip(selectionRegion, CombineMode.Intersect);
            e.Graphics.FillRegion(SelectionBrush, selectionRegion);

            if(DrawHighlight)
                e.Graphics.FillRegion(HighlightBrush, selectionRegion);
        }

        /// <summary>
        /// Tiles the control with squares that start one square left of and above the origin. The
        /// colour flips on every row and the odd flag flips on every column, so their XOR forms a
        /// checkerboard: the first column runs white, gray, white, and the next column runs gray,
        /// white, gray.
        /// </summary>
        private void DrawTransparentBackground(Graphics graphics) {
            bool firstColor = true;
            bool odd = false;
            bool color = firstColor;
            for(float x = -transparentPixelSize; x < Bounds.Width; x += transparentPixelSize) {
                for(float y = -transparentPixelSize; y < Bounds.Height; y += transparentPixelSize) {
                    graphics.FillRectangle((odd ^ color) ? WhiteSolid : GraySolid, x, y, transparentPixelSize, transparentPixelSize);
                    color = !color;
                }

                color = firstColor;
                odd = !odd;
            }
        }
        /// <summary>
        /// Stops any highlight and notifies listeners, then looks for the wrapper of
        /// SelectedElement in the image bitmap first and the glyph bitmap second. SelectionOffset
        /// becomes the image location on an image match, and otherwise the glyph location.
        /// </summary>
        private void OnSelectedElementChanged() {
            StopHighlight();
            RaiseSelectedElementChanged();
            if(SelectedElement == null)
                selectedItem = null;

            selectedItem = ImageSvgBitmap?.Elements.FirstOrDefault(x => x.Element == SelectedElement);
            if(selectedItem == null) {
                if(GlyphSvgBitmap != null)
                    selectedItem = GlyphSvgBitmap.Elements.FirstOrDefault(x => x.Element == SelectedElement);
                SelectionOffset = glyphLocation;
            }
            else {
                SelectionOffset = ImageLocation;
            }
            this.Refresh();
        }

        private void OnSelectionUpdateChanged() {
            SelectionUpdateChanged?.Invoke(this, EventArgs.Empty);
            this.Refresh();
        }
        private void OnSvgBitmapChanged() {
            CalcZoomAndImageBounds();
        }

        /// <summary>
        /// Both events are raised for a single change, SelectedElementChanged first.
        /// </summary>
        private void RaiseSelectedElementChanged() {
            SelectedElementChanged?.Invoke(this, EventArgs.Empty);
            SelectionChanged?.Invoke(this, EventArgs.Empty);
        }

        /// <summary>
        /// Returns true when a handler set Cancel, meaning the change must not happen.
        /// </summary>
        private bool RaiseSelectedElementChanging(SvgElement element) {
            ElementSelectionEventArgs e = new ElementSelectionEventArgs(element);
            SelectedElementChanging?.Invoke(this, e);
            return e.Cancel;
        }

        /// <summary>
        /// With Ctrl alone held and multiselection allowed, toggles the item in Selection;
        /// otherwise Selection becomes just this item. ModifierKeys must equal Control exactly, so
        /// Ctrl+Shift takes the replace branch. The result is then copied to the static table and
        /// SelectionUpdate is flipped.
        /// </summary>
        private void UpdateSelection(SvgElementWrapper item, bool isImage) {
            if(item == null)
                return;
            if((ModifierKeys == Keys.Control) && AllowMultiselectionByControlKey) {
                if(Selection.Contains(item))
                    Selection.Remove(item);
                else
                    Selection.Add(item, isImage);
            } else {
                Selection.Clear();
                if(item != null)
                    Selection.Add(item, isImage);
            }

            synchronizeSelectionCore.Clear();
            foreach(DictionaryEntry entry in Selection)
                synchronizeSelectionCore.Add(entry.Key, entry.Value);
            SelectionUpdate = !SelectionUpdate;
        }

        /// <summary>
        /// Reads the static value while synchronizing, but the setter also writes the instance
        /// field, so turning synchronization off resumes from the last value set here.
        /// </summary>
        private Point ImageLocation {
            get {
                if(SynchronizeViewProperties)
                    return synchronizeImageLocationCore;
                return imageLocationCore;
            }
            set {
                imageLocationCore = value;
                if(SynchronizeViewProperties)
                    synchronizeImageLocationCore = value;
            }
        }

        /// <summary>
        /// Rectangle of the drawn image in client coordinates; the glyph is centred on it, and
        /// MakeZoom uses it to decide whether to keep the point under the mouse in place.
        /// </summary>
        private Rectangle ImageRect { get; set; }

        private Point SelectionOffset {
            get {
                if(SynchronizeViewProperties)
                    return synchronizeSelectionOffsetCore;
                return selectionOffsetCore;
            }
            set {
                selectionOffsetCore = value;
                if(SynchronizeViewProperties)
                    synchronizeSelectionOffsetCore = value;
            }
        }

        protected override void OnMouseDown(MouseEventArgs e) {
            base.OnMouseDown(e);
            OnDragging = true;
            mouseDown = e.Location;
        }

        /// <summary>
        /// While dragging, shifts ImageLocation by the distance moved since the last event: a press
        /// at (10,10) followed by a move to (15,12) adds (5,2). SelectionOffset is shifted the same
        /// way unless it is (0,0).
        /// </summary>
        protected override void OnMouseMove(MouseEventArgs e) {
            base.OnMouseMove(e);

            if(this.OnDragging && AllowDragIcon) {
                ImageLocation = new Point(ImageLocation.X + e.X - mouseDown.X, ImageLocation.Y + e.Y - mouseDown.Y);
                if(!SelectionOffset.IsEmpty)
                    SelectionOffset = new Point(SelectionOffset.X + e.X - mouseDown.X, SelectionOffset.Y + e.Y - mouseDown.Y);
                this.Refresh();
                mouseDown = e.Location;
                OnMoving = true;
            }
        }

        /// <summary>
        /// A release that ends a drag does nothing more. Otherwise the click is hit-tested against
        /// image elements and then glyph elements, with the point converted into each bitmap's
        /// local coordinates. Each hit that no SelectedElementChanging handler cancels overwrites
        /// the one before, so the last matching element wins and a glyph hit beats an image hit.
        /// </summary>
        protected override void OnMouseUp(MouseEventArgs e) {
            base.OnMouseUp(e);

            OnDragging = false;
            if(OnMoving) {
                OnMoving = false;
                return;
            }

            //Image selection detection
            Point elementLocation = new Point(e.Location.X - ImageLocation.X, e.Location.Y - ImageLocation.Y);

            bool selected = false;
            bool imageSelected = false;
            if(ImageSvgBitmap != null) {
                foreach(var element in ImageSvgBitmap.Elements) {
                    if(element.GetPath(Zoom).IsVisible(elementLocation) && !RaiseSelectedElementChanging(element.Element)) {
                        selected = true;
                        selectedItem = element;
                        SelectionOffset = ImageLocation;
                        imageSelected = true;
                    }
                }
            }

            //glyph selection detection
            if(GlyphSvgBitmap != null) {
                elementLocation = new Point(e.Location.X - glyphLocation.X, e.Location.Y - glyphLocation.Y);
                foreach(var element in GlyphSvgBitmap.Elements) {
                    if(element.GetPath(Zoom).IsVisible(elementLocation) && !RaiseSelectedElementChanging(element.Element)) {
                        selected = true;
                        selectedItem = element;
                        SelectionOffset = glyphLocation;
                        imageSelected = false;
                    }
                }
            }

            // A click on empty space clears the selection; UpdateSelection then returns at once
            // because the item is null.
            if(!selected) {
                ClearSelection();
                selectedItem = null;
            }

            UpdateSelection(selectedItem, imageSelected);

            this.Refresh();
        }

        /// <summary>
        /// The zoom step is the wheel delta divided by the SVG width (at least 25) and then by 4.
        /// One notch of 120 on a 200-wide image gives 120 / 200 / 4 = 0.15, and a negative delta
        /// zooms out.
        /// </summary>
        protected override void OnMouseWheel(MouseEventArgs ev) {
            base.OnMouseWheel(ev);

            if(!AllowZoomChange)
                return;

            SvgBitmap bitmap = ImageSvgBitmap ?? GlyphSvgBitmap;
            if(bitmap == null)
                return;
            double factor = (double)ev.Delta / Math.Max(bitmap.SvgImage.Width, 25d) / 4;
            Point location = ev.Location;
            MakeZoom(factor, location);
        }

        /// <summary>
        /// High-speed rendering is forced for the three layers, which are painted in this order so
        /// that each one covers the previous.
        /// </summary>
        protected override void OnPaint(PaintEventArgs e) {
            base.OnPaint(e);

            SvgBitmap.ForceHighSpeedRendering(() => {
                if(AllowDrawTransparentBackground)
                    DrawTransparentBackground(e.Graphics);
                DrawSvgImage(e);
                DrawSelection(e);
            });
        }

        /// <summary>
        /// Uses the state palette when one is set and the skin palette otherwise; a state palette
        /// without a skin accessor is given one that returns CommonSkin.
        /// </summary>
        private void DrawSvgImage(PaintEventArgs e) {
            // Draw vector image
            SvgPalette palette = ImageStatePalette;
            if(palette == null) {
                palette = SkinPalette;
            }
            else {
                if(palette.GetCommonSkin == null)
                    palette.GetCommonSkin = () => CommonSkin;
            }
            if(ImageSvgBitmap != null) {
                Size size = new Size((int)(ImageSvgBitmap.SvgImage.Width * Zoom), (int)(ImageSvgBitmap.SvgImage.Height * Zoom));
                // When either side would exceed 1500 pixels, the image is rendered into a
                // temporary bitmap that is disposed after drawing; smaller sizes go through Render
                // with the UsePaletteCache setting.
                if((size.Width > 1500) || (size.Height > 1500)) {
                    using(Bitmap image = new Bitmap(size.Width, size.Height)) {
                        using(Graphics g = Graphics.FromImage(image)) {
                            ImageSvgBitmap.RenderToGraphics(g, palette, Zoom, DefaultBoolean.Default);
                        }
                        // ImageRect is refreshed on every paint, so glyph placement and MakeZoom
                        // see the size at the current zoom.
                        ImageRect = new Rectangle(ImageLocation, image.Size);
                        e.Graphics.DrawImage(image, ImageLocation);
                    }
                }
                else {
                    var targetImage = ImageSvgBitmap.Render(palette, Zoom, DefaultBoolean.Default, UsePaletteCache);
                    ImageRect = new Rectangle(ImageLocation, targetImage.Size);
                    e.Graphics.DrawImage(targetImage, ImageLocation);
                }
            }

            //glyph image
            palette = glyphStatePaletteCore;
            if(palette == null) {
                palette = SkinPalette;
            }
            else {
                if(palette.GetCommonSkin == null)
                    palette.GetCommonSkin = () => CommonSkin;
            }
            if(GlyphSvgBitmap != null) {
                Image image = GlyphSvgBitmap.Render(palette, Zoom, DefaultBoolean.Default, DefaultBoolean.Default);
                // Centres the glyph over ImageRect and stores its corner, so glyph hit testing
                // uses the position from the last paint.
                Rectangle rect = PlacementHelper.Arrange(image.Size, ImageRect, ContentAlignment.MiddleCenter);
                glyphLocation = rect.Location;
                e.Graphics.DrawImage(image, rect.Location);
            }
        }

        /// <summary>
        /// Empty hook that runs when SkinPalette changes; subclasses may override it.
        /// </summary>
        protected virtual void OnSkinPaletteChanged() {

        }

        /// <summary>
        /// On each visibility change, rebuilds the local selection from the shared copy whenever
        /// that copy has entries.
        /// </summary>
        protected override void OnVisibleChanged(EventArgs e) {
            base.OnVisibleChanged(e);

            if(synchronizeSelectionCore.Count > 0) {
                SynchronizeSelection();
            }
        }

        /// <summary>
        /// The timer's Tag counts ticks, starting from 0.
        /// </summary>
        protected void StartHighlight() {
            highlightTimer.Tag = 0;
            highlightTimer.Start();
        }

        protected void StopHighlight() {
            this.highlightTimer?.Stop();
            this.DrawHighlight = false;
            this.Refresh();
        }

        /// <summary>
        /// Even ticks turn the pink layer on and odd ticks turn it off, so ticks 0 to 9 blink it
        /// five times over about three seconds. On the eleventh tick (Tag 10) the timer is stopped
        /// and disposed and the layer is cleared.
        /// </summary>
        protected void UpdateHighlight(object sender, EventArgs e) {
            int tag = (int)this.highlightTimer.Tag;
            if(tag == 10) {
                this.highlightTimer.Stop();
                this.highlightTimer.Dispose();
                this.DrawHighlight = false;
                this.Refresh();
                return;
            }
            if(tag % 2 == 0) {
                this.DrawHighlight = true;
            } else {
                this.DrawHighlight = false;
            }
            this.highlightTimer.Tag = ++tag;
            this.Refresh();
        }
        public void CalcZoomAndImageBounds() {
            SvgBitmap.ForceHighSpeedRendering(CalcZoomAndImageBoundsCore);
        }

        /// <summary>
        /// With fitting on, the zoom makes the image fill 80% of the client area along its tighter
        /// axis: a 100x50 SVG in a 400x300 client gives min(320/100, 240/50) = 3.2, and without
        /// fitting the zoom is 1. The image rendered at that zoom is centred, and its corner
        /// becomes ImageLocation. The glyph is fitted the same way only when there is no image.
        /// </summary>
        private void CalcZoomAndImageBoundsCore() {
            if(ImageSvgBitmap != null) {
                Zoom = (AllowFitSvgImage) ? Math.Min(ClientRectangle.Width * 0.8 / ImageSvgBitmap.SvgImage.Width, ClientRectangle.Height * 0.8 / ImageSvgBitmap.SvgImage.Height) : 1.0;
                Image image = ImageSvgBitmap.Render(null, Zoom, DefaultBoolean.Default, DefaultBoolean.Default);
                ImageRect = PlacementHelper.Arrange(image.Size, ClientRectangle, ContentAlignment.MiddleCenter);
                ImageLocation = ImageRect.Location;
            }

            //glyph
            if(GlyphSvgBitmap != null && ImageSvgBitmap == null) {
                Zoom = (AllowFitSvgImage) ? Math.Min(ClientRectangle.Width * 0.8 / GlyphSvgBitmap.SvgImage.Width, ClientRectangle.Height * 0.8 / GlyphSvgBitmap.SvgImage.Height) : 1.0;
                Image image = GlyphSvgBitmap.Render(null, Zoom, DefaultBoolean.Default, DefaultBoolean.Default);
                ImageRect = PlacementHelper.Arrange(image.Size, ClientRectangle, ContentAlignment.MiddleCenter);
                ImageLocation = ImageRect.Location;
            }
            // Queued with BeginInvoke, which needs a window handle, so that the selection offset
            // is recomputed for the new location.
            if(SelectedElement != null && this.IsHandleCreated)
                BeginInvoke(new Action(OnSelectedElementChanged));
        }

        /// <summary>
        /// Stopping before starting resets the blink count to tick 0.
        /// </summary>
        public void HighlightSelection() {
            StopHighlight();
            StartHighlight();
        }

        /// <summary>
        /// Ignores steps that would make zoom zero or negative. When the mouse is inside ImageRect,
        /// ImageLocation moves by its distance from the mouse times SVG size × delta / drawn size.
        /// For example, location X 100 with the mouse at 200 gives deltaX -100, and with width 200,
        /// delta 0.15 and a drawn width of 400 the coefficient is 0.075, so X moves by (int)-7.5 =
        /// -7.
        /// </summary>
        public void MakeZoom(double delta, Point mouseLocation) {
            if(Zoom + delta <= 0)
                return;
            Zoom += delta;
            SvgBitmap bitmap = this.ImageSvgBitmap ?? this.GlyphSvgBitmap;
            if(ImageRect.Contains(mouseLocation)) {
                double deltaX = ImageLocation.X - mouseLocation.X;
                double deltaY = ImageLocation.Y - mouseLocation.Y;
                double coefX = (double)(bitmap.SvgImage.Width * delta / ImageRect.Width);
                double coefY = (double)(bitmap.SvgImage.Height * delta / ImageRect.Height);
                ImageLocation = new Point(ImageLocation.X + (int)(deltaX * coefX), ImageLocation.Y + (int)(deltaY * coefY));
                if(!SelectionOffset.IsEmpty) {
                    SelectionOffset = new Point(SelectionOffset.X + (int)(deltaX * coefX), SelectionOffset.Y + (int)(deltaY * coefY));
                }
            }
            this.Refresh();
        }

        /// <summary>
        /// Rebuilds Selection from the shared copy by finding, in this instance's image or glyph
        /// bitmap as flagged, an element whose Tag is the same reference and whose StyleName is
        /// equal. Entries with no match are dropped.
        /// </summary>
        public void SynchronizeSelection() {
            Selection.Clear();
            foreach(DictionaryEntry entry in synchronizeSelectionCore) {
                SvgElementWrapper element = entry.Key as SvgElementWrapper;
                if((bool)entry.Value) {
                    if((ImageSvgBitmap != null) && (element != null)) {
                        SvgElementWrapper image = ImageSvgBitmap.Elements.FirstOrDefault(x => ((object)x.Element.Tag == (object)element.Element.Tag) && (x.Element.StyleName == element.Element.StyleName));
                        if(image != null)
                            Selection.Add(image, true);
                    }
                } else {
                    if((GlyphSvgBitmap != null) && (element != null))  {
                        SvgElementWrapper image = GlyphSvgBitmap.Elements.FirstOrDefault(x => ((object)x.Element.Tag == (object)element.Element.Tag) && (x.Element.StyleName == element.Element.StyleName));
                        if(image != null)
                            Selection.Add(image, false);
                    }
                }
            }
            SelectionUpdate = !SelectionUpdate;
        }

        /// <summary>
        /// These defaults match the values assigned in the constructor.
        /// </summary>
        [DefaultValue(true)]
        public bool AllowDragIcon { get; set; }
        [DefaultValue(true)]
        public bool AllowDrawTransparentBackground { get; set; }
        [DefaultValue(true)]
        public bool AllowElementSelection { get; set; }
        [DefaultValue(true)]
        public bool AllowFitSvgImage { get; set; }
        [DefaultValue(true)]
        public bool AllowMultiselectionByControlKey { get; set; }

        [DefaultValue(true)]
        public bool AllowZoomChange { get; set; }

        /// <summary>
        /// Skin returned to state palettes that had no skin accessor of their own.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public Skin CommonSkin { get; set; }

        public SvgPalette GlyphStatePalette {
            get { return glyphStatePaletteCore; }
            set {
                glyphStatePaletteCore = value;
            }
        }

        /// <summary>
        /// Assigning a different bitmap refits zoom and position, while assigning the same
        /// reference does nothing; the same holds for ImageSvgBitmap.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public SvgBitmap GlyphSvgBitmap {
            get { return glyphSvgBitmapCore; }
            set {
                if(glyphSvgBitmapCore == value)
                    return;
                glyphSvgBitmapCore = value;
                OnSvgBitmapChanged();
            }
        }

        public SvgPalette ImageStatePalette {
            get { return imageStatePaletteCore; }
            set {
                imageStatePaletteCore = value;
            }
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public SvgBitmap ImageSvgBitmap {
            get { return imageSvgBitmapCore; }
            set {
                if(imageSvgBitmapCore == value)
                    return;
                imageSvgBitmapCore = value;
                OnSvgBitmapChanged();
            }
        }

        /// <summary>
        /// Setting a different element first consults SelectedElementChanging, and a cancel keeps
        /// the old value.
        /// </summary>
        public SvgElement SelectedElement {
            get {
                return selectedElementCore;
            }
            set {
                if((selectedElementCore == value) || RaiseSelectedElementChanging(value))
                    return;
                selectedElementCore = value;
                OnSelectedElementChanged();
            }
        }

        /// <summary>
        /// Created on first read, so it is never null unless null is assigned.
        /// </summary>
        public Hashtable Selection {
            get {
                if(selectionCore == null)
                    selectionCore = new Hashtable();
                return selectionCore;
            }
            set {
                selectionCore = value;
            }
        }

        /// <summary>
        /// Each assignment, even of the same value, raises SelectionUpdateChanged and repaints.
        /// </summary>
        public virtual bool SelectionUpdate {
            get {
                return selectionUpdateCore;
            }
            set {
                selectionUpdateCore = value;
                OnSelectionUpdateChanged();
            }
        }

        /// <summary>
        /// OnSkinPaletteChanged runs only when a different reference is assigned.
        /// </summary>
        public SvgPalette SkinPalette {
            get { return skinPaletteCore; }
            set {
                if(skinPaletteCore != value) {
                    skinPaletteCore = value;
                    OnSkinPaletteChanged();
                }
            }
        }

        [DefaultValue(SvgImageRenderingMode.SmoothingMode)]
        public SvgImageRenderingMode SvgImageRenderingMode { get; set; }

        [DefaultValue(false)]
        public bool SynchronizeViewProperties { get; set; }

        /// <summary>
        /// The setter also pushes the new value into the Scale of both bitmaps that are present.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public virtual double Zoom {
            get {
                if(SynchronizeViewProperties)
                    return synchronizeZoomCore;
                return zoomCore;
            }
            set {
                zoomCore = value;
                if(SynchronizeViewProperties)
                    synchronizeZoomCore = value;
                if(ImageSvgBitmap != null)
                    ImageSvgBitmap.Scale = zoomCore;
                if(GlyphSvgBitmap != null)
                    GlyphSvgBitmap.Scale = zoomCore;
            }
        }

        /// <summary>
        /// Passed to Render for images no larger than 1500 pixels; a change triggers a repaint.
        /// </summary>
        private DefaultBoolean usePaletteCache;
        [DefaultValue(DefaultBoolean.Default)]
        public DefaultBoolean UsePaletteCache {
            get { return usePaletteCache; }
            set {
                if(usePaletteCache == value)
                    return;
                usePaletteCache = value;
                Invalidate();
            }
        }

    }
}
