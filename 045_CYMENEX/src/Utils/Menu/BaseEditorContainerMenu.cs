/*
 * Base for context menus of an editor container, keyed by an enum-like type T whose values both
 * supply each item's localized caption and become its Tag. The constructor or Init binds the owner
 * container and copies its right-to-left setting, and Init then calls CreateItems, which derived
 * menus override to build items through the CreateMenuItem, CreateMenuCheckItem and
 * CreateSubMenuItem overload chains. These chains fill in defaults and end in a few virtual
 * builders that wire item events to the virtual hooks. Show chooses which menu manager displays
 * the menu, and SummaryHelper adds summary-type check items for ISupportSummaryMenu objects.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace CYMENEX.Utils.Menu {
	public abstract class BaseEditorContainerMenu<T> : DXPopupMenu where T : struct {
		/// <summary>
		/// Derived menus supply the localizer that turns T ids into captions, the look-and-feel
		/// used by the fallback path in Show, and raster images for each image category.
		/// </summary>
		protected abstract CYMENEX.Utils.Localization.XtraLocalizer<T> ActiveLocalizer { get; }
		protected abstract CYMENEX.LookAndFeel.UserLookAndFeel LookAndFeel { get; }
		protected abstract Image GetImage(Enum imageCategoryItem);
		protected abstract Image GetLargeImage(Enum imageCategoryItem);
		/// <summary>
		/// These virtual calls run before a derived constructor body, so overrides must not depend
		/// on state that body sets.
		/// </summary>
		public BaseEditorContainerMenu(CYMENEX.XtraEditors.Container.EditorContainer owner) : base(null) {
			UpdateContextOwnerControl(owner);
			UpdateRightToLeft();
		}
		/// <summary>
		/// A null or non-container info leaves the current owner in place. An owner set earlier is
		/// also kept when info is a different container, because UpdateContextOwnerControl assigns
		/// only while no owner is set.
		/// </summary>
		public virtual void Init(object info) {
			UpdateContextOwnerControl(info as CYMENEX.XtraEditors.Container.EditorContainer);
			UpdateRightToLeft();
			CreateItems();
		}
		protected virtual void UpdateContextOwnerControl(object info) {
			CYMENEX.XtraEditors.Container.EditorContainer container = info as CYMENEX.XtraEditors.Container.EditorContainer;
			if(ContextOwnerControl == null && container != null) ContextOwnerControl = container;
		}
		protected CYMENEX.XtraEditors.Container.EditorContainer ContextOwnerControl {
			get { return base.ContextOwnerControl as CYMENEX.XtraEditors.Container.EditorContainer; }
			set { base.ContextOwnerControl = value; }
		}
		protected virtual bool IsDesignMode { get { return ContextOwnerControl != null && ContextOwnerControl.IsDesignMode; } }
		/// <summary>
		/// By default SVG images come from CommonSvgImages; override to supply menu-specific ones.
		/// </summary>
		protected virtual CYMENEX.Utils.Svg.SvgImage GetSvgImage(Enum imageCategoryItem) {
			return CYMENEX.Utils.Svg.CommonSvgImages.Get(imageCategoryItem);
		}
		protected virtual void UpdateRightToLeft() {
			// Without an owner, IsRightToLeft keeps its previous value.
			if(ContextOwnerControl != null) IsRightToLeft = ContextOwnerControl.IsRightToLeft;
		}
		protected virtual void CreateItems() { }
		/// <summary>
		/// The id-based overloads fill in defaults and converge on the string-caption builders. For
		/// example, CreateMenuItem(id, img) goes to (id, img, null), then to the string overload
		/// with the localized caption, Tag = id and Enabled = true, which then adds BeginGroup =
		/// false and LargeImage = null.
		/// </summary>
		protected DXMenuItem CreateMenuItem(T id, Image image, bool enabled, bool beginGroup) {
			return CreateMenuItem(id, image, null, enabled, beginGroup);
		}
		protected DXMenuItem CreateMenuItem(T id, Image image, Image largeImage, bool enabled, bool beginGroup) {
			return CreateMenuItem(ActiveLocalizer.GetLocalizedString(id), image, largeImage, id, enabled, beginGroup);
		}
		protected DXMenuItem CreateMenuItem(T id, Image image, bool enabled) {
			return CreateMenuItem(id, image, null, enabled);
		}
		protected DXMenuItem CreateMenuItem(T id, Image image, Image largeImage, bool enabled) {
			return CreateMenuItem(id, image, largeImage, enabled, false);
		}
		protected DXMenuItem CreateMenuItem(T id, Image image) {
			return CreateMenuItem(id, image, null);
		}
		protected DXMenuItem CreateMenuItem(T id, Image image, Image largeImage) {
			return CreateMenuItem(ActiveLocalizer.GetLocalizedString(id), image, largeImage, id, true);
		}
		protected DXMenuItem CreateMenuItem(string caption, Image image, object tag, bool enabled) {
			return CreateMenuItem(caption, image, null, tag, enabled);
		}
		protected DXMenuItem CreateMenuItem(string caption, Image image, Image largeImage, object tag, bool enabled) {
			return CreateMenuItem(caption, image, largeImage, tag, enabled, false);
		}
		protected virtual DXMenuItem CreateMenuItem(string caption, Image image, object tag, bool enabled, bool beginGroup) {
			return CreateMenuItem(caption, image, null, tag, enabled, beginGroup);
		}
		/// <summary>
		/// Every Image-based menu item ends here. OnMenuItemClick is passed to the DXMenuItem
		/// constructor as its handler.
		/// </summary>
		protected virtual DXMenuItem CreateMenuItem(string caption, Image image, Image largeImage, object tag, bool enabled, bool beginGroup) {
			DXMenuItem item = new DXMenuItem(caption, OnMenuItemClick, image);
			item.LargeImage = largeImage;
			item.Enabled = enabled;
			item.BeginGroup = beginGroup;
			item.Tag = tag;
			return item;
		}
		protected virtual DXSubMenuItem CreateSubMenuItem(T id, Image image) {
			return CreateSubMenuItem(id, image, null);
		}
		protected virtual DXSubMenuItem CreateSubMenuItem(T id, Image image, Image largeImage) {
			return CreateSubMenuItem(ActiveLocalizer.GetLocalizedString(id), image, largeImage, id, true, false);
		}
		protected virtual DXSubMenuItem CreateSubMenuItem(string caption, Image image, object tag, bool enabled, bool beginGroup) {
			return CreateSubMenuItem(caption, image, null, tag, enabled, beginGroup);
		}
		protected virtual DXSubMenuItem CreateSubMenuItem(string caption, Image image, Image largeImage, object tag, bool enabled, bool beginGroup) {
			// Sub-menu items take OnBeforePopup in their constructor instead of OnMenuItemClick.
			DXSubMenuItem item = new DXSubMenuItem(caption, OnBeforePopup);
			item.Image = image;
			item.LargeImage = largeImage;
			item.Enabled = enabled;
			item.BeginGroup = beginGroup;
			item.Tag = tag;
			return item;
		}
		protected DXMenuItem CreateMenuCheckItem(T id, bool check, Image image) {
			return CreateMenuCheckItem(ActiveLocalizer.GetLocalizedString(id), check, image, id, true);
		}
		protected DXMenuItem CreateMenuCheckItem(T id, bool check, Image image, bool enabled) {
			return CreateMenuCheckItem(id, check, image, null, enabled);
		}
		protected DXMenuItem CreateMenuCheckItem(T id, bool check, Image image, Image largeImage, bool enabled) {
			return CreateMenuCheckItem(ActiveLocalizer.GetLocalizedString(id), check, image, largeImage, id, enabled, false);
		}
		protected DXMenuItem CreateMenuCheckItem(T id, bool check, Image image, bool enabled, bool beginGroup) {
			return CreateMenuCheckItem(id, check, image, null, enabled, beginGroup);
		}
		protected DXMenuItem CreateMenuCheckItem(T id, bool check, Image image, Image largeImage, bool enabled, bool beginGroup) {
			return CreateMenuCheckItem(ActiveLocalizer.GetLocalizedString(id), check, image, largeImage, id, enabled, beginGroup);
		}
		protected DXMenuItem CreateMenuCheckItem(string caption, bool check, Image image, object tag, bool enabled) {
			return CreateMenuCheckItem(caption, check, image, tag, enabled, false);
		}
		protected virtual DXMenuItem CreateMenuCheckItem(string caption, bool check, Image image, object tag, bool enabled, bool beginGroup) {
			return CreateMenuCheckItem(caption, check, image, null, tag, enabled, beginGroup);
		}
		/// <summary>
		/// Check items subscribe both OnMenuItemClick and OnMenuItemCheckedChanged, so a derived
		/// menu can respond in either hook.
		/// </summary>
		protected virtual DXMenuItem CreateMenuCheckItem(string caption, bool check, Image image, Image largeImage, object tag, bool enabled, bool beginGroup) {
			DXMenuCheckItem item = new DXMenuCheckItem(caption, check);
			item.Image = image;
			item.LargeImage = largeImage;
			item.Enabled = enabled;
			item.Click += OnMenuItemClick;
			item.CheckedChanged += OnMenuItemCheckedChanged;
			item.BeginGroup = beginGroup;
			item.Tag = tag;
			return item;
		}
		/// <summary>
		/// The Enum overloads take an image category instead of an Image. AssignImageOptions
		/// resolves it to SVG or raster images while the item is built.
		/// </summary>
		protected virtual DXSubMenuItem CreateSubMenuItem(T id, Enum imageCategoryItem) {
			return CreateSubMenuItem(id, imageCategoryItem, true);
		}
		protected virtual DXSubMenuItem CreateSubMenuItem(T id, Enum imageCategoryItem, bool enabled) {
			return CreateSubMenuItem(id, imageCategoryItem, enabled, false);
		}
		protected virtual DXSubMenuItem CreateSubMenuItem(T id, Enum imageCategoryItem, bool enabled, bool beginGroup) {
			return CreateSubMenuItem(ActiveLocalizer.GetLocalizedString(id), imageCategoryItem, id, enabled, beginGroup);
		}
		protected virtual DXSubMenuItem CreateSubMenuItem(string caption, Enum imageCategoryItem, object tag, bool enabled, bool beginGroup) {
			DXSubMenuItem item = new DXSubMenuItem(caption, OnBeforePopup);
			item.Enabled = enabled;
			item.BeginGroup = beginGroup;
			item.Tag = tag;
			AssignImageOptions(imageCategoryItem, item.ImageOptions);
			return item;
		}
		protected virtual DXMenuItem CreateMenuItem(T id, Enum imageCategoryItem) {
			return CreateMenuItem(id, imageCategoryItem, true);
		}
		protected virtual DXMenuItem CreateMenuItem(T id, Enum imageCategoryItem, bool enabled) {
			return CreateMenuItem(id, imageCategoryItem, enabled, false);
		}
		protected virtual DXMenuItem CreateMenuItem(T id, Enum imageCategoryItem, bool enabled, bool beginGroup) {
			return CreateMenuItem(ActiveLocalizer.GetLocalizedString(id), imageCategoryItem, id, enabled, beginGroup);
		}
		protected virtual DXMenuItem CreateMenuItem(string caption, Enum imageCategoryItem, object tag, bool enabled, bool beginGroup) {
			DXMenuItem item = new DXMenuItem(caption, OnMenuItemClick);
			item.Enabled = enabled;
			item.BeginGroup = beginGroup;
			item.Tag = tag;
			AssignImageOptions(imageCategoryItem, item.ImageOptions);
			return item;
		}
		protected virtual DXMenuItem CreateMenuCheckItem(T id, bool check, Enum imageCategoryItem, bool enabled) {
			return CreateMenuCheckItem(id, check, imageCategoryItem, enabled, false);
		}
		protected virtual DXMenuItem CreateMenuCheckItem(T id, bool check, Enum imageCategoryItem, bool enabled, bool beginGroup) {
			return CreateMenuCheckItem(ActiveLocalizer.GetLocalizedString(id), check, imageCategoryItem, id, enabled, beginGroup);
		}
		protected virtual DXMenuItem CreateMenuCheckItem(string caption, bool check, Enum imageCategoryItem, object tag, bool enabled, bool beginGroup) {
			DXMenuCheckItem item = new DXMenuCheckItem(caption, check);
			AssignImageOptions(imageCategoryItem, item.ImageOptions);
			item.Enabled = enabled;
			item.Click += OnMenuItemClick;
			item.CheckedChanged += OnMenuItemCheckedChanged;
			item.BeginGroup = beginGroup;
			item.Tag = tag;
			return item;
		}
		/// <summary>
		/// Fills one image source, chosen by the global setting. When default SVG images are
		/// allowed, the SVG from GetSvgImage is set at 16x16 and the raster properties are left
		/// untouched. Otherwise Image and LargeImage come from the abstract GetImage and
		/// GetLargeImage, and the SVG is left untouched.
		/// </summary>
		protected void AssignImageOptions(Enum imageCategoryItem, DXMenuItemImageOptions imageOptions) {
			if(CYMENEX.XtraEditors.WindowsFormsSettings.GetAllowDefaultSvgImages()) {
				imageOptions.SvgImage = GetSvgImage(imageCategoryItem);
				imageOptions.SvgImageSize = new Size(16, 16);
			}
			else {
				imageOptions.Image = GetImage(imageCategoryItem);
				imageOptions.LargeImage = GetLargeImage(imageCategoryItem);
			}
		}
		protected virtual bool RaiseClickEvent(object sender, EventArgs e) { return false; }
		/// <summary>
		/// These hooks are empty by default. The item builders above wire them to each item, so
		/// derived menus override them to respond.
		/// </summary>
		protected virtual void OnMenuItemCheckedChanged(object sender, EventArgs e) { }
		protected virtual void OnMenuItemClick(object sender, EventArgs e) { }
		protected virtual void OnBeforePopup(object sender, EventArgs e) { }
		/// <summary>
		/// Does nothing without an owner. DPI is matched to the owner first. Outside design mode
		/// the owner's MenuManager shows the menu; otherwise the design-time manager from
		/// IEditorContainerDesignerMethods is used. If neither is set, MenuManagerHelper shows it
		/// with this class's LookAndFeel.
		/// </summary>
		public virtual void Show(Point pos) {
			if(ContextOwnerControl == null) return;
			EnsureMenuDPI(ContextOwnerControl.ScaleDPI);
			if(!IsDesignMode && ContextOwnerControl.MenuManager != null)
				ContextOwnerControl.MenuManager.ShowPopupMenu(this, ContextOwnerControl, pos);
			else if(((CYMENEX.XtraEditors.Container.IEditorContainerDesignerMethods)ContextOwnerControl)?.DesignTimeMenuManager != null)
				((CYMENEX.XtraEditors.Container.IEditorContainerDesignerMethods)ContextOwnerControl).DesignTimeMenuManager.ShowPopupMenu(this, ContextOwnerControl, pos);
			else MenuManagerHelper.ShowMenu(this, LookAndFeel, null, ContextOwnerControl, pos);
		}
	}
	/// <summary>
	/// T must be an enum type, because CreateSummaryItems passes it to Enum.GetValues, which throws
	/// for any other type.
	/// </summary>
	public static class SummaryHelper<T> where T : struct {
		static bool IsSummaryTypeAvailable(T sumType, ISupportSummaryMenu<T> supportedMenuObject) {
			return IsSummaryTypeAvailable(sumType, supportedMenuObject.ObjectType, supportedMenuObject.Editor, supportedMenuObject.PermanentSummaryTypes, supportedMenuObject.SumSummaryTypes, supportedMenuObject.ComparableSummaryTypes);
		}
		public static bool IsSummaryTypeAvailable(T sumType, Type objectType, CYMENEX.XtraEditors.Repository.RepositoryItem editor, T[] permanentSummaryTypes, T[] sumSummaryTypes, T[] comparableSummaryTypes) {
			// This parses as objectType == null || (editor != null && IsLookUp(editor)). A missing
			// object type, or an editor that AutoFilterConditionResolver treats as a look-up,
			// disables every summary type. Otherwise CanApplySummary decides from the type and the
			// permanent, sum and comparable lists.
			if(objectType == null || editor != null && CYMENEX.XtraEditors.Filtering.Internal.AutoFilterConditionResolver.IsLookUp(editor)) return false;
			return CYMENEX.Data.Summary.SummaryItemTypeHelper.CanApplySummary<T>(sumType, objectType, permanentSummaryTypes, sumSummaryTypes, comparableSummaryTypes);
		}
		public static void CreateSummaryItems(ISupportSummaryMenu<T> supportedMenuObject) {
			// Walks each value of T in the order Enum.GetValues returns them. CanCreateItem
			// filters which values get an item, and the availability result is passed to
			// AddMenuCheckItem for each item that is added.
			foreach(T enumItem in Enum.GetValues(typeof(T))) {
				if(supportedMenuObject.CanCreateItem(enumItem)) {
					supportedMenuObject.AddMenuCheckItem(enumItem, IsSummaryTypeAvailable(enumItem, supportedMenuObject));
				}
			}
		}
	}
}
