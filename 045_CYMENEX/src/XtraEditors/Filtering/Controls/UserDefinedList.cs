/*
 * Supplies two filtering editors: a checked list whose items can show an extra image and HTML
 * text, and a button edit whose clear button appears only while a value is set. In the list, the
 * view info builds a FilterItemInfo per item, looks up an image when the item's criteria is a
 * registered custom function, and carves an image area out of the text rectangle; the painter then
 * draws that image after the normal item. The button edit pairs ValueButtonEdit with its
 * repository item, view info and painter, and the view info decides the clear button's visibility
 * from the edit value.
 */
namespace CYMENEX.XtraEditors.Filtering.Controls {
    using CYMENEX.Data.Filtering;
    using CYMENEX.Data.Filtering.Helpers;
    using CYMENEX.Utils;
    using CYMENEX.Utils.Design;
    using CYMENEX.Utils.Filtering;
    using CYMENEX.Utils.Svg;
    using CYMENEX.XtraEditors;
    using CYMENEX.XtraEditors.Drawing;
    using CYMENEX.XtraEditors.Repository;
    using CYMENEX.XtraEditors.ViewInfo;
    using System;
    using System.ComponentModel;
    using System.Drawing;
    using System.Windows.Forms;
    using CYMENEX.Utils.Filtering.Internal;

    /// <summary>
    /// Checked list that always toggles on click, shows a border only while its vertical scroll bar
    /// is needed, and takes item text from ExcelFilterItem when an item is one.
    /// </summary>
    [ToolboxItem(false)]
    public sealed class UserDefinedList : CheckedListBoxControl {
        sealed class UserDefinedListViewInfo : CheckedListBoxViewInfo {
            /// <summary>
            /// Draw arguments that remember the ExcelFilterItem being drawn, so HTML text and
            /// images come from that item; filterItem becomes null for items of other types.
            /// </summary>
            sealed class ExcelFilterItemInfoArgs : ListBoxItemObjectInfoArgs {
                internal ExcelFilterItem filterItem;
                public ExcelFilterItemInfoArgs(BaseListBoxViewInfo viewInfo) : base(viewInfo, null, Rectangle.Empty) { }
                protected internal sealed override bool IsHtmlDrawText { get { return filterItem != null && filterItem.IsHtmlDraw; } }
                internal object GetHtmlImages() {
                    if(filterItem == null) return null;
                    return filterItem.GetHtmlImages();
                }
                public sealed override void AssignFromItemInfo(BaseListBoxViewInfo.ItemInfo item) {
                    filterItem = item.Item as ExcelFilterItem;
                    base.AssignFromItemInfo(item);
                }
            }

            public UserDefinedListViewInfo(UserDefinedList listBox) : base(listBox) { }

            protected sealed override ListBoxItemObjectInfoArgs CreateListBoxItemInfoArgs() {
                return new ExcelFilterItemInfoArgs(this);
            }

            /// <summary>
            /// Index -1 marks an item without a list position, drawn unchecked and enabled without
            /// asking the owner. Layout uses bounds offset by FullMarkWidth, after which Bounds is
            /// reset to the unshifted rectangle.
            /// </summary>
            protected override BaseListBoxViewInfo.ItemInfo CreateItemInfo(Rectangle bounds, object item, string text, int index) {
                FilterItemInfo res = new FilterItemInfo(OwnerControl, OffsetBounds(bounds, FullMarkWidth), item, text, index, 
                    index == -1 ? CheckState.Unchecked : OwnerControl.GetItemCheckState(index), index == -1 || OwnerControl.GetItemEnabledCore(index), 
                    OwnerControl.CheckStyle, OwnerControl.PictureChecked, OwnerControl.PictureUnchecked, OwnerControl.PictureGrayed)
                { Bounds = bounds };
                var filterItem = item as IUserDefinedFilterItem;
                if(index != -1 && filterItem != null) {
                    ICustomFunctionOperator customFunctonOperator = null;
                    if(IsCustomFunctonOperator(filterItem, out customFunctonOperator))
                        UpdateCustomFunctionImage(res, customFunctonOperator);
                }
                UpdateCheckMarkBounds(res.CheckArgs, bounds);
                return res;
            }

            void UpdateCustomFunctionImage(FilterItemInfo itemInfo, ICustomFunctionOperator @operator) {
                object image;
                if(FilterControlHelpers.TryGetFunctionImage(@operator.Name, out image))
                    UpdateImageBounds(itemInfo, image, CheckMarkIndent, OwnerControl.IsRightToLeft);
            }

            /// <summary>
            /// The text rectangle is split: an area of image width plus the skin indent goes at the
            /// left (right when right-to-left), the image sits at its inner edge, and the text
            /// takes the rest. For example a 100-pixel text rectangle, a 16-pixel image, a skin
            /// indent of 4 and a text gap of 2 give a 20-pixel image area and 78 pixels of text.
            /// </summary>
            void UpdateImageBounds(FilterItemInfo itemInfo, object image, int indent, bool isRTL) {
                Size sz = itemInfo.UpdateImage(image);
                if(!sz.IsEmpty) {
                    Size checkBoxConstraints = new Size(sz.Width + GetCheckMarkSkinIndent(indent), sz.Height);
                    Size textConstraints = new Size(itemInfo.TextRect.Width - checkBoxConstraints.Width - GetCheckMarkSkinToTextIndent(0), itemInfo.TextRect.Height);
                    ContentAlignment imageAlignment = isRTL ? ContentAlignment.MiddleRight : ContentAlignment.MiddleLeft;
                    ContentAlignment textAlignment = isRTL ? ContentAlignment.MiddleLeft : ContentAlignment.MiddleRight;
                    itemInfo.ImageRect = PlacementHelper.Arrange(checkBoxConstraints, itemInfo.TextRect, imageAlignment);
                    itemInfo.ImageRect = PlacementHelper.Arrange(sz, itemInfo.ImageRect, textAlignment);
                    itemInfo.TextRect = PlacementHelper.Arrange(textConstraints, itemInfo.TextRect, textAlignment);
                }
            }

            /// <summary>
            /// Matches only a custom function call with exactly two operands whose first is a
            /// constant; that constant, cast to string, is looked up among registered custom
            /// functions, and an unregistered name yields null and false.
            /// </summary>
            static bool IsCustomFunctonOperator(IUserDefinedFilterItem fillterItem, out ICustomFunctionOperator @operator) {
                FunctionOperator funcOperator;
                if(fillterItem.Criteria.Is<FunctionOperator>(out funcOperator) && IsCustomFunction(funcOperator))
                    @operator = CriteriaOperator.GetCustomFunction((string)((OperandValue)funcOperator.Operands[0]).Value);
                else
                    @operator = null;
                return @operator != null;
            }
            static bool IsCustomFunction(FunctionOperator @operator) {
                return @operator.OperatorType == FunctionOperatorType.Custom && @operator.Operands.Count == 2 && @operator.Operands[0] is OperandValue;
            }

            /// <summary>
            /// Images come from an IDisplayTextService found through the owner's Tag when it is an
            /// IServiceProvider; a service whose images are not an ImageCollection yields null
            /// rather than the base images.
            /// </summary>
            protected sealed override object GetHtmlImages() {
                IDisplayTextService service = GetDisplayTextService(OwnerControl.Tag as IServiceProvider);
                if(service != null) return service.GetHtmlImages() as ImageCollection;
                return base.GetHtmlImages();
            }

            /// <summary>
            /// The drawn item's own images are searched first; only when they give nothing is the
            /// id resolved against the list-wide images.
            /// </summary>
            protected sealed override Image GetHtmlImage(string id, object images, ISvgPaletteProvider palette = null) {
                return GetItemHtmlImage(id) ?? base.GetHtmlImage(id, images, palette);
            }
            Image GetItemHtmlImage(string id) {
                ExcelFilterItemInfoArgs args = ListBoxItemInfoArgs as ExcelFilterItemInfoArgs;
                if(args == null) return null;
                return base.GetHtmlImage(id, args.GetHtmlImages(), null);
            }
            IDisplayTextService GetDisplayTextService(IServiceProvider serviceProvider) {
                if(serviceProvider == null) return null;
                return serviceProvider.GetService(typeof(IDisplayTextService)) as IDisplayTextService;
            }

            /// <summary>
            /// ImageOptions is created on first access, so HasImage reads the backing field to
            /// avoid creating it.
            /// </summary>
            internal sealed class FilterItemInfo : CheckedItemInfo {
                ImageOptions imageOptionsCore;
                internal Rectangle ImageRect;

                public FilterItemInfo(BaseListBoxControl ownerControl, Rectangle rect, object item, string text, int index, 
                    CheckState checkState, bool enabled, CheckStyles checkStyle, Image pictureChecked, Image pictureUnchecked, Image pictureGrayed)
                    : base(ownerControl, rect, item, text, index, checkState, enabled, checkStyle, pictureChecked, pictureUnchecked, pictureGrayed) { }
                public ImageOptions ImageOptions { get { return imageOptionsCore ?? (imageOptionsCore = new ImageOptions()); } }
                public bool HasImage { get { return imageOptionsCore != null && imageOptionsCore.HasImage; } }

                /// <summary>
                /// An image already assigned is kept and the argument ignored. Image, SvgImage and
                /// string ids are accepted, SVG sized 16 by 16; anything else, or an id with no
                /// image, returns Size.Empty so no space is reserved.
                /// </summary>
                internal Size UpdateImage(object image) {
                    if(imageOptionsCore == null || !imageOptionsCore.HasImage) {
                        if(image is Image)
                            ImageOptions.Image = (Image)image;
                        if(image is SvgImage) {
                            ImageOptions.SvgImage = (SvgImage)image;
                            ImageOptions.SvgImageSize = new Size(16, 16);
                        }
                        if(image is string) AssignImageUriImage((string)image);
                    }
                    if(!HasImage) return Size.Empty;
                    return ImageOptions.GetImageSize();
                }
                /// <summary>
                /// When the id names several forms, the large raster image replaces the small one
                /// and an SVG form is set alongside.
                /// </summary>
                void AssignImageUriImage(string imageId) {
                    if(string.IsNullOrEmpty(imageId)) return;
                    DxImageUri iu = new DxImageUri(imageId);
                    if(iu.HasImage) ImageOptions.Image = iu.GetImage();
                    if(iu.HasLargeImage) ImageOptions.Image = iu.GetLargeImage();
                    if(iu.HasSvgImage) {
                        SvgBitmap svgImage = iu.GetSvgBitmap();
                        if(svgImage != null) {
                            ImageOptions.SvgImage = svgImage.SvgImage;
                            ImageOptions.SvgImageSize = new Size(16, 16);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Draws the standard checked item first, then the extra image when the layout gave it a
        /// non-empty rectangle.
        /// </summary>
        sealed class UserDefinedListPainter : PainterCheckedListBox {
            protected override void DrawItemCore(ControlGraphicsInfoArgs info, BaseListBoxViewInfo.ItemInfo itemInfo, ListBoxDrawItemEventArgs e) {
                base.DrawItemCore(info, itemInfo, e);
                // The cast relies on UserDefinedListViewInfo.CreateItemInfo producing every item
                // record.
                UserDefinedListViewInfo.FilterItemInfo item = (UserDefinedListViewInfo.FilterItemInfo)itemInfo;
                if(item.HasImage && !item.ImageRect.IsEmpty) DrawImage(info, item);
            }
            void DrawImage(ControlGraphicsInfoArgs info, UserDefinedListViewInfo.FilterItemInfo itemInfo) {
                Image image = itemInfo.ImageOptions.GetImage(itemInfo.ListBoxControl.LookAndFeel, itemInfo.GetItemObjectState());
                if(image != null) info.Cache.DrawImage(image, itemInfo.ImageRect, new Rectangle(Point.Empty, image.Size), itemInfo.Enabled);
                // The image fetched for this draw is passed to DestroyImageListImage right after
                // drawing, on every paint.
                ImageCollection.DestroyImageListImage(image);
            }
        }

        /// <summary>
        /// The setter is empty, so check-on-click cannot be turned off.
        /// </summary>
        protected sealed override bool CheckOnClickCore { get { return true; } set { } }
        protected internal sealed override string GetDrawItemText(int index) {
            ExcelFilterItem filterItem = GetItem(index) as ExcelFilterItem;
            if(filterItem == null) return base.GetDrawItemText(index);
            return  filterItem.GetDrawText();
        }
        /// <summary>
        /// The border follows only the cached IsVScrollVisible flag and the setter is ignored, so
        /// UpdateVScrollVisible must run after items or size change.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), Browsable(false)]
        public sealed override CYMENEX.XtraEditors.Controls.BorderStyles BorderStyle {
            get { return IsVScrollVisible ? CYMENEX.XtraEditors.Controls.BorderStyles.Default : CYMENEX.XtraEditors.Controls.BorderStyles.NoBorder; }
            set { }
        }
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), Browsable(false)]
        public bool IsVScrollVisible { get; internal set; }
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), Browsable(false)]
        public void UpdateVScrollVisible() {
            IsVScrollVisible = CalcBestSize().Height > Height;
        }

        protected sealed override BaseStyleControlViewInfo CreateViewInfo() {
            return new UserDefinedListViewInfo(this);
        }

        protected override CYMENEX.XtraEditors.Drawing.BaseControlPainter CreatePainter() {
            return new UserDefinedListPainter();
        }
    }

    [ToolboxItem(false)]
    public class ValueButtonEdit : ButtonEdit {
        int lockUpdateLayoutChanged;
        protected sealed override void CreateRepositoryItem() {
            fProperties = new RepositoryItemValueButtonEdit();
            fProperties.SetOwnerEdit(this);
        }
        public sealed override string EditorTypeName { get { return "ValueButtonEdit"; } }
        [
        NorviViasXtraEditorsLocalizedDescription("ComboBoxXtraProperties"),
        DXCategory(CategoryName.Properties),
        DesignerSerializationVisibility(DesignerSerializationVisibility.Content),
        SmartTagSearchNestedProperties
        ]
        public new RepositoryItemValueButtonEdit Properties { get { return base.Properties as RepositoryItemValueButtonEdit; } }
        /// <summary>
        /// The clear runs before the base handling of the press.
        /// </summary>
        protected internal override void OnPressButton(EditorButtonObjectInfoArgs buttonInfo) {
            if(buttonInfo.Button != null && buttonInfo.Button is ClearButton)
                ActionClear();
            base.OnPressButton(buttonInfo);
        }       
        /// <summary>
        /// Clearing happens between BeginUpdate and EndUpdate, and a forced hiding of the null
        /// prompt is reset first so the prompt can show again.
        /// </summary>
        void ActionClear() {
            Properties.BeginUpdate();
            if(ViewInfo != null)
                ViewInfo.ResetForceHideNullValuePrompt();
            EditValue = null;
            Properties.EndUpdate();
        }
        #region Update Buttons
        protected override void OnEditValueChanged() {
            base.OnEditValueChanged();
            UpdateButtons();
        }
        void UpdateButtons() {
            if(!Properties.IsNullValue(EditValue)) {
                LockUpdateLayoutChanged();
                return;
            }
            UnlockUpdateLayoutChanged();
        }
        /// <summary>
        /// From 0, the first non-null value raises the counter to 1 and calls LayoutChanged, and
        /// further non-null values do nothing until a null value returns it to 0. Two nulls in a
        /// row take it to -1, after which the next non-null value brings it to 0 and still
        /// refreshes.
        /// </summary>
        void LockUpdateLayoutChanged() {
            if(lockUpdateLayoutChanged < 1) {
                lockUpdateLayoutChanged++;
                Properties.LayoutChanged();
            }
        }
        void UnlockUpdateLayoutChanged() {
            lockUpdateLayoutChanged--;
        }
        #endregion
    }

    [ToolboxItem(false)]
    public class RepositoryItemValueButtonEdit : RepositoryItemButtonEdit {
        public sealed override string EditorTypeName { get { return "ValueButtonEdit"; } }
        public sealed override Type GetEditorType() {
            return typeof(ValueButtonEdit);
        }
        public sealed override BaseEdit CreateEditor() {
            return new ValueButtonEdit();
        }
        protected sealed override RepositoryItem CreateRepositoryItem() {
            return new RepositoryItemValueButtonEdit();
        }

        protected internal sealed override CYMENEX.Accessibility.BaseAccessible CreateAccessibleInstance() {
            return new CYMENEX.Accessibility.ButtonEditAccessible(this);
        }

        public sealed override BaseEditViewInfo CreateViewInfo() {
            return new RepositoryItemValueButtonEditViewInfo(this);
        }

        public sealed override CYMENEX.XtraEditors.Drawing.BaseEditPainter CreatePainter() {
            return new RepositoryItemValueButtonEditPainter();
        }

        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), DefaultValue("")]
        public override string NullText { get { return NullValuePrompt; } set { } }
        /// <summary>
        /// Null input is allowed unless AllowNullInput is explicitly False, so Default counts as
        /// allowed.
        /// </summary>
        protected internal override bool IsNullInputAllowed { get { return AllowNullInput != DefaultBoolean.False; } }
        /// <summary>
        /// The clear button is added before the base default button, so it comes first in Buttons.
        /// </summary>
        public override void CreateDefaultButton() {
            Buttons.Add(new ClearButton());
            base.CreateDefaultButton();
        }
    }

    /// <summary>
    /// Shows the null prompt even while focused, and hides the clear button whenever the edit value
    /// counts as null.
    /// </summary>
    sealed class RepositoryItemValueButtonEditViewInfo : ButtonEditViewInfo {
        public RepositoryItemValueButtonEditViewInfo(RepositoryItem item) : base((RepositoryItem)item) {     }
        protected internal override bool ShowNullValuePromptWhenFocused { get { return true; } }
        protected override bool CanDisplayButton(CYMENEX.XtraEditors.Controls.EditorButton btn) {
            if(btn is ClearButton)
                return !Item.IsNullValue(EditValue);
            return base.CanDisplayButton(btn);
        }
    }

    sealed class RepositoryItemValueButtonEditPainter : ButtonEditPainter {
    }
}
