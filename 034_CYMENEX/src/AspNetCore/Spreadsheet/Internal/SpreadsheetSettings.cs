/*
 * Holds the configuration for a spreadsheet control: sizing, the document source, autosave, the
 * ribbon and client-side event handlers. Its get-only members are created when the object is
 * constructed, so callers fill them in rather than replace them.
 */
using System;
using System.Collections.Generic;
using CYMENEX.AspNetCore.Office.Internal;
using CYMENEX.Spreadsheet;
using CYMENEX.Web.Internal;
using CYMENEX.Web.Office;

namespace CYMENEX.AspNetCore.Spreadsheet.Internal {
	public class SpreadsheetSettings {
		public string Name { get; set; }
		/// <summary>
		/// Width and Height default to empty strings, not null, while the other string settings
		/// start as null.
		/// </summary>
		public string Width { get; set; } = string.Empty;
		public string Height { get; set; } = string.Empty;
		public string CssClassName { get; set; }
		public string WorkDirectory { get; set; }
		public bool ReadOnly { get; set; }
		public bool FullscreenMode { get; set; }
		public string DocumentRequestHandlerUrl { get; set; }
		public string DocumentPathToOpen { get; set; }
		public string DocumentIdToOpen { get; set; }
		public Func<byte[]> DocumentContentAccessorByBytesToOpen { get; set; }
		public Func<System.IO.Stream> DocumentContentAccessorByStreamToOpen { get; set; }
		public DocumentFormat? DocumentFormat { get; set; }
		public bool ShowSheetTabs { get; set; } = true;
		public AutoSaveMode AutoSaveMode { get; set; }
		public TimeSpan AutoSaveTimeout { get; set; }
		public RibbonSettings RibbonSettings { get; }
		public ConfirmOnLosingChangesSettings ConfirmOnLosingChanges { get; } = new ConfirmOnLosingChangesSettings(
														"Are you sure you want to perform the action? All unsaved document data will be lost.");
		public Dictionary<string, JSONScriptValue> ClientSideEvents { get; } = new Dictionary<string, JSONScriptValue>();
		public SpreadsheetSettings() {
			// Built in the constructor, so every instance gets freshly built default tabs and
			// context tab categories from RibbonItemsData.
			RibbonSettings = new RibbonSettings(0, RibbonItemsData.GetDefaultTabs(), RibbonItemsData.GetDefaultContextTabsCategories());
		}
	}
}
