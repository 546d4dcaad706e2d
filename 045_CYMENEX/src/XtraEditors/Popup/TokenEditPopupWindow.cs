/*
 * Hosts the token editor's drop-down and the pieces around it. TokenEditPopupForm wraps a
 * drop-down control, either the custom one from the properties or a default list, and passes it
 * data, filter text, navigation keys and mouse-wheel input. A sizing helper reshapes the form when
 * the grip is dragged, and the chosen size is stored in the property store for the next opening.
 * The default list box filters rows by the typed text and hides tokens already selected. It offers
 * a per-row remove action. Bounds calculators place the popup under the editor, and a hook popup
 * can validate tokens when a click lands outside.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using CYMENEX.Accessibility;
using CYMENEX.Data.Filtering;
using CYMENEX.Drawing;
using CYMENEX.LookAndFeel;
using CYMENEX.Printing.Core.Native;
using CYMENEX.Utils;
using CYMENEX.Utils.Drawing;
using CYMENEX.Utils.Native;
using CYMENEX.Utils.Win;
using CYMENEX.XtraEditors.Controls;
using CYMENEX.XtraEditors.Drawing;
using CYMENEX.XtraEditors.Repository;
using CYMENEX.XtraEditors.ViewInfo;

namespace CYMENEX.XtraEditors.Popup {
	#region Popup Base Form

	[ToolboxItem(false)]
	public class TokenEditPopupForm : SimplePopupBaseForm, IPopupSizeableForm {
		TokenEdit tokenEdit;
		ITokenEditDropDownControl dropDownControl;
		TokenEditSizablePopupHelper sizablePopupHelper;
		/// <summary>
		/// Starts at UpRight and is read and changed by the view info and the sizing helper through
		/// IPopupSizeableForm.
		/// </summary>
		internal SizeGripPosition CurrentSizeGripPosition = SizeGripPosition.UpRight;

		/// <summary>
		/// The drop-down control is created and initialized before the sizing helper and
		/// appearances are set up, then added to Controls so it is shown inside the form; the size
		/// bar appears only when popup sizing is allowed.
		/// </summary>
		public TokenEditPopupForm(TokenEdit tokenEdit)
		   : base(tokenEdit) {
			this.tokenEdit = tokenEdit;
			// A virtual call made from the constructor, so an override runs before any derived
			// constructor body and cannot rely on derived fields.
			this.dropDownControl = this.CreateDropDownControl();
			this.dropDownControl.Initialize(this.OwnerEdit, this);
			this.sizablePopupHelper = CreateSizablePopupHelper();
			this.DropDownControl.InitializeAppearances(this.Properties.AppearanceDropDown);
			this.Controls.Add((Control)this.DropDownControl);
			ViewInfo.ShowSizeBar = this.AllowSizing;
		}

		public bool IsCustomDropDown { get { return Properties.IsCustomDropDownControlSet; } }
		public ITokenEditDropDownControl DropDownControl { get { return dropDownControl; } }

		protected virtual TokenEditSizablePopupHelper CreateSizablePopupHelper() {
			return new TokenEditSizablePopupHelper(this);
		}
		protected virtual ITokenEditDropDownControl CreateDropDownControl() {
			// A custom drop-down control from the properties wins; otherwise a new
			// DefaultTokenEditDropDownControl is built for this form.
			var result = Properties.CustomDropDownControl;
			return result != null ?
				result :
				new DefaultTokenEditDropDownControl();
		}
		protected TokenEditSizablePopupHelper SizablePopupHelper { get { return this.sizablePopupHelper; } }

		/// <summary>
		/// The sizing helper and the drop-down are notified before the base shows the form, so both
		/// are ready when it appears.
		/// </summary>
		public override void ShowPopupForm() {
			this.SizablePopupHelper.OnShowPopupForm();
			this.DropDownControl.OnShowingPopupForm();
			base.ShowPopupForm();
		}

		public override void HidePopupForm() {
			// Returns at once when the form is already disposed, so helper and properties are not
			// touched.
			if(this.IsDisposed) return;
			this.SizablePopupHelper.OnHidePopupForm();
			// The size is saved only when sizing is allowed and the list has items, under the key
			// that GetStoredPopupSize reads back.
			if(this.Properties.PopupSizeable && !this.IsListEmpty)
				this.Properties.PropertyStore["TokenEditPopupSize"] = Bounds.Size;
			base.HidePopupForm();
		}

		protected internal virtual void UpdateDataSource() {
			this.DropDownControl.SetDataSource(GetDataSource());
		}

		protected internal void SetFilter(string filter) {
			this.DropDownControl.SetFilter(filter, GetDisplayColumn(Properties.DataAdapter));
		}

		/// <summary>
		/// Chooses the column the filter text is matched against: a non-blank DisplayMember, else
		/// "Column" for a simple list adapter, else "Description", which is also the result when
		/// there is no adapter.
		/// </summary>
		string GetDisplayColumn(RepositoryItemTokenEdit.TokenEditListDataAdapter dataAdapter) {
			if(dataAdapter != null) {
				if(!string.IsNullOrWhiteSpace(dataAdapter.DisplayMember))
					return dataAdapter.DisplayMember;
				if(dataAdapter.IsSimpleListAdapter)
					return "Column";
			}
			return "Description";
		}

		/// <summary>
		/// Mouse input passes through the sizing helper first so grip dragging can act on it; the
		/// base handler gets the arguments the helper returns.
		/// </summary>
		protected override void OnMouseMove(MouseEventArgs e) {
			DXMouseEventArgs ee = this.SizablePopupHelper.OnMouseMove(e);
			base.OnMouseMove(ee);
		}
		protected override void OnMouseDown(MouseEventArgs e) {
			DXMouseEventArgs ee = this.SizablePopupHelper.OnMouseDown(e);
			base.OnMouseDown(ee);
		}
		protected override void OnMouseUp(MouseEventArgs e) {
			DXMouseEventArgs ee = this.SizablePopupHelper.OnMouseUp(e);
			base.OnMouseUp(ee);
		}

		/// <summary>
		/// Identity hooks that subclasses can override to adjust width or minimum size while
		/// sizing.
		/// </summary>
		protected internal virtual int UpdateWidthWhenRightGrip(int width) { return width; }
		protected virtual Size UpdateMinFormSize(Size minSize) { return minSize; }

		/// <summary>
		/// The explicit IPopupSizeableForm members below expose this form's view info and grip
		/// state to the sizing helper.
		/// </summary>
		int IPopupSizeableForm.UpdateWidthWhenRightGrip(int width) {
			return this.UpdateWidthWhenRightGrip(width);
		}
		Control IPopupSizeableForm.OwnerEdit { get { return this.OwnerEdit; } }
		bool IPopupSizeableForm.IsTopSizeBar {
			get { return ViewInfo.IsTopSizeBar; }
			set {
				ViewInfo.IsTopSizeBar = value;
			}
		}
		Form IPopupSizeableForm.Form { get { return this; } }
		Size IPopupSizeableForm.MinFormSize { get { return this.MinFormSize; } }
		Size IPopupSizeableForm.UpdateMinFormSize(Size minSize) { return this.UpdateMinFormSize(minSize); }
		bool IPopupSizeableForm.IsGripPoint(Point pt) { return this.ViewInfo.IsGripPoint(pt); }
		SizeGripPosition IPopupSizeableForm.CurrentSizeGripPosition {
			get { return this.CurrentSizeGripPosition; }
			set { this.CurrentSizeGripPosition = value; }
		}
		SizeGripPosition IPopupSizeableForm.GripPosition {
			get { return this.ViewInfo.GripObjectInfo.GripPosition; }
		}
		Cursor IPopupSizeableForm.CalcGripCursor(SizeGripPosition gripPos) {
			return this.ViewInfo.GripPainter.CalcGripCursor(gripPos);
		}
		/// <summary>
		/// Does nothing; the resize mode reported below is LiveResize.
		/// </summary>
		void IPopupSizeableForm.DrawSizingRect(bool show) { }
		ResizeMode IPopupSizeableForm.CurrentPopupResizeMode { get { return ResizeMode.LiveResize; } }

		public bool IsUpAlignment {
			get {
				return this.ViewInfo.IsTopSizeBar;
			}
		}

		protected override PopupBaseFormPainter CreatePainter() {
			return new TokenEditPopupFormPainter();
		}
		protected override PopupBaseFormViewInfo CreateViewInfo() {
			return new TokenEditPopupFormViewInfo(this);
		}
		public virtual RepositoryItemTokenEdit Properties { get { return base.Properties as RepositoryItemTokenEdit; } }

		public override void ProcessKeyDown(KeyEventArgs e) {
			// The base handler runs first, and any key it handles is not looked at again here.
			base.ProcessKeyDown(e);
			if(e.Handled) return;

			// Navigation keys go to the drop-down control and are always marked handled, so they
			// do not reach the editor.
			if(Properties.IsPopupNavigationKey(e.KeyData)) {
				this.DropDownControl.ProcessKeyDown(e);
				e.Handled = true;
				return;
			}

			// Enter is compared by KeyData, so Enter with a modifier does not match, while Tab is
			// compared by KeyCode, so Shift+Tab matches. The popup closes as Normal only when a
			// token is selected; otherwise it closes as Cancel.
			if(e.KeyData == Keys.Enter || e.KeyCode == Keys.Tab) {
				this.DropDownControl.DoPopupClosing();
				e.Handled = true;
				ClosePopup(DropDownControl.IsTokenSelected ? PopupCloseMode.Normal : PopupCloseMode.Cancel);
				return;
			}

			if(Properties.IsPopupCloseKey(e.KeyData)) {
				e.Handled = true;
				ClosePopup(PopupCloseMode.Cancel);
				return;
			}
		}

		public void OnEditorMouseWheel(MouseEventArgs e) {
			DropDownControl.OnEditorMouseWheel(e);
		}

		protected virtual TokenEditPopupFormViewInfo ViewInfo {
			get { return base.ViewInfo as TokenEditPopupFormViewInfo; }
		}

		/// <summary>
		/// The result is whatever the drop-down control reports, not a value held by the form.
		/// </summary>
		public override object ResultValue { get { return this.DropDownControl.GetResultValue(); } }

		protected override Size CalcFormSizeCore() {
			// The row count is capped by DropDownRowCount: 20 items with a limit of 7 size the
			// form for 7 rows. With no items the form size is empty.
			var itemCount = Math.Min(this.DropDownControl.GetItemCount(), this.Properties.DropDownRowCount);
			if(itemCount == 0) return Size.Empty;
			Size storedPopupSizeSize = GetStoredPopupSize();
			Size ownerSize = new Size(CalcFormWidth(), CalcFormHeight(itemCount));
			ownerSize = CalcFormSize(ownerSize);
			// A stored height keeps the whole stored size but never lets the height fall below the
			// computed one: stored 300x100 and computed 250x140 give 300x140. Without a stored
			// height, a non-zero stored width still replaces the computed width.
			if(storedPopupSizeSize.Height > 0) {
				storedPopupSizeSize.Height = Math.Max(storedPopupSizeSize.Height, ownerSize.Height);
				return storedPopupSizeSize;
			}
			if(storedPopupSizeSize.Width != 0) ownerSize.Width = storedPopupSizeSize.Width;
			return ownerSize;
		}
		/// <summary>
		/// Empty for the Outlook drop-down, when sizing is off, or when nothing has been stored
		/// yet.
		/// </summary>
		protected Size GetStoredPopupSize() {
			if(this.Properties.IsOutlookDropDown) return Size.Empty;
			Size ownerSize = Size.Empty;
			object val = this.Properties.PropertyStore["TokenEditPopupSize"];
			if(val != null && this.Properties.PopupSizeable) ownerSize = (Size)val;
			return ownerSize;
		}
		public virtual int CalcFormWidth() {
			return DropDownControl.CalcFormWidth();
		}
		protected virtual int CalcFormHeight(int itemCount) {
			return DropDownControl.CalcFormHeight(itemCount);
		}

		protected internal virtual IList GetDataSource() {
			// Data-bound editors list the adapter's source; otherwise the tokens come from
			// CreatePopupTokens.
			return Properties.IsDataBound ? Properties.DataAdapter.ListSource : Properties.CreatePopupTokens();
		}
		protected internal virtual void OnBeforeShowPopup() {
			Properties.RaiseBeforePopup(EventArgs.Empty);
		}
		protected override Control EmbeddedControl { get { return DropDownControl as Control; } }

		protected internal override void ResetResultValue() {
			this.DropDownControl.ResetResultValue();
		}

		/// <summary>
		/// Cancel, close and destroy requests all go through the owner editor rather than acting on
		/// the form directly.
		/// </summary>
		protected override void CancelPopup() {
			OwnerEdit.ClosePopup(PopupCloseMode.Cancel);
		}
		protected override void ClosePopup(PopupCloseMode closeMode) {
			OwnerEdit.ClosePopup(closeMode);
		}

		protected override void DestroyPopupForm() {
			OwnerEdit.DestroyPopupFormCore(true);
		}

		/// <summary>
		/// Read by HidePopupForm to avoid storing the size of an empty list.
		/// </summary>
		public bool IsListEmpty { get { return this.DropDownControl.GetItemCount() == 0; } }

		/// <summary>
		/// Appearances are applied to the drop-down again after the new look and feel is assigned.
		/// </summary>
		public virtual void Assign(UserLookAndFeel lookAndFeel) {
			this.LookAndFeel.Assign(lookAndFeel);
			this.DropDownControl.InitializeAppearances(this.Properties.AppearanceDropDown);
		}
		public void ResetSelection() {
			DropDownControl.ResetSelection();
		}

		protected override Size PopupFormMinSize { get { return Size.Empty; } }

		protected override Size DefaultMinFormSize { get { return Size.Empty; } }

		protected override bool IsImeInProgress { get { return OwnerEdit.IsImeInProgress; } }

		protected override bool CanShowShadow { get { return false; } }

		public bool CurrentSizing {
			get {
				return SizablePopupHelper.Sizing;
			}
		}
		public bool AllowSizing { get { return Properties.PopupSizeable; } }

		public override PopupBorderStyles PopupBorderStyle { get { return PopupBorderStyles.Default; } }

		public override AppearanceObject AppearanceDropDown { get { return Properties.AppearanceDropDown; } }

		protected override void Dispose(bool disposing) {
			if(disposing) {
				// A Control disposes its child controls, so the custom drop-down is taken out
				// first and is not disposed with this form; a default drop-down stays in Controls
				// and is disposed with it.
				var control = OwnerEdit.Properties.CustomDropDownControl;
				if(control != null && Controls.Contains(control))
					Controls.Remove(control);
				this.SizablePopupHelper?.Dispose();
			}
			// The owner and helper references are cleared even when not disposing.
			tokenEdit = null;
			this.sizablePopupHelper = null;
			base.Dispose(disposing);
		}

		public virtual TokenEdit OwnerEdit { get { return (TokenEdit)base.OwnerEdit; } }

	}

	/// <summary>
	/// Adds nothing to SizablePopupHelper beyond binding it to this form's interface.
	/// </summary>
	[Browsable(false), EditorBrowsable(EditorBrowsableState.Advanced)]
	public class TokenEditSizablePopupHelper : SizablePopupHelper {
		public TokenEditSizablePopupHelper(IPopupSizeableForm owner) : base(owner) { }
	}

	[Browsable(false), EditorBrowsable(EditorBrowsableState.Advanced)]
	public class TokenEditPopupFormViewInfo : SimplePopupBaseSizeableFormViewInfo {
		public TokenEditPopupFormViewInfo(TokenEditPopupForm form) : base(form) { }
		public virtual TokenEditPopupForm Form { get { return base.Form as TokenEditPopupForm; } }
		protected override bool AllowSizing {
			get {
				return Form.AllowSizing;
			}
		}
		protected override bool CurrentSizing {
			get {
				return Form.CurrentSizing;
			}
		}
		protected override SizeGripPosition CurrentSizeGripPosition {
			get {
				return Form.CurrentSizeGripPosition;
			}
		}
	}
	[Browsable(false), EditorBrowsable(EditorBrowsableState.Advanced)]
	public class TokenEditPopupFormPainter : PopupBaseSizeableFormPainter {		
	}
	#endregion

	#region List Box
	/// <summary>
	/// Uses the combo box list accessibility unchanged.
	/// </summary>
	[Browsable(false), EditorBrowsable(EditorBrowsableState.Advanced)]
	public class TokenEditPopupListBoxAccessible : ComboBoxListBoxAccessible {
		public TokenEditPopupListBoxAccessible(BaseListBoxControl listBox) : base(listBox) { }
	}

	[ToolboxItem(false)]
	public class TokenEditPopupListBox : SimplePopupListBox {
		DefaultTokenEditDropDownControl ownerControl;

		public TokenEditPopupListBox(TokenEditPopupForm popupForm, DefaultTokenEditDropDownControl ownerControl) : base(popupForm) {
			// Display and value members are copied from the editor properties once, when the list
			// box is built.
			this.DisplayMember = GetDisplayProperty();
			this.ValueMember = GetValuesProperty();
			this.ownerControl = ownerControl;
		}

		protected override BaseAccessible CreateAccessibleInstance() {
			return new TokenEditPopupListBoxAccessible(this);
		}

		protected override void SetLastSelectedIndex(int index) {
			// The last selected index is kept on the owning drop-down control instead of the list
			// box.
			ownerControl.SelItemIndex = index;
		}

		protected override object GetDataSource() {
			return PopupForm.GetDataSource();
		}

		/// <summary>
		/// After filtering, the popup is resized to the number of rows that remain.
		/// </summary>
		public override void SetFilter(string text, string displayColumn) {
			base.SetFilter(text, displayColumn);
			OwnerEdit.UpdatePopupFormSize(ItemCount);
		}
		/// <summary>
		/// Typed text adds a StartsWith or Contains test on the display column, and selected tokens
		/// add an exclusion joined by And. With no text and no selection the result is null and no
		/// filter is applied. For example, text "ab" in StartWith mode with one selected value
		/// gives a StartsWith test on the display column combined with a not-equal test on the
		/// value column.
		/// </summary>
		protected override CriteriaOperator CreateFilterExpression(string text, string displayColumn) {
			CriteriaOperator filterCriteria = null;
			if(!string.IsNullOrEmpty(text)) {
				filterCriteria = new FunctionOperator(GetFunctionOperator(), new OperandProperty(displayColumn), text);
			}
			if(Properties.SelectedItems.Count > 0)
				filterCriteria = CriteriaOperator.And(filterCriteria, ExcludeSelectedValuesFilterExpression());
			return filterCriteria;
		}

		/// <summary>
		/// Only StartWith and Contains are mapped; any other PopupFilterMode throws
		/// ArgumentException.
		/// </summary>
		protected FunctionOperatorType GetFunctionOperator() {
			FunctionOperatorType result = default(FunctionOperatorType);
			switch(Properties.PopupFilterMode) {
				case TokenEditPopupFilterMode.StartWith:
					result = FunctionOperatorType.StartsWith;
					break;
				case TokenEditPopupFilterMode.Contains:
					result = FunctionOperatorType.Contains;
					break;
				default:
					throw new ArgumentException("PopupFilterMode");
			}
			return result;
		}

		protected RepositoryItemTokenEdit Properties { get { return OwnerEdit.Properties; } }

		protected override string GetItemText(object item) {
			// String items are shown as they are; other items use the base text lookup.
			var token = item as string;
			return token ?? base.GetItemText(item);
		}

		public override int CalcItemWidth(GraphicsInfo gInfo, object item) {
			// Space for the action button is added to every item's width, whether or not remove
			// buttons are shown.
			return base.CalcItemWidth(gInfo, item) + GetItemActionPlaceholderWidth();
		}
		protected virtual Size DefaultItemActionImageSize {
			get { return ScaleSize(new Size(16, 16)); }
		}
		protected virtual int GetItemActionPlaceholderWidth() {
			// The image width plus padding on each side: an unscaled 16 with padding 2 gives 20.
			return DefaultItemActionImageSize.Width + 2 * ViewInfo.DefaultItemActionPadding;
		}

		protected internal override bool HasItemActions {
			// Item actions exist only when remove buttons are turned on in the properties.
			get { return Properties.ShowRemoveTokenButtons; }
		}

		protected internal override void CreateItemActions(BaseListBoxViewInfo.ItemInfo itemInfo) {
			// Each item gets a fresh collection holding one delete action.
			itemInfo.ActionInfo = new ListItemActionCollection();
			itemInfo.ActionInfo.Add(new TokenEditPopupListItemDeleteActionInfo(itemInfo));
		}

		public TokenEdit OwnerEdit { get { return base.OwnerEdit as TokenEdit; } }
		protected internal new TokenEditPopupListBoxViewInfo ViewInfo { get { return base.ViewInfo as TokenEditPopupListBoxViewInfo; } }
		protected override BaseStyleControlViewInfo CreateViewInfo() {
			return new TokenEditPopupListBoxViewInfo(this);
		}
		public TokenEditPopupForm PopupForm { get { return this.OwnerForm as TokenEditPopupForm; } }
		protected virtual string GetDisplayProperty() { return Properties.DisplayMember; }
		protected virtual string GetValuesProperty() { return Properties.ValueMember; }
		protected override object GetDataSourceDisplayValue(int index) {
			// With an empty DisplayMember the row's display text is used; otherwise the value of
			// that member.
			return DisplayMember == string.Empty ?
				GetDataSourceDisplayText(index) :
				GetDataSourceValue(index, DisplayMember);
		}
		/// <summary>
		/// Builds a token from the row's value-member value and its display value converted to a
		/// string.
		/// </summary>
		protected internal virtual TokenEditToken GetDataSourceToken(int index) {
			var valueMember = GetDataSourceValue(index, ValueMember);
			var displayText = ConvertValueToString(GetDataSourceDisplayValue(index));
			return new TokenEditToken(displayText, valueMember);
		}

		/// <summary>
		/// Used by CreateFilterExpression only when at least one token is selected. The value
		/// column falls back to "Column" for a simple list adapter, else "Value". One selected
		/// value gives a not-equal test; several give a negated In over all selected values.
		/// </summary>
		protected virtual CriteriaOperator ExcludeSelectedValuesFilterExpression() {
			string displayColumn = GetValuesProperty();
			if(string.IsNullOrWhiteSpace(displayColumn))
				displayColumn = DataAdapter.IsSimpleListAdapter ? "Column" : "Value";
			var selectedListOperand = new OperandProperty(displayColumn);
			if(Properties.SelectedItems.Count == 1) {
				var constantValue = new ConstantValue(Properties.SelectedItems[0].Value);
				return new BinaryOperator(selectedListOperand, constantValue, BinaryOperatorType.NotEqual);
			} else {
				var constantValues = Properties.SelectedItems.Select(x => new ConstantValue(x.Value));
				return new InOperator(selectedListOperand, constantValues).Not();
			}			
		}

		protected internal override void OnActionItemClick(ListItemActionInfo action) {
			base.OnActionItemClick(action);
			// The action's visible index is mapped to the row index in the list source, which can
			// differ once a filter is applied.
			int index = DataAdapter.GetListSourceRowIndex(action.ItemIndex);
			// Properties.ProcessTokenRemoving decides whether removal goes ahead; a refusal leaves
			// the list and size unchanged. Only TokenEditToken items are taken out of the data
			// source, which is cast to IList for this.
			if(Properties.ProcessTokenRemoving(action.Item, action.ItemText, index)) {
				var token = action.Item as TokenEditToken;
				if(token != null)
					((IList)DataSource).Remove(token);
				OwnerEdit.UpdatePopupFormSize(ItemCount);
			}
		}
	}
	[Browsable(false), EditorBrowsable(EditorBrowsableState.Advanced)]
	public class TokenEditPopupListItemDeleteActionInfo : ListItemDeleteActionInfo {
		public TokenEditPopupListItemDeleteActionInfo(BaseListBoxViewInfo.ItemInfo info) : base(info) { }
	}

	[Browsable(false), EditorBrowsable(EditorBrowsableState.Advanced)]
	public class TokenEditPopupListBoxViewInfo : SimplePopupListBoxViewInfo {
		public TokenEditPopupListBoxViewInfo(TokenEditPopupListBox owner) : base(owner) { }
		/// <summary>
		/// The skin background element is used for the list's settings but is not drawn.
		/// </summary>
		protected override bool UseSkinBackgroundElement { get { return true; } }
		protected override bool DrawSkinBackgroundElement { get { return false; } }
		/// <summary>
		/// Adds 6 pixels to the base minimum item height while inflation is allowed.
		/// </summary>
		protected internal override int CalcItemMinHeight() {
			var result = base.CalcItemMinHeight();
			if(AllowInflateItem)
				result += GetInflateValue();
			return result;
		}

		protected override bool ContainsItemAction(ItemInfo itemInfo) {
			// The remove action appears only on the hot item, and only once the control's handle
			// exists.
			if(!HasItemActions || !OwnerControl.IsHandleCreated) return false;
			return itemInfo.Index == HotItemIndex;
		}

		protected virtual bool AllowInflateItem { get { return true; } }
		protected virtual int GetInflateValue() { return 6; }
	}
	#endregion

	#region TokenEditDropDownBoundsCalculatorBase

	[Browsable(false), EditorBrowsable(EditorBrowsableState.Advanced)]
	public abstract class TokenEditDropDownBoundsCalculatorBase {
		/// <summary>
		/// Returns the popup's screen bounds for the requested size next to the given editor.
		/// </summary>
		public abstract Rectangle CalcBounds(TokenEdit tokenEdit, Size size);
	}

	[Browsable(false), EditorBrowsable(EditorBrowsableState.Advanced)]
	public class TokenEditRegularDropDownBoundsCalculator : TokenEditDropDownBoundsCalculatorBase {
		public static TokenEditRegularDropDownBoundsCalculator Instance = new TokenEditRegularDropDownBoundsCalculator();
		public override Rectangle CalcBounds(TokenEdit tokenEdit, Size size) {
			// The popup is never narrower than the editor: requesting 150 for a 200-wide editor
			// gives 200.
			size.Width = Math.Max(size.Width, tokenEdit.Width);
			// The anchor is the editor's bottom-left corner in screen coordinates, shifted by
			// PopupOffset; the same point moved up by the editor's height is passed as the
			// alternative location.
			Point pt = tokenEdit.PointToScreen(new Point(0, tokenEdit.Height));
			pt.Offset(tokenEdit.Properties.PopupOffset.X, tokenEdit.Properties.PopupOffset.Y);
			Point screenLocation = ControlUtils.CalcLocation(pt, new Point(pt.X, pt.Y - tokenEdit.Height), size);
			// The final rectangle is constrained by ControlUtils.ConstrainFormBounds for this
			// editor.
			return ControlUtils.ConstrainFormBounds(tokenEdit, new Rectangle(screenLocation, size));
		}
	}
	[Browsable(false), EditorBrowsable(EditorBrowsableState.Advanced)]
	public class TokenEditOutlookDropDownBoundsCalculator : TokenEditDropDownBoundsCalculatorBase {
		public static TokenEditOutlookDropDownBoundsCalculator Instance = new TokenEditOutlookDropDownBoundsCalculator();
		public override Rectangle CalcBounds(TokenEdit tokenEdit, Size size) {			
			// The popup is aligned with the edit box, at its right edge for right-to-left layout;
			// until the view info is ready the rectangle stays empty, so x is 0.
			var calendarRect = Rectangle.Empty;
			if(tokenEdit.ViewInfo != null && tokenEdit.ViewInfo.IsReady)
				calendarRect = tokenEdit.ViewInfo.GetMaskBoxRect();
			int popupX = tokenEdit.IsRightToLeft ? calendarRect.Right : calendarRect.X;
			Point pt = tokenEdit.PointToScreen(new Point(popupX, tokenEdit.Height));
			pt.Offset(tokenEdit.Properties.PopupOffset.X, tokenEdit.Properties.PopupOffset.Y);
			Point screenLocation = ControlUtils.CalcLocation(pt, new Point(pt.X, pt.Y - tokenEdit.Height), size);
			// Unlike the regular calculator, the width is kept as requested and not widened to the
			// editor.
			return ControlUtils.ConstrainFormBounds(tokenEdit, new Rectangle(screenLocation, size));
		}
	}
	#endregion

	#region TokenEditHookPopup
	[Browsable(false), EditorBrowsable(EditorBrowsableState.Advanced)]
	public class TokenEditHookPopup : HookPopup {
		public TokenEditHookPopup(TokenEdit tokenEdit) : base(tokenEdit) { }
		protected TokenEdit Owner { get { return Popup as TokenEdit; } }
		protected override bool ClosePopupByOuterMouseClick(IPopupControl pc) {
			// In a grid in-place editor with validation on lost focus, tokens are validated before
			// the base decides whether the outside click closes the popup.
			if(this.Owner.InplaceType == InplaceType.Grid && this.Owner.Properties.AllowValidateOnLostFocus)
				this.Owner.DoValidateTokens(false);
			return base.ClosePopupByOuterMouseClick(pc);
		}
	}
	#endregion
}
