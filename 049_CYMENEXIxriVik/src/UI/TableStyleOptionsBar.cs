/*
 * Three bars for RichEditControl commands that differ only in their localized default caption.
 * Their constructors just forward to the base.
 */
#region Using Directives

using CYMENEX.XtraBars;
using CYMENEX.XtraBars.Commands;
using CYMENEX.XtraBars.Commands.Internal;

#endregion

namespace CYMENEX.IxriVik.UI
{
	public class TableStyleOptionsBar : ControlCommandBasedBar<RichEditControl, IxriVik.Commands.RichEditCommandId>
	{
		public TableStyleOptionsBar() : base() { }
		public TableStyleOptionsBar(BarManager manager) : base(manager) { }
		public TableStyleOptionsBar(BarManager manager, string name) : base(manager, name) { }
		/// <summary>
		/// The caption is looked up each time this property is read rather than being stored.
		/// TableStyleOptionsRibbonPageGroup uses the same string id.
		/// </summary>
		public override string DefaultText { get { return IxriVik.Localization.IxriVikLocalizer.GetString(IxriVik.Localization.IxriVikStringId.TableStyleOptionsBarName); } }
	}
	public class TableStylesBar : ControlCommandBasedBar<RichEditControl, IxriVik.Commands.RichEditCommandId>
	{
		public TableStylesBar() : base() { }
		public TableStylesBar(BarManager manager) : base(manager) { }
		public TableStylesBar(BarManager manager, string name) : base(manager, name) { }
		public override string DefaultText { get { return IxriVik.Localization.IxriVikLocalizer.GetString(IxriVik.Localization.IxriVikStringId.TableStylesBarName); } }
	}
	public class TableDrawBordersBar : ControlCommandBasedBar<RichEditControl, IxriVik.Commands.RichEditCommandId>
	{
		public TableDrawBordersBar() : base() { }
		public TableDrawBordersBar(BarManager manager) : base(manager) { }
		public TableDrawBordersBar(BarManager manager, string name) : base(manager, name) { }
		/// <summary>
		/// Uses DrawBordersBarName, so this bar's caption comes from its own string id rather than
		/// from the table style ids.
		/// </summary>
		public override string DefaultText { get { return IxriVik.Localization.IxriVikLocalizer.GetString(IxriVik.Localization.IxriVikStringId.DrawBordersBarName); } }
	}
}
