/*
 * Tells the bar framework where the table design commands go and how to create their containers.
 * Each creator names its ribbon page, page group, page category and bar types. It docks its bar in
 * row 3 (columns 5, 6 and 7) and returns new instances of those types and of its item builder on
 * every call. All three share TableDesignRibbonPage and TableToolsRibbonPageCategory and differ in
 * group, bar and builder. Only the draw-borders creator holds state: a forceUpdateEdit flag fixed
 * at construction and passed to each builder it creates.
 */
#region Using Directives

using System;
using CYMENEX.XtraBars.Commands;
using CYMENEX.XtraBars.Commands.Internal;
using CYMENEX.XtraBars.Commands.Ribbon;
using XtraBars = CYMENEX.XtraBars;

#endregion

namespace CYMENEX.IxriVik.UI
{
	public class RichEditTableStyleOptionsBarCreator : ControlCommandBarCreator
	{
		public override Type SupportedRibbonPageType { get { return typeof(TableDesignRibbonPage); } }
		public override Type SupportedRibbonPageGroupType { get { return typeof(TableStyleOptionsRibbonPageGroup); } }
		public override Type SupportedRibbonPageCategoryType { get { return typeof(TableToolsRibbonPageCategory); } }
		public override Type SupportedBarType { get { return typeof(TableStyleOptionsBar); } }
		/// <summary>
		/// Row 3, column 5 places this bar just left of the table styles bar (column 6) and the
		/// draw borders bar (column 7).
		/// </summary>
		public override int DockRow { get { return 3; } }
		public override int DockColumn { get { return 5; } }
		public override XtraBars.Bar CreateBar()
		{
			return new TableStyleOptionsBar();
		}
		/// <summary>
		/// A new builder is created on each call; nothing is cached.
		/// </summary>
		public override CommandBasedBarItemBuilder CreateBarItemBuilder()
		{
			return new RichEditTableStyleOptionsItemBuilder();
		}
		public override CommandBasedRibbonPageCategory CreateRibbonPageCategoryInstance()
		{
			return new TableToolsRibbonPageCategory();
		}
		public override CommandBasedRibbonPage CreateRibbonPageInstance()
		{
			return new TableDesignRibbonPage();
		}
		public override CommandBasedRibbonPageGroup CreateRibbonPageGroupInstance()
		{
			return new TableStyleOptionsRibbonPageGroup();
		}
	}

	/// <summary>
	/// Same page and category as the style options creator. It differs in group, bar type, builder
	/// and dock column 6.
	/// </summary>
	public class RichEditTableStylesBarCreator : ControlCommandBarCreator
	{
		public override Type SupportedRibbonPageType { get { return typeof(TableDesignRibbonPage); } }
		public override Type SupportedRibbonPageGroupType { get { return typeof(TableStylesRibbonPageGroup); } }
		public override Type SupportedRibbonPageCategoryType { get { return typeof(TableToolsRibbonPageCategory); } }
		public override Type SupportedBarType { get { return typeof(TableStylesBar); } }
		public override int DockRow { get { return 3; } }
		public override int DockColumn { get { return 6; } }
		public override XtraBars.Bar CreateBar()
		{
			return new TableStylesBar();
		}
		public override CommandBasedBarItemBuilder CreateBarItemBuilder()
		{
			return new RichEditTableStylesItemBuilder();
		}
		public override CommandBasedRibbonPageCategory CreateRibbonPageCategoryInstance()
		{
			return new TableToolsRibbonPageCategory();
		}
		public override CommandBasedRibbonPage CreateRibbonPageInstance()
		{
			return new TableDesignRibbonPage();
		}
		public override CommandBasedRibbonPageGroup CreateRibbonPageGroupInstance()
		{
			return new TableStylesRibbonPageGroup();
		}
	}

	/// <summary>
	/// Creator for the draw borders group and bar, docked at row 3, column 7.
	/// </summary>
	public class RichEditTableDrawBordersBarCreator : ControlCommandBarCreator
	{
		/// <summary>
		/// Set once in the constructor. The parameterless form uses false.
		/// </summary>
		readonly bool forceUpdateEdit;
		public RichEditTableDrawBordersBarCreator(bool forceUpdateEdit) : base()
		{
			this.forceUpdateEdit = forceUpdateEdit;
		}
		public RichEditTableDrawBordersBarCreator()
			: this(false)
		{
		}
		public bool ForceUpdateEdit { get { return forceUpdateEdit; } }
		public override Type SupportedRibbonPageType { get { return typeof(TableDesignRibbonPage); } }
		public override Type SupportedRibbonPageGroupType { get { return typeof(TableDrawBordersRibbonPageGroup); } }
		public override Type SupportedRibbonPageCategoryType { get { return typeof(TableToolsRibbonPageCategory); } }
		public override Type SupportedBarType { get { return typeof(TableDrawBordersBar); } }
		public override int DockRow { get { return 3; } }
		public override int DockColumn { get { return 7; } }
		public override XtraBars.Bar CreateBar()
		{
			return new TableDrawBordersBar();
		}
		/// <summary>
		/// Passes the flag on, so the line style and line weight items built by each builder
		/// receive it.
		/// </summary>
		public override CommandBasedBarItemBuilder CreateBarItemBuilder()
		{
			return new RichEditTableDrawBordersItemBuilder(forceUpdateEdit);
		}
		public override CommandBasedRibbonPageCategory CreateRibbonPageCategoryInstance()
		{
			return new TableToolsRibbonPageCategory();
		}
		public override CommandBasedRibbonPage CreateRibbonPageInstance()
		{
			return new TableDesignRibbonPage();
		}
		public override CommandBasedRibbonPageGroup CreateRibbonPageGroupInstance()
		{
			return new TableDrawBordersRibbonPageGroup();
		}
	}
}
