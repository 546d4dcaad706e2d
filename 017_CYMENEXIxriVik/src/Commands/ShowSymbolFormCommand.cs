using System;
using System.ComponentModel;
using Point = System.Drawing.Point;
using CYMENEX.Localization.Internal;
using CYMENEX.Utils.Commands;
using CYMENEX.IxriVik.API.Native;
using CYMENEX.IxriVik.Forms;
using CYMENEX.IxriVik.Layout;
using CYMENEX.IxriVik.Localization;
using CYMENEX.IxriVik.Model;
using CYMENEX.IxriVik.Utils;
using CYMENEX.IxriVik.Layout.Engine;
using CYMENEX.IxriVik.Mouse;
using CYMENEX.IxriVik.Export;
using CYMENEX.Office.Core;
using CYMENEX.IxriVik.Auxiliary;
using CYMENEX.IxriVik.Commands.Browse;
using CYMENEX.Portable;
using CYMENEX.Office.Internal;
#if !BUILD_TO_PORTABLE_LIBRARY
using Microsoft.Win32;
#endif


namespace CYMENEX.IxriVik.Commands {
	#region ShowSymbolFormCommand
	public class ShowSymbolFormCommand : RichEditCommand {
		public ShowSymbolFormCommand(IRichEditControl control)
			: base(control) {
		}
		#region Properties
		[Description("Gets the ID of the ShowSymbolFormCommand.")]
		public override RichEditCommandId Id {
			get { return RichEditCommandId.ShowSymbolForm; }
		}
		[Description("Gets a string resource identifier of a menu caption corresponding to ShowSymbolFormCommand.")]
		public override IxriVikStringId MenuCaptionStringId {
			get { return IxriVikStringId.MenuCmd_InsertSymbol; }
		}
		[Description("Gets a string resource identifier of a command description.")]
		public override IxriVikStringId DescriptionStringId {
			get { return IxriVikStringId.MenuCmd_InsertSymbolDescription; }
		}
		[Description("Gets the name of the resource image corresponding to ShowSymbolFormCommand.")]
		public override string ImageName { get { return "Symbol"; } }
		public override bool ShowsModalDialog { get { return true; } }
		#endregion
		public override void ForceExecute(ICommandUIState state) {
			DefaultValueBasedCommandUIState<SymbolProperties> val = 
				state as DefaultValueBasedCommandUIState<SymbolProperties>;
			if (val == null || val.Value == null)
				return;
			if (String.IsNullOrEmpty(val.Value.FontName)) {
				TextRunBase run = ActivePieceTable.Runs[DocumentModel.Selection.Interval.NormalizedEnd.RunIndex];
				val.Value.FontName = RunPropertyModifiers.FontNameOnly.GetRunPropertyValue(run);
			}
			ActiveView.CheckExecutedAtUIThread();
			NotifyBeginCommandExecution(state);
			try {
				RichEditInsertSymbolViewModel model = new RichEditInsertSymbolViewModel(Control);
				model.FontName = val.Value.FontName;
				model.UnicodeChar = val.Value.UnicodeChar;
				Control.ShowSymbolForm(model);
			}
			finally {
				NotifyEndCommandExecution(state);
			}
		}
		protected override void UpdateUIStateCore(ICommandUIState state) {
			ActiveView.CheckExecutedAtUIThread();
			state.Enabled = IsContentEditable;
			state.Visible = true;
			ApplyDocumentProtectionToSelectedCharacters(state);
		}
		public override ICommandUIState CreateDefaultCommandUIState() {
			DefaultValueBasedCommandUIState<SymbolProperties> res = new DefaultValueBasedCommandUIState<SymbolProperties>();
			res.Value = new SymbolProperties();
			return res;
		}
		public override string KeyTip { get { return "U"; } } 
	}
	#endregion
}
