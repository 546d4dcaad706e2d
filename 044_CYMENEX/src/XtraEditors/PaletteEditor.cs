/*
 * Provides a control for editing the colors of a skin's SVG palette, with the colors listed in a
 * grid grouped by category next to a live preview. SetSkinStyle finds the palette, keeps one clone
 * as the reference for resets, and assigns a second clone to Palette. The Palette setter rebinds
 * the grid rows and subscribes to the palette's Changed event so the preview repaints. Mouse
 * tracking over the value column records the hovered row, custom drawing paints that row's editor
 * buttons and records the hot button, and the editor, click and tooltip handlers act on that
 * index. Grid focus and preview selection follow each other, and most grid handlers are attached
 * in OnLoad.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using CYMENEX.Skins;
using CYMENEX.Utils;
using CYMENEX.Utils.Drawing;
using CYMENEX.Utils.Localization;
using CYMENEX.Utils.Svg;
using CYMENEX.XtraBars;
using CYMENEX.XtraEditors.Controls;
using CYMENEX.XtraEditors.Drawing;
using CYMENEX.XtraEditors.OtherDialogs.PaletteEditor;
using CYMENEX.XtraEditors.Repository;
using CYMENEX.XtraEditors.ViewInfo;
using CYMENEX.XtraGrid.Views.Base;
using CYMENEX.XtraGrid.Views.Grid;
using CYMENEX.XtraGrid.Views.Grid.ViewInfo;
namespace CYMENEX.XtraEditors {
    [EditorBrowsable(EditorBrowsableState.Never), ToolboxItem(false)]
    public partial class PaletteEditor : XtraUserControl {
        /// <summary>
        /// Unedited clone of the skin palette; reset and CanResetColor read original values from it
        /// by color name.
        /// </summary>
        SvgPalette defaultPalette;
        SvgPalette palette;
        string paletteName;
        string skinName;
        /// <summary>
        /// Handle of the row whose value cell is under the mouse; Int32.MinValue means no such row.
        /// </summary>
        int hitInfoRowHandle = Int32.MinValue;
        /// <summary>
        /// Index of the editor button drawn in the hot state during the last custom draw; -1 means
        /// none.
        /// </summary>
        int hoveredEditorButtonIndex = -1;
        public PaletteEditor() {
            InitializeComponent();
            this.palettePreview.SelectionChanged += OnPalettePreviewSelectionChanged;
        }
        /// <summary>
        /// Enables the reset menu item only when the focused color's value differs from the default
        /// palette's color with the same name.
        /// </summary>
        void CanResetColor() {
            SvgColorEntry currentColor = this.gvPaletteColors.GetRow(this.gvPaletteColors.FocusedRowHandle) as SvgColorEntry;
            SvgColor outparam = defaultPalette.Colors.FirstOrDefault(x => x.Name == currentColor.Name);
            this.bbiResetColor.Enabled = currentColor.Value != outparam.Value;
        }
        /// <summary>
        /// Group rows for the CategoryID column show the category caption instead of the raw ID.
        /// </summary>
        void GetCustomColumnDisplayText(object sender, CustomColumnDisplayTextEventArgs e) {
            if (e.Column.FieldName == "CategoryID") {
                GridView view = sender as GridView;
                var row = view.GetRow(e.GroupRowHandle) as SvgColorEntry;
                e.DisplayText = row.Category.Caption;
            }
        }
        /// <summary>
        /// Returns null when no palette name is set or the skin cannot be found. The default
        /// palette name reads from SvgPalettes; any other name reads from CustomSvgPalettes.
        /// </summary>
        SvgPalette GetSvgPalette(PaletteSkinProvider paletteSkinProvider) {
            if(string.IsNullOrEmpty(paletteName)) return null;
            Skin skin = CommonSkins.GetSkin(paletteSkinProvider);
            if(object.ReferenceEquals(skin, null)) return null;
            return paletteName == Skin.DefaultSkinPaletteName ? skin.SvgPalettes[Skin.DefaultSkinPaletteName] : skin.CustomSvgPalettes[paletteName];
        }
        void OnColorChanged(object sender, EventArgs e) {
            // A change made while the editor is not in active editing is posted to the row at
            // once. While it is active, the grid commits the value itself.
            if(!(sender as ColorPickEdit).IsEditorActive) this.gvPaletteColors.PostEditor();
        }
        void OnColorValidating(object sender, System.ComponentModel.CancelEventArgs e) {
            ColorPickEdit colorPickEdit = sender as ColorPickEdit;
            // An empty color is rejected: the previous value is restored and validation is
            // cancelled.
            if((Color)colorPickEdit.EditValue == Color.Empty) {
                colorPickEdit.EditValue = colorPickEdit.OldEditValue;
                e.Cancel = true;
            }
        }
        /// <summary>
        /// On the hovered row, draws the value cell normally and then paints the editor buttons on
        /// top, so they show before an editor opens.
        /// </summary>
        void OnCustomDrawCell(object sender, RowCellCustomDrawEventArgs e) {
            if(e.Column == this.colValue && e.RowHandle == hitInfoRowHandle) {
                e.DefaultDraw();
                GridView view = sender as GridView;
                // A focused row with an open editor already shows the real buttons, so nothing
                // extra is drawn.
                if(this.hitInfoRowHandle == view.FocusedRowHandle && view.ActiveEditor != null) return;
                ButtonEditViewInfo viewInfo = (e.Cell as GridCellInfo).ViewInfo as ButtonEditViewInfo;
                int editorButtonWidth = 0;
                // Reset on every paint so the index reflects only the current mouse position.
                hoveredEditorButtonIndex = -1;
                // Buttons are laid out from the last one leftward. For example, with widths 20 and
                // 16 and a cell Right of 200, button 1 gets X=184 and button 0 gets X=164; each
                // button is centred vertically.
                for(int i = viewInfo.Item.Buttons.Count - 1; i > -1; i--) {
                    var buttonArgs = new EditorButtonObjectInfoArgs(e.Cache, viewInfo.Item.Buttons[i], e.Appearance);
                    System.Drawing.Rectangle size = viewInfo.EditorButtonPainter.CalcObjectMinBounds(buttonArgs);
                    size.X = e.Bounds.Right - editorButtonWidth - size.Width;
                    size.Y = e.Bounds.Y + (e.Bounds.Height - size.Height) / 2;
                    buttonArgs.Bounds = size;
                    if(buttonArgs.Bounds.Contains(view.GridControl.PointToClient(Control.MousePosition))) {
                        hoveredEditorButtonIndex = i;
                        buttonArgs.State = ObjectState.Hot;
                    }
                    viewInfo.EditorButtonPainter.DrawObject(buttonArgs);
                    editorButtonWidth += buttonArgs.Bounds.Width;
                }
                // Marks the cell as drawn, so the grid does not paint over the custom buttons.
                e.Handled = true;
            }
        }
        void OnFocusedRowChanged(object sender, FocusedRowChangedEventArgs e) {
            GridView view = (GridView)sender;
            // Group rows must not keep focus. Focus goes back to the previous row, or to row 0
            // when there was none.
            if(view.IsGroupRow(e.FocusedRowHandle)) {
                view.FocusedRowHandle = e.PrevFocusedRowHandle == Int32.MinValue ? 0 : e.PrevFocusedRowHandle;
            } else if(e.FocusedRowHandle != Int32.MinValue)
                this.palettePreview.SelectedStyleName = (this.gvPaletteColors.GetRow(e.FocusedRowHandle) as SvgColorEntry).Name;
        }
        void OnHighlightColorItemClick(object sender, ItemClickEventArgs e) {
            this.palettePreview.HighlightSelection();
        }
        void OnItemButtonClick(object sender, ButtonPressedEventArgs e) {
            // Button 0 opens the magnifier; other buttons keep their default behaviour.
            if(e.Button.Index == 0) ShowMagnifier(sender as ColorPickEdit);
        }
        void OnMouseLeave(object sender, EventArgs e) {
            GridView view = sender as GridView;
            // Clears the hover so the painted buttons vanish when the mouse leaves the grid.
            this.hitInfoRowHandle = Int32.MinValue;
            view.Invalidate();
        }
        void OnMouseMove(object sender, System.Windows.Forms.MouseEventArgs e) {
            GridView view = sender as GridView;
            GridHitInfo hitInfo = view.CalcHitInfo(e.Location);
            int oldHitInfoRowHandle = this.hitInfoRowHandle;
            if(hitInfo.InRowCell && hitInfo.Column == this.colValue) {
                this.hitInfoRowHandle = hitInfo.RowHandle;
            } else {
                this.hitInfoRowHandle = Int32.MinValue;
            }
            // Both the old and the new row are repainted, so hot buttons disappear from one and
            // appear on the other.
            view.InvalidateRow(oldHitInfoRowHandle);
            view.InvalidateRow(this.hitInfoRowHandle);
        }
        void OnPaletteChanged(object sender, EventArgs e) {
            this.palettePreview.Refresh();
        }
        void OnPalettePreviewSelectionChanged(object sender, EventArgs e) {
            // Focuses the grid row whose name matches the style picked in the preview.
            if(this.palettePreview.SelectedElement != null)
                this.gvPaletteColors.FocusedRowHandle = this.gvPaletteColors.LocateByValue(0, this.colName, this.palettePreview.SelectedElement.StyleName);
        }
        void OnPalettePreviewSizeChanged(object sender, EventArgs e) {
            (sender as PalettePreview).CalcZoomAndImageBounds();
        }
        void OnResetColorItemClick(object sender, ItemClickEventArgs e) {
            SvgColorEntry currentColor = this.gvPaletteColors.GetRow(this.gvPaletteColors.FocusedRowHandle) as SvgColorEntry;
            SvgColor outparam = defaultPalette.Colors.FirstOrDefault(x => x.Name == currentColor.Name);
            // Writes the default value through the grid so the bound entry and preview are updated
            // like a user edit.
            this.gvPaletteColors.SetRowCellValue(this.gvPaletteColors.FocusedRowHandle, colValue, outparam.Value);
        }
        void OnRowCellClick(object sender, RowCellClickEventArgs e) {
            if(e.Button == MouseButtons.Right) {
                // The reset item's state is computed just before the context menu opens at the
                // click point.
                CanResetColor();
                this.popupMenu1.ShowPopup(this.gridControl1.PointToScreen(e.Location));
            }
        }
        void OnShownEditor(object sender, EventArgs e) {
            ColorPickEdit colorPickEdit = (sender as GridView).ActiveEditor as ColorPickEdit;
            // When the editor opens while a painted button is hovered, the next mouse-up in the
            // editor is forwarded as a click on that button.
            if(colorPickEdit != null && hoveredEditorButtonIndex != -1) {
                colorPickEdit.MouseUp += PerformClickOnHovered;
            }
        }
        void PerformClickOnHovered(object sender, MouseEventArgs e) {
            ColorPickEdit colorPickEdit = sender as ColorPickEdit;
            // Detaches itself, so only one mouse-up is forwarded per editor opening.
            colorPickEdit.MouseUp -= PerformClickOnHovered;
            // Any index above 0 opens the color popup; index 0 clicks button 0, which reaches
            // OnItemButtonClick and the magnifier.
            if(hoveredEditorButtonIndex > 0) colorPickEdit.ShowPopup(); else colorPickEdit.PerformClick(colorPickEdit.Properties.Buttons[0]);
        }
        void ShowMagnifier(ColorPickEdit colorPickEdit) {
            var args = new MagnifierDialogArgs();
            // The magnifier closes on a mouse click; the chosen color is assigned and posted only
            // when one was actually picked.
            args.CloseOnMouseClick = true;
            MagnifierDialogResult result = MagnifierDialog.ShowDialog(this, args);
            if(result.SelectedColor.HasValue) {
                colorPickEdit.EditValue = result.SelectedColor.Value;
                this.gvPaletteColors.PostEditor();
            }
        }
        /// <summary>
        /// Supplies tooltips for the grid. A hovered button 0 gets its standard tooltip. When no
        /// button is hovered and the mouse is over a row, a super tip shows either the category or
        /// the color entry. A hovered button above 0 gets no tooltip.
        /// </summary>
        void ToolTipControllerGetActiveObjectInfo(object sender, ToolTipControllerGetActiveObjectInfoEventArgs e) {
            if(e.SelectedControl != this.gridControl1) return;
            GridHitInfo viewHitInfo = gvPaletteColors.CalcHitInfo(e.ControlMousePosition);
            if(hoveredEditorButtonIndex == 0) {
                e.Info = new ToolTipControlInfo();
                e.Info.ToolTipType = CYMENEX.Utils.ToolTipType.Standard;
                e.Info.Text = this.repositoryItemColorPickEdit1.Buttons[hoveredEditorButtonIndex].ToolTip;
                e.Info.Object = this.repositoryItemColorPickEdit1.Buttons[hoveredEditorButtonIndex];
            }
            if(hoveredEditorButtonIndex < 0 && viewHitInfo.InRow) {
                var rowInfo = this.gvPaletteColors.GetRow(viewHitInfo.RowHandle) as SvgColorEntry;
                var args = new SuperToolTipSetupArgs();
                args.Contents.AllowHtmlText = CYMENEX.Utils.DefaultBoolean.True;
                if(viewHitInfo.InGroupRow) {
                    args.Title.Text = rowInfo.Category.Caption;
                    args.Contents.Text = rowInfo.Category.Description;
                } else {
                    args.Title.Text = rowInfo.Caption;
                    args.Contents.Text = rowInfo.Description;
                }
                e.Info = new ToolTipControlInfo();
                // The key combines hit area and row handle, so the tooltip changes when the mouse
                // moves to another row or area.
                e.Info.Object = viewHitInfo.HitTest.ToString() + viewHitInfo.RowHandle.ToString();
                e.Info.ToolTipType = CYMENEX.Utils.ToolTipType.SuperTip;
                e.Info.SuperTip = new SuperToolTip();
                e.Info.SuperTip.Setup(args);
            }
        }
        /// <summary>
        /// Points the preview at the current palette and rebuilds the grid list from its colors.
        /// Entries with blank names are skipped.
        /// </summary>
        void UpdatePaletteBindings() {
            this.palettePreview.SkinPalette = this.Palette;
            this.svgColorEntryBindingSource.Clear();
            SvgPaletteDescription paletteDescription = SvgPaletteDescription.GetPaletteDescription(skinName);
            // Without a description for the skin, the list stays empty and Changed is not
            // subscribed.
            if(paletteDescription == null)
                return;
            foreach(var item in Palette.Colors) {
                if(!string.IsNullOrWhiteSpace(item.Name) && !string.IsNullOrEmpty(item.Name)) {
                    SvgColorCategory category = new SvgColorCategory(paletteDescription.GetCategoryIndex(item.Name), paletteDescription.GetCategoryCaption(item.Name), paletteDescription.GetCategoryDescription(item.Name));
                    string colorDescription = paletteDescription.GetColorDescription(item.Name);
                    svgColorEntryBindingSource.Add(new SvgColorEntry(item, item.Name, colorDescription, category));
                }
            }
            // Subscribed after the rows are built. The Palette setter removes this handler from
            // the previous palette before replacing it.
            Palette.Changed += OnPaletteChanged;
        }
        /// <summary>
        /// Grid and editor handlers are attached here, after the control has loaded.
        /// </summary>
        protected override void OnLoad(EventArgs e) {
            base.OnLoad(e);
            this.gvPaletteColors.FocusedRowChanged += OnFocusedRowChanged;
            this.gvPaletteColors.CustomColumnDisplayText += GetCustomColumnDisplayText;
            this.gvPaletteColors.RowCellClick += OnRowCellClick;
            this.gvPaletteColors.MouseMove += OnMouseMove;
            this.gvPaletteColors.MouseLeave += OnMouseLeave;
            this.gvPaletteColors.ShownEditor += OnShownEditor;
            this.gvPaletteColors.CustomDrawCell += OnCustomDrawCell;
            this.repositoryItemColorPickEdit1.ButtonClick += OnItemButtonClick;
            this.repositoryItemColorPickEdit1.ColorChanged += OnColorChanged;
            this.repositoryItemColorPickEdit1.Validating += OnColorValidating;
            this.palettePreview.SizeChanged += OnPalettePreviewSizeChanged;
        }
        /// <summary>
        /// Edits never touch the skin's own palette: the working palette and the reset reference
        /// are separate clones. If no palette is found, the current state is left unchanged.
        /// </summary>
        public void SetSkinStyle(string skinName, string paletteName) {
            this.skinName = skinName;
            this.paletteName = paletteName;
            var skinProvider = new PaletteSkinProvider(skinName);
            var svgpal = GetSvgPalette(skinProvider);
            if(svgpal != null) {
                defaultPalette = svgpal.Clone();
                this.Palette = defaultPalette.Clone();
            }
        }
        public SvgPalette Palette {
            get { return palette; }
            protected set {
                // Null or the same instance is ignored, so rebinding happens only for a new
                // palette object.
                if(value == null || palette == value) return;
                if(palette != null) palette.Changed -= OnPaletteChanged;
                palette = value;
                UpdatePaletteBindings();
                Refresh();
            }
        }
    }
}
