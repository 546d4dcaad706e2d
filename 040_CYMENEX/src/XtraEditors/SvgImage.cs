/*
 * Turns mouse input and selection changes on an SvgImageBox into item states and events, builds
 * the box's item tree from the SVG element hierarchy, and exports a copy of the SVG with item
 * appearances written in as CSS classes. Each item is identified by its TreePath, an array of
 * child indexes leading from the SVG root to its element. The tree builder creates those paths,
 * and the exporter walks the same paths in a cloned image. Hover, press and selection are stored
 * as state flags on the item infos that ViewInfo returns for each item. The handler wraps state
 * changes in BeginUpdate/EndUpdate pairs and raises enter/leave before changing hover.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.Drawing.Text;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using CYMENEX.Skins;
using CYMENEX.Utils;
using CYMENEX.Utils.Design;
using CYMENEX.Utils.Menu;
using CYMENEX.Utils.Text;
using CYMENEX.Utils.Svg;
namespace CYMENEX.XtraEditors {
    /// <summary>
    /// Keeps the hovered and pressed item for one SvgImageBox and routes mouse events either to the
    /// placeholder hyperlink or to items.
    /// </summary>
    public class SvgImageBoxHandler : IDisposable {
        /// <summary>
        /// Subscribes to the selection's Changing and Changed events at once, so selection changes
        /// made through the box are mirrored into item states from the start.
        /// </summary>
        public SvgImageBoxHandler(SvgImageBox control) {
            Control = control;
            SubscribeOnControlEvents();
        }
        /// <summary>
        /// Unsubscribing must run before Control is cleared, because it needs Control to reach the
        /// selection; after that, ResetHoveredItem only clears fields, since SetItemState and
        /// ResetItemState return early when Control is null.
        /// </summary>
        public void Dispose() {
            UnsubscribeOfClientEvents();
            Control = null;
            ResetHoveredItem();
        }
        public SvgImageBox Control { get; private set; }
        SvgImageItem hoveredItem;
        /// <summary>
        /// The setter clears the Hovered flag on the old item before storing the new one. A
        /// disabled item outside customization mode has its flag reset and the field falls back to
        /// null, so such an item never stays hovered.
        /// </summary>
        public SvgImageItem HoveredItem {
            get { return hoveredItem; }
            private set {
                if(HoveredItem == value) return;
                if(HoveredItem != null)
                    ResetItemState(HoveredItem, SvgImageItemState.Hovered);
                hoveredItem = value;
                if(HoveredItem != null) {
                    if(CustomizationMode || HoveredItem.ActualEnabled)
                        SetItemState(HoveredItem, SvgImageItemState.Hovered);
                    else {
                        ResetItemState(HoveredItem, SvgImageItemState.Hovered);
                        hoveredItem = null;
                    }
                }
            }
        }
        SvgImageItem pressedItem;
        /// <summary>
        /// Works like HoveredItem but with the Pressed flag: outside customization mode a disabled
        /// item is refused and the field stays null.
        /// </summary>
        public SvgImageItem PressedItem {
            get { return pressedItem; }
            private set {
                if(PressedItem == value) return;
                if(PressedItem != null)
                    ResetItemState(PressedItem, SvgImageItemState.Pressed);
                pressedItem = value;
                if(PressedItem != null) {
                    if(CustomizationMode || PressedItem.ActualEnabled)
                        SetItemState(PressedItem, SvgImageItemState.Pressed);
                    else {
                        ResetItemState(PressedItem, SvgImageItemState.Pressed);
                        pressedItem = null;
                    }
                }
            }
        }
        /// <summary>
        /// Falls back to false once Dispose has cleared Control, which lets the state setters run
        /// during disposal.
        /// </summary>
        public bool CustomizationMode { get { return Control?.CustomizationMode ?? false; } }
        public bool CanUseMultipleSelection { get { return Control.OptionsSelection.CanUseMultipleSelection; } }
        public bool CanUseCtrlToMultiSelect { get { return Control.OptionsSelection.CanUseCtrlToMultiSelect; } }
        /// <summary>
        /// While placeholder text with a hyperlink is shown, each mouse handler below goes to the
        /// hyperlink instead of to items.
        /// </summary>
        public bool CanProcessPlaceholderHyperlinkMouseEvents { get { return Control.ViewInfo.ShowPlaceholderText && Control.ViewInfo.PlaceholderTextHasHyperlink; } }
        void SubscribeOnControlEvents() {
            if(Control == null)
                return;
            Control.Selection.Changing += OnSelectionChanging;
            Control.Selection.Changed += OnSelectionChanged;
        }
        void UnsubscribeOfClientEvents() {
            if(Control == null)
                return;
            Control.Selection.Changing -= OnSelectionChanging;
            Control.Selection.Changed -= OnSelectionChanged;
        }
        public void ResetHoveredItem() {
            HoveredItem = null;
            hitItems.Clear();
        }
        /// <summary>
        /// Holds the items under the cursor from the last move, so moving within the same set of
        /// items does no work.
        /// </summary>
        List<SvgImageItem> hitItems = new List<SvgImageItem>();
        /// <summary>
        /// Items are compared in order, so the same items returned in a different order still count
        /// as a change.
        /// </summary>
        public virtual void OnMouseMove(MouseEventArgs e) {
            if(CanProcessPlaceholderHyperlinkMouseEvents) {
                OnPlaceholderHyperlinkMouseMove(e);
                return;
            }
            var hits = Control.GetItemsAt(e.Location);
            var needUpdate = !hitItems.SequenceEqual(hits);
            hitItems.Clear();
            hitItems.AddRange(hits);
            // The cache has already been refreshed at this point, so the next move is compared
            // with the current hits even when nothing changed.
            if(!needUpdate) return;
            Control.BeginUpdate();
            var oldHoveredItem = HoveredItem;
            // The default candidate is the first visible hit. With no hits the query event is not
            // raised and the hover becomes null.
            var newHoveredItem = hitItems.FirstOrDefault(i => i.ActualVisible);
            if(hitItems.Count > 0)
                newHoveredItem = Control.RaiseQueryHoveredItem(newHoveredItem, hitItems.ToArray());
            // Leave is raised for the old item before the new one is set, so handlers never see
            // two items hovered at once.
            if(oldHoveredItem != null && oldHoveredItem != newHoveredItem)
                Control.RaiseItemLeave(oldHoveredItem);
            HoveredItem = newHoveredItem;
            // Enter is raised for HoveredItem after the setter has run, so a disabled item that
            // the setter refused gets no ItemEnter.
            if(HoveredItem != null && oldHoveredItem != HoveredItem)
                Control.RaiseItemEnter(HoveredItem);
            // True only when the candidate matches the previous hover, compared before the setter
            // may have refused it.
            bool result = oldHoveredItem == newHoveredItem;
            Control.EndUpdate(result);
        }
        /// <summary>
        /// Sets the hovered flag from a hit test against the placeholder text's links, and asks for
        /// a layout pass only when the flag changes.
        /// </summary>
        void OnPlaceholderHyperlinkMouseMove(MouseEventArgs e) {
            StringInfo info = Control.ViewInfo.PlaceholderTextInfo;
            bool oldHovered = Control.ViewInfo.PlaceholderHyperlinkHovered;
            Control.ViewInfo.PlaceholderHyperlinkHovered = (info.GetLinkByPoint(e.Location) != null);
            if(oldHovered != Control.ViewInfo.PlaceholderHyperlinkHovered) {
                Control.LayoutChanged();
            }
        }
        public virtual void OnMouseLeave() {
            if(CanProcessPlaceholderHyperlinkMouseEvents) {
                OnPlaceholderHyperlinkMouseLeave();
                return;
            }
            Control.BeginUpdate();
            // The item is saved before the reset so that ItemLeave can still be raised for it.
            var hoveredItem = HoveredItem;
            ResetHoveredItem();
            if(hoveredItem != null) Control.RaiseItemLeave(hoveredItem);
            // EndUpdate receives true only when nothing was hovered when the cursor left.
            bool needUpdate = hoveredItem == null;
            Control.EndUpdate(needUpdate);
        }
        void OnPlaceholderHyperlinkMouseLeave() {
            ResetPlaceholderHyperlinkState();
        }
        void ResetPlaceholderHyperlinkState() {
            bool oldHovered = Control.ViewInfo.PlaceholderHyperlinkHovered;
            // Clears both the hover and the press of the link, so a release after leaving does not
            // count as a click.
            hyperlinkIsPressed = Control.ViewInfo.PlaceholderHyperlinkHovered = false;
            if(oldHovered != Control.ViewInfo.PlaceholderHyperlinkHovered) {
                Control.LayoutChanged();
            }
        }
        bool hyperlinkIsPressed;
        public virtual void OnMouseDown(MouseEventArgs e) {
            if(CanProcessPlaceholderHyperlinkMouseEvents) {
                OnPlaceholderHyperlinkMouseDown(e);
                return;
            }
            // Only a left press on a hovered item that is not already pressed changes state. A
            // second press on the same item raises no new ItemPress.
            if(e.Button == MouseButtons.Left && HoveredItem != null && PressedItem != HoveredItem) {
                Control.BeginUpdate();
                PressedItem = HoveredItem;
                Control.RaiseItemPress(PressedItem);
                Control.EndUpdate(true);
                // An item with its own Pressed appearance gets a further repaint after the update
                // is closed.
                if(CheckHasPressedPaintAppearance(PressedItem)) Control.ViewInfo.Invalidate();
            }
            // A right click offers a new empty menu to PopupMenuShowing handlers, even when no
            // item is hovered; the menu shows only if handlers fill it.
            if(e.Button == MouseButtons.Right){
                ShowPopupMenu(new DXPopupMenu(null), e.Location, HoveredItem);
            }
        }
        void OnPlaceholderHyperlinkMouseDown(MouseEventArgs e) {
            // Records the press only for the left button over a hovered link;
            // OnPlaceholderHyperlinkMouseUp acts on it.
            hyperlinkIsPressed = e.Button == MouseButtons.Left && Control.ViewInfo.PlaceholderHyperlinkHovered;
        }
        public virtual void OnMouseUp(MouseEventArgs e) {
            if(CanProcessPlaceholderHyperlinkMouseEvents) {
                OnPlaceholderHyperlinkMouseUp(e);
            }
            if(e.Button == MouseButtons.Left && PressedItem != null) {
                // EndUpdate receives false when the released item has a Pressed appearance.
                var needUpdate = !CheckHasPressedPaintAppearance(PressedItem);
                Control.BeginUpdate();
                PressedItem = null;
                Control.EndUpdate(needUpdate);
            }
        }
        /// <summary>
        /// The selection is batched, and the finally block makes EndUpdate run on every early
        /// return. If an ItemClick handler returns true, the selection is not changed.
        /// </summary>
        public virtual void OnMouseClick(MouseEventArgs e) {
            if(CanProcessPlaceholderHyperlinkMouseEvents) {
                return;
            }
            Control.Selection.BeginUpdate();
            try {
                if(HoveredItem != null && Control.RaiseItemClick(HoveredItem, e))
                    return;
                // Counts only when Ctrl alone is held; Ctrl+Shift gives false.
                bool processCtrl = System.Windows.Forms.Control.ModifierKeys == Keys.Control;
                // A click on empty space clears the whole selection.
                if(HoveredItem == null) {
                    if(Control.Selection.Count > 0)
                        Control.Selection.Clear();
                    return;
                }
                // Example: multiple selection and Ctrl-to-multiselect are on, Ctrl is not held,
                // and the clicked item is the only one selected. The method returns and the item
                // stays selected instead of being toggled off.
                if(Control.Selection.Count == 1 && Control.Selection.Contains(HoveredItem)) {
                    if(!CanUseMultipleSelection || (CanUseCtrlToMultiSelect && !processCtrl)) {
                        return;
                    }
                }
                // In single-select mode, or in Ctrl mode without Ctrl, the old selection is
                // cleared first, so the clicked item becomes the only one selected.
                if(!CanUseMultipleSelection || (CanUseCtrlToMultiSelect && !processCtrl)) {
                    if(Control.Selection.Count > 0) {
                        Control.Selection.Clear();
                    }
                }
                if(!Control.Selection.Contains(HoveredItem)) {
                    Control.Selection.Add(HoveredItem);
                }
                else {
                    // A selected item is removed again here. With multiple selection on and
                    // Ctrl-to-multiselect off, plain clicks toggle items; in Ctrl mode only
                    // Ctrl+click removes one.
                    if(!CanUseMultipleSelection || !CanUseCtrlToMultiSelect || processCtrl) {
                        Control.Selection.Remove(HoveredItem);
                    }
                }
            }
            finally {
                Control.Selection.EndUpdate();
            }
        }
        /// <summary>
        /// Acts only when the press began over the link: the link state is reset, then
        /// SelectSvgImage is called.
        /// </summary>
        void OnPlaceholderHyperlinkMouseUp(MouseEventArgs e) {
            if(!hyperlinkIsPressed) {
                return;
            }
            ResetPlaceholderHyperlinkState();
            Control.SelectSvgImage();
        }
        void OnSelectionChanged(object sender, EventArgs e) {
            Control.RaiseSelectionChanged();
        }
        /// <summary>
        /// Outside customization mode, selecting a disabled item is cancelled before the box's
        /// SelectionChanging handlers see it. Otherwise handlers may cancel, and only an
        /// uncancelled action is copied into the items' Selected flags.
        /// </summary>
        void OnSelectionChanging(object sender, SvgImageSelectionChangingEventArgs e) {
            SvgImageItem item = e.Item;
            var action = e.Action;
            if(!CustomizationMode && action == SvgImageSelectionChangeAction.Select && !item.ActualEnabled) {
                ResetItemState(item, SvgImageItemState.Selected);
                e.Cancel = true;
                return;
            }
            Control.RaiseSelectionChanging(e);
            if(e.Cancel) return;
            if(action == SvgImageSelectionChangeAction.Select) {
                SetItemState(item, SvgImageItemState.Selected);
            }
            if(action == SvgImageSelectionChangeAction.Unselect) {
                ResetItemState(item, SvgImageItemState.Selected);
            }
            if(action == SvgImageSelectionChangeAction.Clear) {
                // For Clear, the Selected flag is reset on every item the selection holds when the
                // event is handled.
                for(int i = Control.Selection.Count - 1;i >= 0;--i) {
                    SvgImageItem ii = Control.Selection[i];
                    ResetItemState(ii, SvgImageItemState.Selected);
                }
            }
        }
        /// <summary>
        /// Handlers may replace the menu or point, or set Allow to false. The menu is skipped when
        /// it is null, disallowed or empty, and its DPI is adjusted before it is shown.
        /// </summary>
        void ShowPopupMenu(DXPopupMenu popupMenu, Point point, SvgImageItem item) {
            SvgImagePopupMenuShowingEventArgs e = new SvgImagePopupMenuShowingEventArgs(popupMenu, item, point, true);
            Control.RaisePopupMenuShowing(e);
            if(e.Menu == null || !e.Allow || e.Menu.Items.Count == 0)
                return;
            e.Menu.EnsureMenuDPI(Control.ScaleDPI);
            e.Menu.ShowPopup(Control, e.Point);
        }
        /// <summary>
        /// Does nothing for an item that has no item info or once Control is null; ResetItemState
        /// follows the same rule.
        /// </summary>
        void SetItemState(SvgImageItem item, SvgImageItemState state) {
            SvgImageItemInfo itemInfo = Control?.ViewInfo.GetItemInfo(item);
            if(itemInfo == null)
                return;
            itemInfo.SetState(state);
        }
        void ResetItemState(SvgImageItem item, SvgImageItemState state) {
            SvgImageItemInfo itemInfo = Control?.ViewInfo.GetItemInfo(item);
            if(itemInfo == null)
                return;
            itemInfo.ResetState(state);
        }
        bool CheckHasPressedPaintAppearance(SvgImageItem item) {
            return CheckHasPaintAppearance(item, "Pressed");
        }
        /// <summary>
        /// True only when the named appearance of the item's paint appearance has values to
        /// serialize; an item without an item info gives false.
        /// </summary>
        bool CheckHasPaintAppearance(SvgImageItem item, string appearanceName) {
            SvgImageItemInfo itemInfo = Control.ViewInfo.GetItemInfo(item);
            if(itemInfo == null)
                return false;
            return itemInfo.PaintAppearance.GetAppearance(appearanceName).ShouldSerialize();
        }
    }
    /// <summary>
    /// Rebuilds the owner's item tree from the elements of the current SVG image.
    /// </summary>
    public class SvgImageTreeBuilder : IDisposable {
        public SvgImageTreeBuilder(SvgImageBox control) {
            Owner = control;
        }
        public void Dispose() {
            Owner = null;
            IsDisposed = true;
        }
        public bool IsDisposed { get; private set; }
        public SvgImageBox Owner { get; private set; }
        public SvgImage SvgImage { get { return Owner?.ViewInfo.SvgImage; } }
        /// <summary>
        /// Root items are cleared even when there is no image, so a missing image leaves an empty
        /// tree. Nothing happens while the owner is initializing or after Dispose.
        /// </summary>
        public void RefreshItemTree(bool withCustomizedItems = false) {
            if(IsDisposed || Owner.IsInitializing) return;
            Owner.RootItems.Clear();
            if(SvgImage == null)
                return;
            Owner.BeginUpdate();
            BuildItemTree(null, null, withCustomizedItems);
            Owner.EndUpdate();
        }
        /// <summary>
        /// Walks the element tree depth-first; the root element itself never becomes an item. An
        /// element that fails the visual check is skipped together with its whole subtree. Example:
        /// the third child of the root's first child gets the path [0, 2].
        /// </summary>
        void BuildItemTree(SvgImageItem target = null, SvgElement svgElement = null, bool withCustomizedItems = false, int[] path = null) {
            if(svgElement == null) svgElement = SvgImage.Root;
            if(path == null) path = EmptyArray<int>.Instance;
            for(int i = 0; i < svgElement.Elements.Count; i++) {
                SvgElement element = svgElement.Elements[i];
                // Each element gets its own new array, so no two items share a path.
                var elementPath = path.Concat(new int[] { i }).ToArray();
                if(CheckVisualSvgElementOrGroup(element)) {
                    SvgImageItem item = null;
                    if(withCustomizedItems) {
                        // When customized items are kept, an existing item with an equal TreePath
                        // is reused in place of a new one.
                        item = GetItemByPath(elementPath) ?? CreateItemByPath(elementPath);
                    }
                    else {
                        item = CreateItemByPath(elementPath);
                    }
                    if(target == null) {
                        Owner.RootItems.Add(item);
                    }
                    else {
                        target.Items.Add(item);
                    }
                    BuildItemTree(item, element, withCustomizedItems, elementPath);
                }
            }
        }
        SvgImageItem GetItemByPath(int[] elementPath) {
            return Owner.CustomizedItems.FirstOrDefault(x => x.TreePath.SequenceEqual(elementPath));
        }
        SvgImageItem CreateItemByPath(int[] elementPath) {
            return new SvgImageItem(elementPath);
        }
        bool CheckVisualSvgElementOrGroup(SvgElement element) {
            return CheckSvgElementGroup(element) || CheckVisualSvgElement(element);
        }
        /// <summary>
        /// A group or root counts only if it has children and some descendant is visual; an empty
        /// group is never an item.
        /// </summary>
        bool CheckSvgElementGroup(SvgElement element) {
            if(element is SvgGroup || element is SvgRoot)
                if(element.Elements.Count > 0)
                    return CheckGroupContainsVisualElements(element);
            return false;
        }
        bool CheckGroupContainsVisualElements(SvgElement element) {
            if(CheckVisualSvgElement(element)) return true;
            for(int i = 0; i < element.Elements.Count; i++) {
                if(CheckGroupContainsVisualElements(element.Elements[i]))
                    return true;
            }
            return false;
        }
        /// <summary>
        /// Text always counts as visual. Other elements count only as leaves that are not
        /// containers, definitions, styles, clip paths, masks or gradients; for example, a
        /// childless path counts and a gradient does not.
        /// </summary>
        bool CheckVisualSvgElement(SvgElement element) {
            return element is SvgText || (
                element.Elements.Count == 0 &&
                !(element is SvgContent || element is SvgDefinitions || element is SvgStyleItem ||
                element is SvgGroup || element is SvgRoot || element is SvgClipPath || element is SvgMask ||
                element is SvgGradient)
            );
        }
    }
    /// <summary>
    /// Creates an SVG copy in which items with stored appearances are drawn through generated CSS
    /// classes.
    /// </summary>
    internal class SvgImageBoxExporter : IDisposable {
        public SvgImageBoxExporter(SvgImageBox svgImageBox) {
            Owner = svgImageBox;
        }
        public void Dispose() {
            Owner = null;
            IsDisposed = true;
        }
        public bool IsDisposed { get; private set; }
        public SvgImageBox Owner { get; private set; }
        /// <summary>
        /// Works on a clone, so the displayed image is not changed. Only item infos whose paint
        /// appearance has values to serialize are exported, each into the cloned element at the
        /// item's TreePath.
        /// </summary>
        public SvgImage ExportSvgImage(SvgImageBoxOptionsExport exportOptions) {
            if(IsDisposed || Owner.ViewInfo.SvgImage == null) return null;
            var svgImage = Owner.ViewInfo.SvgImage.Clone();
            if(exportOptions.CanStoreAppearance) {
                var sb = new StringBuilder();
                foreach(var itemInfo in Owner.ViewInfo.ItemInfos.Values) {
                    if(!itemInfo.PaintAppearance.ShouldSerialize()) continue;
                    var element = itemInfo.Element;
                    var targetElement = GetElement(svgImage, itemInfo.Item.TreePath);
                    var exportAppearance = new SvgImageItemAppearanceCollection(null);
                    var appearanceNames = exportAppearance.GetAppearanceNames();
                    foreach(AppearanceTypes appearanceType in Enum.GetValues(typeof(AppearanceTypes))) {
                        string appearanceName = appearanceType.ToString();
                        // StoreAppearance is used as a flag set; an appearance type is copied only
                        // if its flag is set and the export collection has an appearance of that
                        // name.
                        if((exportOptions.StoreAppearance & appearanceType) == 0) continue;
                        if(!appearanceNames.Contains(appearanceName)) continue;
                        var originalAppearance = itemInfo.Item.Appearance.GetAppearance(appearanceName);
                        var targetAppearance = exportAppearance.GetAppearance(appearanceName);
                        targetAppearance.Assign(originalAppearance, copyInvisible: true,
                            convertColor: (app, propName, value) => {
                                if(!(value is Color)) return value;
                                Color color = (Color)value;
                                // An empty color in the Disabled appearance is replaced by the
                                // same property of the item's paint appearance; every other color
                                // is mapped through the palette.
                                if(color.IsEmpty && targetAppearance == exportAppearance.Disabled && itemInfo.PaintAppearance.GetAppearance(appearanceName) != null) {
                                    return itemInfo.PaintAppearance.GetAppearance(appearanceName).GetPropertyValue<Color>(propName);
                                }
                                return GetPaletteColor(color);
                            });
                    }
                    var elementStyle = new SvgStyle();
                    itemInfo.FillElementStyle(elementStyle, exportAppearance);
                    var style = new SvgStyle() { Name = elementStyle.Name };
                    var styles = new List<SvgStyle>();
                    SvgStyle paletteStyle = null;
                    // If the element names a palette style, the matching style is looked up and
                    // its fill is set from the default palette's hex color, creating the style if
                    // it is missing.
                    if(!string.IsNullOrEmpty(targetElement.StyleName)) {
                        paletteStyle = targetElement.Styles.FirstOrDefault(x => x.Name == targetElement.StyleName);
                        var hexColor = DefaultSvgPalette.GetHexColor(targetElement.StyleName);
                        if(!string.IsNullOrEmpty(hexColor)) {
                            if(paletteStyle == null) paletteStyle = new SvgStyle();
                            paletteStyle.SetValue("fill", hexColor);
                        }
                    }
                    if(paletteStyle != null) styles.Add(paletteStyle);
                    if(targetElement.Style != null) styles.Add(targetElement.Style);
                    styles.Add(elementStyle);
                    // Palette style, inline style and the style built from the appearances are
                    // merged in that order into one style that keeps the generated name.
                    foreach(var s in styles) {
                        foreach(var key in s.Attributes.Keys)
                            style.SetValue(key, s.Attributes[key]);
                    }
                    targetElement.Styles.Push(style);
                    // The inline style attribute is emptied and the element is pointed at the
                    // merged class, so the style now comes from the stylesheet rule.
                    SvgElementCreator.SetPropertyValue(targetElement, "style", string.Empty);
                    SvgElementCreator.SetPropertyValue(targetElement, "class", style.Name);
                    targetElement.SetUsePalette(true);
                    svgImage.Styles.Add(style);
                    sb.Append(ConvertSvgStyleToString(style));
                }
                // The first style element in document order is reused, or a new one is inserted as
                // the root's first child. The generated rules come before the old content, and
                // only the first child of that element is kept if it holds content.
                if(sb.Length > 0) {
                    var styleElement = FindElement<SvgStyleItem>(svgImage.Root);
                    if(styleElement == null) {
                        styleElement = new SvgStyleItem();
                        svgImage.Root.Elements.Insert(0, styleElement);
                    }
                    var sourceElementContent = styleElement.Elements.FirstOrDefault() as SvgContent;
                    styleElement.Elements.Clear();
                    if(sourceElementContent != null)
                        sb.Append(sourceElementContent.Content);
                    styleElement.Elements.Add(SvgContent.Create(sb.ToString().Trim()));
                }
            }
            return svgImage;
        }
        /// <summary>
        /// A skin color's name is looked up without its leading '@'. A non-skin color, or a name
        /// the palette does not resolve, is returned unchanged.
        /// </summary>
        Color GetPaletteColor(Color color) {
            if(Skin.IsDXSkinColor(color)) {
                string hexColor = DefaultSvgPalette.GetHexColor(color.Name.TrimStart('@'));
                if(!string.IsNullOrEmpty(hexColor))
                    return ColorTranslator.FromHtml(hexColor);
            }
            return color;
        }
        /// <summary>
        /// Follows the child indexes from the root: [0, 2] gives root.Elements[0].Elements[2], and
        /// an empty path gives the root.
        /// </summary>
        SvgElement GetElement(SvgImage svgImage, int[] elementPath) {
            var element = svgImage.Root;
            for(int i = 0; i < elementPath.Length; i++)
                element = element.Elements[elementPath[i]];
            return element;
        }
        /// <summary>
        /// A style named s with one fill entry becomes the lines ".s {", "fill: value;" and "}".
        /// </summary>
        string ConvertSvgStyleToString(SvgStyle svgStyle) {
            var sb = new StringBuilder();
            sb.AppendLine(string.Format(".{0} {1}", svgStyle.Name, "{"));
            foreach(var key in svgStyle.Attributes.Keys) {
                sb.AppendLine(key + ": " + svgStyle.Attributes[key] + ";");
            }
            sb.AppendLine("}");
            return sb.ToString();
        }
        /// <summary>
        /// Depth-first search that checks the element itself before its children and returns the
        /// first match in document order, or null.
        /// </summary>
        static T FindElement<T>(SvgElement root, Func<T, bool> predicate = null) where T : SvgElement {
            var result = root as T;
            if(result != null) {
                if(predicate == null || predicate(result)) {
                    return result;
                }
            }
            for(int i = 0; i < root.Elements.Count; i++) {
                T res = FindElement(root.Elements[i], predicate);
                if(res != null) return res;
            }
            return null;
        }
   }
}
