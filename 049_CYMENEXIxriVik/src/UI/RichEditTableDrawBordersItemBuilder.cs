/*
 * Defines the bar and ribbon items for drawing table borders, plus the builder that puts them
 * together. Most items only supply a command id and leave everything else to their base classes.
 * The two color items instead build their command from the attached control and mark it as
 * menu-sourced. RichEditTableDrawBordersItemBuilder.PopulateItems creates, in this order, the line
 * style, line weight and border color items, then a borders submenu holding the toggle and reset
 * items, then the shading and border/shading form items. The builder's forceUpdateEdit flag is
 * passed only to the line style and line weight items.
 */
#region Using Directives

using System;
using System.Collections.Generic;
using System.ComponentModel;
using CYMENEX.XtraBars;
using CYMENEX.XtraBars.Commands;

#endregion

namespace CYMENEX.IxriVik.UI
{
	/// <summary>
	/// Color picker item for cell shading. Its CommandId reports None, and the command it works
	/// with comes from CreateCommand instead.
	/// </summary>
	public class ChangeTableCellsShadingItem : CYMENEX.Office.UI.ChangeColorItemBase<RichEditControl, IxriVik.Commands.RichEditCommandId>
	{
		public ChangeTableCellsShadingItem() : base() { }
		public ChangeTableCellsShadingItem(XtraBars.BarManager manager) : base(manager) { }
		public ChangeTableCellsShadingItem(string caption) : base(caption) { }
		public ChangeTableCellsShadingItem(XtraBars.BarManager manager, string caption) : base(manager, caption) { }
		/// <summary>
		/// None here means the command is not looked up by this id. CreateCommand asks the control
		/// for ChangeTableCellsShading directly.
		/// </summary>
		protected override IxriVik.Commands.RichEditCommandId CommandId 
		{
			get { return IxriVik.Commands.RichEditCommandId.None; }
		}
		protected override XtraBars.Ribbon.RibbonItemStyles DefaultRibbonStyle 
		{
			get { return XtraBars.Ribbon.RibbonItemStyles.All; }
		}
		protected override string DefaultColorButtonCaption 
		{
			// The caption is fetched from the localizer on every read rather than being stored.
			get { return IxriVik.Localization.IxriVikLocalizer.GetString(IxriVik.Localization.IxriVikStringId.TableShadingColorButtonCaption); }
		}
		/// <summary>
		/// This is a typed alias for the inherited Control, so reading or writing either one reads
		/// or writes the same value. It is hidden from the property grid, from designer
		/// serialization and from IntelliSense.
		/// </summary>
		[BrowsableAttribute(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), EditorBrowsableAttribute(EditorBrowsableState.Never)]
		public RichEditControl RichEditControl
		{
			get { return Control; }
			set { Control = value; }
		}
		/// <summary>
		/// Returns null in two cases: when no control is attached, and when the control yields no
		/// command for ChangeTableCellsShading. Otherwise the command is marked as coming from a
		/// menu before it is returned.
		/// </summary>
		protected override Utils.Commands.Command CreateCommand()
		{
			if(Control == null)
				return null;
			Utils.Commands.Command command = Control.CreateCommand(IxriVik.Commands.RichEditCommandId.ChangeTableCellsShading);
			if(command != null)
			{
				command.CommandSourceType = Utils.Commands.CommandSourceType.Menu;
				return command;
			}
			return null;
		}	 
	}
	
	/// <summary>
	/// Submenu item with a placeholder command id. It has no children of its own; the builder adds
	/// the border toggle items to it.
	/// </summary>
	public class ChangeTableBordersItem : RichEditCommandBarSubItem
	{
		public ChangeTableBordersItem() : base() { }
		public ChangeTableBordersItem(XtraBars.BarManager manager) : base(manager) { }
		public ChangeTableBordersItem(string caption) : base(caption) { }
		public ChangeTableBordersItem(XtraBars.BarManager manager, string caption) : base(manager, caption) { }
		protected override IxriVik.Commands.RichEditCommandId CommandId
		{
			get { return IxriVik.Commands.RichEditCommandId.ChangeTableBordersPlaceholder; }
		}
	}
	
	/// <summary>
	/// Check item that supplies only the ToggleTableCellsOutsideBorder id. Checked state and
	/// execution are inherited from RichEditCommandBarCheckItem, and the toggle items below follow
	/// the same pattern with other ids.
	/// </summary>
	public class ToggleTableCellsOutsideBorderItem : RichEditCommandBarCheckItem
	{
		public ToggleTableCellsOutsideBorderItem() : base() { }
		public ToggleTableCellsOutsideBorderItem(XtraBars.BarManager manager) : base(manager) { }
		public ToggleTableCellsOutsideBorderItem(string caption) : base(caption) { }
		public ToggleTableCellsOutsideBorderItem(XtraBars.BarManager manager, string caption) : base(manager, caption) { }
		protected override IxriVik.Commands.RichEditCommandId CommandId 
		{
			get { return IxriVik.Commands.RichEditCommandId.ToggleTableCellsOutsideBorder; }
		}
	}
	
	
	public class ToggleTableCellsInsideBorderItem : RichEditCommandBarCheckItem
	{
		public ToggleTableCellsInsideBorderItem() : base() { }
		public ToggleTableCellsInsideBorderItem(XtraBars.BarManager manager) : base(manager) { }
		public ToggleTableCellsInsideBorderItem(string caption) : base(caption) { }
		public ToggleTableCellsInsideBorderItem(XtraBars.BarManager manager, string caption) : base(manager, caption) { }
		protected override IxriVik.Commands.RichEditCommandId CommandId 
		{
			get { return IxriVik.Commands.RichEditCommandId.ToggleTableCellsInsideBorder; }
		}
	}
	
	
	public class ToggleTableCellsAllBordersItem : RichEditCommandBarCheckItem
	{
		public ToggleTableCellsAllBordersItem() : base() { }
		public ToggleTableCellsAllBordersItem(XtraBars.BarManager manager) : base(manager) { }
		public ToggleTableCellsAllBordersItem(string caption) : base(caption) { }
		public ToggleTableCellsAllBordersItem(XtraBars.BarManager manager, string caption) : base(manager, caption) { }
		protected override IxriVik.Commands.RichEditCommandId CommandId 
		{
			get { return IxriVik.Commands.RichEditCommandId.ToggleTableCellsAllBorders; }
		}
	}
	
	
	/// <summary>
	/// Unlike the toggle items around it, this derives from a button item, so it has no checked
	/// state. It only runs ResetTableCellsAllBorders.
	/// </summary>
	public class ResetTableCellsAllBordersItem : RichEditCommandBarButtonItem
	{
		public ResetTableCellsAllBordersItem() : base() { }
		public ResetTableCellsAllBordersItem(XtraBars.BarManager manager) : base(manager) { }
		public ResetTableCellsAllBordersItem(string caption) : base(caption) { }
		public ResetTableCellsAllBordersItem(XtraBars.BarManager manager, string caption) : base(manager, caption) { }
		protected override IxriVik.Commands.RichEditCommandId CommandId 
		{
			get { return IxriVik.Commands.RichEditCommandId.ResetTableCellsAllBorders; }
		}
	}


	
	public class ToggleTableCellsLeftBorderItem : RichEditCommandBarCheckItem
	{
		public ToggleTableCellsLeftBorderItem() : base() { }
		public ToggleTableCellsLeftBorderItem(XtraBars.BarManager manager) : base(manager) { }
		public ToggleTableCellsLeftBorderItem(string caption) : base(caption) { }
		public ToggleTableCellsLeftBorderItem(XtraBars.BarManager manager, string caption) : base(manager, caption) { }
		protected override IxriVik.Commands.RichEditCommandId CommandId 
		{
			get { return IxriVik.Commands.RichEditCommandId.ToggleTableCellsLeftBorder; }
		}
	}
	
	public class ToggleTableCellsRightBorderItem : RichEditCommandBarCheckItem
	{
		public ToggleTableCellsRightBorderItem() : base() { }
		public ToggleTableCellsRightBorderItem(XtraBars.BarManager manager) : base(manager) { }
		public ToggleTableCellsRightBorderItem(string caption) : base(caption) { }
		public ToggleTableCellsRightBorderItem(XtraBars.BarManager manager, string caption) : base(manager, caption) { }
		protected override IxriVik.Commands.RichEditCommandId CommandId 
		{
			get { return IxriVik.Commands.RichEditCommandId.ToggleTableCellsRightBorder; }
		}
	}
	
	
	public class ToggleTableCellsTopBorderItem : RichEditCommandBarCheckItem
	{
		public ToggleTableCellsTopBorderItem() : base() { }
		public ToggleTableCellsTopBorderItem(XtraBars.BarManager manager) : base(manager) { }
		public ToggleTableCellsTopBorderItem(string caption) : base(caption) { }
		public ToggleTableCellsTopBorderItem(XtraBars.BarManager manager, string caption) : base(manager, caption) { }
		protected override IxriVik.Commands.RichEditCommandId CommandId 
		{
			get { return IxriVik.Commands.RichEditCommandId.ToggleTableCellsTopBorder; }
		}
	}
	
	
	public class ToggleTableCellsBottomBorderItem : RichEditCommandBarCheckItem
	{
		public ToggleTableCellsBottomBorderItem() : base() { }
		public ToggleTableCellsBottomBorderItem(XtraBars.BarManager manager) : base(manager) { }
		public ToggleTableCellsBottomBorderItem(string caption) : base(caption) { }
		public ToggleTableCellsBottomBorderItem(XtraBars.BarManager manager, string caption) : base(manager, caption) { }
		protected override IxriVik.Commands.RichEditCommandId CommandId 
		{
			get { return IxriVik.Commands.RichEditCommandId.ToggleTableCellsBottomBorder; }
		}
	}
	
	
	public class ToggleTableCellsInsideHorizontalBorderItem : RichEditCommandBarCheckItem
	{
		public ToggleTableCellsInsideHorizontalBorderItem() : base() { }
		public ToggleTableCellsInsideHorizontalBorderItem(XtraBars.BarManager manager) : base(manager) { }
		public ToggleTableCellsInsideHorizontalBorderItem(string caption) : base(caption) { }
		public ToggleTableCellsInsideHorizontalBorderItem(XtraBars.BarManager manager, string caption) : base(manager, caption) { }
		protected override IxriVik.Commands.RichEditCommandId CommandId 
		{
			get { return IxriVik.Commands.RichEditCommandId.ToggleTableCellsInsideHorizontalBorder; }
		}
	}
	
	
	public class ToggleTableCellsInsideVerticalBorderItem : RichEditCommandBarCheckItem
	{
		public ToggleTableCellsInsideVerticalBorderItem() : base() { }
		public ToggleTableCellsInsideVerticalBorderItem(XtraBars.BarManager manager) : base(manager) { }
		public ToggleTableCellsInsideVerticalBorderItem(string caption) : base(caption) { }
		public ToggleTableCellsInsideVerticalBorderItem(XtraBars.BarManager manager, string caption) : base(manager, caption) { }
		protected override IxriVik.Commands.RichEditCommandId CommandId 
		{
			get { return IxriVik.Commands.RichEditCommandId.ToggleTableCellsInsideVerticalBorder; }
		}
	}	
	
	
	/// <summary>
	/// Fills a bar or ribbon group with the table border items. The only setting it holds is the
	/// forceUpdateEdit flag.
	/// </summary>
	public class RichEditTableDrawBordersItemBuilder : CommandBasedBarItemBuilder
	{
		/// <summary>
		/// Fixed at construction. It reaches only the line style and line weight items, not the
		/// color or submenu items.
		/// </summary>
		readonly bool forceUpdateEdit;
		public RichEditTableDrawBordersItemBuilder(bool forceUpdateEdit) : base()
		{
			this.forceUpdateEdit = forceUpdateEdit;
		}
		/// <summary>
		/// The parameterless form is the same as passing false.
		/// </summary>
		public RichEditTableDrawBordersItemBuilder()
			: this(false)
		{
		}
		public bool ForceUpdateEdit { get { return forceUpdateEdit;  } }
		/// <summary>
		/// Appends the top-level items in a fixed order: line style, line weight, border color,
		/// borders submenu, shading, border/shading form. The border toggles and reset go into the
		/// submenu through IBarSubItem rather than into items, so they appear only under that
		/// submenu. A new set of item instances is created on every call.
		/// </summary>
		public override void PopulateItems(List<XtraBars.BarItem> items, XtraBars.Commands.BarCreationContextBase creationContext)
		{
			items.Add(new ChangeTableBorderLineStyleItem(forceUpdateEdit));

			items.Add(new ChangeTableBorderLineWeightItem(forceUpdateEdit));

			items.Add(new ChangeTableBorderColorItem());

			// The submenu is added to items before its children are attached, and the children go
			// through the IBarSubItem interface. Their order here (bottom, top, left, right,
			// reset, all, outside, inside, inside horizontal, inside vertical, grid lines) is the
			// order they are added in.
			ChangeTableBordersItem changeTableBordersItem = new ChangeTableBordersItem();
			items.Add(changeTableBordersItem);


			((IBarSubItem)changeTableBordersItem).AddBarItem(new ToggleTableCellsBottomBorderItem());


			((IBarSubItem)changeTableBordersItem).AddBarItem(new ToggleTableCellsTopBorderItem());


			((IBarSubItem)changeTableBordersItem).AddBarItem(new ToggleTableCellsLeftBorderItem());


			((IBarSubItem)changeTableBordersItem).AddBarItem(new ToggleTableCellsRightBorderItem());


			((IBarSubItem)changeTableBordersItem).AddBarItem(new ResetTableCellsAllBordersItem());


			((IBarSubItem)changeTableBordersItem).AddBarItem(new ToggleTableCellsAllBordersItem());


			((IBarSubItem)changeTableBordersItem).AddBarItem(new ToggleTableCellsOutsideBorderItem());


			((IBarSubItem)changeTableBordersItem).AddBarItem(new ToggleTableCellsInsideBorderItem());


			((IBarSubItem)changeTableBordersItem).AddBarItem(new ToggleTableCellsInsideHorizontalBorderItem());


			((IBarSubItem)changeTableBordersItem).AddBarItem(new ToggleTableCellsInsideVerticalBorderItem());


			((IBarSubItem)changeTableBordersItem).AddBarItem(new ToggleShowTableGridLinesItem());

			// Shading and the form button come after the submenu, so they follow it in items.
			items.Add(new ChangeTableCellsShadingItem());

			items.Add(new ShowBorderShadingFormItem());

		}
	}
	
	/// <summary>
	/// Edit item whose value is a BorderInfoCore describing the border line style. It is sized by
	/// defaultWidth, and its editor is bound to the attached control.
	/// </summary>
	public class ChangeTableBorderLineStyleItem : RichEditCommandBarEditItem<IxriVik.Model.BorderInfoCore>
	{
		/// <summary>
		/// The same constant serves as the initial width in Initialize and as the DefaultValue on
		/// Width. An unchanged width of 130 therefore matches the default and is not written out by
		/// the designer.
		/// </summary>
		const int defaultWidth = 130;
	
		public ChangeTableBorderLineStyleItem() : this(false) { }
		public ChangeTableBorderLineStyleItem(bool forceUpdateEdit) : base() { Initialize(forceUpdateEdit); }
		/// <summary>
		/// This form always passes false for forceUpdateEdit.
		/// </summary>
		public ChangeTableBorderLineStyleItem(XtraBars.BarManager manager, string caption) : base(manager, caption) { Initialize(false); }
	
		/// <summary>
		/// Every constructor runs this, so ForceUpdateEdit and Width are set however the item is
		/// created.
		/// </summary>
		void Initialize(bool forceUpdateEdit)
		{
			this.ForceUpdateEdit = forceUpdateEdit;
			this.Width = defaultWidth;
		}
		/// <summary>
		/// Overridden only to attach the DefaultValue attribute; get and set go straight to the
		/// base.
		/// </summary>
		[DefaultValue(defaultWidth)]
		public override int Width
		{
			get { return base.Width; }
			set { base.Width = value;  }
		}
		protected override IxriVik.Commands.RichEditCommandId CommandId 
		{
			get { return IxriVik.Commands.RichEditCommandId.ChangeTableCellsBorderLineStyle; }
		}
		/// <summary>
		/// Uses EditValue when it holds a BorderInfoCore. Otherwise, for example when it is null or
		/// of another type, it falls back to the repository's CurrentItem. That fallback
		/// dereferences Control, so it needs a control to be attached.
		/// </summary>
		protected override Utils.Commands.ICommandUIState CreateCommandUIState(Utils.Commands.Command command)
		{
			IxriVik.Model.BorderInfoCore editValue = EditValue as IxriVik.Model.BorderInfoCore;
			if(editValue == null)
				editValue = Control.DocumentModel.TableBorderInfoRepository.CurrentItem;
			return new Utils.Commands.DefaultValueBasedCommandUIState<IxriVik.Model.BorderInfoCore>() { Value = editValue };
		}
		/// <summary>
		/// The editor is bound to the control only when one is attached; otherwise it is returned
		/// unbound. OnControlChanged binds it later.
		/// </summary>
		protected override XtraEditors.Repository.RepositoryItem CreateEdit()
		{
			IxriVik.Forms.Design.RepositoryItemBorderLineStyle editor = new IxriVik.Forms.Design.RepositoryItemBorderLineStyle();
			if(RichEditControl != null)
				editor.Control = Control;
			return editor;
		}
		/// <summary>
		/// Rebinds an existing editor to the new control. A null control clears EditValue; any
		/// other control selects the single line style from its repository. If the editor has not
		/// been created yet, nothing changes, including EditValue.
		/// </summary>
		protected override void OnControlChanged()
		{
			// This is a direct cast, so a null Edit passes through, but an editor of another type
			// would throw InvalidCastException.
			IxriVik.Forms.Design.RepositoryItemBorderLineStyle edit = (IxriVik.Forms.Design.RepositoryItemBorderLineStyle)Edit;
			if(edit != null)
			{
				edit.Control = Control;
				if(Control == null)
				{
					EditValue = null;
					return;
				}
				EditValue = Control.DocumentModel.TableBorderInfoRepository.GetItemByLineStyle(IxriVik.Model.BorderLineStyle.Single);
			}

		}
		/// <summary>
		/// Hidden from the property grid and from designer serialization, and marked as not
		/// localizable.
		/// </summary>
		[Localizable(false), BrowsableAttribute(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public override object EditValue
		{
			get { return base.EditValue; }
			set { base.EditValue = value; }
		}

		/// <summary>
		/// Follows the ShouldSerialize naming pattern, so designers never persist the edit value.
		/// </summary>
		protected virtual bool ShouldSerializeEditValue()
		{
			return false;
		}
	}
	
	/// <summary>
	/// Edit item whose value is a border line weight stored as an int in model units.
	/// </summary>
	public class ChangeTableBorderLineWeightItem : RichEditCommandBarEditItem<int>
	{
		/// <summary>
		/// Serves both as the initial width and as the DefaultValue on Width, so an unchanged 130
		/// is not serialized.
		/// </summary>
		const int defaultWidth = 130;
	
		public ChangeTableBorderLineWeightItem() : this(false) { }
		public ChangeTableBorderLineWeightItem(bool forceUpdateEdit) : base() { Initialize(forceUpdateEdit); }
		public ChangeTableBorderLineWeightItem(XtraBars.BarManager manager, string caption) : base(manager, caption) { Initialize(false); }
	
		void Initialize(bool forceUpdateEdit)
		{
			this.ForceUpdateEdit = forceUpdateEdit;
			this.Width = defaultWidth;
		}
		[DefaultValue(defaultWidth)]
		public override int Width
		{
			get { return base.Width; }
			set { base.Width = value;  }
		}
		protected override IxriVik.Commands.RichEditCommandId CommandId 
		{
			get { return IxriVik.Commands.RichEditCommandId.ChangeTableCellsBorderLineWeight; }
		}
		/// <summary>
		/// Uses EditValue only when it is a boxed int. Otherwise it takes one point converted to
		/// model units, clamped to at least 1. If PointsToModelUnits(1) returned 0, the value would
		/// be 1; a result of 20 would be used as is. The fallback dereferences Control, so it needs
		/// a control to be attached.
		/// </summary>
		protected override Utils.Commands.ICommandUIState CreateCommandUIState(Utils.Commands.Command command)
		{			
			int editValue;
			if(EditValue is int)
				editValue = (int)EditValue;
			else
				editValue = Math.Max(1, Control.DocumentModel.UnitConverter.PointsToModelUnits(1));
			return new Utils.Commands.DefaultValueBasedCommandUIState<int>() { Value = editValue };
		}
		/// <summary>
		/// As with the line style editor, the control is assigned only when one is attached.
		/// </summary>
		protected override XtraEditors.Repository.RepositoryItem CreateEdit()
		{
			IxriVik.Forms.Design.RepositoryItemBorderLineWeight editor = new IxriVik.Forms.Design.RepositoryItemBorderLineWeight();
			if(RichEditControl != null)
				editor.Control = Control;
			return editor;
		}
		/// <summary>
		/// Rebinds an existing editor to the new control. A null control clears EditValue; any
		/// other control resets it to one point in model units, never less than 1. Without an
		/// editor nothing changes.
		/// </summary>
		protected override void OnControlChanged()
		{
			IxriVik.Forms.Design.RepositoryItemBorderLineWeight edit = (IxriVik.Forms.Design.RepositoryItemBorderLineWeight)base.Edit;
			if(edit != null)
			{
				edit.Control = Control;
				if(Control == null)
				{
					this.EditValue = null;
					return;
				}
				this.EditValue = Math.Max(1, Control.DocumentModel.UnitConverter.PointsToModelUnits(1));
			}
		}
	}

	/// <summary>
	/// Color picker item for table borders. It has the same shape as the shading item but takes its
	/// caption from RichEditExtensionsLocalizer and builds ChangeTableCellsBorderColor.
	/// </summary>
	public class ChangeTableBorderColorItem : CYMENEX.Office.UI.ChangeColorItemBase<RichEditControl, IxriVik.Commands.RichEditCommandId>
	{
		public ChangeTableBorderColorItem() : base() { }
		public ChangeTableBorderColorItem(XtraBars.BarManager manager) : base(manager) { }
		public ChangeTableBorderColorItem(string caption) : base(caption) { }
		public ChangeTableBorderColorItem(XtraBars.BarManager manager, string caption) : base(manager, caption) { }
		protected override IxriVik.Commands.RichEditCommandId CommandId 
		{
			get { return IxriVik.Commands.RichEditCommandId.None; }
		}
		protected override XtraBars.Ribbon.RibbonItemStyles DefaultRibbonStyle 
		{
			get { return XtraBars.Ribbon.RibbonItemStyles.All; }
		}
		protected override string DefaultColorButtonCaption 
		{
			get { return Localization.RichEditExtensionsLocalizer.GetString(Localization.RichEditExtensionsStringId.BorderColorButtonCaption); }
		}
		/// <summary>
		/// A typed alias for Control, hidden from the property grid, serialization and
		/// IntelliSense.
		/// </summary>
		[BrowsableAttribute(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), EditorBrowsableAttribute(EditorBrowsableState.Never)]
		public RichEditControl RichEditControl
		{
			get { return Control; }
			set { Control = value; }
		}
		/// <summary>
		/// Returns null when no control is attached or the control has no such command. Otherwise
		/// it returns the command marked as menu-sourced.
		/// </summary>
		protected override Utils.Commands.Command CreateCommand()
		{
			if(Control == null)
				return null;
			Utils.Commands.Command command = Control.CreateCommand(IxriVik.Commands.RichEditCommandId.ChangeTableCellsBorderColor);
			if(command != null)
			{
				command.CommandSourceType = Utils.Commands.CommandSourceType.Menu;
				return command;
			}
			return null;
		}
	}
	
	/// <summary>
	/// Button item that only supplies the ShowBorderShadingForm id; the builder places it last.
	/// </summary>
	public class ShowBorderShadingFormItem : RichEditCommandBarButtonItem 
	{
		public ShowBorderShadingFormItem() : base() { }
		public ShowBorderShadingFormItem(XtraBars.BarManager manager) : base(manager) { }
		public ShowBorderShadingFormItem(XtraBars.BarManager manager, string caption) : base(manager, caption) { }
		protected override IxriVik.Commands.RichEditCommandId CommandId {
			get { return IxriVik.Commands.RichEditCommandId.ShowBorderShadingForm; }
		}
	}					
		
}
