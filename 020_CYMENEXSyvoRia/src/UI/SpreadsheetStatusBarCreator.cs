/*
 * Supplies the bar system with the status bar's types and instances: a StatusBar docked at row 0,
 * column 0, a StatusBarRibbon page with a StatusBarRibbonGroup, and an item builder that receives
 * this creator's settings unchanged.
 */
using System;
using CYMENEX.XtraBars;
using CYMENEX.XtraBars.Commands;
using CYMENEX.XtraBars.Commands.Internal;
using CYMENEX.XtraBars.Commands.Ribbon;

namespace CYMENEX.SyvoRia.UI {
	public class SpreadsheetStatusBarCreator : ControlCommandBarCreator {
		readonly SpreadsheetControl control;
		readonly bool forceUpdateEdit;
		readonly SpreadsheetStatusBarItems statusBarItems;
		/// <summary>
		/// The shorter constructors leave the control null and the item flags at their default
		/// value. Only the three-argument form sets them.
		/// </summary>
		public SpreadsheetStatusBarCreator() : this(false) { }
		public SpreadsheetStatusBarCreator(bool forceUpdateEdit) {
			this.forceUpdateEdit = forceUpdateEdit;
		}
		public SpreadsheetStatusBarCreator(bool forceUpdateEdit, SpreadsheetStatusBarItems statusBarItems, SpreadsheetControl control) : this(forceUpdateEdit) {
			this.statusBarItems = statusBarItems;
			this.control = control;
		}
		public override Type SupportedRibbonPageType { get { return typeof(StatusBarRibbon); } }
		public override Type SupportedRibbonPageGroupType { get { return typeof(StatusBarRibbonGroup); } }
		public override Type SupportedBarType { get { return typeof(StatusBar); } }
		public override int DockRow { get { return 0; } }
		public override int DockColumn { get { return 0; } }
		public override Bar CreateBar() {
			return new StatusBar();
		}
		/// <summary>
		/// A new builder is made on each call, so every bar built from this creator gets the same
		/// flags and control.
		/// </summary>
		public override CommandBasedBarItemBuilder CreateBarItemBuilder() {
			return new SpreadsheetStatusBarItemBuilder(forceUpdateEdit, statusBarItems, control);
		}
		public override CommandBasedRibbonPage CreateRibbonPageInstance() {
			return new StatusBarRibbon();
		}
		public override CommandBasedRibbonPageGroup CreateRibbonPageGroupInstance() {
			return new StatusBarRibbonGroup();
		}
	}
}
