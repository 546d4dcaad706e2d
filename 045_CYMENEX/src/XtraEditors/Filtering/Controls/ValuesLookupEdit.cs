/*
 * Supplies the value editors used when building column filters, and maps editor kinds and value
 * types to the auto-filter conditions they allow. ValuesLookupEdit always creates a
 * RepositoryItemsValuesLookupEdit as its properties. That item creates the view info, which
 * decides which of the clear and calendar buttons to show, and the painter. The editor's popup
 * form uses its own view info and painter to make room for data images in rows, or to draw display
 * text as HTML when HTML drawing is forced. The editor and its item share one counter,
 * isInTextProcessing: ProcessText raises it, and EditValueChangedFiringMode reads it to switch to
 * buffered notification while typed text is being processed. The two static classes at the end
 * hold shared singleton instances, each returning one fixed condition group.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using System.Collections;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Security.Permissions;
using System.Security;
using System.ComponentModel.Design;
using CYMENEX.Utils.Win;
using CYMENEX.Utils;
using CYMENEX.Utils.Runtime;
using CYMENEX.Utils.Drawing;
using CYMENEX.Utils.Imaging;
using CYMENEX.Utils.Design;
using CYMENEX.Utils.Filtering.Internal;
using CYMENEX.Accessibility;
using CYMENEX.Data.Helpers;
using CYMENEX.XtraEditors.Filtering.Controls;
using CYMENEX.XtraEditors.Filtering.Internal;
using CYMENEX.XtraEditors.Drawing;
using CYMENEX.XtraEditors.ViewInfo;
using CYMENEX.XtraEditors.Controls;
using CYMENEX.XtraEditors.Popup;
using CYMENEX.XtraEditors.Repository;
using CYMENEX.XtraEditors.Registrator;

namespace CYMENEX.XtraEditors.Filtering.Controls {
	#region ValuesLookupEdit
	/// <summary>
	/// Lookup editor for filter values. Because CreateRepositoryItem installs a
	/// RepositoryItemsValuesLookupEdit, the typed Properties accessor below returns that item
	/// rather than null once construction has run.
	/// </summary>
	[ToolboxItem(false)]
	public sealed class ValuesLookupEdit : CYMENEX.XtraEditors.LookUpEdit {
		public ValuesLookupEdit() : base() { }
		/// <summary>
		/// Installs the values-specific item and binds it back to this editor, so that Properties,
		/// ViewInfo and the painter all come from that item.
		/// </summary>
		protected sealed override void CreateRepositoryItem() {
			this.fProperties = new RepositoryItemsValuesLookupEdit();
			this.fProperties.SetOwnerEdit(this);
		}
		public sealed override string EditorTypeName { get { return "ValuesLookupEdit"; } }
		/// <summary>
		/// Uses `as`, so the result would be null only if an item of another type were assigned to
		/// the base properties.
		/// </summary>
		[Description(""), CYMENEX.XtraEditors.DXCategory("Properties"), DesignerSerializationVisibility(DesignerSerializationVisibility.Content), SmartTagSearchNestedProperties()]
		public new RepositoryItemsValuesLookupEdit Properties { get { return base.Properties as RepositoryItemsValuesLookupEdit; } }

		/// <summary>
		/// Buttons implementing IDefaultEditorButton never open the popup. A clear button clears
		/// and a calendar button opens the inner popup. Any other default button does nothing,
		/// because of the unconditional return. Only non-default buttons reach ActionShowPopup.
		/// </summary>
		protected override void OnDefaultPressButton(Drawing.EditorButtonObjectInfoArgs buttonInfo) {
			var button = buttonInfo.Button as CYMENEX.XtraEditors.Repository.IDefaultEditorButton;
			if(button != null) {
				if(button is CYMENEX.XtraEditors.Repository.ClearButton) ActionClear();
				if(button is CYMENEX.XtraEditors.Repository.CalendarButton) ActionCalendar(buttonInfo);
				return;
			}
			ActionShowPopup(buttonInfo);
		}
		/// <summary>
		/// Runs between BeginInit and EndInit, so the null edit value and the image reset are
		/// applied as one batch. The view info's forced hiding of the null-value prompt is reset
		/// before the value becomes null.
		/// </summary>
		void ActionClear() {
			Properties.BeginInit();
			if(ViewInfo != null) ViewInfo.ResetForceHideNullValuePrompt();
			this.EditValue = null;
			Properties.UpdateDataImagesContextImage(null);
			Properties.EndInit();
		}
		/// <summary>
		/// A separate popup editor assigned from outside. While it is null, the calendar button has
		/// no effect.
		/// </summary>
		public PopupBaseEdit InnerPopupEdit { get; set; }
		/// <summary>
		/// Keeps the inner editor's Y position, moves it horizontally toward the pressed button,
		/// then shows its popup.
		/// </summary>
		void ActionCalendar(EditorButtonObjectInfoArgs buttonInfo) {
			if(this.InnerPopupEdit == null) return;
			InnerPopupEdit.Location = new Point(GetLocationX(buttonInfo), InnerPopupEdit.Location.Y);
			InnerPopupEdit.ShowPopup();
		}
		/// <summary>
		/// Adds the button's X to the inner editor's X only if the sum stays below this editor's
		/// width. For example, an inner X of 10, a button X of 150 and a width of 200 give 160. A
		/// button X of 195 would give 205, so X stays at 10.
		/// </summary>
		int GetLocationX(EditorButtonObjectInfoArgs buttonInfo) {
			int x = InnerPopupEdit.Location.X;
			int buttonX = buttonInfo.Bounds.X;
			if(x + buttonX < Width) x += buttonX;
			return x;
		}

		/// <summary>
		/// A lookup is textual when no column type is set or the column holds strings. In that case
		/// typed text is used directly as the value.
		/// </summary>
		bool IsTextualLookup { get { return Properties.ColumnType == null || Properties.ColumnType == typeof(string); } }
		/// <summary>
		/// For non-textual columns, the value comes from the working strategy's inner editor
		/// instead of the raw text of the key-press helper.
		/// </summary>
		protected override object EditorTextToEditValue(CYMENEX.XtraEditors.Controls.KeyPressHelper helper) {
			if(!IsTextualLookup) {
				return this.WorkingStrategy.InnerEditorGetEditValue();
			}
			return helper.Text;
		}
		/// <summary>
		/// With masked input on a non-textual column, a value the strategy reports as not matching
		/// skips the base change handling entirely.
		/// </summary>
		protected override void OnMaskBox_ValueChanged(object sender, EventArgs e) {
			if(Properties.UseMaskedInput && !this.WorkingStrategy.IsMatch && !IsTextualLookup) return;
			base.OnMaskBox_ValueChanged(sender, e);
		}
		/// <summary>
		/// Applies the same mask guard to changes coming from the controller, so both change paths
		/// reject non-matching non-textual input alike.
		/// </summary>
		protected internal override void OnControllerValueChanged(Func<object> controllerGetEditValue) {
			if(Properties.UseMaskedInput && !this.WorkingStrategy.IsMatch && !IsTextualLookup) return;
			base.OnControllerValueChanged(controllerGetEditValue);
		}
		/// <summary>
		/// Brackets base ProcessText with the item's counter. While the counter is above zero, the
		/// item reports Buffered firing mode. Because it is a counter, nested calls stay buffered
		/// until the outermost call finishes.
		/// </summary>
		protected override void ProcessText(CYMENEX.XtraEditors.Controls.KeyPressHelper helper, bool canImmediatePopup, char pressedKey, bool partialSearch) {
			this.Properties.isInTextProcessing++;
			base.ProcessText(helper, canImmediatePopup, pressedKey, partialSearch);
			this.Properties.isInTextProcessing--;
		}
		/// <summary>
		/// Notifies first, then refreshes the context image for the new value. ActionClear makes
		/// the same call with null.
		/// </summary>
		protected override void OnEditValueChanged() {
			base.OnEditValueChanged();
			Properties.UpdateDataImagesContextImage(this.EditValue);
		}
		protected override PopupBaseForm CreatePopupForm() { return new ValuesLookupForm(this); }
		/// <summary>
		/// Popup form that removes the base minimum size and uses view info and painter subclasses
		/// aware of data images.
		/// </summary>
		sealed class ValuesLookupForm : PopupLookUpEditForm { 
			public ValuesLookupForm(LookUpEdit ownerEdit) : base(ownerEdit) { }
			protected override Size DefaultMinFormSize { get { return Size.Empty; } }
			protected override PopupBaseFormViewInfo CreateViewInfo() {
				return new ValuesLookupFormViewInfo(this);
			}
			protected override PopupBaseFormPainter CreatePainter() {
				return new ValuesLookupFormPainter();
			}

			sealed class ValuesLookupFormViewInfo : PopupLookUpEditFormViewInfo { 
				/// <summary>
				/// Vertical padding added around data images in rows. Written by CalcGridRows and
				/// read both by CalcRowCellImage and by the painter's UpdateDataImageRect.
				/// </summary>
				internal int dataImageIndent;
				public ValuesLookupFormViewInfo(ValuesLookupForm form) : base(form) { }
				/// <summary>
				/// The scaled indent is assigned before the base row calculation, so the value is
				/// current when rows are measured.
				/// </summary>
				protected override void CalcGridRows() {
					this.dataImageIndent = this.ScaleInteger(2);
					base.CalcGridRows();
				}
				/// <summary>
				/// For the display-member column when data images exist, the base image calculation
				/// is not called. Instead, the row grows to fit the image height plus the indent.
				/// For example, a 16-pixel image with an indent of 2 needs 18: a 16-pixel row
				/// becomes 18, and a 20-pixel row stays 20. If the image size is empty, the row is
				/// left unchanged. Other columns, or items without data images, use the base
				/// calculation.
				/// </summary>
				protected override void CalcRowCellImage(LookUpRowInfo ri, LookUpColumnHeaderObjectInfoArgs header) {
					RepositoryItemLookUpEdit p = this.Form.Properties;
					if(p != null && p.HasDataImages && header.Column.FieldName == p.DisplayMember) {
						CYMENEX.Utils.HorzAlignment align;
						Size size = p.GetDataImagesLookupImageSize(out align);
						if(!size.IsEmpty) {
							ri.Bounds = new Rectangle(ri.Bounds.Left, ri.Bounds.Top, ri.Bounds.Width, Math.Max(size.Height + this.dataImageIndent, ri.Bounds.Height));
							return;
						}
					}
					else {
						base.CalcRowCellImage(ri, header);
					}
				}
			}
			/// <summary>
			/// Painter that reserves and draws data images in cells, unless HTML drawing is forced,
			/// in which case the display text is drawn as HTML only.
			/// </summary>
			sealed class ValuesLookupFormPainter : PopupLookUpFormPainter { 
				/// <summary>
				/// The image rectangle is updated before base DrawCell, so the text drawing that
				/// follows sees the reserved area. In forced HTML mode no rectangle is reserved.
				/// </summary>
				protected override void DrawCell(LookUpCustomDrawCellArgs drawArgs, PopupLookUpEditFormViewInfo vi) {
					if(!(vi.Form.Properties as RepositoryItemsValuesLookupEdit).GetHtmlDrawForced())
						UpdateDataImageRect(drawArgs, vi);
					base.DrawCell(drawArgs, vi);
				}
				/// <summary>
				/// In normal mode the image is drawn first and the base text drawing follows. In
				/// forced HTML mode only the HTML display text is drawn, with neither image nor
				/// base text.
				/// </summary>
				protected override void DrawCellText(LookUpCustomDrawCellArgs args, PopupLookUpEditFormViewInfo vi) {
					RepositoryItemsValuesLookupEdit p = vi.Form.Properties as RepositoryItemsValuesLookupEdit;
					if(!p.GetHtmlDrawForced()) {
						DrawDataImage(args, p);
						base.DrawCellText(args, vi);
						return;
					}
					args.DrawHtmlText(args.DisplayText);
				}
				/// <summary>
				/// The cast to ValuesLookupFormViewInfo holds because this form's CreateViewInfo
				/// always returns that type. The indent and the right-to-left flag shape the image
				/// area.
				/// </summary>
				void UpdateDataImageRect(LookUpCustomDrawCellArgs drawArgs, PopupLookUpEditFormViewInfo vi) {
					RepositoryItemsValuesLookupEdit p = vi.Form.Properties as RepositoryItemsValuesLookupEdit;
					if(p != null && p.HasDataImages) {
						drawArgs.UpdateCellImageRect(p, ((ValuesLookupForm.ValuesLookupFormViewInfo)vi).dataImageIndent, vi.IsRightToLeft);
					}
				}
				/// <summary>
				/// Picks the selected or normal image for the row key and draws it only into a
				/// non-empty reserved rectangle. DestroyImageListImage is called after drawing,
				/// including when no image was returned.
				/// </summary>
				void DrawDataImage(LookUpCustomDrawCellArgs args, RepositoryItemLookUpEdit lookup) {
					if(lookup != null && lookup.HasDataImages) {
						if(!args.CellImageRect.IsEmpty) {
							Image img = lookup.GetDataImagesLookupImage(args.RowKey, args.IsRowSelected ? ObjectState.Selected : ObjectState.Normal);
							if(img != null) args.Cache.DrawImage(img, args.CellImageRect);
							ImageCollection.DestroyImageListImage(img);
						}
					}
				}
			}
		}
	}
	#endregion ValuesLookupEdit

	#region RepositoryItemsValuesLookupEdit
	/// <summary>
	/// Repository item whose factory overrides all return the values-lookup editor, view info,
	/// painter and accessible object. It also ignores assignments to NullText and
	/// EditValueChangedFiringMode.
	/// </summary>
	[ToolboxItem(false)]
	public class RepositoryItemsValuesLookupEdit : CYMENEX.XtraEditors.Repository.RepositoryItemLookUpEdit {
		/// <summary>
		/// Number of ProcessText calls in progress on the owning ValuesLookupEdit.
		/// EditValueChangedFiringMode reads it.
		/// </summary>
		internal int isInTextProcessing;

		public sealed override string EditorTypeName { get { return "ValuesLookupEdit"; } }
        public sealed override Type GetEditorType() {
			return typeof(ValuesLookupEdit);
		}
		public sealed override BaseEdit CreateEditor() {
			return new ValuesLookupEdit();
		}
        protected sealed override RepositoryItem CreateRepositoryItem() {
			return new RepositoryItemsValuesLookupEdit();
		}
		protected internal sealed override BaseAccessible CreateAccessibleInstance() {
			return new LookUpEditAccessible(this);
		}
		public sealed override BaseEditViewInfo CreateViewInfo() {
			return new RepositoryItemsValuesLookupEditViewInfo(this);
		}
		public sealed override BaseEditPainter CreatePainter() {
			return new RepositoryItemsValuesLookupEditPainter();
		}
		/// <summary>
		/// NullText always mirrors NullValuePrompt, and the empty setter discards assigned values.
		/// </summary>
		[DefaultValue(""), Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public override string NullText { get { return base.NullValuePrompt; } set { } }

		/// <summary>
		/// Forced HTML drawing takes precedence. Otherwise the base setting decides.
		/// </summary>
		protected internal override bool GetAllowHtmlDraw() {
			if(GetHtmlDrawForced()) return true;
			return base.GetAllowHtmlDraw();
		}
		/// <summary>
		/// True only when DataItemsLookup is ExcelFilteringDataEventArgs with ForceHtmlDraw set.
		/// Null or any other type gives false.
		/// </summary>
		protected internal bool GetHtmlDrawForced() {
			var filterDataArgs = this.DataItemsLookup as ExcelFilteringDataEventArgs;
			return filterDataArgs != null && filterDataArgs.ForceHtmlDraw;
		}
		
		/// <summary>
		/// The source counts as empty only when DataSource is null and there is either no adapter
		/// or an adapter with no data source.
		/// </summary>
		protected internal sealed override bool LookUpSourceEmpty {
			get {
				return this.DataSource == null && 
					(DataAdapter == null || DataAdapter.DataSource == null);
			}
		}
		
		/// <summary>
		/// Both arguments are ignored: typed text is accepted as a new value exactly when the text
		/// edit style is Standard.
		/// </summary>
		protected sealed override bool AllowEditorTextAsNewValue(DefaultBoolean accept, DefaultBoolean defaultValue) {
			return TextEditStyle == CYMENEX.XtraEditors.Controls.TextEditStyles.Standard;
		}
		
		/// <summary>
		/// Display text comes from an IDisplayTextService obtained through Tag when Tag is an
		/// IServiceProvider offering one. Otherwise the base text is used.
		/// </summary>
		protected sealed override string GetNewValueDisplayText(object editValue) {
			var serviceProvider = Tag as IServiceProvider;
			var displayTextService = GetDisplayTextService(serviceProvider);
			return displayTextService != null ? displayTextService.GetDisplayText(editValue) : base.GetNewValueDisplayText(editValue);
		}
		
		IDisplayTextService GetDisplayTextService(IServiceProvider serviceProvider) {
			if(serviceProvider == null) return null;
			return serviceProvider.GetService(typeof(IDisplayTextService)) as IDisplayTextService;
		}

		/// <summary>
		/// Null input is allowed unless AllowNullInput is explicitly False, so Default counts as
		/// allowed.
		/// </summary>
		protected internal sealed override bool IsNullInputAllowed { get { return AllowNullInput != DefaultBoolean.False; } }

		protected sealed override CYMENEX.XtraEditors.Controls.SearchMode GetDefaultSearchMode() {
			return CYMENEX.XtraEditors.Controls.SearchMode.OnlyInPopup;
		}
		
		/// <summary>
		/// The setter discards values. The mode is Buffered while isInTextProcessing is above zero,
		/// and Default otherwise.
		/// </summary>
		[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public sealed override CYMENEX.XtraEditors.Controls.EditValueChangedFiringMode EditValueChangedFiringMode {
			get { return isInTextProcessing > 0 ? CYMENEX.XtraEditors.Controls.EditValueChangedFiringMode.Buffered : CYMENEX.XtraEditors.Controls.EditValueChangedFiringMode.Default; }
			set {  }
		}

		/// <summary>
		/// Button order is clear, then whatever the base adds, then calendar. Whether each one
		/// shows is decided by the view info's CanDisplayButton.
		/// </summary>
		public sealed override void CreateDefaultButton() {
			this.Buttons.Add(new CYMENEX.XtraEditors.Repository.ClearButton());
			base.CreateDefaultButton();
			this.Buttons.Add(new CYMENEX.XtraEditors.Repository.CalendarButton());
		}

		/// <summary>
		/// The key member is hidden automatically when the data source is a list of
		/// object-to-string pairs or something LookupUtils treats as a dictionary.
		/// </summary>
		protected sealed override bool AutoHideDictionaryKeyMember() {
			return DataSource is List<KeyValuePair<object,string>> || LookupUtils.IsDictionary(DataSource);
		}

		/// <summary>
		/// A value-type custom filter in Standard style gets near-aligned columns. Any other case
		/// returns the column unchanged.
		/// </summary>
		protected sealed override CYMENEX.XtraEditors.Controls.LookUpColumnInfo SetColumn(CYMENEX.XtraEditors.Controls.LookUpColumnInfo columnInfo) {
			var controlModel = Tag as ICustomUIFilterDialogViewModel;
			if(controlModel != null && controlModel.FiltersType == CustomUIFiltersType.Value && TextEditStyle == TextEditStyles.Standard) {
				columnInfo.Alignment = CYMENEX.Utils.HorzAlignment.Near;
			}
			return columnInfo;
		}
	}
	#endregion RepositoryItemsValuesLookupEdit

	#region RepositoryItemsValuesLookupEditViewInfo
	/// <summary>
	/// Shows the null-value prompt even while focused, and controls when the clear and calendar
	/// buttons appear.
	/// </summary>
	sealed class RepositoryItemsValuesLookupEditViewInfo : CYMENEX.XtraEditors.ViewInfo.LookUpEditViewInfo {
		public RepositoryItemsValuesLookupEditViewInfo(RepositoryItem item) : base(item) { }
		protected internal override bool ShowNullValuePromptWhenFocused { get { return true; } }
		/// <summary>
		/// Clear shows only for a non-null value. Calendar is hidden for time-only and TimeSpan
		/// column types, and otherwise shows only in Standard style. Every other button follows the
		/// base rule.
		/// </summary>
		protected override bool CanDisplayButton(CYMENEX.XtraEditors.Controls.EditorButton btn) {
			if(btn is CYMENEX.XtraEditors.Repository.ClearButton) {
				return !Item.IsNullValue(EditValue);
			}
			if(btn is CYMENEX.XtraEditors.Repository.CalendarButton) {
				if(DefaultEditorsRepository.IsTimeOnly(Item.ColumnType)) {
					return false;
				}
				if(DefaultEditorsRepository.IsTimeSpan(Item.ColumnType)) {
					return false;
				}
				return Item.TextEditStyle == CYMENEX.XtraEditors.Controls.TextEditStyles.Standard;
			}
			return base.CanDisplayButton(btn);
		}
	}
	#endregion RepositoryItemsValuesLookupEditViewInfo

	#region RepositoryItemsValuesLookupEditPainter
	sealed class RepositoryItemsValuesLookupEditPainter : CYMENEX.XtraEditors.Drawing.LookUpEditPainter {
		
	}
	#endregion RepositoryItemsValuesLookupEditPainter

	#region InvisibleDateEdit
	/// <summary>
	/// DateEdit that reports itself as visible through IPopupOwnerVisibilityProvider, regardless of
	/// the control's own visibility.
	/// </summary>
	[ToolboxItem(false), EditorBrowsable(EditorBrowsableState.Never), Browsable(false)]
	public class InvisibleDateEdit : CYMENEX.XtraEditors.DateEdit, IPopupOwnerVisibilityProvider {
		bool IPopupOwnerVisibilityProvider.Visible { get { return true; } }
	}
	#endregion InvisibleDateEdit

	#region FilterRadioGroup
	/// <summary>
	/// Radio group whose properties are always a RepositoryItemFilterRadioGroup, installed the same
	/// way as in ValuesLookupEdit.
	/// </summary>
	[ToolboxItem(false)]
	public class FilterRadioGroup : CYMENEX.XtraEditors.RadioGroup {
		public FilterRadioGroup() : base() { }
		public sealed override string EditorTypeName { get { return "FilterRadioGroup"; } }
		protected override void CreateRepositoryItem() {
			this.fProperties = new RepositoryItemFilterRadioGroup();
			this.fProperties.SetOwnerEdit(this);
		}
	}

	#endregion FilterRadioGroup

	#region RepositoryItemFilterRadioGroup
	[ToolboxItem(false)]
	public class RepositoryItemFilterRadioGroup : CYMENEX.XtraEditors.Repository.RepositoryItemRadioGroup {
		/// <summary>
		/// The static constructor runs once before the type is first used, so the registration
		/// happens before any instance exists.
		/// </summary>
		static RepositoryItemFilterRadioGroup() {
			RegisterRepositoryItemFilterRadioGroup();
		}
		internal static void RegisterRepositoryItemFilterRadioGroup() {
			// Registers the editor name with its edit, item and view info types, one shared
			// painter instance, and the accessible type. Each call adds another entry.
			EditorRegistrationInfo.Default.Editors.Add(new EditorClassInfo("FilterRadioGroup", typeof(FilterRadioGroup), typeof(RepositoryItemFilterRadioGroup),
				typeof(RepositoryItemFilterRadioGroupViewInfo), new RepositoryItemsFilterRadioGroupPainter(), true, null, typeof(RadioGroupAccessible)));
		}
		public override BaseEditViewInfo CreateViewInfo() {
			return new RepositoryItemFilterRadioGroupViewInfo(this);
		}
	}

	/// <summary>
	/// Shrinks the content indents relative to the base: one less horizontally and two less
	/// vertically.
	/// </summary>
	class RepositoryItemFilterRadioGroupViewInfo : CYMENEX.XtraEditors.ViewInfo.RadioGroupViewInfo {
		public RepositoryItemFilterRadioGroupViewInfo(CYMENEX.XtraEditors.Repository.RepositoryItem item) : base(item) { }
		protected internal override int HorzContentIndent { get { return base.HorzContentIndent - 1; } }
		protected internal override int VertContentIndent { get { return base.VertContentIndent - 2; } }
	}

	class RepositoryItemsFilterRadioGroupPainter : CYMENEX.XtraEditors.Drawing.RadioGroupPainter {

	}

	#endregion RepositoryItemFilterRadioGroup
}

namespace CYMENEX.XtraEditors.Filtering.Internal {
	#region AutoFilterByEditor
	/// <summary>
	/// Shared singleton instances, each returning one fixed condition group for an editor kind.
	/// Text inherits All's NONDEFAULT group, Check inherits None's EMPTY group, and Date and
	/// DateTimeOffset both return DATE.
	/// </summary>
	public static class AutoFilterByEditor {
		public static readonly IAutoFilterByEditor All = new AutoFilterByEditorAll();		
		public static readonly IAutoFilterByEditor None = new AutoFilterByEditorNone();
		public static readonly IAutoFilterByEditor Text = new AutoFilterByEditorText();
		public static readonly IAutoFilterByEditor Check = new AutoFilterByEditorCheck();
		public static readonly IAutoFilterByEditor Lookup = new AutoFilterByEditorLookup();		
		public static readonly IAutoFilterByEditor Simple = new AutoFilterByEditorSimple();		
		public static readonly IAutoFilterByEditor Numeric = new AutoFilterByEditorNumeric();		
		public static readonly IAutoFilterByEditor Date = new AutoFilterByEditorDate();
		public static readonly IAutoFilterByEditor DateTimeOffset = new AutoFilterByEditorDateTimeOffset();
		public static readonly IAutoFilterByEditor TimeSpan = new AutoFilterByEditorTimeSpan();
		public static readonly IAutoFilterByEditor Token = new AutoFilterByEditorToken();

		/// <summary>
		/// Left unsealed because AutoFilterByEditorText derives from it and inherits the NONDEFAULT
		/// group.
		/// </summary>
		class AutoFilterByEditorAll : IAutoFilterByEditor {
			IEnumerable<ColumnAutoFilterCondition> IAutoFilterByEditor.GetAllowedConditions() {
				return ColumnAutoFilterConditionGroups.NONDEFAULT;
			}
		}

		/// <summary>
		/// Left unsealed because AutoFilterByEditorCheck derives from it and inherits the EMPTY
		/// group.
		/// </summary>
		class AutoFilterByEditorNone : IAutoFilterByEditor {
			IEnumerable<ColumnAutoFilterCondition> IAutoFilterByEditor.GetAllowedConditions() {
				return ColumnAutoFilterConditionGroups.EMPTY;
			}
		}

		/// <summary>
		/// Adds nothing, so text editors allow the same conditions as All.
		/// </summary>
		sealed class AutoFilterByEditorText : AutoFilterByEditorAll {
			
		}

		/// <summary>
		/// Adds nothing, so check editors allow no conditions, the same as None.
		/// </summary>
		sealed class AutoFilterByEditorCheck : AutoFilterByEditorNone {
			
		}

		sealed class AutoFilterByEditorLookup : IAutoFilterByEditor {
			IEnumerable<ColumnAutoFilterCondition> IAutoFilterByEditor.GetAllowedConditions() {
				return ColumnAutoFilterConditionGroups.LOOKUP;
			}
		}

		sealed class AutoFilterByEditorSimple : IAutoFilterByEditor {
			IEnumerable<ColumnAutoFilterCondition> IAutoFilterByEditor.GetAllowedConditions() {
				return ColumnAutoFilterConditionGroups.SIMPLE;
			}
		}

		sealed class AutoFilterByEditorNumeric : IAutoFilterByEditor {
			IEnumerable<ColumnAutoFilterCondition> IAutoFilterByEditor.GetAllowedConditions() {
				return ColumnAutoFilterConditionGroups.NUMERIC;
			}
		}

		sealed class AutoFilterByEditorDate : IAutoFilterByEditor {
			IEnumerable<ColumnAutoFilterCondition> IAutoFilterByEditor.GetAllowedConditions() {
				return ColumnAutoFilterConditionGroups.DATE;
			}
		}

		/// <summary>
		/// Same DATE group as AutoFilterByEditorDate.
		/// </summary>
		sealed class AutoFilterByEditorDateTimeOffset : IAutoFilterByEditor {
			IEnumerable<ColumnAutoFilterCondition> IAutoFilterByEditor.GetAllowedConditions() {
				return ColumnAutoFilterConditionGroups.DATE;
			}
		}

		sealed class AutoFilterByEditorTimeSpan : IAutoFilterByEditor {
			IEnumerable<ColumnAutoFilterCondition> IAutoFilterByEditor.GetAllowedConditions() {
				return ColumnAutoFilterConditionGroups.TIME;
			}
		}

		sealed class AutoFilterByEditorToken : IAutoFilterByEditor {
			IEnumerable<ColumnAutoFilterCondition> IAutoFilterByEditor.GetAllowedConditions() {
				return ColumnAutoFilterConditionGroups.TOKEN;
			}
		}
	}
	#endregion AutoFilterByEditor

	#region AutoFilterByType
	/// <summary>
	/// Resolvers keyed by type family. Each one ignores its valueType argument and returns a fixed
	/// group: DateTime, DateOnly and DateTimeOffset give DATE, TimeSpan and TimeOnly give TIME,
	/// String gives TEXT, and Default gives EMPTY.
	/// </summary>
	public static class AutoFilterByType {
		public static readonly IAutoFilterByType Default = new AutoFilterByTypeDefault();
		public static readonly IAutoFilterByType Simple = new AutoFilterByTypeSimple();
		public static readonly IAutoFilterByType Comparable = new AutoFilterByTypeComparable();
		public static readonly IAutoFilterByType Numeric = new AutoFilterByTypeNumeric();
		public static readonly IAutoFilterByType DateTime = new AutoFilterByTypeDateTime();
		public static readonly IAutoFilterByType DateOnly = new AutoFilterByTypeDateOnly();
		public static readonly IAutoFilterByType DateTimeOffset = new AutoFilterByTypeDateTimeOffset();
		public static readonly IAutoFilterByType TimeSpan = new AutoFilterByTypeTimeSpan();
		public static readonly IAutoFilterByType TimeOnly = new AutoFilterByTypeTimeOnly();
		public static readonly IAutoFilterByType String = new AutoFilterByTypeString();

		sealed class AutoFilterByTypeDefault : IAutoFilterByType {
			/// <summary>
			/// valueType is not used, so every type resolves to the empty group here.
			/// </summary>
			IEnumerable<ColumnAutoFilterCondition> IAutoFilterByType.ResolveByType(Type valueType) {
				return ColumnAutoFilterConditionGroups.EMPTY;
			}
		}

		sealed class AutoFilterByTypeSimple : IAutoFilterByType {
			IEnumerable<ColumnAutoFilterCondition> IAutoFilterByType.ResolveByType(Type valueType) {
				return ColumnAutoFilterConditionGroups.SIMPLE;
			}
		}

		sealed class AutoFilterByTypeComparable : IAutoFilterByType {
			IEnumerable<ColumnAutoFilterCondition> IAutoFilterByType.ResolveByType(Type valueType) {
				return ColumnAutoFilterConditionGroups.COMPARABLE;
			}
		}

		sealed class AutoFilterByTypeNumeric : IAutoFilterByType {
			IEnumerable<ColumnAutoFilterCondition> IAutoFilterByType.ResolveByType(Type valueType) {
				return ColumnAutoFilterConditionGroups.NUMERIC;
			}
		}

		sealed class AutoFilterByTypeDateTime : IAutoFilterByType {
			IEnumerable<ColumnAutoFilterCondition> IAutoFilterByType.ResolveByType(Type valueType) {
				return ColumnAutoFilterConditionGroups.DATE;
			}
		}

		sealed class AutoFilterByTypeDateOnly : IAutoFilterByType {
			IEnumerable<ColumnAutoFilterCondition> IAutoFilterByType.ResolveByType(Type valueType) {
				return ColumnAutoFilterConditionGroups.DATE;
			}
		}

		/// <summary>
		/// Shares the DATE group with DateTime and DateOnly.
		/// </summary>
		sealed class AutoFilterByTypeDateTimeOffset : IAutoFilterByType {
			IEnumerable<ColumnAutoFilterCondition> IAutoFilterByType.ResolveByType(Type valueType) {
				return ColumnAutoFilterConditionGroups.DATE;
			}
		}

		sealed class AutoFilterByTypeTimeSpan : IAutoFilterByType {
			IEnumerable<ColumnAutoFilterCondition> IAutoFilterByType.ResolveByType(Type valueType) {
				return ColumnAutoFilterConditionGroups.TIME;
			}
		}

		/// <summary>
		/// Shares the TIME group with TimeSpan.
		/// </summary>
		sealed class AutoFilterByTypeTimeOnly : IAutoFilterByType {
			IEnumerable<ColumnAutoFilterCondition> IAutoFilterByType.ResolveByType(Type valueType) {
				return ColumnAutoFilterConditionGroups.TIME;
			}
		}

		sealed class AutoFilterByTypeString : IAutoFilterByType {
			IEnumerable<ColumnAutoFilterCondition> IAutoFilterByType.ResolveByType(Type valueType) {
				return ColumnAutoFilterConditionGroups.TEXT;
			}
		}
	}
	#endregion AutoFilterByType
}
