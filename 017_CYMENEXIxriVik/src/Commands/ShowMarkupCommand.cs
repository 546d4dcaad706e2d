/*
 * Command entry for the show-markup item of the track-changes UI. It only reports availability and
 * makes no document change when executed.
 */
#region Using Directives

using System.ComponentModel;
using CYMENEX.IxriVik.Localization;
using CYMENEX.Utils;
using CYMENEX.Utils.Commands;
using CYMENEX.IxriVik.Commands;
using CYMENEX.IxriVik.Services;
using CYMENEX.IxriVik.Commands.Multithreaded;
using CYMENEX.Services;
using CYMENEX.Export;

#endregion

namespace CYMENEX.IxriVik.Commands {
	#region ShowMarkupCommand
	public class ShowMarkupCommand : RichEditCommand {
		public ShowMarkupCommand(IRichEditControl control)
			: base(control) {
		}
		#region Properties
		[Description("")]
		public override IxriVikStringId MenuCaptionStringId { get { return IxriVikStringId.MenuCmd_ShowMarkup; } }
		[Description("")]
		public override IxriVikStringId DescriptionStringId { get { return IxriVikStringId.MenuCmd_ShowMarkupDescription; } }
		[Description("")]
		public override RichEditCommandId Id { get { return RichEditCommandId.ShowMarkup; } }
		[Description("")]
		public override string ImageName { get { return "TrackingChanges_ShowMarkup"; } }
		[Description("")]
		public override string KeyTip { get { return "TM"; } }
		#endregion
		/// <summary>
		/// Executing does nothing: no notification is raised and no option changes. Only
		/// UpdateUIStateCore affects this command.
		/// </summary>
		public override void ForceExecute(ICommandUIState state) {
		}
		protected override void UpdateUIStateCore(ICommandUIState state) {
			// No editability or protection condition is passed, so the item stays available on
			// read-only or protected documents. It is limited only by the capability and the
			// compatibility switch.
			ApplyCommandsRestriction(state, DocumentModel.DocumentCapabilities.TrackChanges);
			state.Enabled = state.Enabled && RichEditControlCompatibility.UseTrackChanges;
			state.Visible = state.Visible && RichEditControlCompatibility.UseTrackChanges;
		}
	}
	#endregion
}
