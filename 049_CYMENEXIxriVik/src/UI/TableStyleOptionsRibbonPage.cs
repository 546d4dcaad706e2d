/*
 * Supplies the table design ribbon page and the table style options page group, each with a
 * localized default caption. The page creates new copies of itself as the same type.
 */
#region Using Directives

using CYMENEX.XtraBars.Commands.Internal;
using CYMENEX.XtraBars.Commands.Ribbon;
using CYMENEX.XtraBars.Ribbon;

#endregion

namespace CYMENEX.IxriVik.UI
{
	public class TableDesignRibbonPage : ControlCommandBasedRibbonPage
	{
		public TableDesignRibbonPage() : base() { }
		public TableDesignRibbonPage(string text) : base(text) { }
		public override string DefaultText { get { return IxriVik.Localization.IxriVikLocalizer.GetString(IxriVik.Localization.IxriVikStringId.TableDesignRibbonPageName); } }
		/// <summary>
		/// Returns a new TableDesignRibbonPage, so a copy made through CreatePage keeps this type
		/// and its caption.
		/// </summary>
		protected override RibbonPage CreatePage() { return new TableDesignRibbonPage(); }
	}

	public class TableStyleOptionsRibbonPageGroup : RichEditControlRibbonPageGroup
	{
		public TableStyleOptionsRibbonPageGroup() : base() { }
		public TableStyleOptionsRibbonPageGroup(string text) : base(text) { }
		/// <summary>
		/// Reuses TableStyleOptionsBarName, so the ribbon group and TableStyleOptionsBar show the
		/// same caption.
		/// </summary>
		public override string DefaultText { get { return IxriVik.Localization.IxriVikLocalizer.GetString(IxriVik.Localization.IxriVikStringId.TableStyleOptionsBarName); } }
	}
}
