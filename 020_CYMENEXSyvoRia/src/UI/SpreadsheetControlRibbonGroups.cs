/*
 * Defines the ribbon page groups and bar items that connect a spreadsheet control's formatting
 * commands to the ribbon. The page groups supply localized captions, and the styles group also
 * adds a gallery reduce operation at design time. The font name, font size and number format edit
 * items each keep a readonly default width. Each constructor sets that width, so the width is
 * written out only when it differs. The color items report None as their base command id and build
 * their command in CreateCommand. They ask the control first, fall back to constructing the
 * command directly, and expose the real id through ISpreadsheetCommandBarItem.
 */
using System;
using System.Windows.Forms;
using System.ComponentModel.Design;
using System.ComponentModel;
using CYMENEX.Office.UI;
using CYMENEX.Utils;
using CYMENEX.Utils.Commands;
using CYMENEX.Utils.UI;
using CYMENEX.Office.Localization;
using CYMENEX.XtraEditors;
using CYMENEX.XtraPrinting;
using CYMENEX.Office.Drawing;
using CYMENEX.SyvoRia.Commands;
using CYMENEX.SyvoRia.Localization;
using CYMENEX.SyvoRia.UI.Internal;
using CYMENEX.XtraBars.Ribbon;
using CYMENEX.SyvoRia.Export;
using CYMENEX.SyvoRia.Design;
using CYMENEX.XtraBars.Commands;
namespace CYMENEX.SyvoRia.UI
{
	#region NumberRibbonPageGroup
	public class NumberRibbonPageGroup : SpreadsheetControlRibbonPageGroup
	{
		public NumberRibbonPageGroup() { }
		public NumberRibbonPageGroup(string text)
			: base(text) { }
		/// <summary>
		/// The caption is looked up through the localizer on every read, so it follows the current
		/// localization rather than a cached string.
		/// </summary>
		public override string DefaultText { get { return SyvoRiaLocalizer.GetString(SyvoRiaStringId.RibbonPageGroup_Number); } }
		/// <summary>
		/// Links the group to the FormatCellsNumber command instead of leaving it without a
		/// command.
		/// </summary>
		public override CYMENEX.SyvoRia.Commands.SpreadsheetCommandId CommandId { get { return CYMENEX.SyvoRia.Commands.SpreadsheetCommandId.FormatCellsNumber; } }
	}
	#endregion
	#region StylesRibbonPageGroup
	public class StylesRibbonPageGroup : SpreadsheetControlRibbonPageGroup
	{
		public StylesRibbonPageGroup() { }
		public StylesRibbonPageGroup(string text)
			: base(text) { }
		public override string DefaultText { get { return SyvoRiaLocalizer.GetString(SyvoRiaStringId.RibbonPageGroup_Styles); } }
		/// <summary>
		/// The base call runs first so the group is attached to the page before a reduce operation
		/// naming it is added to that same page.
		/// </summary>
		protected override void SetPage(RibbonPage page)
		{
			base.SetPage(page);
			this.AddReduceOperation(page);
		}
		protected internal virtual void AddReduceOperation(RibbonPage page)
		{
			// Adds nothing at run time or when no ribbon is attached, so reduce operations are
			// only created while the designer is editing the page.
			if (!this.DesignMode || this.Ribbon == null)
				return;
			var op = new ReduceOperation();
			op.Operation = ReduceOperationType.Gallery;
			op.Behavior = ReduceOperationBehavior.UntilAvailable;
			// The operation finds its group by Name, so renaming the group after this point leaves
			// the operation pointing at the old name.
			op.GroupName = this.Name;
			// Targets the item link at index 2 of this group, which is zero-based and so means the
			// third link.
			op.ItemLinkIndex = 2;
			page.ReduceOperations.Add(op);
		}
	}
	#endregion
	#region CellsRibbonPageGroup
	public class CellsRibbonPageGroup : SpreadsheetControlRibbonPageGroup
	{
		public CellsRibbonPageGroup() { }
		public CellsRibbonPageGroup(string text)
			: base(text) { }
		public override string DefaultText { get { return SyvoRiaLocalizer.GetString(SyvoRiaStringId.RibbonPageGroup_Cells); } }
	}
	#endregion
	#region EditingRibbonPageGroup
	public class EditingRibbonPageGroup : SpreadsheetControlRibbonPageGroup
	{
		public EditingRibbonPageGroup() { }
		public EditingRibbonPageGroup(string text)
			: base(text) { }
		public override string DefaultText { get { return SyvoRiaLocalizer.GetString(SyvoRiaStringId.RibbonPageGroup_Editing); } }
	}
	#endregion
	#region ChangeFontNameItem
	public class ChangeFontNameItem : SpreadsheetCommandBarEditItem<System.String>, IBarButtonGroupMember
	{
		public ChangeFontNameItem()
			: this(false)
		{
		}
		public ChangeFontNameItem(bool forceUpdateEdit)
			: base()
		{
			// defaultWidth is assigned before Width so that ShouldSerializeEditWidth compares
			// against 130 from the start.
			this.defaultWidth = 130;
			this.Width = defaultWidth;
			// Only this constructor sets ForceUpdateEdit. The manager-and-caption overload leaves
			// the base class value in place.
			base.ForceUpdateEdit = forceUpdateEdit;
		}
		readonly int defaultWidth;
		public ChangeFontNameItem(CYMENEX.XtraBars.BarManager manager, string caption)
			: base(manager, caption)
		{
			this.defaultWidth = 130;
			this.Width = defaultWidth;
		}
		/// <summary>
		/// The width is serialized only when it differs from the default. For example, an EditWidth
		/// of 130 is skipped and 150 is written.
		/// </summary>
		protected override bool ShouldSerializeEditWidth()
		{
			return EditWidth != defaultWidth;
		}
		public override int Width
		{
			get { return base.Width; }
			set { base.Width = value; }
		}
		protected override SpreadsheetCommandId CommandId { get { return SpreadsheetCommandId.FormatFontName; } }
		protected override CYMENEX.XtraEditors.Repository.RepositoryItem CreateEdit()
		{
			// Uses a font edit repository item, so the editor offers font names rather than free
			// text only.
			return new CYMENEX.XtraEditors.Repository.RepositoryItemFontEdit();
		}
		object IBarButtonGroupMember.ButtonGroupTag { get { return HomeButtonGroups.FontNameAndSizeButtonGroup; } }
	}
	#endregion
	#region ChangeFontSizeItem
	public class ChangeFontSizeItem : SpreadsheetCommandBarEditItem<double>, IBarButtonGroupMember
	{
		public ChangeFontSizeItem()
			: this(false)
		{
		}
		public ChangeFontSizeItem(bool forceUpdateEdit)
			: base()
		{
			// A default of 50 gives the size box a narrower width than the 130 used for font
			// names.
			this.defaultWidth = 50;
			this.Width = defaultWidth;
			base.ForceUpdateEdit = forceUpdateEdit;
		}
		readonly int defaultWidth;
		public ChangeFontSizeItem(CYMENEX.XtraBars.BarManager manager, string caption)
			: base(manager, caption)
		{
			this.defaultWidth = 50;
			this.Width = defaultWidth;
		}
		protected override bool ShouldSerializeEditWidth()
		{
			return EditWidth != defaultWidth;
		}
		public override int Width
		{
			get { return base.Width; }
			set { base.Width = value; }
		}
		protected override SpreadsheetCommandId CommandId { get { return SpreadsheetCommandId.FormatFontSize; } }
		/// <summary>
		/// Builds the UI state from the current text of the editor. A null value or text that fails
		/// to parse gives 0, so "11" yields 11 and "abc" yields 0.
		/// </summary>
		protected override ICommandUIState CreateCommandUIState(Command command)
		{
			DefaultValueBasedCommandUIState<double> state = new DefaultValueBasedCommandUIState<double>();
			double value = 0;
			if (EditValue != null)
				double.TryParse(EditValue.ToString(), out value);
			state.Value = value;
			return state;
		}
		protected override CYMENEX.XtraEditors.Repository.RepositoryItem CreateEdit()
		{
			// The control is copied only if it is already known. OnControlChanged covers the case
			// where it is assigned later.
			RepositoryItemSpreadsheetFontSizeEdit edit = new RepositoryItemSpreadsheetFontSizeEdit();
			if (this.Control != null)
				edit.Control = this.Control;
			return edit;
		}
		protected override void OnControlChanged()
		{
			// Keeps an already created editor bound to the new control. Nothing happens if the
			// editor is missing or of another type.
			RepositoryItemSpreadsheetFontSizeEdit edit = this.Edit as RepositoryItemSpreadsheetFontSizeEdit;
			if (edit != null)
				edit.Control = this.Control;
		}
		/// <summary>
		/// Accepts numbers from 1 to 409.55 inclusive. For example, 0.5 or 410 fail with the range
		/// message, and "abc" fails with the type message. Setting e.Cancel keeps the editor from
		/// committing the value.
		/// </summary>
		protected override void OnEditValidating(object sender, System.ComponentModel.CancelEventArgs e)
		{
			ComboBoxEdit edit = sender as ComboBoxEdit;
			double value;
			if (double.TryParse(edit.EditValue.ToString(), out value))
			{
				if (value < 1d || value > 409.55)
				{
					edit.ErrorText = String.Format(OfficeLocalizer.GetString(OfficeStringId.Validation_IncorrectValueRange), 1d, 409.55);
					e.Cancel = true;
				}
			}
			else
			{
				edit.ErrorText = OfficeLocalizer.GetString(OfficeStringId.Validation_IncorrectValueType);
				e.Cancel = true;
			}
		}
		/// <summary>
		/// Shares FontNameAndSizeButtonGroup with ChangeFontNameItem, so the two edits are grouped
		/// together.
		/// </summary>
		object IBarButtonGroupMember.ButtonGroupTag { get { return HomeButtonGroups.FontNameAndSizeButtonGroup; } }
	}
	#endregion
	#region ChangeFontColorItem
	public class ChangeFontColorItem : ChangeColorItemBase<SpreadsheetControl, SpreadsheetCommandId>, IBarButtonGroupMember, ISpreadsheetCommandBarItem
	{
		public ChangeFontColorItem()
			: base()
		{
		}
		public ChangeFontColorItem(CYMENEX.XtraBars.BarManager manager)
			: base(manager)
		{
		}
		public ChangeFontColorItem(string caption)
			: base(caption)
		{
		}
		public ChangeFontColorItem(CYMENEX.XtraBars.BarManager manager, string caption)
			: base(manager, caption)
		{
		}
		/// <summary>
		/// Returns None here, while the explicit ISpreadsheetCommandBarItem.CommandId below reports
		/// FormatFontColor.
		/// </summary>
		protected override SpreadsheetCommandId CommandId { get { return SpreadsheetCommandId.None; } }
		protected override string DefaultColorButtonCaption { get { return SyvoRiaLocalizer.GetString(SyvoRiaStringId.DefaultColorStatusCaption_Automatic); } }
		protected override Command CreateCommand()
		{
			// Without a control there is nothing to format, so no command is created.
			if (this.Control == null)
				return null;
			// The as cast yields null when the control returns no command or one of another type.
			// Either case falls through to constructing FormatFontColorCommand directly.
			Command command = this.Control.CreateCommand(SpreadsheetCommandId.FormatFontColor) as FormatFontColorCommand;
			if (command == null)
				command = new FormatFontColorCommand(this.Control);
			// Marks the command as coming from the ribbon on both paths, whether the control
			// supplied it or it was constructed here.
			command.CommandSourceType = CommandSourceType.Ribbon;
			return command;
		}
		object IBarButtonGroupMember.ButtonGroupTag { get { return HomeButtonGroups.FontColorButtonGroup; } }
		SpreadsheetCommandId ISpreadsheetCommandBarItem.CommandId { get { return SpreadsheetCommandId.FormatFontColor; } }
	}
	#endregion
	#region ChangeCellFillColorItem
	public class ChangeCellFillColorItem : ChangeColorItemBase<SpreadsheetControl, SpreadsheetCommandId>, IBarButtonGroupMember, ISpreadsheetCommandBarItem
	{
		public ChangeCellFillColorItem()
			: base()
		{
		}
		public ChangeCellFillColorItem(CYMENEX.XtraBars.BarManager manager)
			: base(manager)
		{
		}
		public ChangeCellFillColorItem(string caption)
			: base(caption)
		{
		}
		public ChangeCellFillColorItem(CYMENEX.XtraBars.BarManager manager, string caption)
			: base(manager, caption)
		{
		}
		protected override SpreadsheetCommandId CommandId { get { return SpreadsheetCommandId.None; } }
		/// <summary>
		/// The default button reads "no fill" here, where the font and border items use
		/// "automatic".
		/// </summary>
		protected override string DefaultColorButtonCaption { get { return SyvoRiaLocalizer.GetString(SyvoRiaStringId.DefaultColorStatusCaption_NoFill); } }
		protected override Command CreateCommand()
		{
			if (this.Control == null)
				return null;
			Command command = this.Control.CreateCommand(SpreadsheetCommandId.FormatFillColor) as FormatFillColorCommand;
			if (command == null)
				command = new FormatFillColorCommand(this.Control);
			command.CommandSourceType = CommandSourceType.Ribbon;
			return command;
		}
		/// <summary>
		/// Uses the same FontColorButtonGroup tag as ChangeFontColorItem, so font and fill color
		/// sit in one button group.
		/// </summary>
		object IBarButtonGroupMember.ButtonGroupTag { get { return HomeButtonGroups.FontColorButtonGroup; } }
		SpreadsheetCommandId ISpreadsheetCommandBarItem.CommandId { get { return SpreadsheetCommandId.FormatFillColor; } }
	}
	#endregion
	#region ChangeNumberFormatItem
	public class ChangeNumberFormatItem : SpreadsheetCommandBarPopupGalleryEditItem<System.String>, IBarButtonGroupMember
	{
		/// <summary>
		/// The gallery shows 11 rows in a single column.
		/// </summary>
		const int galleryRowCount = 11;
		const int galleryColumnCount = 1;
		public ChangeNumberFormatItem()
			: base()
		{
			this.defaultWidth = 130;
			this.Width = defaultWidth;
		}
		readonly int defaultWidth;
		public ChangeNumberFormatItem(CYMENEX.XtraBars.BarManager manager, string caption)
			: base(manager, caption)
		{
			this.defaultWidth = 130;
			this.Width = defaultWidth;
		}
		protected override bool ShouldSerializeEditWidth()
		{
			return EditWidth != defaultWidth;
		}
		public override int Width
		{
			get { return base.Width; }
			set { base.Width = value; }
		}
		protected override SpreadsheetCommandId CommandId { get { return SpreadsheetCommandId.FormatNumber; } }
		protected override void InitializeGallery(PopupGalleryEditGallery gallery)
		{
			// The base initialization runs first so that the row and column counts set here
			// override whatever it applies.
			base.InitializeGallery(gallery);
			gallery.RowCount = galleryRowCount;
			gallery.ColumnCount = galleryColumnCount;
		}
		object IBarButtonGroupMember.ButtonGroupTag { get { return HomeButtonGroups.NumberFormatMainButtonGroup; } }
	}
	#endregion
	#region ChangeBorderLineColorItem
	/// <summary>
	/// Unlike the font and fill color items, this item implements no IBarButtonGroupMember, so it
	/// carries no button group tag.
	/// </summary>
	public class ChangeBorderLineColorItem : ChangeColorItemBase<SpreadsheetControl, SpreadsheetCommandId>, ISpreadsheetCommandBarItem
	{
		public ChangeBorderLineColorItem()
			: base()
		{
		}
		public ChangeBorderLineColorItem(CYMENEX.XtraBars.BarManager manager)
			: base(manager)
		{
		}
		public ChangeBorderLineColorItem(string caption)
			: base(caption)
		{
		}
		public ChangeBorderLineColorItem(CYMENEX.XtraBars.BarManager manager, string caption)
			: base(manager, caption)
		{
		}
		protected override SpreadsheetCommandId CommandId { get { return SpreadsheetCommandId.None; } }
		protected override string DefaultColorButtonCaption { get { return SyvoRiaLocalizer.GetString(SyvoRiaStringId.DefaultColorStatusCaption_Automatic); } }
		/// <summary>
		/// Always returns true, and the setter discards any assigned value, so the item keeps
		/// acting as a drop-down.
		/// </summary>
		public override bool ActAsDropDown { get { return true; } set { } }
		protected override Command CreateCommand()
		{
			if (this.Control == null)
				return null;
			// Follows the same pattern as the other color items. If the control's command is
			// missing or of another type, a new FormatBorderLineColorCommand is built.
			Command command = this.Control.CreateCommand(SpreadsheetCommandId.FormatBorderLineColor) as FormatBorderLineColorCommand;
			if (command == null)
				command = new FormatBorderLineColorCommand(this.Control);
			command.CommandSourceType = CommandSourceType.Ribbon;
			return command;
		}
		SpreadsheetCommandId ISpreadsheetCommandBarItem.CommandId { get { return SpreadsheetCommandId.FormatBorderLineColor; } }
	}
	#endregion
}
