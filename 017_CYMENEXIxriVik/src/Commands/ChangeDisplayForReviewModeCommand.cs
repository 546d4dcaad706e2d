/*
 * Exposes the markup display mode as a value-based command whose UI state carries a
 * DisplayForReviewModeInfo. UpdateUIStateCore copies the current DisplayForReviewMode from the
 * annotation options into that state, so a bound picker shows the active mode. ForceExecute writes
 * the value chosen in the state back to the same option. DisplayForReviewModeInfo pairs the enum
 * value with a localized caption and compares on the value alone.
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
using CYMENEX.Office.Services;
using CYMENEX.Export;

#endregion

namespace CYMENEX.IxriVik.Commands {
	#region DisplayForReviewModeInfo
	public struct DisplayForReviewModeInfo : System.IEquatable<DisplayForReviewModeInfo> {
		/// <summary>
		/// Indexed by the enum's integer value, so the entry order must follow
		/// DisplayForReviewMode's numbering. Being static readonly, the captions are read from the
		/// localizer once, when the type is first initialized.
		/// </summary>
		static readonly string[] valueToCaptionMap = new string[] {
			IxriVikLocalizer.GetString(IxriVikStringId.Caption_SimpleMarkup),
			IxriVikLocalizer.GetString(IxriVikStringId.Caption_AllMarkup),
			IxriVikLocalizer.GetString(IxriVikStringId.Caption_NoMarkup)
		};
		public DisplayForReviewModeInfo(DisplayForReviewMode value) {
			this.Value = value;
			// A value outside the map's range throws IndexOutOfRangeException here. A
			// default-constructed struct skips this constructor and has a null Caption.
			this.Caption = valueToCaptionMap[(int)value];
		}
		public DisplayForReviewMode Value { get; private set; }
		public string Caption { get; private set; }
		/// <summary>
		/// Any object that is not a DisplayForReviewModeInfo, including null, is unequal.
		/// </summary>
		public override bool Equals(object obj) {
			if (!(obj is DisplayForReviewModeInfo))
				return false;
			return Equals((DisplayForReviewModeInfo)obj);
		}
		/// <summary>
		/// Equality uses only Value. Two infos with the same mode are equal whatever their Caption
		/// holds, which keeps GetHashCode consistent with it.
		/// </summary>
		public bool Equals(DisplayForReviewModeInfo info) {
			return Value == info.Value;
		}
		public override int GetHashCode() {
			return (int)Value;
		}
		public override string ToString() {
			return Caption;
		}
	}
	#endregion
	#region ChangeDisplayForReviewModeCommand
	public class ChangeDisplayForReviewModeCommand : RichEditCommand {
		public ChangeDisplayForReviewModeCommand(IRichEditControl control)
			: base(control) {
		}
		#region Properties
		[Description("")]
		public override IxriVikStringId MenuCaptionStringId { get { return IxriVikStringId.MenuCmd_ChangeDisplayForReviewMode; } }
		[Description("")]
		public override IxriVikStringId DescriptionStringId { get { return IxriVikStringId.MenuCmd_ChangeDisplayForReviewModeDescription; } }
		[Description("")]
		public override RichEditCommandId Id { get { return RichEditCommandId.ChangeDisplayForReviewMode; } }
		[Description("")]
		public override string ImageName { get { return "TrackingChanges_AllMarkup"; } }
		[Description("")]
		public override string KeyTip { get { return "TD"; } }
		#endregion
		/// <summary>
		/// Supplies a value-based state so that UpdateUIStateCore and ForceExecute can pass a
		/// DisplayForReviewModeInfo through it.
		/// </summary>
		public override ICommandUIState CreateDefaultCommandUIState() {
			return new DefaultValueBasedCommandUIState<DisplayForReviewModeInfo>();
		}
		protected override void UpdateUIStateCore(ICommandUIState state) {
			// No editability or protection condition is passed, so the mode can be changed on a
			// read-only document.
			ApplyCommandsRestriction(state, DocumentModel.DocumentCapabilities.TrackChanges);
			state.Enabled = state.Enabled && RichEditControlCompatibility.UseTrackChanges;
			state.Visible = state.Visible && RichEditControlCompatibility.UseTrackChanges;
			// Only a value-based state receives the current mode. Any other state type gets just
			// Enabled and Visible.
			IValueBasedCommandUIState<DisplayForReviewModeInfo> viewModesUIState = state as IValueBasedCommandUIState<DisplayForReviewModeInfo>;
			if (viewModesUIState != null)
				viewModesUIState.Value = new DisplayForReviewModeInfo(DocumentModel.AnnotationOptions.TrackChanges.DisplayForReviewMode);
		}
		public override void ForceExecute(ICommandUIState state) {
			// The thread check runs before any notification is raised.
			CheckExecutedAtUIThread();
			NotifyBeginCommandExecution(state);
			try {
				// If the state is not value-based, the option stays unchanged, but begin and end
				// notifications are still raised.
				IValueBasedCommandUIState<DisplayForReviewModeInfo> viewModesUIState = state as IValueBasedCommandUIState<DisplayForReviewModeInfo>;
				if (viewModesUIState != null)
					DocumentModel.AnnotationOptions.TrackChanges.DisplayForReviewMode = viewModesUIState.Value.Value;
			}
			finally {
				// In finally, so each begin notification is paired with an end even if setting the
				// option throws.
				NotifyEndCommandExecution(state);
			}
		}
	}
	#endregion
}
