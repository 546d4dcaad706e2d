/*
 * Builds the ribbon and toolbar pieces for a notes group on a references page of a rich edit
 * control, plus the set of items for document protection. A bar creator links the references page,
 * the notes group and the notes bar, sets where the bar docks, and supplies an item builder that
 * adds four notes items. Each button item is bound to a single command id. The navigation item
 * fills its popup with four command buttons on demand and rebuilds its drop-down tooltip each time
 * its caption is refreshed. Captions and titles come from two separate localizers.
 */
using System;
using System.Collections.Generic;
using CYMENEX.Utils;
using CYMENEX.Utils.Commands;
using CYMENEX.XtraBars;
using CYMENEX.XtraBars.Commands;
using CYMENEX.XtraBars.Commands.Internal;
using CYMENEX.XtraBars.Commands.Ribbon;
using CYMENEX.XtraBars.Ribbon;
using CYMENEX.IxriVik.Commands;
using CYMENEX.IxriVik.Localization;

namespace CYMENEX.IxriVik.UI {
	#region CaptionsBar
	/// <summary>
	/// Toolbar form of the captions group, whose title uses the same BarCaptions string as
	/// CaptionsRibbonPageGroup, so the bar and the group show the same text.
	/// </summary>
	public class CaptionsBar : ControlCommandBasedBar<RichEditControl, RichEditCommandId> {
		public CaptionsBar() {
		}
		public CaptionsBar(BarManager manager)
			: base(manager) {
		}
		public CaptionsBar(BarManager manager, string name)
			: base(manager, name) {
		}
		public override string DefaultText { get { return RichEditExtensionsLocalizer.GetString(RichEditExtensionsStringId.BarCaptions); } }
	}
	#endregion
	#region ReferencesRibbonPage
	public class ReferencesRibbonPage : ControlCommandBasedRibbonPage {
		public ReferencesRibbonPage() {
		}
		public ReferencesRibbonPage(string text)
			: base(text) {
		}
		public override string DefaultText { get { return RichEditExtensionsLocalizer.GetString(RichEditExtensionsStringId.RibbonPageReferences); } }
		/// <summary>
		/// Returns a new ReferencesRibbonPage instead of a base page, so pages created through this
		/// factory keep the references-specific DefaultText.
		/// </summary>
		protected override RibbonPage CreatePage() {
			return new ReferencesRibbonPage();
		}
	}
	#endregion
	#region TableOfContentsRibbonPageGroup
	public class TableOfContentsRibbonPageGroup : RichEditControlRibbonPageGroup {
		public TableOfContentsRibbonPageGroup() {
		}
		public TableOfContentsRibbonPageGroup(string text)
			: base(text) {
		}
		public override string DefaultText { get { return RichEditExtensionsLocalizer.GetString(RichEditExtensionsStringId.RibbonPageGroupTOC); } }
	}
	#endregion
	#region CaptionsRibbonPageGroup
	public class CaptionsRibbonPageGroup : RichEditControlRibbonPageGroup {
		public CaptionsRibbonPageGroup() {
		}
		public CaptionsRibbonPageGroup(string text)
			: base(text) {
		}
		public override string DefaultText { get { return RichEditExtensionsLocalizer.GetString(RichEditExtensionsStringId.BarCaptions); } }
	}
	#endregion
	/// <summary>
	/// Ties the notes UI together: the three Supported*Type properties name the same types that the
	/// Create* methods build, namely ReferencesRibbonPage, NotesRibbonPageGroup and NotesBar.
	/// </summary>
	public class RichEditNotesBarCreator : ControlCommandBarCreator {
		public override Type SupportedRibbonPageType {
			get { return typeof(ReferencesRibbonPage); }
		}
		public override Type SupportedRibbonPageGroupType {
			get { return typeof(NotesRibbonPageGroup); }
		}
		public override Type SupportedBarType {
			get { return typeof(NotesBar); }
		}
		/// <summary>
		/// When the notes UI is created as a bar, it docks at row 1, column 8.
		/// </summary>
		public override int DockRow {
			get { return 1; }
		}
		public override int DockColumn {
			get { return 8; }
		}
		public override Bar CreateBar() {
			return new NotesBar();
		}
		public override CommandBasedBarItemBuilder CreateBarItemBuilder() {
			return new RichEditNotesItemBuilder();
		}
		public override CommandBasedRibbonPage CreateRibbonPageInstance() {
			return new ReferencesRibbonPage();
		}
		public override CommandBasedRibbonPageGroup CreateRibbonPageGroupInstance() {
			return new NotesRibbonPageGroup();
		}
	}
	public class NotesRibbonPageGroup : RichEditControlRibbonPageGroup {
		public NotesRibbonPageGroup() {
		}
		public NotesRibbonPageGroup(string text)
			: base(text) {
		}
		/// <summary>
		/// The group title comes from the extensions localizer, but NotesBar takes its text from
		/// IxriVikLocalizer. The two can therefore show different text.
		/// </summary>
		public override string DefaultText { get { return RichEditExtensionsLocalizer.GetString(RichEditExtensionsStringId.BarNotes); } }
		/// <summary>
		/// This group command is ShowNotesForm, which is a different id from the OpenShowNotesForm
		/// used by ShowNotesItem.
		/// </summary>
		public override RichEditCommandId CommandId { get { return RichEditCommandId.ShowNotesForm; } }
	}
	#region NotesBar
	public class NotesBar : ControlCommandBasedBar<RichEditControl, RichEditCommandId> {
		public NotesBar() {
		}
		public NotesBar(BarManager manager)
			: base(manager) {
		}
		public NotesBar(BarManager manager, string name)
			: base(manager, name) {
		}
		public override string DefaultText { get { return IxriVikLocalizer.GetString(IxriVikStringId.BarNotes); } }
	}
	#endregion
	#region RichEditNotesItemBuilder
	public class RichEditNotesItemBuilder : CommandBasedBarItemBuilder {
		/// <summary>
		/// Adds the items in a fixed list order: insert footnote, insert endnote, navigation popup,
		/// show notes. The creation context is not read.
		/// </summary>
		public override void PopulateItems(List<BarItem> items, BarCreationContextBase creationContex) {
			items.Add(new InsertFootnoteItem());
			items.Add(new InsertEndnoteItem());
			items.Add(new NavigationNotesItem());
			items.Add(new ShowNotesItem());
		}
	}
	#endregion
	#region InsertFootnoteItem
	public class InsertFootnoteItem : RichEditCommandBarButtonItem {
		public InsertFootnoteItem() {
		}
		public InsertFootnoteItem(BarManager manager)
			: base(manager) {
		}
		public InsertFootnoteItem(string caption)
			: base(caption) {
		}
		public InsertFootnoteItem(BarManager manager, string caption)
			: base(manager, caption) {
		}
		/// <summary>
		/// Does not override ShouldSetControlFocusAfterInvokeCommand, so it keeps the base focus
		/// behaviour, while the other notes items return true.
		/// </summary>
		protected override RichEditCommandId CommandId { get { return RichEditCommandId.InsertFootnote; } }
	}
	#endregion
	#region InsertEndnoteItem
	public class InsertEndnoteItem : RichEditCommandBarButtonItem {
		public InsertEndnoteItem() {
		}
		public InsertEndnoteItem(BarManager manager)
			: base(manager) {
		}
		public InsertEndnoteItem(string caption)
			: base(caption) {
		}
		public InsertEndnoteItem(BarManager manager, string caption)
			: base(manager, caption) {
		}
		protected override RichEditCommandId CommandId { get { return RichEditCommandId.InsertEndnote; } }
		/// <summary>
		/// Returning true moves focus back to the editor after the command runs.
		/// </summary>
		protected override bool ShouldSetControlFocusAfterInvokeCommand { get { return true; } }
	}
	#endregion
	#region ShowNotesItem
	public class ShowNotesItem : RichEditCommandBarButtonItem {
		public ShowNotesItem() {
		}
		public ShowNotesItem(BarManager manager)
			: base(manager) {
		}
		public ShowNotesItem(string caption)
			: base(caption) {
		}
		public ShowNotesItem(BarManager manager, string caption)
			: base(manager, caption) {
		}
		protected override RichEditCommandId CommandId { get { return RichEditCommandId.OpenShowNotesForm; } }
		protected override bool ShouldSetControlFocusAfterInvokeCommand { get { return true; } }
	}
	#endregion
	#region NavigationNotesItem
	public class NavigationNotesItem : PopupMergeBasedItem {
		public NavigationNotesItem() {
		}
		public NavigationNotesItem(BarManager manager)
			: base(manager) {
		}
		public NavigationNotesItem(string caption)
			: base(caption) {
		}
		public NavigationNotesItem(BarManager manager, string caption)
			: base(manager, caption) {
		}
		/// <summary>
		/// The item's own command is NextFootnote, while the popup lists all four navigation
		/// commands.
		/// </summary>
		protected override RichEditCommandId CommandId { get { return RichEditCommandId.NextFootnote; } }
		protected IxriVikStringId CaptionId { get { return IxriVikStringId.BarButtonHeaderFooterNavigation; } }
		/// <summary>
		/// This description id is read in UpdateItemCaption to fill the second line of the
		/// drop-down supertip.
		/// </summary>
		protected IxriVikStringId DropDownSuperTipDescriptionId { get { return IxriVikStringId.ToolTipStringHeaderFooterNavigationDescription; } }
		protected override bool ShouldSetControlFocusAfterInvokeCommand { get { return true; } }
		/// <summary>
		/// Returns early when there is no popup menu. EndUpdate sits in finally so the menu leaves
		/// update mode even if building the items throws.
		/// </summary>
		protected override void PopulatePopupMenu() {
			if (PopupMenu == null)
				return;
			PopupMenu.BeginUpdate();
			try {
				PopupMenu.ItemLinks.AddRange(CreateItems());
			}
			finally {
				PopupMenu.EndUpdate();
			}
		}
		protected BarItem[] CreateItems() {
			// Holds four buttons in this order: next footnote, previous footnote, next endnote,
			// previous endnote. A BarButtonItem[] is stored in a BarItem[] variable through array
			// covariance.
			BarItem[] items = new BarButtonItem[] { CreateBarItem(RichEditCommandId.NextFootnote), CreateBarItem(RichEditCommandId.PreviousFootnote), CreateBarItem(RichEditCommandId.NextEndnote), CreateBarItem(RichEditCommandId.PreviousEndnote) };
			return items;
		}
		/// <summary>
		/// Creates the command from Control and copies its menu caption, enabled state and SVG
		/// image onto a plain button. The Enabled value is a snapshot taken when the button is
		/// built and does not follow later changes.
		/// </summary>
		protected BarButtonItem CreateBarItem(RichEditCommandId commandId) {
			BarButtonItem item = new BarButtonItem();
			Command command = Control.CreateCommand(commandId);
			item.Caption = command.MenuCaption;
			ICommandUIState state = command.CreateDefaultCommandUIState();
			// The default UI state has to be updated by the command before Enabled is read,
			// otherwise the button would get the default value instead of the command's current
			// state.
			command.UpdateUIState(state);
			item.Enabled = state.Enabled;
			// The lambda captures this command instance, so each click runs the same object that
			// set the caption and enabled state.
			item.ItemClick += (s, e) => { command.Execute(); };
			item.ImageOptions.SvgImage = command.SvgImage;
			return item;
		}
		/// <summary>
		/// Replaces the drop-down supertip with a new one each time, so repeated caption updates do
		/// not stack extra title and description items.
		/// </summary>
		protected override void UpdateItemCaption() {
			base.UpdateItemCaption();
			DropDownSuperTip = new SuperToolTip();
			ToolTipTitleItem title = new ToolTipTitleItem();
			// The title reuses the default supertip title from the base class, while the
			// description below it comes from IxriVikLocalizer.
			title.Text = GetDefaultSuperTipTitle();
			DropDownSuperTip.Items.Add(title);
			DropDownSuperTip.Items.Add(IxriVikLocalizer.GetString(DropDownSuperTipDescriptionId));
		}
	}
	#endregion
	#region RichEditDocumentProtectionItemBuilder
	public class RichEditDocumentProtectionItemBuilder : CommandBasedBarItemBuilder {
		/// <summary>
		/// Adds three items in list order: protect, change range editing permissions, unprotect.
		/// Like the notes builder, it ignores the creation context.
		/// </summary>
		public override void PopulateItems(List<BarItem> items, BarCreationContextBase creationContext) {
			items.Add(new ProtectDocumentItem());
			items.Add(new ChangeRangeEditingPermissionsItem());
			items.Add(new UnprotectDocumentItem());
		}
	}
	#endregion
	#region ProtectDocumentItem
	public class ProtectDocumentItem : RichEditCommandBarButtonItem {
		public ProtectDocumentItem() {
		}
		public ProtectDocumentItem(BarManager manager)
			: base(manager) {
		}
		public ProtectDocumentItem(string caption)
			: base(caption) {
		}
		public ProtectDocumentItem(BarManager manager, string caption)
			: base(manager, caption) {
		}
		/// <summary>
		/// Bound to the ProtectDocument command and does not change the base focus behaviour.
		/// </summary>
		protected override RichEditCommandId CommandId { get { return RichEditCommandId.ProtectDocument; } }
	}
	#endregion
}
