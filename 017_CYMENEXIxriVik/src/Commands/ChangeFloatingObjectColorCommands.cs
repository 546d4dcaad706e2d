/*
 * Three commands let the UI read and change one property of a floating object: its fill color, its
 * outline color or its outline width. Each uses the same pattern on top of
 * ChangeFloatingObjectPropertyCommandBase. CreateDefaultCommandUIState supplies a state that holds
 * a value. UpdateUIStateCore first lets the base update that state, then fills it with the
 * object's current value. When the command runs, CreateModifier turns the value held in the state
 * into a modifier object that applies it. The two color commands carry a Color and the width
 * command carries an int.
 */
using System.Drawing;
using CYMENEX.Utils.Commands;
using CYMENEX.IxriVik.Model;
using CYMENEX.Office.Drawing;
using CYMENEX.IxriVik.Localization;
using CYMENEX.Office.Model;
using CYMENEX.Office.Drawing.Interfaces;
using CYMENEX.Office.Utils;
namespace CYMENEX.IxriVik.Commands {
	#region ChangeFloatingObjectFillColorCommand
	public class ChangeFloatingObjectFillColorCommand : ChangeFloatingObjectPropertyCommandBase<Color> {
		public ChangeFloatingObjectFillColorCommand(IRichEditControl control)
			: base(control) {
		}
		[System.ComponentModel.Description("Gets the ID of the ChangeFloatingObjectFillColorCommand.")]
		public override RichEditCommandId Id { get { return RichEditCommandId.ChangeFloatingObjectFillColor; } }
		[System.ComponentModel.DescriptionAttribute("Gets a string resource identifier of a menu caption corresponding to ChangeFloatingObjectFillColorCommand.")]
		public override IxriVikStringId MenuCaptionStringId { get { return IxriVikStringId.MenuCmd_ChangeFloatingObjectFillColor; } }
		[System.ComponentModel.DescriptionAttribute("Gets a string resource identifier of a command description.")]
		public override IxriVikStringId DescriptionStringId { get { return IxriVikStringId.MenuCmd_ChangeFloatingObjectFillColorDescription; } }
		[System.ComponentModel.Description("Gets the name of the resource image corresponding to ChangeFloatingObjectFillColorCommand.")]
		public override string ImageName { get { return "FloatingObjectFillColor"; } }
		protected override DocumentCapability Capability { get { return DocumentCapability.Default; } }
		/// <summary>
		/// Returns a state that can hold a Color, which both CreateModifier and UpdateUIStateCore
		/// below rely on; a state of any other kind makes CreateModifier throw.
		/// </summary>
		public override ICommandUIState CreateDefaultCommandUIState() {
			DefaultValueBasedCommandUIState<Color> result = new DefaultValueBasedCommandUIState<Color>();
			return result;
		}
		/// <summary>
		/// Builds the modifier from the value the state holds when the command runs. A state that
		/// does not hold a Color, including null, ends in an internal exception instead of a
		/// modifier.
		/// </summary>
		protected internal override FloatingObjectRunPropertyModifier<Color> CreateModifier(ICommandUIState state) {
			IValueBasedCommandUIState<Color> valueState = state as IValueBasedCommandUIState<Color>;
			if (valueState == null)
				Exceptions.ThrowInternalException();
			return new FloatingObjectRunFillColorModifier(valueState.Value);
		}
		protected override void UpdateUIStateCore(ICommandUIState state) {
			// The base update runs first, and then the current color overwrites the state's value,
			// so a picker bound to this state shows the object's present fill color. States of
			// other kinds are left as the base set them.
			base.UpdateUIStateCore(state);
			IValueBasedCommandUIState<Color> valueState = state as IValueBasedCommandUIState<Color>;
			if (valueState != null) {
				Color currentColor;
				GetCurrentPropertyValue(out currentColor);
				valueState.Value = currentColor;
			}
		}
	}
	#endregion
	#region ChangeFloatingObjectOutlineColorCommand
	/// <summary>
	/// Follows the same flow as the fill color command, with FloatingObjectRunOutlineColorModifier
	/// applying the value.
	/// </summary>
	public class ChangeFloatingObjectOutlineColorCommand : ChangeFloatingObjectPropertyCommandBase<Color> {
		public ChangeFloatingObjectOutlineColorCommand(IRichEditControl control)
			: base(control) {
		}
		[System.ComponentModel.Description("Gets the ID of the ChangeFloatingObjectOutlineColorCommand.")]
		public override RichEditCommandId Id { get { return RichEditCommandId.ChangeFloatingObjectOutlineColor; } }
		[System.ComponentModel.DescriptionAttribute("Gets a string resource identifier of a menu caption corresponding to ChangeFloatingObjectOutlineColorCommand.")]
		public override IxriVikStringId MenuCaptionStringId { get { return IxriVikStringId.MenuCmd_ChangeFloatingObjectOutlineColor; } }
		[System.ComponentModel.DescriptionAttribute("Gets a string resource identifier of a command description.")]
		public override IxriVikStringId DescriptionStringId { get { return IxriVikStringId.MenuCmd_ChangeFloatingObjectOutlineColorDescription; } }
		[System.ComponentModel.Description("Gets the name of the resource image corresponding to ChangeFloatingObjectOutlineColorCommand.")]
		public override string ImageName { get { return "FloatingObjectOutlineColor"; } }
		protected override DocumentCapability Capability { get { return DocumentCapability.Default; } }
		public override ICommandUIState CreateDefaultCommandUIState() {
			DefaultValueBasedCommandUIState<Color> result = new DefaultValueBasedCommandUIState<Color>();
			return result;
		}
		protected internal override FloatingObjectRunPropertyModifier<Color> CreateModifier(ICommandUIState state) {
			IValueBasedCommandUIState<Color> valueState = state as IValueBasedCommandUIState<Color>;
			if (valueState == null)
				Exceptions.ThrowInternalException();
			return new FloatingObjectRunOutlineColorModifier(valueState.Value);
		}
		protected override void UpdateUIStateCore(ICommandUIState state) {
			base.UpdateUIStateCore(state);
			IValueBasedCommandUIState<Color> valueState = state as IValueBasedCommandUIState<Color>;
			if (valueState != null) {
				Color currentColor;
				// The value comes from the base class, so the state shows the outline color the
				// base reports for the current object.
				GetCurrentPropertyValue(out currentColor);
				valueState.Value = currentColor;
			}
		}
	}
	#endregion
	#region ChangeFloatingObjectOutlineWidthCommand
	/// <summary>
	/// Works on an int width rather than a Color. Its Id is
	/// RichEditCommandId.ChangeFloatingObjectOutlineWeight, and because it has no ImageName
	/// override it keeps whatever image name the base class gives.
	/// </summary>
	public class ChangeFloatingObjectOutlineWidthCommand : ChangeFloatingObjectPropertyCommandBase<int> {
		public ChangeFloatingObjectOutlineWidthCommand(IRichEditControl control)
			: base(control) {
		}
		[System.ComponentModel.Description("Gets the ID of the ChangeFloatingObjectOutlineWidthCommand.")]
		public override RichEditCommandId Id { get { return RichEditCommandId.ChangeFloatingObjectOutlineWeight; } }
		[System.ComponentModel.DescriptionAttribute("Gets a string resource identifier of a menu caption corresponding to ChangeFloatingObjectOutlineWidthCommand.")]
		public override IxriVikStringId MenuCaptionStringId { get { return IxriVikStringId.MenuCmd_ChangeFloatingObjectOutlineWidth; } }
		[System.ComponentModel.DescriptionAttribute("Gets a string resource identifier of a command description.")]
		public override IxriVikStringId DescriptionStringId { get { return IxriVikStringId.MenuCmd_ChangeFloatingObjectOutlineWidthDescription; } }
		protected override DocumentCapability Capability { get { return DocumentCapability.Default; } }
		public override ICommandUIState CreateDefaultCommandUIState() {
			DefaultValueBasedCommandUIState<int> result = new DefaultValueBasedCommandUIState<int>();
			return result;
		}
		/// <summary>
		/// Any state that is not IValueBasedCommandUIState&lt;int&gt;, such as a Color state, ends
		/// in an internal exception.
		/// </summary>
		protected internal override FloatingObjectRunPropertyModifier<int> CreateModifier(ICommandUIState state) {
			IValueBasedCommandUIState<int> valueState = state as IValueBasedCommandUIState<int>;
			if (valueState == null)
				Exceptions.ThrowInternalException();
			// The width is passed to FloatingObjectRunOutlineWidthAndColorModifier unchanged. No
			// range check is made here, so zero or negative values reach the modifier as given.
			return new FloatingObjectRunOutlineWidthAndColorModifier(valueState.Value);
		}
		protected override void UpdateUIStateCore(ICommandUIState state) {
			base.UpdateUIStateCore(state);
			IValueBasedCommandUIState<int> valueState = state as IValueBasedCommandUIState<int>;
			if (valueState != null) {
				int currentWidth;
				// The current width from the base class replaces whatever value the state held
				// before.
				GetCurrentPropertyValue(out currentWidth);
				valueState.Value = currentWidth;
			}
		}
	}
	#endregion
}
