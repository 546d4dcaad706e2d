/*
 * A top-level popup form that lists autocomplete suggestions for an expression editor and shows a
 * delayed tooltip describing the selected suggestion. The host drives it through the
 * IAutoCompleteWindow members. SetItems loads a list, Show places and displays the window, and
 * ApplySearchString filters and reorders the list. Key and scroll calls reach the inner list box
 * only while the window is visible. When filtering leaves no visible rows, the items list box is
 * swapped for a one-row "no suggestion" list box, and the window is resized within fixed bounds.
 * HideTooltip calls the tooltip controller without a null check, so ToolTipController should be
 * assigned before the window is hidden or its selection changes.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using CYMENEX.Data;
using CYMENEX.Data.Filtering;
using CYMENEX.LookAndFeel;
using CYMENEX.Utils;
using CYMENEX.Utils.Win;
using CYMENEX.DataAccess.Native.ExpressionEditor;
using CYMENEX.DataAccess.UI.Localization;
using CYMENEX.XtraBars;
using CYMENEX.XtraEditors;
using CYMENEX.XtraEditors.Controls;
using CYMENEX.XtraEditors.ViewInfo;
using CYMENEX.Data.Controls.ExpressionEditor;
using CYMENEX.Utils.Svg;

namespace CYMENEX.DataAccess.UI.Native.ExpressionEditor {
	internal class AutoCompleteWindow : CustomTopForm, IAutoCompleteWindow {
		/// <summary>
		/// Delay in milliseconds before a tooltip appears. The Windows Forms timer repeats, so the
		/// tooltip is shown again on every tick until HideTooltip stops it.
		/// </summary>
		const int toolTipShowDelay = 500;
		/// <summary>
		/// Holds the "Field", "Parameter" and "Function" images. The items list box picks a row's
		/// image through its ItemKind property.
		/// </summary>
		readonly SvgImageCollection collection;
		readonly BarManager barManager;
		readonly Timer timer;
		ExpressionToolTipController toolTipController;
		
		public AutoCompleteWindow(UserLookAndFeel lookAndFeel) {
			collection = new SvgImageCollection { ImageSize = ImageSize };
			Items = new List<AutoCompleteItem>();
			timer = new Timer { Interval = toolTipShowDelay };
			timer.Tick += timer_Tick;
			barManager = new BarManager(Container) { Form = this };
			collection.Add("Field", ResourceImageHelperCore.CreateSvgImageFromResources("CYMENEX.DataAccess.UI.Images.Field.svg", typeof(AutoCompleteWindow).Assembly));
			collection.Add("Parameter", ResourceImageHelperCore.CreateSvgImageFromResources("CYMENEX.DataAccess.UI.Images.Parameter.svg", typeof(AutoCompleteWindow).Assembly));
			collection.Add("Function", ResourceImageHelperCore.CreateSvgImageFromResources("CYMENEX.DataAccess.UI.Images.Function.svg", typeof(AutoCompleteWindow).Assembly));
			// Only the items list box is parented here. The empty list box gets added by
			// ChooseAppropriateControl when a filter leaves nothing to show.
			ListBoxItems = new AutoCompleteListBoxControl { Parent = this, Dock = DockStyle.Fill, DisplayMember = nameof(AutoCompleteItem.Value), ValueMember = nameof(AutoCompleteItem.Value), ImageList = collection, ImageIndexMember = nameof(AutoCompleteItem.ItemKind), ShowToolTips = true, LookAndFeel = { ParentLookAndFeel = lookAndFeel } };
			ListBoxEmpty = new NoSuggestionListBoxControl { Dock = DockStyle.Fill, ImageList = collection, ShowToolTips = false, SelectionMode = SelectionMode.None, LookAndFeel = { ParentLookAndFeel = lookAndFeel } };
			ListBoxItems.SelectedIndexChanged += ListBoxItemsSelectedIndexChanged;
		}
		internal List<AutoCompleteItem> Items { get; }
		AutoCompleteItem SelectedAutoCompleteItem { get { return ListBoxItems.SelectedItem as AutoCompleteItem; } }
		/// <summary>
		/// Exceptions from building or showing the tooltip are swallowed so they never escape the
		/// timer tick.
		/// </summary>
		void timer_Tick(object sender, EventArgs e){
			try {
				ShowTooltipCore();
			}
			catch(Exception){
			}
		}
		void ShowTooltipCore() {
			AutoCompleteItem item = SelectedAutoCompleteItem;
			if(item == null) return;
			string key = item.Value;
			// The tooltip title drops any argument list, so "Sum(x)" becomes "Sum". The offset > 0
			// test leaves a value that starts with "(" unchanged.
			int offset = key.IndexOfInvariantCulture("(");
			if(offset > 0) {
				key = key.Remove(offset);
			}
			// Places the tooltip at the window's top edge, to the right of the list box, by adding
			// the list width to the window's X.
			ToolTipController.ShowTooltip(new[] { new KeyValuePair<string, string>(key, item.Description) }, new Point(Location.X + ListBoxItems.Width, Location.Y));
		}
		/// <summary>
		/// Each selection change cancels the current tooltip and restarts the delay, so only the
		/// last selection gets a tooltip.
		/// </summary>
		void ListBoxItemsSelectedIndexChanged(object sender, EventArgs e){
			HideTooltip();
			ShowTooltip();
		}
		/// <summary>
		/// The same Items instance is rebound to the list box. Setting DataSource to null first
		/// makes the list box reread it, and the selection is cleared before rebinding.
		/// </summary>
		public void SetItems(IEnumerable<AutoCompleteItem> newItems){
			Items.Clear();
			Items.AddRange(newItems);
			ListBoxItems.Items.BeginUpdate();
			try {
				ListBoxItems.SelectedIndex = -1;
				ListBoxItems.DataSource = null;
				ListBoxItems.DataSource = Items;
			} finally { ListBoxItems.Items.EndUpdate(); }
			AdjustWindowSize();
		}
		protected override void Dispose(bool disposing) {
			if(disposing) {
				// Only one of the two list boxes is in Controls at a time. The one outside would
				// not be disposed along with the form's controls, so it is disposed here.
				if(!Controls.Contains(ListBoxItems))
					ListBoxItems.Dispose();
				if(!Controls.Contains(ListBoxEmpty))
					ListBoxEmpty.Dispose();
				collection.Dispose();
			}
			base.Dispose(disposing);
		}
		void IAutoCompleteWindow.Hide(){
			HideWindow();
		}
		/// <summary>
		/// Clears the search text so the next search starts fresh, then stops the tooltip before
		/// hiding.
		/// </summary>
		protected virtual void HideWindow(){
			ListBoxItems.ResetSearch();
			HideTooltip();
			Hide();
		}
		void IAutoCompleteWindow.Show(Point screenPosition){
			Show(screenPosition);
		}
		public static Size ImageSize { get; } = new Size(16, 16);
		/// <summary>
		/// The control is chosen and sized before the form becomes visible. ShowTooltip must follow
		/// Show because it starts the timer only when Visible is true.
		/// </summary>
		protected virtual void Show(Point screenPosition){
			Location = screenPosition;
			ChooseAppropriateControl();
			Show();
			ShowTooltip();
		}
		void IAutoCompleteWindow.MoveUp(){
			HandleKey(Keys.Up);
		}
		void IAutoCompleteWindow.PageUp(){
			HandleKey(Keys.PageUp);
		}
		void IAutoCompleteWindow.MoveDown(){
			HandleKey(Keys.Down);
		}
		void IAutoCompleteWindow.PageDown(){
			HandleKey(Keys.PageDown);
		}
		void IAutoCompleteWindow.ApplySearchString(string search){
			ApplySearchString(search);
		}
		/// <summary>
		/// The filter can empty or refill the list, so the visible control and the window size are
		/// re-evaluated after each search.
		/// </summary>
		protected virtual void ApplySearchString(string search){
			ListBoxItems.ApplySearch(search);
			ChooseAppropriateControl();
		}
		void IAutoCompleteWindow.ScrollItemsList(int delta) {
			if(Visible)
				ListBoxItems.HandleMouseScroll(delta);
		}
		bool IAutoCompleteWindow.IsShowing{ get{ return Visible;} }
		bool IAutoCompleteWindow.IsFocused{ get{ return GetIsFocused();} }
		string IAutoCompleteWindow.SelectedItem {
			get{ return ListBoxItems.SelectedItem == null ? null : SelectedAutoCompleteItem.Value; }
		}
		AutoCompleteItemKind IAutoCompleteWindow.SelectedItemKind {
			get { return SelectedAutoCompleteItem?.ItemKind ?? AutoCompleteItemKind.Unknown; }
		}
		int IAutoCompleteWindow.SelectedIndex{ 
			get { return ListBoxItems.SelectedIndex;}
			set { ListBoxItems.SelectedIndex = value;}
		}
		int IAutoCompleteWindow.VisibleItemsCount { get { return ListBoxItems.VisibleItemsCount; } }
		public ExpressionToolTipController ToolTipController {
			get { return toolTipController; }
			set {
				toolTipController = value;
				ListBoxItems.ToolTipController = value;
			}
		}
		protected AutoCompleteListBoxControl ListBoxItems { get; }

		protected NoSuggestionListBoxControl ListBoxEmpty { get; }

		event EventHandler IAutoCompleteWindow.IntelliSenseListClick {
			add { ListBoxItems.Click += value; }
			remove { ListBoxItems.Click -= value; }
		}
		public event EventHandler SelectedIndexChanged {
			add { ListBoxItems.SelectedIndexChanged += value; }
			remove { ListBoxItems.SelectedIndexChanged -= value; }
		}
		event EventHandler IAutoCompleteWindow.GotFocus {
			add { ListBoxItems.GotFocus += value; }
			remove { ListBoxItems.GotFocus -= value; }
		}
		/// <summary>
		/// Width is the best column width plus 10, clamped to 150–400. For example, 90 gives 100
		/// and is raised to 150, while 500 gives 510 and is cut to 400. Height is only capped, at
		/// 146.
		/// </summary>
		protected void AdjustWindowSize() {
			int width = ListBoxItems.GetBestWidth() + 10;
			width = width > 150 ? width : 150;
			Width = width <= 400 ? width : 400;
			int height = CalcContentBestHeight();
			Height = (height <= 146) ? height : 146;
		}
		/// <summary>
		/// With no visible rows, the height of the single "no suggestion" row is used instead of
		/// the list's height. Both cases add 2 pixels.
		/// </summary>
		protected virtual int CalcContentBestHeight() {
			return ListBoxItems.VisibleItemsCount > 0 ? ListBoxItems.GetBestHeight() + 2 : ListBoxEmpty.SingleItemBestHeight + 2;
		}
		protected virtual bool GetIsFocused(){
			return ListBoxItems.Focused || ListBoxEmpty.Focused;
		}
		/// <summary>
		/// Keeps exactly one list box in Controls. Layout is suspended so the removal and addition
		/// happen as one layout pass before the resize.
		/// </summary>
		protected virtual void ChooseAppropriateControl() {
			SuspendLayout();
			if(ListBoxItems.VisibleItemsCount == 0) {
				if(Controls.Contains(ListBoxItems))
					Controls.Remove(ListBoxItems);
				if(!Controls.Contains(ListBoxEmpty))
					Controls.Add(ListBoxEmpty);
			}
			else {
				if(Controls.Contains(ListBoxEmpty))
					Controls.Remove(ListBoxEmpty);
				if(!Controls.Contains(ListBoxItems))
					Controls.Add(ListBoxItems);
			}
			AdjustWindowSize();
			ResumeLayout();
		}
		void HandleKey(Keys key){
			if(Visible)
				ListBoxItems.HandleKey(key);
		}
		/// <summary>
		/// Only arms the delay. The tooltip itself is shown on a later timer tick.
		/// </summary>
		protected virtual void ShowTooltip(){
			if(Visible) timer.Start();
		}
		void HideTooltip() {
			timer.Stop();
			toolTipController.HideHint();
		}
		protected class AutoCompleteListBoxControl : ImageListBoxControl {
			string searchText;
			public int VisibleItemsCount => DataAdapter.VisibleCount;
			public void ResetSearch(){
				searchText = null;
			}
			/// <summary>
			/// A non-empty search sorts the bound list with AutoCompleteComparer before a
			/// "contains" find filter is applied. The first visible row is then selected.
			/// </summary>
			public void ApplySearch(string search){
				searchText = search;
				bool orderChanged = false;
				if(!string.IsNullOrEmpty(search)) {
					AutoCompleteItems.Sort(new AutoCompleteComparer(searchText));
					orderChanged = true;
				}
				var searchProvider = SearchControlClient.CreateSearchProvider();
				var e = new SearchControlQueryParamsEventArgs() { FilterCondition = FilterCondition.Contains, SearchText = searchText};
				var searchInfo = ((ISearchControlCriteriaProvider)searchProvider).GetCriteriaInfo(e);
				var criteriaInfo = searchInfo as SearchCriteriaInfo;
				// A null criteria result counts as a change. If the criteria match the current
				// filter but the list was re-sorted, applying the filter alone would not redraw
				// the rows, so RefreshData shows the new order.
				var hasCriteriaChanged = criteriaInfo == null || !Equals(criteriaInfo.CriteriaOperator, DataAdapter.FilterCriteria);
				SearchControlClient.ApplyFindFilter(searchInfo);
				if(VisibleItemsCount > 0)
					SelectedIndex = 0;
				if(!hasCriteriaChanged && orderChanged)
					DataAdapter.RefreshData();
			}
			protected override bool CanApplyItemsFilter() {
				return true;
			}
			/// <summary>
			/// Feeds a synthetic key press into the list box's own key handling, so the owner can
			/// move the selection without the list having focus.
			/// </summary>
			public void HandleKey(Keys key){
				OnKeyDown(new KeyEventArgs(key));
			}
			public void HandleMouseScroll(int delta){
				OnMouseWheel(new MouseEventArgs(MouseButtons.None, 0, 0, 0, delta));
			}
			/// <summary>
			/// Adds the scroll bar width when the vertical scroll bar is shown, so text is not
			/// covered by it.
			/// </summary>
			public int GetBestWidth() {
				if(!ScrollInfo.VScrollVisible)
					return ViewInfo.CalcBestColumnWidth();
				else
					return ViewInfo.CalcBestColumnWidth() + ScrollInfo.VScrollWidth;
			}
			/// <summary>
			/// Row height times visible rows. For example, 18 × 5 = 90, plus 2 is 92, which fits
			/// under the 146 cap. Ten rows give 182 and are capped.
			/// </summary>
			public int GetBestHeight(){
				return ViewInfo.ItemHeight * VisibleItemsCount;
			}
			ISearchControlClient SearchControlClient{ get{ return this; } }
			/// <summary>
			/// If DataSource is null, a new empty list is returned, so sorting it changes nothing
			/// bound.
			/// </summary>
			List<AutoCompleteItem> AutoCompleteItems => (List<AutoCompleteItem>) DataSource ?? new List<AutoCompleteItem>();
		}
		/// <summary>
		/// A list box with a fixed data source of one localized item, of kind Unknown and with a
		/// null description, shown when no suggestion matches.
		/// </summary>
		protected class NoSuggestionListBoxControl : ImageListBoxControl {
			public override object DataSource => dataSource;
			public override string DisplayMember => "Value";
			public override string ValueMember => "Value";
			public int SingleItemBestHeight => ViewInfo.ItemHeight;
			readonly object dataSource = new[] {
				new AutoCompleteItem(DataAccessUILocalizer.GetString(DataAccessUIStringId.AutoCompleteNoSuggestionTitle), null, AutoCompleteItemKind.Unknown)
			};
		}
	}
}
